/*
 * A tap plays the click if one is assigned, turns sound on and asks AudioManager to move on.
 */
using UnityEngine;

public class GUIYes : MonoBehaviour {

	public 	AudioSource 		click;
	private GUIQuadObj 			thisObj;
	
	// Use this for initialization
	void Awake() {
		Debug.Log ("Awake GUIYes");
	}

    void onGUIDown(iPhoneTouch pTouch)
    {
		if(click) click.Play();
		AudioManager.soundEnabled = true;
		AudioManager.Instance.NextLevel();
    }
}
