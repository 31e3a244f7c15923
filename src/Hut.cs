/*
 * Each building adds itself to a static list on Awake. Its first collision with the ball hides it
 * and reports to GameManager once. resetAll brings every listed hut back, and DestroyAll destroys
 * them all and empties the list.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// A building: the ball burns it down once; retry stands it again.
/// </summary>
public class Hut : MonoBehaviour {
	
	private static ArrayList m_huts = new ArrayList();
	private bool m_burnt = false;
	
	void Awake() {
		m_huts.Add(this);
	}
	
	void OnCollisionEnter(Collision collision) {
		if (m_burnt || collision.gameObject.name != Constants.PLAYER) return;
		
		m_burnt = true;
		gameObject.active = false;
		GameManager.Instance.HandleHutDestroyed();
	}
	
	public static void resetAll() {
		foreach (Hut hut in m_huts)
		{
			hut.m_burnt = false;
			hut.gameObject.active = true;
		}
	}
	
	public static void DestroyAll() {
		foreach (Hut hut in m_huts)
		{
			Destroy(hut.gameObject);
		}
		// A fresh list, so the next scene's huts start from none.
		m_huts = new ArrayList();
	}
}
