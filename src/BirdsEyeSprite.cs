using UnityEngine;

/// <summary>
/// A tree seen from above, placed where a Tree stood in the scene.
/// </summary>
public class BirdsEyeSprite
{
	public SpriteManager spriteManager = null;
	public Sprite sprite = null;
	public GameObject gameObject = null;
	
	public void AddSprite(int n)
	{
		gameObject = new GameObject(Constants.TREE);
		gameObject.transform.position = (Vector3)Tree.trees[n];
		sprite = spriteManager.AddSprite(gameObject, 2.0f, 3.0f, 0, 512, 64, 96, true);
	}
	
	public void destroy()
	{
		spriteManager.RemoveSprite(sprite);
		Object.Destroy(gameObject);
	}
}
