/*
 * Builds the map marker for one island: a label, an optional smoke effect and a trigger collider
 * on a new object at the island's position. It is not a component, so its owner sets the prefab
 * fields, calls AddItem, calls Update each frame and calls destroy to remove it.
 */
using UnityEngine;

public class IslandDisplay {
	
	public int id;
	public ParticleEmitter particles;
	public GUIText guiTextPrefab;
	public GameObject prefabSmoke;
	public string name;
	public Sprite sprite;
	public GameObject gameObject;
	
	public bool locked = true;
	
	private GameObject m_volcano;
	private GUIText m_guiText;
	private BoxCollider m_boxCollider;
	private Camera m_camera;
	private Vector3 m_position;
	private Island m_island;
	
	public IslandDisplay() {
		m_camera = Camera.main;
	}
	
	public void AddItem(Island a_island) {
		
		m_island = a_island;
		id = m_island.id;
		
		// Island 0 always starts unlocked.
		if(id == 0) {
			locked = false;
		}
		
		// A stored 1 unlocks the island and makes it Level's next level, so when several are
		// unlocked the last one added wins.
		if(PlayerPrefs.GetInt("island" + id) == 1) {
			locked = false;
			Level.Instance().nextLevel = id;
			
		}
		
		Debug.Log ("Checking For Unlocked " + id + " : " + PlayerPrefs.GetInt("island" + id));
		
		//controls our name of each island converted from data..I'm a 
		//little tired of setting these up manually.
		LevelData tmpLevelData = (LevelData)Level.Instance().levelData[id];
		name = tmpLevelData.title;
		
		float x = m_island.transform.position.x;
		float y = m_island.transform.position.y;
		float z = m_island.transform.position.z;
		
		Vector3 position = new Vector3(x, y, z);
		
		gameObject = new GameObject("Island");
		gameObject.transform.position = position;
		
		m_guiText = (GUIText)GameObject.Instantiate(guiTextPrefab, position, Quaternion.identity);
		
		//display the name of the island if 
		//level has been unlocked
		if(locked) {
			m_guiText.text="© " + name;
		} else {
			m_guiText.text= name;
			
			Vector3 pos = new Vector3(position.x, (position.y-1), position.z);
			
			m_volcano = (GameObject)GameObject.Instantiate(prefabSmoke, pos, Quaternion.identity);
		}
		
		gameObject.AddComponent("BoxCollider");	
		m_boxCollider = (BoxCollider)gameObject.GetComponent("BoxCollider");
		m_boxCollider.size = new Vector3(2f, 1f, 0.5f);
		m_boxCollider.transform.position = position;
		m_boxCollider.isTrigger = true;
		
	}
	
	public void Update() {
		
		Vector3 screenPos = m_camera.WorldToScreenPoint(gameObject.transform.position);
		float x = (screenPos.x)/Screen.width;
		// The label goes to viewport coordinates, nudged up by 0.05 of the screen height; a
		// negative z means the island is behind the camera, so the label is hidden.
		float y = ((screenPos.y)/Screen.height)+0.05f;
		
		if(screenPos.z < 0) {
			m_guiText.enabled = false;
		} else {
			m_guiText.enabled = true;
		}
		
		m_guiText.transform.position = new Vector3(x, y, 1);
		
		Vector3 direction = m_camera.transform.position - gameObject.transform.position;
		
		// Keeping only the height difference makes LookAt aim at the camera's x and z but the
		// island's own height, so the object turns only about y; e.g. camera (0,10,-5) and island
		// (3,0,2) give target (0,0,-5).
		direction.x = 0.0f;
		direction.z = 0.0f;
		
		gameObject.transform.LookAt(m_camera.transform.position - direction);
	}
	
	public void destroy() {
		if(m_volcano) GameObject.Destroy(m_volcano);
		GameObject.Destroy(gameObject);
		GameObject.Destroy(m_boxCollider);
	}
}
