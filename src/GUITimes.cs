/*
 * Best-times button shown at start and hidden by SetDifficulty; a tap asks a parent to run
 * BestTimes, such as TitleManager's, with no error if none has it.
 */
using UnityEngine;

public class GUITimes : MonoBehaviour {
	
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
		gameObject.SendMessageUpwards("BestTimes", SendMessageOptions.DontRequireReceiver);
		
    }
}
