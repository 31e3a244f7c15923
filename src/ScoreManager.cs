/*
 * On start, lists each level's best time and title, one per line, then scales the Background
 * object by the aspect factor plus an 8-pixel margin.
 */
using UnityEngine;

public class ScoreManager : MonoBehaviour {
	public GUIText textScores;
	public AudioSource click;
	private LevelData m_levelData;
	
	// Use this for initialization
	void Start () {
		textScores.text = string.Empty;
		
		for(int i=0; i<Level.Instance().levelData.Count; i++) {
			float bestTime = (float)Level.Instance().levelTimes[i];
			m_levelData =  (LevelData)Level.Instance().levelData[i];
			// For example, a best time of 7.5 prints as 07.50.
			textScores.text += bestTime.ToString("00.00") + " " + m_levelData.title + "\n";
		}
		
		Transform background = GameObject.Find("Background").transform;
		
		float inset = 8;
		float newX = UiFix.getAR_x() + (inset / Screen.width);
		background.localScale = new Vector3 (newX, (1.0f + (inset / Screen.height)), 1);
	}
}
