/*
 * Configures a 64×64 pixel-perfect HUD button the same way as the fire button, from three UV
 * frames at x 384 and 448 on rows 320 and 256.
 */
using UnityEngine;

public class XSpriteButtonMenu : JSpriteButton {

	public XSpriteButtonMenu( JSceneManager sceneManager ) :
		base( sceneManager )
	{
		m_spriteManagerName = "SpriteManager_HUD";
		m_bPixelPerfect = true;
	}
	
	public override void Create() {
		base.Create();
		
		SetSize( 64, 64 );
		SetUVSize( 64, 64 );
		SetUVFrame( 0, 384, 320 );
		SetUVFrame( 1, 448, 320 );
		SetUVFrame( 2, 384, 256 );
		SetupFrameIndex( 0, 1, 2 );
		SetDisabledColor( 1, 1, 1 );
		SetAudioDown( "Sound/ButtonDown1" );
		SetButtonDown( false );
	}
}
