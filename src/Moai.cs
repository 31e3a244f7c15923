using UnityEngine;
using System.Collections;

/// <summary>
/// A statue on the bowling level: the ball's first hit topples it and counts it.
/// </summary>
public class Moai : MonoBehaviour {
	
	// Nothing clears this between visits, so statues of scenes already left are skipped.
	private static ArrayList m_statues = new ArrayList();
	private bool m_toppled = false;
	private Quaternion m_rotation;
	
	void Awake() {
		m_statues.Add(this);
		m_rotation = transform.rotation;
	}
	
	void OnCollisionEnter(Collision collision) {
		if (m_toppled || collision.gameObject.name != Constants.PLAYER) return;
		
		m_toppled = true;
		transform.Rotate(new Vector3(90, 0, 0));
		GameManager.Instance.HandleMoaiCollision();
	}
	
	public static void resetAll() {
		foreach (Moai moai in m_statues)
		{
			if (!moai) continue;
			moai.m_toppled = false;
			moai.transform.rotation = moai.m_rotation;
		}
	}
}
