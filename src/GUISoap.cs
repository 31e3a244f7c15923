/*
 * Title-screen link button shown at start and hidden by SetDifficulty; a tap logs and opens an
 * external web page.
 */
using UnityEngine;

public class GUISoap : MonoBehaviour {
	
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
		Debug.Log ("STUDIO LINK");
		Application.OpenURL ("http://www.studio.example/games/");
		
    }
}
