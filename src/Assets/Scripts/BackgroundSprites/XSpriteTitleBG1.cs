/*
 * Draws a second full-screen scrolling layer at 0.7 alpha that moves at 20 units per second
 * against the first background's 12, so the two layers drift apart.
 */
using UnityEngine;

public class XSpriteTitleBG1 : JSprite {
	
	public XSpriteTitleBG1( JSceneManager sceneManager ) :
		base( sceneManager )
	{
		m_spriteManagerName = "SpriteManager_Background1";
		m_bPixelPerfect	= false;
	}
	
	public override void Create() {
		base.Create();
		
		SetPos( 0, 0 );
		SetSize( m_sceneManagerRef.ScreenSize.x, m_sceneManagerRef.ScreenSize.y );
		SetUVSize( (int)(m_sceneManagerRef.ScreenSize.x/1.5f), (int)(m_sceneManagerRef.ScreenSize.y/1.5f) );
		SetAlpha( 0.7f );
	}
	
	public override void Update( float deltaTime ) {
		base.Update( deltaTime );
		
		float speed = deltaTime*20;
		ShiftUVOffset( 0, speed );
	}
}
