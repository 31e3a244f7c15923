/*
 * Moves one follower: a sprite on a new game object that starts at a random waypoint and walks
 * toward a target, aiming at a random offset from it. Its walk animation is chosen from the angle
 * between the bearing to the target and the camera's yaw. The owner sets spriteManager, speed,
 * target and camera, then calls AddSprite, calls Update every frame, and calls destroy once kill
 * becomes true. setFlamer switches the follower to a physics-driven "Fire" state that drifts
 * sideways until a timeout or until it stops.
 */
using UnityEngine;
using System.Collections;


public class FollowerSprite
{
	/// <summary>
	/// These values are both the octant index computed in setDirectionAnimation and the values
	/// stored in m_state, in 45-degree steps relative to the camera.
	/// </summary>
	public const int N=0;
	public const int NE=1;
	public const int E=2;
	public const int SE=3;
	public const int S=4;
	public const int SW=5;
	public const int W=6;
	public const int NW=7;
	
	/// <summary>
	/// Update sets this only in the flaming state; nothing here removes the follower, so the owner
	/// must check it and call destroy.
	/// </summary>
	public bool kill=false;
	
	public SpriteManager spriteManager;	
	public ParticleEmitter particles;
	public float speed;
	public float direction=0;
	
	public bool isFlaming=false;
	
	/// <summary>
	/// Holds the octant whose animation is playing; -1 means none yet, so the first
	/// setDirectionAnimation call always starts one.
	/// </summary>
	private int m_state=-1;
	
	public Sprite sprite;
	public GameObject gameObject;
	public GameObject target;
	public Camera camera;
	
	private UVAnimation spriteAnimation_N;
	private UVAnimation spriteAnimation_NE;
	private UVAnimation spriteAnimation_E;
	private UVAnimation spriteAnimation_SE;
	private UVAnimation spriteAnimation_S;
	private UVAnimation spriteAnimation_SW;
	private UVAnimation spriteAnimation_W;
	private UVAnimation spriteAnimation_NW;
	private UVAnimation spriteAnimation_Fire;
	
	private BoxCollider m_boxCollider;
	private Rigidbody m_rigidBody;
	
	private Vector3 m_position=new Vector3();

	
	private ArrayList m_waypoints;
	private int m_waypoint;
	
	private bool m_isAdded=false;
	
	/// <summary>
	/// Counts Update calls made since setFlamer, so the limits below are in frames, not seconds.
	/// </summary>
	private int m_timer=0;
	
	private GameObject m_flamer;
	
	private float m_distance=0;
	private Vector3 m_direction;
	/// <summary>
	/// m_dx and m_dz are a fixed per-follower offset in [-1, 1] added to the target position, so
	/// followers head for slightly different points.
	/// </summary>
	private float m_dx;
	private float m_dz;
	
	private float m_forceX;
	private float m_forceZ;
	public FollowerSprite ()
	{
		// The shared waypoint list is read here, so waypoints must be registered before any
		// follower is constructed.
		m_waypoints=Waypoint.waypoints;
		m_dx=Random.value;
		m_dz=Random.value;
		
		if(Random.value>0.5f)
		{
			m_dx=-m_dx;
		}
		if(Random.value>0.5f)
		{
			m_dz=-m_dz;
		}
	}
	
	// Use this for initialization	
	public void AddSprite(int a_position)
	{		
		// The caller sets speed after construction; each follower varies it by up to double.
		speed=(Random.value*speed)+speed;
		// With no waypoints nothing is created and m_isAdded stays false, so Update moves nothing.
		if(m_waypoints.Count<=0)
		{
			return;
		}
	
		
		// With int arguments the upper bound is excluded, so the index falls in 0..Count-1.
		m_waypoint=Random.RandomRange(0,m_waypoints.Count);
		
		Waypoint wp=(Waypoint)m_waypoints[m_waypoint];
		
		float x=wp.gameObject.transform.position.x;
		float y=wp.gameObject.transform.position.y;
		float z=wp.gameObject.transform.position.z;
		
		
		Debug.Log("Adding Follower @ waypoint "+m_waypoint + " pos: "+x+" "+y+" "+z);
		
		
		Vector3 pos = new Vector3(x,y,z);
		Quaternion rot = Quaternion.Euler(new Vector3(0,0,0));
			
		gameObject = new GameObject(Constants.PERSON);
		gameObject.transform.position = pos ;
		gameObject.transform.rotation = rot;
		
		gameObject.AddComponent("BoxCollider");
		
		m_boxCollider=(BoxCollider)gameObject.GetComponent("BoxCollider");		
		m_boxCollider.size=new Vector3(0.4f,0.7f,0.4f);
		
		// The collider's transform is the game object's own transform, so this lifts the whole
		// follower; a waypoint at y 0 places it at 0.65.
		pos.y=y+0.65f;
		m_boxCollider.transform.position=pos;
		
		
		gameObject.AddComponent("Rigidbody");
		m_rigidBody=(Rigidbody)gameObject.GetComponent("Rigidbody");
		// Kinematic while walking, so physics does not fight Update's direct position writes;
		// setFlamer turns this off.
		m_rigidBody.isKinematic=true;
		
		
		
		
		sprite = spriteManager.AddSprite(gameObject, 1.2f, 1.8f, 0, 36, 25, 36, true);
		sprite.SetDrawLayer(100000);
		
		spriteAnimation_N = new UVAnimation();
		spriteAnimation_NE = new UVAnimation();
		spriteAnimation_E = new UVAnimation();
		spriteAnimation_SE = new UVAnimation();
		spriteAnimation_S = new UVAnimation();
		spriteAnimation_SW = new UVAnimation();
		spriteAnimation_W = new UVAnimation();
		spriteAnimation_NW = new UVAnimation();		
		spriteAnimation_Fire = new UVAnimation();
		
		// Each strip takes 20 frames of 25x36 pixels from its own row of the sheet, and PlayAnim
		// later finds it by the name set here.
		spriteAnimation_SW.BuildUVAnim( spriteManager.PixelCoordToUVCoord(0,144)  ,spriteManager.PixelSpaceToUVSpace(25,36), 20, 1, 20, 30.0f);
		spriteAnimation_SW.name = "Walk_SW";
		spriteAnimation_SW.loopCycles = -1;
		
		spriteAnimation_S.BuildUVAnim( spriteManager.PixelCoordToUVCoord(0,180)  ,spriteManager.PixelSpaceToUVSpace(25,36), 20, 1, 20, 30.0f);
		spriteAnimation_S.name = "Walk_S";
		spriteAnimation_S.loopCycles = -1;
		
		spriteAnimation_SE.BuildUVAnim( spriteManager.PixelCoordToUVCoord(0,288)  ,spriteManager.PixelSpaceToUVSpace(25,36), 20, 1, 20, 30.0f);
		spriteAnimation_SE.name = "Walk_SE";
		spriteAnimation_SE.loopCycles = -1;
		
		spriteAnimation_W.BuildUVAnim( spriteManager.PixelCoordToUVCoord(0,108)  ,spriteManager.PixelSpaceToUVSpace(25,36), 20, 1, 20, 30.0f);
		spriteAnimation_W.name = "Walk_W";
		spriteAnimation_W.loopCycles = -1;
		
		spriteAnimation_NW.BuildUVAnim( spriteManager.PixelCoordToUVCoord(0,72)  ,spriteManager.PixelSpaceToUVSpace(25,36), 20, 1, 20, 30.0f);
		spriteAnimation_NW.name = "Walk_NW";
		spriteAnimation_NW.loopCycles = -1;
		
		spriteAnimation_E.BuildUVAnim( spriteManager.PixelCoordToUVCoord(0,252)  ,spriteManager.PixelSpaceToUVSpace(25,36), 20, 1, 20, 30.0f);
		spriteAnimation_E.name = "Walk_E";
		spriteAnimation_E.loopCycles = -1;
		
		spriteAnimation_NE.BuildUVAnim( spriteManager.PixelCoordToUVCoord(0,216)  ,spriteManager.PixelSpaceToUVSpace(25,36), 20, 1, 20, 30.0f);
		spriteAnimation_NE.name = "Walk_NE";
		spriteAnimation_NE.loopCycles = -1;
		
		spriteAnimation_N.BuildUVAnim( spriteManager.PixelCoordToUVCoord(0,36)  ,spriteManager.PixelSpaceToUVSpace(25,36), 20, 1, 20, 30.0f);
		spriteAnimation_N.name = "Walk_N";
		spriteAnimation_N.loopCycles = -1;
		
		spriteAnimation_Fire.BuildUVAnim( spriteManager.PixelCoordToUVCoord(0,338)  ,spriteManager.PixelSpaceToUVSpace(25,36), 20, 1, 20, 30.0f);
		spriteAnimation_Fire.name = "Fire";
		spriteAnimation_Fire.loopCycles = -1;
		
		sprite.AddAnimation( spriteAnimation_N );
		sprite.AddAnimation( spriteAnimation_NE );
		sprite.AddAnimation( spriteAnimation_E );
		sprite.AddAnimation( spriteAnimation_SE );
		sprite.AddAnimation( spriteAnimation_S );
		sprite.AddAnimation( spriteAnimation_SW );
		sprite.AddAnimation( spriteAnimation_W );
		sprite.AddAnimation( spriteAnimation_NW );
		sprite.AddAnimation( spriteAnimation_Fire );
		
		
		// m_state is still -1 here, so this always starts a walk animation.
		setDirectionAnimation();
		
		m_isAdded=true;	
		
	}
	
	public void setFlamer()
	{
		// A repeat call returns early and does not reset the timer or pick a new force.
		if(isFlaming)
		{
			return;
		}
		
		isFlaming=true;
		
		m_timer=0;
		setForce();
		
		m_rigidBody.isKinematic=false;
		
		
		// The released body ignores the player's collider, so it cannot collide with the player.
		Physics.IgnoreCollision(m_boxCollider,GameManager.Instance.player.collider);
		
		sprite.PlayAnim("Fire");
		
	}
	
	public void Update()
	{						
		if(isFlaming)
		{
			m_timer++;
			
			// After 500 frames kill is set whatever the body is doing.
			if(m_timer>500)
			{
				kill=true;
			}
			
			// Sideways force is applied only while vertical velocity is above -2. Once it falls
			// faster than that and more than 100 frames have passed, a squared speed under 10
			// marks it dead.
			if(m_rigidBody.velocity.y>-2)
			{
				//floating upwards
				m_rigidBody.AddForce(new Vector3(m_forceX,0,m_forceZ));
			}
			else if(m_rigidBody.velocity.sqrMagnitude<10f&&m_timer>100)
			{
				//stopped
				kill=true;
			}
			
			return;
		}
		
		if(m_isAdded)
		{						
			// The y component is zeroed, so the follower moves only on the ground plane and keeps
			// its height.
			m_direction=new Vector3((target.transform.position.x+m_dx)-gameObject.transform.position.x,
			                        0,
			                        (target.transform.position.z+m_dz)-gameObject.transform.position.z);
			// speed is a distance per Update call, not scaled by frame time. At the exact offset
			// point, normalized returns zero and the follower stays put.
			m_direction=m_direction.normalized*speed;
			
			m_position=gameObject.transform.position;	
			
			m_position.x+=m_direction.x;
			m_position.z+=m_direction.z;
			
			m_position.y=gameObject.transform.position.y;
			gameObject.transform.position=m_position;			
			
			setDirectionAnimation();
			
		}
		
	}
	
	public void destroy()
	{
		GameObject.Destroy(gameObject);
		GameObject.Destroy(m_boxCollider);
		
		if(sprite!=null)
		{
			spriteManager.RemoveSprite(sprite);
		}
		
		
		if(m_rigidBody)
		{
			GameObject.Destroy(m_rigidBody);
		}
		
		if(m_flamer)
		{
			GameObject.Destroy(m_flamer);
		}
		
		
		spriteAnimation_N=null;
		spriteAnimation_NE=null;
		spriteAnimation_E=null;
		spriteAnimation_SE=null;
		spriteAnimation_S=null;
		spriteAnimation_SW=null;
		spriteAnimation_W=null;
		spriteAnimation_NW=null;
		
		sprite=null;
		
		spriteManager=null;
	}
	
	private void setForce()
	{
		// Each force component has a magnitude in [1, 2) with a random sign.
		m_forceX=(Random.value*1)+1;
		if(Random.value>0.5) m_forceX=-m_forceX;
		
		m_forceZ=(Random.value*1)+1;
		if(Random.value>0.5) m_forceZ=-m_forceZ;
	}
	
	
	
	public void setDirectionAnimation()
	{
		
		float x=target.transform.position.x-gameObject.transform.position.x;
		float z=target.transform.position.z-gameObject.transform.position.z;
	
			
		// Atan2(x, z) gives a compass-style bearing: 0 when the target lies along +z and 90 along
		// +x, in the range -180 to 180.
		direction=Mathf.Atan2(x,z)*Mathf.Rad2Deg;
		
		
		int dDirection=(int)camera.transform.eulerAngles.y;
		
		dDirection=dDirection%360;
		direction=direction%360;
		// The bearing is made relative to the camera yaw. Example: bearing -30 with yaw 10 gives
		// -40; adding 360 gives 320, and 320/45 truncates to 7, which is NW. The +360 step handles
		// negative bearings.
		dDirection=(int)(direction-dDirection);
		dDirection=dDirection%360;
		if(dDirection<0) dDirection+=360;
		dDirection=dDirection/45;
		

		switch(dDirection)
		{
				case N:
				{					
					// Returning when the octant is unchanged keeps the current animation from
					// restarting every frame.
					if(m_state==N) return;
					
					sprite.PlayAnim("Walk_N");
					m_state=N;
					break;
				}
				
				case NE:
				{
				 
					if(m_state==NE) return;
					
					sprite.PlayAnim("Walk_NE");
					m_state=NE;
					
					
					break;
				}
				
				case E:
				{
					if(m_state==E) return;
					
					sprite.PlayAnim("Walk_E");
					m_state=E;
					break;
				}
				
				case SE:
				{
					if(m_state==SE) return;
					
					sprite.PlayAnim("Walk_SE");
					m_state=SE;
					break;
				}
				
				case S:
				{
					if(m_state==S) return;
					
					sprite.PlayAnim("Walk_S");
					m_state=S;
					break;
				}
				
				case SW:
				{
					if(m_state==SW) return;
					
					sprite.PlayAnim("Walk_SW");
					m_state=SW;
					break;
				}
				
				case W:
				{
					if(m_state==W) return;
					
					sprite.PlayAnim("Walk_W");
					m_state=W;
					break;
				}
				
				case NW:
				{
					if(m_state==NW) return;
					
					sprite.PlayAnim("Walk_NW");
					m_state=NW;
					break;
				}
				
		}

		
		
	}
}
