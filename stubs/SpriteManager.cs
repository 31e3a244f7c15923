// Replacement for the third-party sprite plug-in (SpriteManager, Sprite, UVAnimation): keeps each
// sprite with its client object, works out texture coordinates from the sheet's pixel size, and
// plays frame animations. Nothing is drawn.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SpriteManager : MonoBehaviour
{
	public int sheetWidth = 1024;
	public int sheetHeight = 1024;
	public List<Sprite> sprites = new List<Sprite>();

	public Sprite AddSprite(GameObject client, float width, float height, int left, int bottom, int pixelWidth, int pixelHeight, bool billboarded)
	{
		Sprite sprite = new Sprite();
		sprite.client = client;
		sprite.width = width;
		sprite.height = height;
		sprite.billboarded = billboarded;
		sprite.lowerLeftUV = PixelCoordToUVCoord(left, bottom);
		sprite.uvDimensions = PixelSpaceToUVSpace(pixelWidth, pixelHeight);
		sprites.Add(sprite);
		return sprite;
	}

	public void RemoveSprite(Sprite sprite)
	{
		sprites.Remove(sprite);
	}

	/// <summary>Lower draw layers first; sprites of one layer keep their order.</summary>
	public void SortDrawingOrder()
	{
		sprites = sprites.OrderBy(s => s.drawLayer).ToList();
	}

	/// <summary>Pixels counted from the sheet's top-left to texture space, whose v runs upwards.</summary>
	public Vector2 PixelCoordToUVCoord(int x, int y)
	{
		return new Vector2(x / (float)sheetWidth, 1f - y / (float)sheetHeight);
	}

	public Vector2 PixelSpaceToUVSpace(int width, int height)
	{
		return new Vector2(width / (float)sheetWidth, height / (float)sheetHeight);
	}

	void Update()
	{
		foreach (Sprite sprite in sprites) sprite.animate(Time.deltaTime);
	}
}

public class Sprite
{
	public GameObject client;
	public float width, height;
	public bool billboarded;
	public int drawLayer;
	public Vector2 lowerLeftUV, uvDimensions;
	public UVAnimation animation;
	public int frame;
	private List<UVAnimation> m_animations = new List<UVAnimation>();
	private float m_time;

	public void SetDrawLayer(int layer)
	{
		drawLayer = layer;
	}

	public void AddAnimation(UVAnimation anim)
	{
		m_animations.Add(anim);
	}

	public void PlayAnim(string name)
	{
		animation = m_animations.Find(a => a.name == name);
		m_time = 0;
		animate(0);
	}

	/// <summary>Shows the frame due after this much play: it loops loopCycles more times (-1: for ever), then holds the last.</summary>
	public void animate(float deltaTime)
	{
		if (animation == null || animation.frames.Length == 0) return;
		m_time += deltaTime;
		int count = animation.frames.Length;
		int n = (int)(m_time * animation.fps);
		if (animation.loopCycles >= 0 && n >= count * (animation.loopCycles + 1)) frame = count - 1;
		else frame = n % count;
		lowerLeftUV = animation.frames[frame];
	}
}

public class UVAnimation
{
	public string name;
	public int loopCycles;
	public float fps;
	public Vector2[] frames = new Vector2[0];

	/// <summary>Each cell's lower-left texture coordinate, row by row from start, a cell apart.</summary>
	public Vector2[] BuildUVAnim(Vector2 start, Vector2 cellSize, int columns, int rows, int totalCells, float fps)
	{
		this.fps = fps;
		frames = new Vector2[totalCells];
		for (int n = 0; n < totalCells; n++)
		{
			frames[n] = new Vector2(start.x + (n % columns) * cellSize.x, start.y - (n / columns) * cellSize.y);
		}
		return frames;
	}
}
