/*
 * Builds a 128×128 overlay button from a texture position the caller chooses, with scale offsets
 * 1.0, 1.2, 1.0 and the ButtonDown0 sound.
 */
using UnityEngine;

public class XSpriteRoundButton : JSpriteButton {

	public XSpriteRoundButton( JSceneManager sceneManager ) :
		base( sceneManager )
	{
		m_spriteManagerName = "SpriteManager_OverlayHUD";
		m_bPixelPerfect = false;
	}

	public void CreateEx( string spriteManagerName, int uvPosX, int uvPosY ) {
		m_spriteManagerName = spriteManagerName;
		Create( uvPosX, uvPosY );
	}

	/// <summary>
	/// Virtual, so CreateEx also runs a subclass's version; XSpriteToggleButton relies on this to
	/// add its stop sign.
	/// </summary>
	public virtual void Create( int uvPosX, int uvPosY ) {
		base.Create();
		
		SetSize( 128, 128 );
		SetUVSize( 128, 128 );
		SetUVPos( uvPosX, uvPosY );

		SetupScaleOffset( 1.0f, 1.2f, 1.0f );
		SetAudioDown( "Sound/ButtonDown0" );
		SetButtonDown( false );
	}
}
