/*
 * Resume button that starts hidden, is shown by onPause and hidden by onResume; Awake fetches the
 * quad so Start can hide it, and a tap calls GameManager's resume handler.
 */
using UnityEngine;

public class GUIResume : MonoBehaviour {
	
	private GUIQuadObj thisObj;
	
	// Use this for initialization
	void Awake() {
		thisObj = (GUIQuadObj)gameObject.GetComponent(typeof(GUIQuadObj));
	}

    void Start()
    {
		thisObj.Visible = false;
    }
	
	public void onPause() {
		thisObj.Visible = true;
	}
	
	public void onResume() {
		thisObj.Visible = false;
	}

    void onGUIDown(iPhoneTouch pTouch)
    {
		Debug.Log ("Click");
		GameManager.Instance.HandleResumeClick();	
    }
}
