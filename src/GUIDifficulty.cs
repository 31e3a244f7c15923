/*
 * Hidden difficulty button that SetDifficulty reveals; a tap stores its difficulty string on Level
 * and asks a parent object to run PlayGame, with no error if none has it.
 */
using UnityEngine;

public class GUIDifficulty : MonoBehaviour {

	public string difficulty;
	private GUIQuadObj thisObj;
	// Use this for initialization
	void Awake () {
		thisObj = (GUIQuadObj)gameObject.GetComponent(typeof(GUIQuadObj));
	}
	
	void Start() {
		thisObj.Enabled = false;
		thisObj.Visible = false;
	}
	
	public void SetDifficulty() {
		thisObj.Visible = true;
		thisObj.Enabled = true;
	}
	
	void onGUIDown(iPhoneTouch pTouch) {
		Level.Instance().difficulty = difficulty;
		gameObject.SendMessageUpwards("PlayGame", null, SendMessageOptions.DontRequireReceiver);
	}
	
}
