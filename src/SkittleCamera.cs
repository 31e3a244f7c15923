using UnityEngine;

public class SkittleCamera : MonoBehaviour {

	// Use this for initialization
	public Transform target;
	void Start () {
	}
	
	public float height;
	public float distance;
	public float min, max;
	Quaternion currentRotation;
	
	// Update is called once per frame
	void LateUpdate () {
		if(!target) return;

		Vector3 position = target.position;
		
		//this is how we can correct the camera positioning when it starts out of place...this
		//corrects it with the rotation of the cannonball launcher with regard to the camera...this ensures
		// a smooth intitial transition
		currentRotation = Quaternion.Euler(0, transform.eulerAngles.y, 0);
		// Steps back along the camera's own heading.
		position -= currentRotation * Vector3.forward * distance;
		position.y += height;
		
		// Z is clamped to min..max, so the camera stops following past those bounds.
		position.z = Mathf.Clamp(position.z, min, max);
		
		transform.position = position;
	}
}
