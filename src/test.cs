/*
 * Opens the more-games view at start and logs when it is closed.
 */
using UnityEngine;

public class test : MonoBehaviour {
	
	void Start () {
		float pad = 32f;
		// Uses 32-pixel margins with 60 extra at the top.
		Rect screenArea = new Rect(pad,pad+60f,Screen.width-2f*pad,Screen.height-2f*pad-60f);
		SoapMoreGames.Load(screenArea,OnMoreGamesClosed);
	}

	void OnMoreGamesClosed(){
		Debug.Log ("Closed More Games View");
	}
}
