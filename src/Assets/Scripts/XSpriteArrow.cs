/*
 * Draws a 64x32 HUD arrow that points up at 0 degrees or down at 180 degrees. While shown, it
 * switches between two stacked UV frames every 0.3 seconds.
 */
using UnityEngine;

public class XSpriteArrow : JSprite
{
	private bool m_bArrowUp = true;
	
	public XSpriteArrow(JSceneManager sceneManager) : base(sceneManager)
	{
		m_spriteManagerName = "SpriteManager_OverlayHUD";
		m_bPixelPerfect = true;
	}
	
	public override void Create()
	{
		base.Create();
		
		SetUVSize(64, 32);
		SetSize(64.0f, 32.0f);
		
		SetUVFrame(0, 448, 256);
		SetUVFrame(1, 448, 288);
	}
	
	public void SetArrowUp(bool bArrowUp)
	{
		m_bArrowUp = bArrowUp;
		
		if (m_bArrowUp)
		{
			SetRotation(0.0f);
		}
		else
		{
			SetRotation(180.0f);
		}
	}
	
	public override void Update(float deltaTime)
	{
		base.Update(deltaTime);
		
		if (IsShown())
		{
			// Each 0.3 s step adds one to index, so even and odd steps alternate frames; e.g. 0.7
			// s gives 2, which is frame 0.
			int index = (int)(m_localTime / 0.3f);
			
			if ((index % 2) == 0)
			{
				SetUVFrameIndex(0);
			}
			else
			{
				SetUVFrameIndex(1);
			}
		}
	}
}
