/*
 * Keeps a static handle to this instance and a global sound switch, builds and initialises a Level
 * on wake, and can destroy every scene object before loading the title scene.
 */
using UnityEngine;
 
public class AudioManager : MonoBehaviour 
{
	public static AudioManager Instance;
    public static bool soundEnabled = true;
	void Awake()
	{
		
		Instance = this;
		Level level = new Level();
		level.Init();
	}
		
	// Use this for initialization
	void Start () 
	{

	}
	
	public void NextLevel()
	{
		Destroy();
		Application.LoadLevel("02_Title");
	}
	
	public void Destroy()
	{
		GameObject[] objects = (GameObject[])GameObject.FindObjectsOfType(typeof(GameObject));
		foreach (GameObject gameObject in objects)
		{
			Destroy(gameObject);
		}
	}
}
