/*
 * Adds an on/off flag to the round button. While off, a stop-sign sprite at 0.7 alpha covers the
 * button and copies its position, offset, scale and scale offset on each Update, so it tracks any
 * such change; while on, the sign sits at alpha 0. SetToggle and DoToggle change only the flag,
 * which shows on the next Update.
 */
using UnityEngine;

public class XSpriteToggleButton : XSpriteRoundButton {
	private const float	STOPSIGN_ALPHA = 0.7f;
	private bool		m_bToggleOn = true;
	private JSprite		m_spriteStopSign;

	public XSpriteToggleButton( JSceneManager sceneManager ) :
		base( sceneManager )
	{
	}

	public override void Create( int uvPosX, int uvPosY ) {
		base.Create( uvPosX, uvPosY );

		SetInputDisableDurationAfterClick( 0.1f );

		m_spriteStopSign = new JSprite( m_sceneManagerRef );
		m_spriteStopSign.Create( "SpriteManager_StopSign" );
		m_spriteStopSign.SetPixelPerfect( m_bPixelPerfect );
		m_spriteStopSign.SetSize( 128, 128 );
		m_spriteStopSign.SetAlpha( 0.0f );
	}

	public override void Destroy() {
		base.Destroy();

		// The null check lets Destroy run even when Create never built the sign.
		if( m_spriteStopSign != null ) {
			m_spriteStopSign.Destroy();
			m_spriteStopSign = null;
		}
	}

	public override void Update( float deltaTime ) {
		base.Update( deltaTime );

		if( !m_bToggleOn ) {
			m_spriteStopSign.SetPos( GetPos() );
			m_spriteStopSign.SetPosOffset( GetPosOffset() );
			m_spriteStopSign.SetScale( GetScale() );
			m_spriteStopSign.SetScaleOffset( GetScaleOffset() );
			m_spriteStopSign.SetAlpha( STOPSIGN_ALPHA );
		}
		else {
			m_spriteStopSign.SetAlpha( 0.0f );
		}
		m_spriteStopSign.Update( deltaTime );
	}

	public bool IsToggleOn() {
		return m_bToggleOn;
	}

	public void SetToggle( bool bToggleOn ) {
		m_bToggleOn = bToggleOn;
	}

	public void DoToggle() {
		m_bToggleOn = !m_bToggleOn;
	}

	public void Show( bool bShow ) {
		base.Show( bShow );
		m_spriteStopSign.Show( bShow );
	}
}
