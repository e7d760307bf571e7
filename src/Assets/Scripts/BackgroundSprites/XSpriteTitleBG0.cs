/*
 * Fills the screen with a texture that scrolls vertically at 12 units per second and slowly pulses
 * its tint between darker bluish and white.
 */
using UnityEngine;

public class XSpriteTitleBG0 : JSprite {

	public XSpriteTitleBG0( JSceneManager sceneManager ) :
		base( sceneManager )
	{
		m_spriteManagerName = "SpriteManager_Background0";
		m_bPixelPerfect	= false;
	}

	public override void Create() {
		base.Create();

		SetPos( 0, 0 );
		SetSize( m_sceneManagerRef.ScreenSize.x, m_sceneManagerRef.ScreenSize.y );
		// Sampling a UV area two thirds of the screen size stretches the texture 1.5 times on
		// screen; a 960×640 screen samples 640×426 after truncation.
		SetUVSize( (int)(m_sceneManagerRef.ScreenSize.x/1.5f), (int)(m_sceneManagerRef.ScreenSize.y/1.5f) );
	}

	public override void Update( float deltaTime ) {
		base.Update( deltaTime );

		float speed = deltaTime*12;
		ShiftUVOffset( 0, speed );

		float localTime = JTools.NormalizeF( m_localTime, 0.0f, 10.0f );
		float val = Mathf.Sin( localTime/10.0f*Mathf.PI*2.0f );
		// Red and green swing from 0.4 to 1.0 and blue from 0.7 to 1.0; at val = 1 all three are
		// 1.0.
		float rVal = 0.7f + 0.3f*val;
		float bVal = 0.85f + 0.15f*val;
		SetColor( rVal, rVal, bVal );
	}
}
