/*
 * Sets up a 192×128 pixel-perfect HUD button from three registered UV frames mapped through
 * SetupFrameIndex. It plays ButtonDown1 when pressed and starts released.
 */
using UnityEngine;

public class XSpriteButtonFire : JSpriteButton {

	public XSpriteButtonFire( JSceneManager sceneManager ) :
		base( sceneManager )
	{
		m_spriteManagerName = "SpriteManager_HUD";
		m_bPixelPerfect = true;
	}

	public override void Create() {
		base.Create();

		SetSize( 192, 128 );
		SetUVSize( 192, 128 );
		SetUVFrame( 0, 0, 256 );
		SetUVFrame( 1, 192, 256 );
		SetUVFrame( 2, 0, 128 );
		SetupFrameIndex( 0, 1, 2 );
		SetDisabledColor( 1, 1, 1 );
		SetAudioDown( "Sound/ButtonDown1" );
		SetButtonDown( false );
	}
}
