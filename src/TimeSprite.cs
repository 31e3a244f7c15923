using UnityEngine;

/// <summary>
/// A time pickup at a random waypoint; the ball collects it through its trigger.
/// </summary>
public class TimeSprite
{
	public SpriteManager spriteManager = null;
	public Sprite sprite = null;
	public GameObject gameObject = null;
	
	public void AddSprite()
	{
		Waypoint waypoint = (Waypoint)Waypoint.waypoints[Random.Range(0, Waypoint.waypoints.Count)];
		
		gameObject = new GameObject(Constants.TIME);
		gameObject.transform.position = waypoint.transform.position;
		
		BoxCollider boxCollider = (BoxCollider)gameObject.AddComponent("BoxCollider");
		boxCollider.size = new Vector3(1.0f, 2.0f, 1.0f);
		boxCollider.isTrigger = true;
		
		sprite = spriteManager.AddSprite(gameObject, 1.0f, 1.0f, 0, 420, 32, 32, true);
	}
	
	public void destroy()
	{
		spriteManager.RemoveSprite(sprite);
		Object.Destroy(gameObject);
	}
}
