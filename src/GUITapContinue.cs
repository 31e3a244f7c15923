/*
 * Continue prompt shown by RevealWellDone and hidden by HideWellDone; a tap is passed to
 * GameManager's continue handler.
 */
using UnityEngine;

public class GUITapContinue : MonoBehaviour {
	private GUIQuadObj thisObj;
	
	// Use this for initialization
	void Awake () {
		thisObj = (GUIQuadObj)gameObject.GetComponent(typeof(GUIQuadObj));
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	public void RevealWellDone(){
		thisObj.Visible = true;
	}
	
	public void HideWellDone(){
		thisObj.Visible = false;
	}

    void onGUIDown(iPhoneTouch pTouch)
    {
		GameManager.Instance.HandleContinueClick();
    }
}
