using UnityEngine;

/// <summary>
/// The ball of lava: the phone's tilt rolls it, and what it touches is reported to the GameManager.
/// </summary>
public class Lavaball : MonoBehaviour {
	
	public bool isDead = false;
	public float force = 5.0f;
	private bool m_held = false;
	private Vector3 m_velocity;
	
	/// <summary>
	/// Back at the level's start, still, alive and free to roll.
	/// </summary>
	public void reset() {
		LevelData levelData = (LevelData)Level.Instance().levelData[Level.Instance().currentLevel];
		transform.position = levelData.startPosition;
		rigidbody.velocity = Vector3.zero;
		isDead = false;
		m_held = false;
	}
	
	public void freeze() {
		rigidbody.velocity = Vector3.zero;
		m_held = true;
	}
	
	/// <summary>
	/// Holds the ball and keeps its velocity for resume.
	/// </summary>
	public void pause() {
		m_velocity = rigidbody.velocity;
		freeze();
	}
	
	public void resume() {
		rigidbody.velocity = m_velocity;
		m_held = false;
	}
	
	void FixedUpdate() {
		if (isDead || m_held) return;
		
		// Landscape phone: tilting right rolls along x, tilting away rolls along z.
		Vector3 tilt = Input.acceleration;
		rigidbody.AddForce(new Vector3(tilt.x, 0, tilt.y) * force);
	}
	
	void OnCollisionEnter(Collision collision) {
		touch(collision.gameObject);
	}
	
	void OnTriggerEnter(Collider other) {
		touch(other.gameObject);
	}
	
	void touch(GameObject other) {
		if (isDead) return;
		
		switch (other.name)
		{
			case Constants.PERSON:
				GameManager.Instance.HandlePersonCollision(other);
				break;
			case Constants.TIME:
				GameManager.Instance.HandleTime();
				break;
			case Constants.GOAL:
				// The goal holds the ball while the roll is judged.
				freeze();
				GameManager.Instance.HandleBowling();
				break;
			case Constants.WATER:
				isDead = true;
				break;
		}
	}
}
