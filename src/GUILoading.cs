/*
 * Loading indicator shown from Start; each call sets visibility and starts a looping half-second
 * cubic-eased move, to (170, 380) when revealing and to (170, 500) when hiding, with rotation held
 * at zero.
 */
using UnityEngine;

public class GUILoading : MonoBehaviour {
	
	private GUIQuadObj thisObj;
	
	// Use this for initialization
	void Awake() {
		thisObj = (GUIQuadObj)gameObject.GetComponent(typeof(GUIQuadObj));
	}

    void Start()
    {
		RevealLoading();
    }
	
	public void RevealLoading() {
		thisObj.Visible = true;
		thisObj.AnimateTo(0.5f, null, null, null, "Location", new Vector2(170, 380), "Rotation", 0f, "easing", Ani.AnimationEasingType.CubicEasing);
		thisObj.StartAnimation(Ani.Animate.Loop);
	}
	
	public void HideLoading() {
		thisObj.Visible = false;
		thisObj.AnimateTo(0.5f, null, null, null, "Location", new Vector2(170, 500), "Rotation", 0f, "easing", Ani.AnimationEasingType.CubicEasing);
		thisObj.StartAnimation(Ani.Animate.Loop);
	}
}
