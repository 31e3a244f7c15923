/*
 * Title-screen play button shown at start and hidden by SetDifficulty; a tap asks a parent to run
 * HandleDifficulty, and a missing receiver is reported as an error.
 */
using UnityEngine;

public class GUIPlay : MonoBehaviour {
	
	private GUIQuadObj thisObj;
	
	// Use this for initialization
	void Awake() {
		thisObj = (GUIQuadObj)gameObject.GetComponent(typeof(GUIQuadObj));
	}
	
	void Start() {
		thisObj.Enabled = true;
		thisObj.Visible = true;
	}
	
	public void SetDifficulty() {
		thisObj.Enabled =false;
		thisObj.Visible = false;
	}

    void onGUIDown(iPhoneTouch pTouch)
    {
		gameObject.SendMessageUpwards("HandleDifficulty", null, SendMessageOptions.RequireReceiver);
		
    }
}
