/*
 * Runs the title scene. Start sets up global state, audio, the overlay, particle and fade managers
 * and the sprites, then enters state 0. State 0 fades in and moves to state 2, where the logo
 * animates and the overlay shows its main menu. Once the overlay reaches PLAY_MENU with no
 * substate, state 1 fades out the screen and music and loads the Game scene. DoUpdate spawns
 * clouds on a random timer and updates every owned object, and OnDestroy tears them down.
 */
using UnityEngine;
using System.Collections.Generic;

public class XTitleManager : JSceneManager {
	private XTitleOverlayManager	m_overlayManager;
	private XParticleManager		m_particleManager;
	private XFadeManager			m_fadeManager;
	private XSpriteTitleMain		m_spriteTitle;
	private List<JSprite>			m_spriteList = new List<JSprite>();
	private JNumberDisplay			m_numDispFPS;
	/// <summary>
	/// Starts at 0, so the first DoUpdate spawns a cloud at once; after that one appears every
	/// 0.4–0.6 s.
	/// </summary>
	private float					m_cloudTimer;

	public XTitleManager() :
		base()
	{
	}
	
	protected void Start() {
		base.Start();

		// The static flag means XGlobal is initialized once; later loads of this scene reuse it.
		if( !XGlobal.m_bInitialized ) {
			XGlobal.Initialize();
		}

		XGlobal.Leaderboard.SetSceneManager( this );

		AudioManager.MuteSound( !XGlobal.m_bSoundOn );
		AudioManager.MuteMusic( !XGlobal.m_bMusicOn );
		// Music is registered here but starts only when the fade-in finishes.
		AudioManager.AddMusic( "Music/Title", true );
		AudioManager.AddSound( "Sound/ButtonDown0", false );
		AudioManager.AddSound( "Sound/ResetComplete", false );

		m_particleManager = new XParticleManager( this );
		
		m_overlayManager = new XTitleOverlayManager( this );
		m_overlayManager.Create();
		
		m_fadeManager = new XFadeManager( this );
		m_fadeManager.Create();
		
		// Sprites are built before SetState(0), whose enter step starts the fade.
		BuildSprites();
		
		SetState( 0 );
	}

	protected override void DoUpdate(float deltaTime) {
		if( XGlobal.DEBUG ) {
			m_numDispFPS.SetNumber( FPS );
			m_numDispFPS.DoUpdateDisplay();
		}

		m_cloudTimer -= deltaTime;
		if( m_cloudTimer <= 0 ) {
			m_cloudTimer = JTools.RandomF( 0.4f, 0.6f );
			m_particleManager.CreateCloud();
		}
		
		m_overlayManager.Update( deltaTime );
		m_particleManager.Update( deltaTime );
		m_fadeManager.Update( deltaTime );
		m_spriteTitle.Update( deltaTime );
		for( int i=0 ; i<m_spriteList.Count ; i++ ) {
			m_spriteList[i].Update( deltaTime );
		}
	}
	
	protected void OnDestroy() {
		base.OnDestroy();
		
		m_overlayManager.Destroy();
		m_overlayManager = null;
		
		m_particleManager.ClearAll();
		m_particleManager = null;
		
		m_fadeManager.Destroy();
		m_fadeManager = null;
		
		m_spriteTitle.Destroy();
		m_spriteTitle = null;

		// The display exists only if XGlobal.DEBUG was true in BuildSprites.
		if( m_numDispFPS != null ) {
			m_numDispFPS.Destroy();
			m_numDispFPS = null;
		}

		for( int i=0 ; i<m_spriteList.Count ; i++ ) {
			m_spriteList[i].Destroy();
			m_spriteList[i] = null;
		}
		m_spriteList.Clear();

		XGlobal.Leaderboard.SetSceneManager( null );
	}
	
	protected override void StateEnter() {
		if( State == 0 ) {
			StateEnter_FadeIn();
		}
		else if( State == 1 ) {
			StateEnter_FadeOut();
		}
		else if( State == 2 ) {
			StateEnter_Menu();
		}
	}
	
	protected override void StateExit() {
		if( State == 0 ) {
			StateExit_FadeIn();
		}
		else if( State == 1 ) {
			StateExit_FadeOut();
		}
		else if( State == 2 ) {
			StateExit_Menu();
		}
	}
	
	protected override void StateUpdate( float deltaTime ) {
		if( State == 0 ) {
			StateUpdate_FadeIn( deltaTime );
		}
		else if( State == 1 ) {
			StateUpdate_FadeOut( deltaTime );
		}
		else if( State == 2 ) {
			StateUpdate_Menu( deltaTime );
		}
	}

	private void StateEnter_FadeIn() {
		m_fadeManager.StartFadeIn( 1.0f );
	}
	private void StateExit_FadeIn() {
	}
	private void StateUpdate_FadeIn( float deltaTime ) {
		if( m_fadeManager.IsDone() ) {
			AudioManager.Play( "Music/Title" );
			SetState( 2 );
		}
	}

	private void StateEnter_FadeOut() {
		// The screen fade gets argument 0 while the music fades over 0.4; the update waits only
		// for the screen fade before loading Game.
		m_fadeManager.StartFadeOut( 0 );
		AudioManager.StartFadeOut( JAudioManager.TYPE.MUSIC, 0.4f );
	}
	private void StateExit_FadeOut() {
	}
	private void StateUpdate_FadeOut( float deltaTime ) {
		if( m_fadeManager.IsDone() ) {
			Application.LoadLevel( "Game" );
		}
	}
	
	private void StateEnter_Menu() {
		m_spriteTitle.StartFadeIn();
		m_overlayManager.SetState( XTitleOverlayManager.STATE.MAIN_MENU );
	}
	private void StateExit_Menu() {
		m_overlayManager.SetState( XTitleOverlayManager.STATE.NONE );
	}
	private void StateUpdate_Menu( float deltaTime ) {
		// Leaves for the fade-out once the overlay is in PLAY_MENU with no active substate;
		// leaving also sets the overlay to NONE.
		if( m_overlayManager.State == XTitleOverlayManager.STATE.PLAY_MENU &&
			m_overlayManager.SubState == XTitleOverlayManager.SUBSTATE.NONE ) {
			SetState( 1 );
		}
	}

	private void BuildSprites() {
		// BG0 is added before BG1, so it is created and updated first on each frame.
		XSpriteTitleBG0 sprite0 = new XSpriteTitleBG0( this );
		sprite0.Create();
		m_spriteList.Add( sprite0 );

		XSpriteTitleBG1 sprite1 = new XSpriteTitleBG1( this );
		sprite1.Create();
		m_spriteList.Add( sprite1 );

		m_spriteTitle = new XSpriteTitleMain( this );
		m_spriteTitle.Create();
		m_spriteTitle.SetPos( 0.0f, 300.0f );

		if( XGlobal.DEBUG ) {
			m_numDispFPS = new JNumberDisplay( this );
			m_numDispFPS.Create( "SpriteManager_Misc", "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789.,:-+/*%()!?",
								new JIntVector2( 288, 0 ),
								new JIntVector2( 72, 512 ),
								new JIntVector2( 3, 16 ) );
			m_numDispFPS.SetNumDigits( 2 );
			m_numDispFPS.SetShowZero( true );
			m_numDispFPS.SetSpacing( -0.2f );
			m_numDispFPS.SetAlign( JTextDisplay.ALIGN.LEFT );
			// On a 960×640 screen this is (-480, -300): half a screen left and down from the
			// origin, raised by 20.
			m_numDispFPS.SetPos( ScreenSize.x*-0.5f, ScreenSize.y*-0.5f+20 );
			m_numDispFPS.Show( true );
			m_numDispFPS.DoUpdateDisplay();
		}
	}
}
