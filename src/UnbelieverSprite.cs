/*
 * Drives one walking figure and its shadow. AddSprite places the figure at a random waypoint,
 * builds a kinematic box body and nine sprite animations, and heads it toward a random connected
 * waypoint. Each Update call either steps the figure toward its target and picks a new neighbour
 * on arrival, or, once setFlamer has run, pushes it with a random horizontal force under physics
 * until it falls or times out and kill is set. This is a plain class, not a component, so the
 * owner must set spriteManager and camera before AddSprite and must call Update and destroy
 * itself.
 */
using System.Collections;
using UnityEngine;

public class UnbelieverSprite
{
    /// <summary>
    /// Sector indices used by setDirectionAnimation, running clockwise from N in 45-degree steps
    /// relative to the camera.
    /// </summary>
    public const int N 	= 0;		public const int NE = 1;
    public const int E 	= 2;		public const int SE 	= 3;
    public const int S 	= 4;		public const int SW 	= 5;
    public const int W 	= 6;		public const int NW 	= 7;

	/// <summary>
	/// Distance moved per Update call; it is not scaled by frame time.
	/// </summary>
	public float speed = 1f;
	/// <summary>
	/// Set by Update when a flaming figure times out or falls fast; this class only ever sets it.
	/// </summary>
	public bool kill = false;

	public SpriteManager spriteManager = null;
	public ParticleEmitter particles = null;
    public float direction = 0;
    /// <summary>
    /// The last sector whose walk animation was started; it begins at -1 so that the first call
    /// always plays one.
    /// </summary>
    private int m_state = -1;
	private Vector3 m_position = new Vector3();
	public bool isFlaming = false;
	
    public Sprite sprite = null;
    public Sprite spriteShadow = null;

    public GameObject gameObject = null;
	public GameObject gameObjectShadow = null;
    public Camera camera = null;

    private UVAnimation spriteAnimation_N = null;
    private UVAnimation spriteAnimation_NE = null;
    private UVAnimation spriteAnimation_E = null;
    private UVAnimation spriteAnimation_SE = null;
    private UVAnimation spriteAnimation_S = null;
    private UVAnimation spriteAnimation_SW = null;
    private UVAnimation spriteAnimation_W = null;
    private UVAnimation spriteAnimation_NW = null;
    private UVAnimation spriteAnimation_Fire = null;

    private BoxCollider m_boxCollider = null;
    private Rigidbody m_rigidBody = null;
    private ArrayList m_waypoints = null;
    private int m_waypoint = 0;
    private bool m_isAdded = false;
    /// <summary>
    /// Counts Update calls since setFlamer; once it passes 200, the figure is marked for kill.
    /// </summary>
    private int m_timer = 0;
    private Waypoint target = null;
    private Waypoint nextTarget = null;
    
    private GameObject m_flamer = null;
    private float m_distance = 0;
    private Vector3 m_direction = new Vector3();
    private Vector3 m_velocity = new Vector3();
    private Vector3 m_positionTarget = new Vector3();
    private Vector3 m_positionGameObject = new Vector3();
    private float m_forceX = 0;
    private float m_forceZ = 0;

    /// <summary>
    /// Keeps a reference to the list as it is now; a later Waypoint.reset replaces the static list,
    /// not this reference.
    /// </summary>
    public UnbelieverSprite()
    {
        m_waypoints = Waypoint.waypoints;
    }

    public void AddSprite(int a_position)
    {
        // With no waypoints nothing is created and m_isAdded stays false, so the walking branch of
        // Update does nothing.
        if (m_waypoints.Count <= 0)
        {
            return;
        }

        // The int overload excludes the upper bound, so the index always falls inside the list.
        m_waypoint = Random.RandomRange(0, m_waypoints.Count);

        Waypoint waypoint = (Waypoint)m_waypoints[m_waypoint];

        int randomTarget = Random.Range(0, waypoint.connections.Length);

        target = waypoint.connections[randomTarget];

        float x = waypoint.transform.position.x;
        float y = waypoint.transform.position.y;
        float z = waypoint.transform.position.z;

        Vector3 position = new Vector3(x, y, z);
        Quaternion rotation = Quaternion.Euler(new Vector3(0, 0, 0));

        this.gameObject = new GameObject(Constants.PERSON);
        this.gameObject.transform.position = position;
        this.gameObject.transform.rotation = rotation;

        this.gameObjectShadow = new GameObject(Constants.SHADOW);
        this.gameObjectShadow.transform.position = position;
        this.gameObjectShadow.transform.rotation = rotation;

        // setup shadow stuff
        this.spriteShadow = this.spriteManager.AddSprite(this.gameObjectShadow, 1.3f, 2.27f, 1, 391, 20, 40, true);

        this.spriteShadow.SetDrawLayer(0);

        // The shadow sits just above the waypoint and is tipped 270 degrees about X so it lies
        // flat on the ground.
        position.y = y + .002f;
        rotation = Quaternion.Euler(new Vector3(270, 0, 0));
        this.gameObjectShadow.transform.position = position;
        this.gameObjectShadow.transform.rotation = rotation;

        this.direction = Random.value * 360;

        this.gameObject.AddComponent("BoxCollider");
        m_boxCollider = (BoxCollider)this.gameObject.GetComponent("BoxCollider");
        m_boxCollider.size = new Vector3(0.4f, 0.75f, .4f);

        // The collider shares the figure's transform, so this raises the whole figure 0.85 above
        // the waypoint while the shadow stays low.
        position.y = y + .85f;
        m_boxCollider.transform.position = position;

        this.gameObject.AddComponent("Rigidbody");
        m_rigidBody = (Rigidbody)this.gameObject.GetComponent("Rigidbody");

        m_rigidBody.freezeRotation = true;
        m_rigidBody.mass = 0.1f;
        // Kinematic while walking, so Update moves the transform directly; setFlamer hands the
        // body to physics.
        m_rigidBody.isKinematic = true;

        this.sprite = this.spriteManager.AddSprite(this.gameObject, 1.5f, 2.25f, 0, 36, 25, 36, true);

        this.sprite.SetDrawLayer(100000);

        this.spriteAnimation_N = new UVAnimation();
        this.spriteAnimation_NE = new UVAnimation();
        this.spriteAnimation_E = new UVAnimation();
        this.spriteAnimation_SE = new UVAnimation();
        this.spriteAnimation_S = new UVAnimation();
        this.spriteAnimation_SW = new UVAnimation();
        this.spriteAnimation_W = new UVAnimation();
        this.spriteAnimation_NW = new UVAnimation();
        this.spriteAnimation_Fire = new UVAnimation();

        // All nine animations share the same frame size and arguments; only the starting pixel row
        // differs.
        this.spriteAnimation_SW.BuildUVAnim(this.spriteManager.PixelCoordToUVCoord(0, 2 * 72), this.spriteManager.PixelSpaceToUVSpace(25, 36),
                                            20, 1, 20, 40);
        this.spriteAnimation_SW.name = "Walk_SW";
        this.spriteAnimation_SW.loopCycles = -1;

        this.spriteAnimation_S.BuildUVAnim(this.spriteManager.PixelCoordToUVCoord(0, 2 * 90), this.spriteManager.PixelSpaceToUVSpace(25, 36),
                                            20, 1, 20, 40);
        this.spriteAnimation_S.name = "Walk_S";
        this.spriteAnimation_S.loopCycles = -1;

        this.spriteAnimation_SE.BuildUVAnim(this.spriteManager.PixelCoordToUVCoord(0, 2 * 144), this.spriteManager.PixelSpaceToUVSpace(25, 36),
                                            20, 1, 20, 40);
        this.spriteAnimation_SE.name = "Walk_SE";
        this.spriteAnimation_SE.loopCycles = -1;

        this.spriteAnimation_W.BuildUVAnim(this.spriteManager.PixelCoordToUVCoord(0, 2 * 54), this.spriteManager.PixelSpaceToUVSpace(25, 36),
                                            20, 1, 20, 40);
        this.spriteAnimation_W.name = "Walk_W";
        this.spriteAnimation_W.loopCycles = -1;

        this.spriteAnimation_NW.BuildUVAnim(this.spriteManager.PixelCoordToUVCoord(0, 2 * 36), this.spriteManager.PixelSpaceToUVSpace(25, 36),
                                            20, 1, 20, 40);
        this.spriteAnimation_NW.name = "Walk_NW";
        this.spriteAnimation_NW.loopCycles = -1;

        this.spriteAnimation_E.BuildUVAnim(this.spriteManager.PixelCoordToUVCoord(0, 2 * 126), this.spriteManager.PixelSpaceToUVSpace(25, 36),
                                            20, 1, 20, 40);
        this.spriteAnimation_E.name = "Walk_E";
        this.spriteAnimation_E.loopCycles = -1;

        this.spriteAnimation_NE.BuildUVAnim(this.spriteManager.PixelCoordToUVCoord(0, 2 * 108), this.spriteManager.PixelSpaceToUVSpace(25, 36),
                                            20, 1, 20, 40);
        this.spriteAnimation_NE.name = "Walk_NE";
        this.spriteAnimation_NE.loopCycles = -1;

        this.spriteAnimation_N.BuildUVAnim(this.spriteManager.PixelCoordToUVCoord(0, 2 * 18), this.spriteManager.PixelSpaceToUVSpace(25, 36),
                                            20, 1, 20, 40);
        this.spriteAnimation_N.name = "Walk_N";
        this.spriteAnimation_N.loopCycles = -1;

    	this.spriteAnimation_Fire.BuildUVAnim(this.spriteManager.PixelCoordToUVCoord(0, 2 * 169), this.spriteManager.PixelSpaceToUVSpace(25, 36),
                                            20, 1, 20, 40);
        this.spriteAnimation_Fire.name = "Fire";
        this.spriteAnimation_Fire.loopCycles = -1;

        // The names set above are the keys that PlayAnim looks up later.
        this.sprite.AddAnimation(this.spriteAnimation_N);
        this.sprite.AddAnimation(this.spriteAnimation_NE);
        this.sprite.AddAnimation(this.spriteAnimation_E);
        this.sprite.AddAnimation(this.spriteAnimation_SE);
        this.sprite.AddAnimation(this.spriteAnimation_S);
        this.sprite.AddAnimation(this.spriteAnimation_SW);
        this.sprite.AddAnimation(this.spriteAnimation_W);
        this.sprite.AddAnimation(this.spriteAnimation_NW);
    	this.sprite.AddAnimation(this.spriteAnimation_Fire);        

        // setDirectionAnimation measures from m_positionGameObject, so that field is refreshed
        // first.
        m_positionGameObject = this.gameObject.transform.position;
        setDirectionAnimation(target.transform.position);

        m_isAdded = true;
    }
	
	/// <summary>
	/// Runs once per figure, and later calls return early. It needs AddSprite to have run, because
	/// it uses the body and the sprite. Physics takes over, and collisions with the player's
	/// collider are ignored.
	/// </summary>
	public void setFlamer ()
	{
		if (isFlaming == true)
			return;

		isFlaming = true;
		m_timer = 0;
		setForce ();
		m_rigidBody.isKinematic = false;
		Physics.IgnoreCollision (m_boxCollider, GameManager.Instance.player.collider);
		sprite.PlayAnim ("Fire");
	}
	
	public void Update ()
	{
		if (isFlaming == true)
		{
			m_velocity = m_rigidBody.velocity;
			
			m_timer ++;

			// At 60 frames per second, 200 calls is a little over three seconds.
			if (m_timer > 200)
			{
				kill = true;
			}
			
			// Above -2 vertical speed the figure is still supported and keeps being pushed; below
			// -20 it is falling fast and is killed; in between, horizontal motion is stopped so it
			// drops straight down.
			if (m_velocity.y > -2)
				m_rigidBody.AddForce (new Vector3(m_forceX, 0, m_forceZ));
			else if (m_velocity.y < -20)
			{
				kill = true;
			}
			else
			{
				
				m_velocity = new Vector3(0, m_velocity.y, 0);
				m_rigidBody.velocity = m_velocity;			
			}
		}
		else
		{
			if (m_isAdded == true)
			{
				m_positionTarget = target.transform.position;
                m_positionGameObject = gameObject.transform.position;
                
                // This is a squared distance, so the threshold of 3 means within about 1.73 units.
                m_distance = (m_positionTarget - m_positionGameObject).sqrMagnitude;
	
                if (m_distance < 3)
                {
                    nextTarget = target;
	 
                    // Picks again until the choice differs from the current target, so a waypoint
                    // that lists itself is skipped; the waypoint just left can still be chosen.
                    while (target == nextTarget)
                    {
                        int randomTarget = Random.Range(0, target.connections.Length);
                        nextTarget = target.connections[randomTarget];
                    }
                    target = nextTarget;

                    setDirectionAnimation(target.transform.position);
                }
	
                // m_positionTarget was read before any retarget, so this call still steps toward
                // the old target, and the new one takes effect on the next call.
                m_direction = new Vector3(m_positionTarget.x - m_positionGameObject.x, 0, m_positionTarget.z - m_positionGameObject.z);
                m_direction = m_direction.normalized * speed;
	
                m_position = m_positionGameObject;
                m_position.x += m_direction.x;
                m_position.z += m_direction.z;
                // Only x and z change and the height is kept; the shadow follows in x and z at its
                // own height.
                m_position.y = m_positionGameObject.y;
	
                gameObject.transform.position = m_position;
                gameObjectShadow.transform.position = new Vector3(m_position.x, gameObjectShadow.transform.position.y, m_position.z);
			}
		}

	}
	
	/// <summary>
	/// Unity objects are destroyed and both sprites are removed from the manager before the
	/// references are cleared.
	/// </summary>
	public void destroy()
	{
		Object.Destroy(gameObject);
		Object.Destroy(gameObjectShadow);
		Object.Destroy(m_boxCollider);
		
		// The sprite fields are null when AddSprite returned early because there were no
		// waypoints.
		if (sprite != null)
		{
			spriteManager.RemoveSprite(sprite);
		}
		
		if (spriteShadow != null)
		{
			spriteManager.RemoveSprite(spriteShadow);
		}
		
		// Unity objects are tested with their boolean conversion, which is false for null or
		// destroyed objects.
		if (m_rigidBody)
		{
			Object.Destroy(m_rigidBody);
		}
		
		if (m_flamer)
		{
			Object.Destroy(m_flamer);
		}
		
		spriteAnimation_N = null;
    	spriteAnimation_NE = null;
    	spriteAnimation_E = null;
    	spriteAnimation_SE = null;
    	spriteAnimation_S = null;
    	spriteAnimation_SW = null;
    	spriteAnimation_W = null;
    	spriteAnimation_NW = null;
		
		sprite = null;
		spriteShadow = null;
		
		spriteManager = null;
		
	}
	
	/// <summary>
	/// Each horizontal component gets a magnitude from 4 to 14 and a random sign; for example, a
	/// Random.value of 0.5 gives 9.
	/// </summary>
	private void setForce ()
	{
		Debug.Log ("SetForce");
		m_forceX = Random.value * 10 + 4;
	
		if (Random.value > 0.5)
			m_forceX = -m_forceX;
		
		m_forceZ = Random.value * 10 + 4;
	
		if (Random.value > 0.5)
			m_forceZ = -m_forceZ;
	}

    /// <summary>
    /// Heading comes from Atan2(dx, dz): 0 along +Z and 90 along +X. Subtracting the camera's yaw
    /// makes the heading screen-relative, and integer division by 45 picks the sector. Example:
    /// heading 10 with yaw 30 gives -20, which wraps to 340, sector 7, NW.
    /// </summary>
    public void setDirectionAnimation(Vector3 a_target)
    {
        float x = a_target.x - this.m_positionGameObject.x;
        float y = a_target.z - this.m_positionGameObject.z;
        this.direction = Mathf.Atan2(x, y) * Mathf.Rad2Deg;

        int nDirection = (int)(this.direction - (int)this.camera.transform.eulerAngles.y);
        // Atan2 lies in -180..180 and yaw in 0..360, so the difference is at least -540 and at
        // most 180. The loop adds turns until the value is non-negative, leaving 0 to 359 and
        // sectors 0 to 7.
        while (nDirection < 0)
        {
            nDirection += 360;
        }

        // Truncation makes each sector begin at its direction: 0 to 44 is N, and 45 to 89 is NE.
        nDirection /= 45;

        // Each case skips an animation that is already running, so retargeting in the same
        // direction does not restart it.
        switch (nDirection)
        {
            case UnbelieverSprite.N:
                if (m_state == UnbelieverSprite.N)
                {
                    break;
                }
                sprite.PlayAnim("Walk_N");
                m_state = UnbelieverSprite.N;
                break;

            case UnbelieverSprite.NE:
                if (m_state == UnbelieverSprite.NE)
                {
                    break;
                }
                sprite.PlayAnim("Walk_NE");
                m_state = UnbelieverSprite.NE;
                break;

            case UnbelieverSprite.E:
                if (m_state == UnbelieverSprite.E)
                {
                    break;
                }
                sprite.PlayAnim("Walk_E");
                m_state = UnbelieverSprite.E;
                break;

            case UnbelieverSprite.SE:
                if (m_state == UnbelieverSprite.SE)
                {
                    break;
                }
                sprite.PlayAnim("Walk_SE");
                m_state = UnbelieverSprite.SE;
                break;

            case UnbelieverSprite.S:
                if (m_state == UnbelieverSprite.S)
                {
                    break;
                }
                sprite.PlayAnim("Walk_S");
                m_state = UnbelieverSprite.S;
                break;

            case UnbelieverSprite.SW:
                if (m_state == UnbelieverSprite.SW)
                {
                    break;
                }
                sprite.PlayAnim("Walk_SW");
                m_state = UnbelieverSprite.SW;
                break;

            case UnbelieverSprite.W:
                if (m_state == UnbelieverSprite.W)
                {
                    break;
                }
                sprite.PlayAnim("Walk_W");
                m_state = UnbelieverSprite.W;
                break;

            case UnbelieverSprite.NW:
                if (m_state == UnbelieverSprite.NW)
                {
                    break;
                }
                sprite.PlayAnim("Walk_NW");
                m_state = UnbelieverSprite.NW;
                break;

            default:
                break;
        }
    }
}
