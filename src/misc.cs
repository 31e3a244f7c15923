/// <summary>
/// Reproduces an iPhone-style input API on top of UnityEngine.Input. iPhoneInput.touchCount
/// forwards the current touch count, and GetTouch copies a Touch field by field into an
/// iPhoneTouch, shifting its phase by one so it fits the enums here. iPhoneSettings holds one
/// static flag.
/// </summary>
public enum iPhoneTouchPhase
{
	Began = 1,
	Moved = 2,
	Stationary = 3,
	Ended = 4,
	Canceled = 5
}
 
public struct iPhoneTouch
{
	public int fingerId;
	public UnityEngine.Vector2 position;
	public UnityEngine.Vector2 positionDelta;
	public float timeDelta;
	public int tapCount;
	public iPhoneTouchPhase phase;
} 
 
public enum iPhoneOrientation
{
	Unknown = 1,
	Portrait = 2,
	PortraitUpsideDown = 3,
	LandscapeLeft = 4,
	LandscapeRight = 5,
	FaceUp = 6,
	FaceDown = 7
} 
 
public enum iPhoneScreenOrientation
{
	Unknown = 1,
	Portrait = 2,
	Landscape = 3
} 

public class iPhoneInput
{
	public static int touchCount
	{
		get { return UnityEngine.Input.touchCount; }
	}
	
	/// <summary>
	/// Valid indices run from 0 to touchCount minus 1, and are read within the same frame.
	/// </summary>
	public static iPhoneTouch GetTouch(int index)
	{
		UnityEngine.Touch touch = UnityEngine.Input.GetTouch(index);
		iPhoneTouch iTouch = new iPhoneTouch();
		iTouch.fingerId = touch.fingerId;
		iTouch.position = touch.position;
		iTouch.positionDelta = touch.deltaPosition;
		iTouch.timeDelta = touch.deltaTime;
		iTouch.tapCount = touch.tapCount;
		// iPhoneTouchPhase counts from 1, TouchPhase from 0.
		iTouch.phase = (iPhoneTouchPhase)((int)touch.phase + 1);
		// For example, TouchPhase.Ended (3) becomes iPhoneTouchPhase.Ended (4).
		return iTouch;
	}
}

public class iPhoneSettings
{
	public static bool screenCanDarken = true;
}
