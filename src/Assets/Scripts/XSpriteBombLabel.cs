/*
 * Fixed 128x32 label for a bomb type, taken from a vertical strip in the number atlas.
 */
using UnityEngine;

public class XSpriteBombLabel : JSprite
{
	private XBOMB_TYPE m_bombType = XBOMB_TYPE.NONE;
	
	public XSpriteBombLabel(JSceneManager sceneManager, XBOMB_TYPE bombType) : base(sceneManager)
	{
		this.m_bombType = bombType;
		
		m_spriteManagerName = "SpriteManager_OverlayNumber";
		m_bPixelPerfect = false;
	}
	
	public override void Create()
	{
		base.Create();
		
		int index = (int)m_bombType;
		
		// Each type value moves the cell up one 32-pixel row; e.g. value 2 gives y 320.
		SetUVPos(384, 384 - index * 32); // Bomb
		SetUVSize(128, 32);
		SetSize(128.0f, 32.0f);
	}
}
