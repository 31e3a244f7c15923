/*
 * Game-over panel toggled by RevealGameOver and HideGameOver; Awake disables it at once so it
 * takes no input before it is revealed.
 */
using UnityEngine;

public class GUIGameOver : MonoBehaviour {
	
	private GUIQuadObj thisObj;
	
	// Use this for initialization
	void Awake () {
		thisObj = (GUIQuadObj)gameObject.GetComponent(typeof(GUIQuadObj));
		thisObj.Enabled = false;
	}
	
	// Use this for initialization
	void Start () {
	}
	
	public void RevealGameOver() {
		thisObj.Enabled = true;
		thisObj.Visible = true;
	}
	
	public void HideGameOver() {
		thisObj.Enabled = false;
		thisObj.Visible = false;
	}
}
