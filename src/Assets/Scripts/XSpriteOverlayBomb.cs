/*
 * Overlay icon for a bomb type, taken from a grid of 128x128 cells four columns wide. VisualWidth
 * gives the drawn width of each icon for layout.
 */
using UnityEngine;

public class XSpriteOverlayBomb : JSprite
{
	private XBOMB_TYPE m_bombType = XBOMB_TYPE.NONE;
	private float m_visualWidth;
	
	public XSpriteOverlayBomb(JSceneManager sceneManager, XBOMB_TYPE bombType) : base(sceneManager)
	{
		this.m_bombType = bombType;
		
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
		
		int index = (int)m_bombType;
		
		// Example: type value 5 gives column 1 and row 1, so UV (640, 896).
		int indexX = index % 4;
		int indexY = index / 4;
		
		SetUVPos(indexX * 128 + 512, indexY * 128 + (256 + 512));
		SetUVSize(128, 128);
		SetSize(128.0f, 128.0f);
		
		// Types not listed here leave VisualWidth at 0.
		if (m_bombType == XBOMB_TYPE.NORMAL)
		{
			m_visualWidth = 92.0f;
		}
		else if (m_bombType == XBOMB_TYPE.BIG)
		{
			m_visualWidth = 86.0f;
		}
		else if (m_bombType == XBOMB_TYPE.SUPER)
		{
			m_visualWidth = 74.0f;
		}
		else if (m_bombType == XBOMB_TYPE.MEGA)
		{
			m_visualWidth = 72.0f;
		}
		else if (m_bombType == XBOMB_TYPE.GIGA)
		{
			m_visualWidth = 96.0f;
		}
		else if (m_bombType == XBOMB_TYPE.LINE)
		{
			m_visualWidth = 100.0f;
		}
		else if (m_bombType == XBOMB_TYPE.SCATTER)
		{
			m_visualWidth = 92.0f;
		}
		else if (m_bombType == XBOMB_TYPE.RADAR)
		{
			m_visualWidth = 78.0f;
		}
	}
}
