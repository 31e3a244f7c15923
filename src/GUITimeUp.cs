using UnityEngine;

/// <summary>
/// Hidden again by HideGameOver, the same message that clears the retry button.
/// </summary>
public class GUITimeUp : MonoBehaviour {
	
	private GUIQuadObj thisObj;
	
	// Use this for initialization
	void Awake () {
		thisObj = (GUIQuadObj)gameObject.GetComponent(typeof(GUIQuadObj));
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	public void RevealTimeUp(){
		thisObj.Visible = true;
	}
	
	public void HideGameOver(){
		thisObj.Visible = false;
	}
}
