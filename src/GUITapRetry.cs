/*
 * Retry prompt revealed for both game over and time up, each logging the call, and hidden by
 * HideGameOver; a tap is passed to GameManager's retry handler.
 */
using UnityEngine;

public class GUITapRetry : MonoBehaviour {
	
	private GUIQuadObj thisObj;
	
	// Use this for initialization
	void Awake () {
		thisObj = (GUIQuadObj)gameObject.GetComponent(typeof(GUIQuadObj));
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	public void RevealGameOver(){
		Debug.Log ("-> GUITapRetry RevealGameOver() Called ");
		thisObj.Visible = true;
	}
	
	public void RevealTimeUp(){
		Debug.Log ("-> GUITapRetry RevealTimeUp() Called ");		
		thisObj.Visible = true;
	}
	
	public void HideGameOver(){
		thisObj.Visible = false;
	}

    void onGUIDown(iPhoneTouch pTouch)
    {
		GameManager.Instance.HandleRetryClick();
    }
}
