/*
 * Fixed 128x32 label for a ship type, one 32-pixel row per type in the number atlas.
 */
using UnityEngine;

public class XSpriteShipLabel : JSprite
{
	private XSHIP_TYPE m_shipType = XSHIP_TYPE.NONE;
	
	public XSpriteShipLabel(JSceneManager sceneManager, XSHIP_TYPE shipType) : base(sceneManager)
	{
		this.m_shipType = shipType;
		
		m_spriteManagerName = "SpriteManager_OverlayNumber";
		m_bPixelPerfect = false;
	}
	
	public override void Create()
	{
		base.Create();
		
		int index = (int)m_shipType;
		
		// Each type value moves the cell down 32 pixels; e.g. value 1 gives y 128.
		SetUVPos(384, 160 - index * 32); // Ship
		SetUVSize(128, 32);
		SetSize(128.0f, 32.0f);
	}
}
