/*
 * Keeps an overlay hidden and fully transparent until FadeOverlay, then raises its alpha by 0.1
 * per physics step, so it reaches 1 after ten steps and stops there.
 */
using UnityEngine;

public class GUIBackground : MonoBehaviour {
	
	private GUIQuadObj thisObj;
	private bool m_fadedIn;
	private bool m_fade;
	
	// Use this for initialization
	void Awake() {
		
		thisObj = (GUIQuadObj)gameObject.GetComponent(typeof(GUIQuadObj));
	}
	
	void Start () {
		Color tint = thisObj.Tint;
		tint.a = 0;
		thisObj.Tint = tint;
		
		thisObj.Visible = false;
	}
	
	public void FadeOverlay() {
		Debug.Log ("Heard FadeOverlay()");
		m_fade = true;
		thisObj.Visible = true;
	}
	
	void FixedUpdate() {
		if(!m_fade) return;
		
		Color tint = thisObj.Tint;
		
		if(!m_fadedIn) {
			tint.a += 0.1f;
			// Clamping also sets m_fadedIn, so later steps skip the tint write.
			if(tint.a >= 1.0f) {
				tint.a = 1.0f;
				m_fadedIn = true;
			}
			thisObj.Tint = tint;
		}
	}
}
