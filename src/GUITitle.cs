using UnityEngine;

/// <summary>
/// Title graphic that hides when the difficulty buttons appear.
/// </summary>
public class GUITitle : MonoBehaviour {
	
	private GUIQuadObj thisObj;
	
	// Use this for initialization
	void Awake () {
		thisObj = (GUIQuadObj)gameObject.GetComponent(typeof(GUIQuadObj));
	}
	
	// Use this for initialization
	void Start () {
		thisObj.Enabled = true;
		thisObj.Visible = true;
	}
	
	public void SetDifficulty() {
		thisObj.Enabled =false;
		thisObj.Visible = false;
	}
	
}
