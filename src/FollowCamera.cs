/*
 * Holds the camera height units above a target each late frame, easing it along z between directly
 * over the target and distance units behind it; pause and resume freeze it, and RevealWellDone
 * slows the easing.
 */
using UnityEngine;

public class FollowCamera : MonoBehaviour {
	
	public float distance   = 10f;
    public float height     = 20f;
	public Transform target;
	public float targetHeight;
	private float velocity = 0.05f;
	private float offset;
	
	private bool m_pause;
	
	// Use this for initialization
	void Start () {
		offset = distance;
	}
	
	public void pause() {
		m_pause=true;
	}
	
	public void resume(){
		m_pause=false;
	}
	
	public void RevealWellDone() {
		velocity = 0.001f;
	}
	
	// Update is called once per frame
	void LateUpdate () {
		if(!target || m_pause) return;
		
		Vector3 position = target.position;
		
		Vector3 velo = target.rigidbody.velocity;
		if(velo.sqrMagnitude > 1) velo.Normalize ();
		
		
		if(velo.z > 0 && offset < distance) {
			offset += velocity;
		} else if(velo.z < 0 && offset > 0) {
			offset -= velocity;
		}
		
		// With distance 10, an offset of 10 gives no z lag and an offset of 0 puts the camera 10
		// units behind.
		position.z += offset - distance;
		position.y += height;
		
		transform.position = position;
	}
}
