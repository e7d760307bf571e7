/*
 * A plain JSprite, not a JSpriteButton, showing a 160×32 label at a texture position the caller
 * chooses. CreateEx first replaces the constructor's default sprite manager name.
 */
using UnityEngine;

public class XSpriteButtonText : JSprite {
	public XSpriteButtonText( JSceneManager sceneManager ) :
		base( sceneManager )
	{
		m_spriteManagerName = "SpriteManager_OverlayHUD";
		m_bPixelPerfect = false;
	}

	public void CreateEx( string spriteManagerName, int uvPosX, int uvPosY ) {
		m_spriteManagerName = spriteManagerName;
		Create( uvPosX, uvPosY );
	}

	public void Create( int uvPosX, int uvPosY ) {
		base.Create();

		SetSize( 160, 32 );
		SetUVSize( 160, 32 );
		SetUVPos( uvPosX, uvPosY );
	}
}
