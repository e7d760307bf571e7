/*
 * The caller supplies the sprite manager. The button draws a 128×128 texture area at 64×64, half
 * size, and sets a 0.1 s input-disable duration after clicks.
 */
using UnityEngine;

public class XSpriteTestButton : JSpriteButton {
	
	public XSpriteTestButton( JSceneManager sceneManager ) :
		base( sceneManager )
	{
		m_bPixelPerfect = false;
	}

	public override void Create( string spriteManagerName ) {
		base.Create( spriteManagerName );
		
		SetSize( 64, 64 );
		SetUVSize( 128, 128 );
		SetUVPos( 0, 0 );
		
		SetupScaleOffset( 1.0f, 1.2f, 1.0f );
		SetAudioDown( "Sound/ButtonDown0" );
		SetInputDisableDurationAfterClick( 0.1f );
		SetButtonDown( false );
	}
}
