/*
 * Creates a 256×128 overlay button from a single texture area at (192,128), with scale offsets
 * 1.0, 1.2, 1.0 and the ButtonDown0 sound; it starts released.
 */
using UnityEngine;

public class XSpriteButtonPlay : JSpriteButton {

	public XSpriteButtonPlay( JSceneManager sceneManager ) :
		base( sceneManager )
	{
		m_spriteManagerName = "SpriteManager_OverlayHUD";
		m_bPixelPerfect = false;
	}
	
	public override void Create() {
		base.Create();
		
		SetSize( 256, 128 );
		SetUVSize( 256, 128 );
		SetUVPos( 192, 128 );

		SetupScaleOffset( 1.0f, 1.2f, 1.0f );
		SetAudioDown( "Sound/ButtonDown0" );
		SetButtonDown( false );
	}
}
