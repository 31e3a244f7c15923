/*
 * Menu button shown by onPause and hidden by onResume, which both need Start to have fetched the
 * quad first; a tap goes to GameManager.
 */
using UnityEngine;

public class GUIMainMenu : MonoBehaviour {
	
	private GUIQuadObj thisObj;
	
	// Use this for initialization
	void Awake() {}
	
	void Start () {
		thisObj = (GUIQuadObj)gameObject.GetComponent(typeof(GUIQuadObj));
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
		GameManager.Instance.HandleMenuClick();	
    }
}
