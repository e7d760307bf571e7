/*
 * Animates the title logo. After Create it is hidden; StartFadeIn spins it in over 1.5 s while it
 * shrinks from double size and fades up. It then sways around zero rotation while a separate glow
 * sprite follows its position and rotation and pulses its alpha. Create must run before
 * StartFadeIn or Update, because both use the glow sprite.
 */
using UnityEngine;

public class XSpriteTitleMain : JSprite {
	private enum STATE {
		NONE = 0,
		FADEIN,
		NORMAL
	};
	private const float SWAY_ANGLE	= 4.0f;
	private STATE		m_state;
	private JSprite		m_spriteGlow;


	public XSpriteTitleMain( JSceneManager sceneManager ) :
		base( sceneManager )
	{
		m_spriteManagerName = "SpriteManager_Title";
		m_bPixelPerfect = false;
	}

	public override void Create() {
		base.Create();

		SetUVPos( 512, 0 );
		SetUVSize( 512, 256 );
		SetSize( 512, 256 );
		ScaleSize( 1.2f );
		Show( false );

		m_spriteGlow = new JSprite( m_sceneManagerRef );
		m_spriteGlow.Create( "SpriteManager_TitleGlow" );
		m_spriteGlow.SetUVPos( 0, 0 );
		m_spriteGlow.SetUVSize( 512, 256 );
		// Read after ScaleSize, so the glow matches the enlarged logo.
		m_spriteGlow.SetSize( GetSize() );
		m_spriteGlow.Show( false );

		m_state = STATE.NONE;
	}

	public override void Destroy() {
		base.Destroy();

		m_spriteGlow.Destroy();
		m_spriteGlow = null;
	}
	
	public override void Update( float deltaTime ) {
		base.Update( deltaTime );

		if( m_state == STATE.FADEIN ) {
			float normT = m_localTime / 1.5f;

			// 360*3+4 = 1084 degrees: three full turns ending at 4 degrees, which equals
			// SWAY_ANGLE, the peak of the sway that follows.
			float rot = JTools.InterpolatePowerInv( 0, 360*3+4, 2, normT );
			float scale = JTools.InterpolatePowerInv( 2.0f, 1.0f, 2, normT );
			float alpha = JTools.InterpolatePowerInv( 0.0f, 1.0f, 2, normT );
			SetRotation( rot );
			SetScale( scale );
			SetAlpha( alpha );

			if( normT >= 1 ) {
				// The glow appears only once the spin ends, and it starts transparent.
				m_spriteGlow.SetAlpha( 0 );
				m_spriteGlow.Show( true );
				m_state = STATE.NORMAL;
				m_localTime = 0;
			}
		}
		else if( m_state == STATE.NORMAL ) {
			// Swaying rotation
			float localTime = JTools.NormalizeF( m_localTime, 0.0f, 3.0f );
			float val = Mathf.Cos( localTime/3.0f*Mathf.PI*2.0f );
			float rot = SWAY_ANGLE * val;
			SetRotation( rot );

			// Glowy
			float t = m_localTime / 1.5f;
			float glowAlpha = JTools.InterpolateSin( 0, 0.6f, t );
			m_spriteGlow.SetAlpha( glowAlpha );
			m_spriteGlow.SetPos( GetPos() );
			m_spriteGlow.SetRotation( GetRotation() );
		}
	}

	public void StartFadeIn() {
		SetAlpha( 0 );
		Show( true );
		m_spriteGlow.Show( false );
		m_state = STATE.FADEIN;
		m_localTime = 0;
	}
}
