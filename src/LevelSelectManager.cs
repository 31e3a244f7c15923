/*
 * Shows the islands as a 3D level-select screen: Start builds one display per island and aims the
 * camera at the island of the next level, and Update turns the camera with a decaying swipe and
 * treats slow taps as a choice. Tapping an unlocked island makes it the current level and hands
 * its description and scene name to the loader scene; leaving tears down the displays, the island
 * list and every GameObject.
 */
using UnityEngine;
using System.Collections;

public class LevelSelectManager : MonoBehaviour {
    
	public static LevelSelectManager Instance;
	public GUIText guiTextPrefab;
	public GameObject prefabSmoke;
	public AudioSource click;
	private ArrayList	m_islandDisplayArray;
	private IslandDisplay m_islandDisplay;
	private	Camera	m_camera;
	private ArrayList m_islandNames;
	private RaycastHit m_hit;
	private Transform target;
 	private Vector3 m_touchStart;
	private Vector3 m_touchEnd;
	private float m_touchTimeStart;
	private float m_distance;
	/// <summary>
	/// Swipe gain; a larger value turns the camera further per pixel of finger movement.
	/// </summary>
	public float speed = 2.5f;
	/// <summary>
	/// Turn rate in degrees per second about the world up axis, built from finger movement and
	/// decaying each frame.
	/// </summary>
	private float m_swipeForce;
	/// <summary>
	/// Load time, used by the quarter-second input guard in Update.
	/// </summary>
	private float m_startTime;
    void Awake()
	{
		
		Instance = this;
		m_islandDisplayArray = new ArrayList();
		m_camera = Camera.main;
		m_startTime = Time.time;
	}
	
	// Use this for initialization
	void Start ()
	{
		m_islandDisplayArray = new ArrayList();
		CreateIslandSprites(); 
		
		if (Application.isEditor)
		{
			// Only in the editor, physics steps run every 0.01 seconds.
			Time.fixedDeltaTime = 0.01f;
		}
	}
	
	void CreateIslandSprites()
	{
		// Sorted so displays are built in the islands' compare order and line up with the
		// Island.islands indices used in Update.
		Island.islands.Sort();
		
		bool complete = false;

		foreach (Island island in Island.islands)
		{
			m_islandDisplay = new IslandDisplay();
			m_islandDisplay.guiTextPrefab = guiTextPrefab;
			m_islandDisplay.prefabSmoke = prefabSmoke;
			m_islandDisplay.id = island.id;
			m_islandDisplay.AddItem (island);
			m_islandDisplayArray.Add(m_islandDisplay);
			
			// The island whose id equals Level.nextLevel becomes the camera target, so the view
			// opens on the next level.
			if (m_islandDisplay.id == Level.Instance().nextLevel)
			{
				target = island.transform;
			}
		}
		
		// A fixed starting pose, after which LookAt swings the camera onto the target island.
		Camera.main.transform.position = new Vector3(-0.7109144f,2.068839f,3.68154f);
		Camera.main.transform.rotation = Quaternion.Euler(new Vector3 (8.419405f, 207.5139f, 0.0f));
		m_camera.transform.LookAt(target);
		
		m_swipeForce = 0.0f;
	}
	
	void Update ()
	{
		//hack fix to stop what appears to be some sort of event errant click on load
		if (Time.time - m_startTime < 0.25f)
		{
			return;
		}
		
		if (iPhoneInput.touchCount > 0)
		{
			iPhoneTouch touch = iPhoneInput.GetTouch(0);
			
			if (touch.phase == iPhoneTouchPhase.Began || touch.phase == iPhoneTouchPhase.Moved)
			{
				// Movement adds at 80% while touching and in full on lift; speed 2.5, a 20-pixel
				// delta and a 0.02 s frame add 0.8 while moving.
				m_swipeForce += touch.positionDelta.x * Time.deltaTime *speed *0.8f;
			}
			
			if (touch.phase == iPhoneTouchPhase.Ended || touch.phase == iPhoneTouchPhase.Canceled)
			{
				m_swipeForce += touch.positionDelta.x * Time.deltaTime *speed;
			}
			
			Ray ray = m_camera.ScreenPointToRay(touch.position);
			
        	// A tap counts when the finger lifts, and only while the swipe is slow (force below about
        	// 4.5), so a swipe is not read as choosing an island.
        	if (touch.phase == iPhoneTouchPhase.Ended && Physics.Raycast(ray, out m_hit, 1000) && (m_swipeForce * m_swipeForce) < 20.0f)
			{
				HandleTap(m_hit.collider.gameObject);
			}
		}
		
		// A 12% decay per frame: a force of 10 falls to 8.8 after one frame and under the cutoff
		// after about 27.
		m_swipeForce *= 0.88f;
		
		// A square below 0.1 means under about 0.32 either way; snapping to zero ends the slow
		// drift.
		if ((m_swipeForce * m_swipeForce) < 0.1)
		{
			m_swipeForce = 0.0f;
		}
		// A positive force, from the finger moving right, turns the camera by negative degrees
		// about world up, scaled by frame time.
		m_camera.transform.Rotate(Vector3.up * (-m_swipeForce) * Time.deltaTime, Space.World);
		
		// Relies on the display list matching Island.islands in length, as built in
		// CreateIslandSprites.
		for (int n = 0; n < Island.islands.Count; n++)
		{
			m_islandDisplay = (IslandDisplay)m_islandDisplayArray[n];
			m_islandDisplay.Update();
		}
	}
	
	private void HandleTap(GameObject gameObject)
	{
		for (int n = 0; n < m_islandDisplayArray.Count; n++)
		{
			m_islandDisplay = (IslandDisplay)m_islandDisplayArray[n];
			// Taps on locked islands do nothing.
			if (gameObject == m_islandDisplay.gameObject && m_islandDisplay.locked == false)
			{
				if (AudioManager.soundEnabled &&  click != null)
				{
					click.Play();
				}
				
				// The island's id also serves as the index into Level.levelData.
				Level.Instance().currentLevel =  m_islandDisplay.id;
				LevelData levelData = ( LevelData) Level.Instance().levelData[Level.Instance().currentLevel];
				Debug.Log("Clicked Button " + m_islandDisplay.id + " : " + m_islandDisplay.name + " :" +levelData.description + "  :" + levelData.levelName);
				// The loader gets the level's description as its message and the level's scene
				// name as the next scene.
				LoadScreenManager.message = levelData.description;
				LoadScreenManager.nextLevel = levelData.levelName;
				Destroy();
				Application.LoadLevel("05_loader");
			}
		}
	}
	
	public void HandleHomeClick ()
	{
		Destroy();
		LoadScreenManager.message = string.Empty;
		LoadScreenManager.nextLevel = "02_Title";
		Application.LoadLevel("05_loader");
	}
	
	void Destroy()
	{
		Debug.Log ("Destroy Called");
		int count = m_islandDisplayArray.Count;
		while( count > 0 )
		{
			count--;
			m_islandDisplay = (IslandDisplay) m_islandDisplayArray[count];
			m_islandDisplay.destroy();
		}
		Island.reset();
		
		// After the displays and island list, every GameObject in the scene is destroyed, this one
		// included.
		GameObject[] objects = (GameObject[])GameObject.FindObjectsOfType(typeof(GameObject));
		foreach (GameObject gameObject in objects)
		{
			Destroy(gameObject);
		}
	}
}
