/*
 * Gives the screen aspect ratio relative to 3:2; for example, 16:9 gives about 1.19.
 */
using UnityEngine;

public class UiFix : MonoBehaviour {

	public static float getAR_x() {
		float normalAR = 1.5f;
		float curAR = Screen.width / (float)Screen.height;
		float arDiff = curAR/normalAR;
		
		return arDiff;
	}
	
}
