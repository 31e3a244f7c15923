/*
 * Plays a short timed sequence: children are told to fade in, after two seconds to fade out, then
 * a second later the loader scene is opened with the title as its next scene.
 */
using UnityEngine;

public class CreditsManager : MonoBehaviour {
	
	void Awake()
	{
	}
	
	// Use this for initialization
	void Start () 
	{
		
		gameObject.BroadcastMessage ("FadeIn",null,SendMessageOptions.DontRequireReceiver);
		Invoke("fadeOut",2.0f);
	}
	
	void fadeOut()
	{
		gameObject.BroadcastMessage ("FadeOut",null,SendMessageOptions.DontRequireReceiver);
		Invoke ("playTitle", 1.0f);
	}
	
	void playTitle()
	{
		LoadScreenManager.nextLevel = "02_Title";
		Application.LoadLevel("05_loader");
	}
}
