/*
 * Stretches a background to the screen's aspect ratio on start and, only when a network is
 * reachable, places a close button in the top-right corner and loads a more-games panel over the
 * rest of the screen.
 */
using UnityEngine;

public class AudioYesNoFixes : MonoBehaviour {
	
	public Transform background;
	
	// Use this for initialization
	void Start () {
		
		float inset = 4.0f;
		float x = UiFix.getAR_x() + inset / Screen.width;
		background.transform.localScale = new Vector3 (x, 1 + inset / Screen.height, 1.0f);
		
		//More Games
		if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork
		|| Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
		{

			float xy = 16;
			SoapMoreGames.node.posCloseButton.x = Screen.width - SoapMoreGames.node.widthCloseButton/2 - xy;
			SoapMoreGames.node.posCloseButton.y = xy + SoapMoreGames.node.widthCloseButton/2;

			// The panel keeps a 16-pixel margin on each side plus room for the button: on 480 by
			// 320 with a 40-wide button it is 392 by 288.
			Rect others_rect = new Rect(xy, xy, Screen.width-3*xy - SoapMoreGames.node.widthCloseButton, Screen.height - 2*xy); 
			SoapMoreGames.Load(others_rect);
		
		}
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
