/*
 * Pause button hidden at start, shown once the game begins or resumes, and hidden by any
 * end-of-round reveal, while HideGameOver shows it again. A tap hides it before passing to
 * GameManager's pause handler.
 */
using UnityEngine;

public class GUIPause : MonoBehaviour {
	
	private GUIQuadObj thisObj;
	
	// Use this for initialization
	void Awake() {
		thisObj = (GUIQuadObj)gameObject.GetComponent(typeof(GUIQuadObj));
	}

    void Start()
    {
		thisObj.Visible = false;
    }
	
	public void GameBegun() {
		thisObj.Visible = true;
	}

	public void onResume() {

		thisObj.Visible = true;
	}
	
	public void RevealGameOver() {
		HidePause ();
	}
	
	public void RevealTimeUp() {
		HidePause ();
	}
	
	public void RevealWellDone(){
		HidePause ();
	}
	
	public void HideGameOver(){
		onResume();
	}
	
	public void HidePause(){
		thisObj.Visible = false;
	}
	
	void onGUIDown(iPhoneTouch pTouch){
		HidePause ();
		GameManager.Instance.HandlePauseClick();

    }
}
