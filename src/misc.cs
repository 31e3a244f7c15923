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
