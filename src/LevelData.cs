using UnityEngine;

/// <summary>
/// One island: what the screens show of it, the scene that plays it, and its targets and clocks.
/// </summary>
public class LevelData
{
	public string title;
	public string description;
	public string levelObjective;
	public string levelName;
	public Vector3 startPosition;
	public float speed;
	public int unbelieversTarget;
	public int followersTarget;
	public int buildingsTarget;
	public int moaiTarget;
	public float levelTimeEasy;
	public float levelTimeMedium;
	public float levelTimeHard;
	// Seconds between time pickups; 0 gives none.
	public int timeBonusRepeat;
}
