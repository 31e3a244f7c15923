/*
 * Intro panel whose tap starts the game through GameManager; GameBegun then hides it and stops it
 * taking input.
 */
using UnityEngine;

public class GUIIntroPanel : MonoBehaviour {
	
	private GUIQuadObj thisObj;
	
	// Use this for initialization
	void Awake() {
		thisObj = (GUIQuadObj)gameObject.GetComponent(typeof(GUIQuadObj));
	}

    public void GameBegun()
    {
		thisObj.Visible = false;
		thisObj.Enabled = false;
    }

    void onGUIDown(iPhoneTouch pTouch)
    {
		GameManager.Instance.Begin();	
    }
}
