/*
 * Shows one tutorial caption that pops in after a delay, with an optional number badge and arrow
 * that share its position, scale and alpha. Create(index) picks the caption's texture area,
 * position, delay and companions. StartFadeIn then starts a WAIT, FADEIN, DONE sequence that
 * Update advances from m_localTime, and IsDone reports when it ends.
 */
using UnityEngine;

public class XSpriteTutorialBubble : JSprite {
	private enum STATE {
		NONE = -1,
		WAIT,
		FADEIN,
		DONE
	};
	private const float FADEIN_DURATION	= 0.5f;
	private STATE	m_state				= STATE.NONE;
	private float	m_waitDuration;
	private bool	m_bHasNumber;
	private bool	m_bHasArrow;
	private JSprite m_spriteNumber;
	private JSprite m_spriteArrow;
	/// <summary>
	/// Scale the pop-in settles on. StartFadeIn captures it because the fade overwrites the scale.
	/// </summary>
	private float m_originalScale		= 1.0f;


	public XSpriteTutorialBubble( JSceneManager sceneManager ) :
		base( sceneManager )
	{
		m_spriteManagerName = "SpriteManager_OverlayTutorial";
		m_bPixelPerfect = true;
	}

	public void Create( int index ) {
		base.Create();

		// Number
		m_spriteNumber = new JSprite( m_sceneManagerRef );
		m_spriteNumber.Create( m_spriteManagerName );
		m_spriteNumber.SetPixelPerfect( m_bPixelPerfect );
		m_spriteNumber.SetUVFrame( 0, 1, 1 );
		m_spriteNumber.SetUVFrame( 1, 65, 1 );
		m_spriteNumber.SetUVFrame( 2, 129, 1 );
		m_spriteNumber.SetUVSize( 62, 62 );
		m_spriteNumber.SetSize( 62, 62 );
		// Layers step by three per index: arrow index*3, caption index*3+1, number index*3+2.
		// Index 1 therefore uses 3, 4 and 5, and no two bubbles share a layer.
		m_spriteNumber.SetDrawLayer( index*3 + 2 );
		m_spriteNumber.SetAlpha( 0.0f );

		// Arrow
		m_spriteArrow = new JSprite( m_sceneManagerRef );
		m_spriteArrow.Create( m_spriteManagerName );
		m_spriteArrow.SetPixelPerfect( m_bPixelPerfect );
		m_spriteArrow.SetUVFrame( 0, 193, 1 );
		m_spriteArrow.SetUVFrame( 1, 257, 1 );
		m_spriteArrow.SetUVFrame( 2, 321, 1 );
		m_spriteArrow.SetUVFrame( 3, 385, 1 );
		m_spriteArrow.SetUVSize( 62, 62 );
		m_spriteArrow.SetSize( 62, 62 );
		m_spriteArrow.SetDrawLayer( index*3 );
		m_spriteArrow.SetAlpha( 0.0f );

		// An index outside 0–4 matches no branch and leaves a zero delay. Index 3 gets neither
		// companion and index 4 only an arrow; these flags decide what Show reveals.
		if( index == 0 ) {
			m_bHasNumber = true;
			m_spriteNumber.SetUVFrameIndex( 0 );
			m_spriteNumber.SetPosOffset( -160.0f, +30.0f );
			m_bHasArrow = true;
			m_spriteArrow.SetUVFrameIndex( 2 );
			m_spriteArrow.SetPosOffset( -30.0f, 55.0f );

			SetUVPos( 0, 64 );
			SetUVSize( 352, 64 );
			SetSize( 352.0f, 64.0f );
			SetPos( -120.0f, 190.0f );
			// The delays of 0.2, 1.2, 2.2, 2.7 and 3.2 s stagger the bubbles when they are started
			// together.
			m_waitDuration = 0.2f;
		}
		else if( index == 1 ) {
			m_bHasNumber = true;
			m_spriteNumber.SetUVFrameIndex( 1 );
			m_spriteNumber.SetPosOffset( -210.0f, 30.0f );
			m_bHasArrow = true;
			m_spriteArrow.SetUVFrameIndex( 0 );
			m_spriteArrow.SetPosOffset( -40.0f, -60.0f );

			SetUVPos( 0, 128 );
			SetUVSize( 448, 64 );
			SetSize( 448.0f, 64.0f );
			SetPos( 100.0f, 80.0f );
			m_waitDuration = 1.2f;
		}
		else if( index == 2 ) {
			m_bHasNumber = true;
			m_spriteNumber.SetUVFrameIndex( 2 );
			m_spriteNumber.SetPosOffset( -235.0f, +30.0f );
			m_bHasArrow = true;
			m_spriteArrow.SetUVFrameIndex( 3 );
			m_spriteArrow.SetPosOffset( 0.0f, 60.0f );

			SetUVPos( 0, 192 );
			SetUVSize( 480, 64 );
			SetSize( 480.0f, 64.0f );
			SetPos( -50.0f, -208.0f );
			m_waitDuration = 2.2f;
		}
		else if( index == 3 ) {
			SetUVPos( 352, 64 );
			SetUVSize( 96, 64 );
			SetSize( 96.0f, 64.0f );
			SetPos( 0.0f, -262.0f );
			m_waitDuration = 2.7f;
		}
		else if( index == 4 ) {
			m_bHasArrow = true;
			m_spriteArrow.SetUVFrameIndex( 0 );
			m_spriteArrow.SetPosOffset( -60.0f, -60.0f );

			SetUVPos( 0, 256 );
			SetUVSize( 416, 64 );
			SetSize( 416.0f, 64.0f );
			SetPos( 100.0f, -317.0f );
			m_waitDuration = 3.2f;
		}

		SetDrawLayer( index*3+1 );
		SetAlpha( 0.0f );

		m_state = STATE.NONE;
	}

	public override void Destroy() {
		base.Destroy();

		m_spriteNumber.Destroy();
		m_spriteNumber = null;
		m_spriteArrow.Destroy();
		m_spriteArrow = null;
	}

	public override void Update( float deltaTime ) {
		base.Update( deltaTime );

		if( m_state == STATE.WAIT ) {
			if( m_localTime >= m_waitDuration ) {
				m_sceneManagerRef.AudioManager.Play( "Sound/Bubble" );
				m_state = STATE.FADEIN;
				m_localTime = 0.0f;
			}
		}
		else if( m_state == STATE.FADEIN ) {
			// FADEIN lasts 0.5 s. For the first 60%, scale grows from 0 to 1.5 times the rest
			// scale while alpha rises to 1; then scale eases back to the rest scale. At 0.15 s,
			// normT is 0.3 and t is 0.5.
			float normT = m_localTime / FADEIN_DURATION;

			if( normT < 0.6f ) {
				float t = normT / 0.6f;
				float scale = JTools.InterpolatePowerInv( 0.0f, 1.5f*m_originalScale, 2, t );
				SetScale( scale );
				float alpha = JTools.InterpolatePowerInv( 0.0f, 1.0f, 2, t );
				SetAlpha( alpha );
			}
			else {
				float t = ( normT-0.6f ) / ( 1.0f-0.6f );
				float scale = JTools.InterpolatePower( 1.5f*m_originalScale, m_originalScale, 2, t );
				SetScale( scale );
				SetAlpha( 1.0f );
			}

			if( normT >= 1 ) {
				m_state = STATE.DONE;
				m_localTime = 0.0f;
			}
		}
	}

	public void StartFadeIn() {
		// Call this while the bubble is at its rest scale, since a scale read mid-animation
		// becomes the new target.
		m_originalScale = GetScale().x;
		m_state = STATE.WAIT;
		m_localTime = 0.0f;
	}

	public bool IsDone() {
		return m_state == STATE.DONE;
	}

	/// <summary>
	/// These members hide the JSprite ones instead of overriding them, so the children follow only
	/// when the call goes through an XSpriteTutorialBubble reference.
	/// </summary>
	public void SetPos( float posX, float posY ) {
		base.SetPos( posX, posY );
		m_spriteNumber.SetPos( posX, posY );
		m_spriteArrow.SetPos( posX, posY );
	}

	public void SetPos( Vector2 pos ) {
		SetPos( pos.x, pos.y );
	}
	
	public void SetScale( float scale ) {
		base.SetScale( scale );
		m_spriteNumber.SetScale( scale );
		m_spriteArrow.SetScale( scale );
	}

	public void SetAlpha( float alpha ) {
		base.SetAlpha( alpha );
		m_spriteNumber.SetAlpha( alpha );
		m_spriteArrow.SetAlpha( alpha );
	}

	public void Show( bool bShow ) {
		base.Show( bShow );
		// A companion that was not given a role stays hidden even when the bubble is shown.
		m_spriteNumber.Show( m_bHasNumber ? bShow : false );
		m_spriteArrow.Show( m_bHasArrow ? bShow : false );
	}
}
