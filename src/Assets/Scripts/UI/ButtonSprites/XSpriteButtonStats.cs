/*
 * Matches the play button's size, scale offsets and sound, but reads its image from the texture
 * area at (448,128); it starts released.
 */
using UnityEngine;

public class XSpriteButtonStats : JSpriteButton {

	public XSpriteButtonStats( JSceneManager sceneManager ) :
		base( sceneManager )
	{
		m_spriteManagerName = "SpriteManager_OverlayHUD";
		m_bPixelPerfect = false;
	}
	
	public override void Create() {
		base.Create();
		
		SetUVPos( 448, 128 );
		SetUVSize( 256, 128 );
		SetSize( 256, 128 );

		SetupScaleOffset( 1.0f, 1.2f, 1.0f );
		SetAudioDown( "Sound/ButtonDown0" );
		SetButtonDown( false );
	}
}
