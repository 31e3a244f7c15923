/*
 * A tap turns sound off for the game and asks AudioManager to move on.
 */
using UnityEngine;

public class GUINo : MonoBehaviour {
	
	private GUIQuadObj thisObj;
	// Use this for initialization
	void Awake() {
		Debug.Log ("Awake GUINo");
	}

    void onGUIDown(iPhoneTouch pTouch)
    {
		Debug.Log ("Audio No");
		AudioManager.soundEnabled = false;
		AudioManager.Instance.NextLevel();
    }

}
