using UnityEngine;

/// <summary>
/// The loader scene: shows the message the last scene left, then opens the scene it named.
/// </summary>
public class LoadScreenManager : MonoBehaviour {
	
	public static string message = string.Empty;
	public static string nextLevel = "02_Title";
	public GUIText textMessage;
	public float delay = 1.0f;
	
	void Start () {
		textMessage.text = message;
		// GUILoading animates meanwhile.
		Invoke("loadNext", delay);
	}
	
	void loadNext() {
		Application.LoadLevel(nextLevel);
	}
}
