/*
 * HUD icon for a ship type that can flash red. Create picks the atlas cell and VisualWidth by
 * type; for NONE, only the base setup runs. StartFlash enters FLASH, where Update tints the icon
 * red and then white. After 1.5 s it forces white and returns to NONE.
 */
using UnityEngine;

public class XSpriteShipIcon : JSprite
{
	private enum STATE
	{
		NONE = 0,
		FLASH
	}
	
	private XSHIP_TYPE m_shipType = XSHIP_TYPE.NONE;
	private float m_visualWidth;
	
	private STATE m_state;
	
	public XSpriteShipIcon(JSceneManager sceneManager, XSHIP_TYPE shipType) : base(sceneManager)
	{
		this.m_shipType = shipType;
		
		m_spriteManagerName = "SpriteManager_HUD";
		m_bPixelPerfect = true;
	}
	
	public float VisualWidth
	{
		get { return m_visualWidth; }
	}
	
	public override void Create()
	{
		base.Create();
		
		// Check if ship type is valid
		if (this.m_shipType == XSHIP_TYPE.NONE)
		{
			// Returning early skips the state reset; m_state keeps its default, NONE.
			return;
		}
		
		if (this.m_shipType == XSHIP_TYPE.BOSS)
		{
			SetUVPos(192, 384); // Boss
			SetUVSize(64, 64);
			SetSize(64.0f, 64.0f);
			m_visualWidth = 54.0f;
		}
		else if (this.m_shipType == XSHIP_TYPE.MOTHER)
		{
			SetUVPos(128, 384); // Mother
			SetUVSize(64, 128);
			SetSize(64.0f, 128.0f);
			m_visualWidth = 42.0f;
		}
		else
		{
			if (this.m_shipType == XSHIP_TYPE.SMALL)
			{
				SetUVPos(0, 384); // Small
			}
			else if (this.m_shipType == XSHIP_TYPE.MEDIUM)
			{
				SetUVPos(40, 384); // Medium
			}
			else if (this.m_shipType == XSHIP_TYPE.LARGE)
			{
				SetUVPos(80, 384); // Large
			}
			
			// Small, medium and large share one 40x128 cell size, placed 40 pixels apart.
			SetUVSize(40, 128);
			SetSize(40.0f, 128.0f);
			m_visualWidth = 32.0f;
		}
		
		m_state = STATE.NONE;
		m_localTime = 0.0f;
	}
	
	public override void Update(float deltaTime)
	{
		base.Update(deltaTime);
		
		if (m_state == STATE.FLASH)
		{
			float t0 = JTools.NormalizeF(m_localTime, 0.0f, 0.500f);
			float t1 = t0 / 0.500f;
			
			// Red for the first part of the flash, then white.
			if (t1 < 0.5f)
			{
				SetColor(1.0f, 0.25f, 0.25f);
			}
			else
			{
				SetColor(1.0f, 1.0f, 1.0f);
			}
			
			// The flash ends at 1.5 s, and the color is forced to white so the icon never stays
			// tinted.
			if (m_localTime >= (0.500f + 1.0f))
			{
				SetColor(1.0f, 1.0f, 1.0f);
				m_state = STATE.NONE;
				m_localTime = 0.0f;
			}
		}
	}
	
	public void StartFlash()
	{
		// Restarts the timing if a flash is already running.
		m_state = STATE.FLASH;
		m_localTime = 0.0f;
	}
}
