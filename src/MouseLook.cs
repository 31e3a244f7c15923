/*
 * Turns the object toward a rotation taken from the mouse's screen position. The turn is measured
 * from the rotation the object had at Start, and each frame eases part of the way from the current
 * rotation.
 */
using UnityEngine;

public class MouseLook : MonoBehaviour {
	
	public enum RotationAxes { MouseXAndY = 0, MouseX = 1, MouseY = 2 }
	public RotationAxes axes = RotationAxes.MouseXAndY;
	public float sensitivityX = 10F;
	public float sensitivityY = 10F;
	
	public float minimumX = -360F;
	public float maximumX = 360F;
	
	public float minimumY = -359F;
	public float maximumY = 359F;
	
	float rotationX = 0F;
	float rotationY = 0F;
	
	private Quaternion originalRotation;
	
	void Update ()
	{
			// Screen position maps linearly to degrees: a pointer at mid-width gives 180 degrees
			// of yaw, and one at the right edge gives 360.
			rotationX = (Input.mousePosition.x / Screen.width) * 360f;
			rotationY = (Input.mousePosition.y / Screen.height) * 360f;
			
			Debug.Log(rotationX);
			
			rotationX = ClampAngle (rotationX, minimumX, maximumX);
			rotationY = ClampAngle (rotationY, minimumY, maximumY);
			
			Quaternion xQuaternion = Quaternion.AngleAxis (rotationX, Vector3.up);
			Quaternion yQuaternion = Quaternion.AngleAxis (rotationY, Vector3.left);
			
			// Interpolating by Time.deltaTime covers only a fraction of the gap each frame, so the
			// object trails the pointer.
			transform.rotation = Quaternion.Slerp(transform.rotation, originalRotation * xQuaternion * yQuaternion, Time.deltaTime);
	}
	
	void Start ()
	{
			originalRotation = transform.rotation;
	}
	
	/// <summary>
	/// Shifts by one turn at most once, so 400 becomes 40, but 800 becomes 440 and is then clamped
	/// to max.
	/// </summary>
	public static float ClampAngle (float angle, float min, float max)
	{
		if (angle < -360F)
			angle += 360F;
		if (angle > 360F)
			angle -= 360F;
		return Mathf.Clamp (angle, min, max);
	}
}
