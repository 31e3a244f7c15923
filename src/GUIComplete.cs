/*
 * On tap, plays a click if sound is on, then points the loader at the title scene and loads the
 * loader scene.
 */
using UnityEngine;

public class GUIComplete : MonoBehaviour {
	
	public	AudioSource 		click;
	
	// Use this for initialization
	void Awake () {
	}
	
	// Use this for initialization
	void Start () {
	}
	
	void onGUIDown(iPhoneTouch pTouch) {
        if (AudioManager.soundEnabled)
            if(click) click.Play ();
		
		LoadScreenManager.message = string.Empty;
		LoadScreenManager.nextLevel = "02_Title";
		Application.LoadLevel("05_loader");
	}
}
