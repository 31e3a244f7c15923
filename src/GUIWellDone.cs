using UnityEngine;

/// <summary>
/// Shown and hidden together with the tap-to-continue button.
/// </summary>
public class GUIWellDone : MonoBehaviour {
	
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
}
