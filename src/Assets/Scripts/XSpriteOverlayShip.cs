/*
 * Overlay icon for a ship type, with its own atlas cell, size and VisualWidth for each type. Any
 * type not listed, including NONE, uses the small ship cell.
 */
using UnityEngine;

public class XSpriteOverlayShip : JSprite
{
	private XSHIP_TYPE m_shipType = XSHIP_TYPE.NONE;
	private float m_visualWidth;
	
	public XSpriteOverlayShip(JSceneManager sceneManager, XSHIP_TYPE shipType) : base(sceneManager)
	{
		this.m_shipType = shipType;
		
		m_spriteManagerName = "SpriteManager_OverlayIcon";
		m_bPixelPerfect = false;
	}
	
	public float VisualWidth
	{
		get { return m_visualWidth; }
	}
	
	public override void Create()
	{
		base.Create();
		
		if (m_shipType == XSHIP_TYPE.SMALL)
		{
			SetUVPos(512, 512); // Small
			SetUVSize(96, 192);
			SetSize(96.0f, 192.0f);
			// VisualWidth is the drawn width used for layout, narrower than the 96-pixel sprite.
			m_visualWidth = 62.0f;
		}
		else if (m_shipType == XSHIP_TYPE.MEDIUM)
		{
			SetUVPos(768, 512); // Medium
			SetUVSize(64, 224);
			SetSize(64.0f, 224.0f);
			m_visualWidth = 62.0f;
		}
		else if (m_shipType == XSHIP_TYPE.LARGE)
		{
			// This cell is horizontal, 256x64, directly below the 192-tall small cell.
			SetUVPos(512, 512 + 192); // Large
			SetUVSize(256, 64);
			SetSize(256.0f, 64.0f);
			// Rotate vertically
			SetRotation(90.0f);
			// The rotated large ship uses the same layout width as the small and medium ships.
			m_visualWidth = 62.0f;
		}
		else if (m_shipType == XSHIP_TYPE.MOTHER)
		{
			SetUVPos(640, 512); // Mother
			SetUVSize(128, 192);
			SetSize(128.0f, 192.0f);
			m_visualWidth = 114.0f;
		}
		else if (m_shipType == XSHIP_TYPE.BOSS)
		{
			SetUVPos(832, 512); // Boss
			SetUVSize(192, 192);
			SetSize(192.0f, 192.0f);
			m_visualWidth = 188.0f;
		}
		else
		{
			SetUVPos(512, 512); // Small ship
			SetUVSize(96, 192);
			SetSize(96.0f, 192.0f);
			m_visualWidth = 62.0f;
		}
	}
}
