/*
 * Creates water sprites, each on its own GameObject, through a SpriteManager given to the
 * constructor. Each AddSprite call replaces the object and sprite references kept by the instance.
 */
using UnityEngine;

public class Water {
    public SpriteManager spriteManager = null;
    private Sprite m_sprite = null;
    private GameObject m_gameObject = null;
	private UVAnimation spriteAnimation = null;
	
	public Water(SpriteManager a_spriteManager)
	{
		this.spriteManager = a_spriteManager;
	}
	
    public Sprite AddSprite(float x, float y, float z, float size)
    {
		Vector3 position = new Vector3(x, y, z);
		m_gameObject = new GameObject(Constants.WATER);
		m_gameObject.transform.position = position;
		
		// The sprite is square, size by size, cut from a fixed pixel region.
		m_sprite = this.spriteManager.AddSprite (m_gameObject, size, size, 361, 510, 148, 148, false);	
		return m_sprite;
	}
	
	public void Update ()
	{
	}
}
