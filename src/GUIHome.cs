/*
 * Passes a tap to the level-select manager's home handler.
 */
using UnityEngine;

public class GUIHome: MonoBehaviour {

	private GUIQuadObj thisObj;

    void Awake()
    {
    }

    void Start()
    {
    }

    void onGUIDown(iPhoneTouch pTouch)
    {
		LevelSelectManager.Instance.HandleHomeClick ();
    }
}
