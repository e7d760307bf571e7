// Stand-in for the SpriteManager plug-in (SpriteManager, Sprite): keeps each sprite's quad as data and answers where
// its corners lie; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class SpriteManager : MonoBehaviour
{
	public Material material = new Material();

	List<Sprite> m_sprites = new List<Sprite>();

	public Sprite AddSprite(GameObject client, float width, float height, int leftPixelX, int bottomPixelY, int pixelWidth, int pixelHeight)
	{
		// The pixel rectangle is ignored and the UVs stay zero, whereas SpriteManager sets them
		// from it.
		Sprite sprite = new Sprite();
		sprite.client = client;
		sprite.SetSizeXY(width, height);
		m_sprites.Add(sprite);
		return sprite;
	}

	public void RemoveSprite(Sprite sprite)
	{
		m_sprites.Remove(sprite);
	}

	public void SortDrawingOrder()
	{
		m_sprites.Sort((a, b) => a.drawLayer.CompareTo(b.drawLayer));
	}
}

public class Sprite
{
	public GameObject client;
	public bool hidden;
	public float m_width;
	public float m_height;
	public Vector3 offset;
	public Vector2 uvDimensions;
	public Vector2 lowerLeftUV;
	public int drawLayer;
	public Color color = Color.white;

	public void SetSizeXY(float width, float height)
	{
		m_width = width;
		m_height = height;
	}

	public void SetColor(Color c)
	{
		color = c;
	}

	// The quad follows its client: nothing to rebuild.
	public void Transform()
	{
	}

	// Corners in world space: 0 upper left, 1 lower left, 2 lower right, 3 upper right.
	public Vector3 GetMeshVertex(int index)
	{
		float x = offset.x + ((index < 2) ? -m_width : m_width) * 0.5f;
		float y = offset.y + ((index == 0 || index == 3) ? m_height : -m_height) * 0.5f;
		Transform t = client.transform;
		x *= t.localScale.x;
		y *= t.localScale.y;
		float angle = t.eulerAngles.z * Mathf.PI / 180.0f;
		float cos = Mathf.Cos(angle);
		float sin = Mathf.Sin(angle);
		return new Vector3(t.position.x + x * cos - y * sin, t.position.y + x * sin + y * cos, t.position.z);
	}
}
