using UnityEngine;

public class GUITiltGraphic : MonoBehaviour {
	
	private GUIQuadObj thisObj;
	
	// Use this for initialization
	void Awake () {
		thisObj = (GUIQuadObj)gameObject.GetComponent(typeof(GUIQuadObj));
	}
	
	// Use this for initialization
	void Start () {
		// Only the first level keeps the tilt hint visible.
		if(Level.Instance().currentLevel != 0) thisObj.Visible = false;
	}
}
