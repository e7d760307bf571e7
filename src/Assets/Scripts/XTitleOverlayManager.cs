/*
 * Runs the title screen's overlay menus as a two-level state machine. The owner calls Create once,
 * then Update every frame, calls SetState to open a screen, and calls Destroy at the end. Each
 * STATE has an enter, an update and an exit method, reached through StateEnter, StateUpdate and
 * StateExit. Inside a state, a SUBSTATE moves from a slide-and-fade-in, to a wait for input, to a
 * slide-and-fade-out, timed by m_subStateTime. The choice made during the wait is kept in
 * m_result, which the fade-out step reads to pick the next state and which the State, SubState,
 * SubStateChangeFlag and Result properties expose to the owner. BuildSprites builds every widget
 * once; after that the widgets are only shown, hidden and moved, and the shared fade panel and
 * pooled text and number displays are reused by several screens, so each exit hides what its state
 * showed.
 */
using UnityEngine;

/// <summary>
/// Holds no Unity component itself; the owning XTitleManager supplies the screen size and the audio
/// manager and is passed to every widget built here.
/// </summary>
public class XTitleOverlayManager {
	
	/// <summary>
	/// One value per overlay screen. NONE, the default of m_state before the first SetState, has no
	/// enter, update or exit method, so while in NONE an Update call only advances the timers and
	/// the fade sprite.
	/// </summary>
	public enum STATE
	{
		NONE			= 0,
		MAIN_MENU		= 1,
		PLAY_MENU		= 2,
		SETTINGS		= 3,
		STATS			= 4,
		ABOUT			= 5,

		LEADERBOARD_MENU	= 6,
		LEADERBOARD_LOAD	= 7,
		LEADERBOARD_ERROR	= 8,

		RESET_GAME			= 9,
		RESET_DONE			= 10,

		DEBUG_STATS		= 11,
	}
	
	/// <summary>
	/// Phases within a screen. Every enter method starts FADEIN_0; the update moves on to WAIT_0
	/// once the fade-in completes and to FADEOUT_0 once a choice is made. The leaderboard menu also
	/// uses WAIT_1 as a one-second pause after opening a board, and SetState passes through NONE
	/// just before the enter method runs.
	/// </summary>
	public enum SUBSTATE
	{
		NONE		= 0,
		
		FADEIN_0	= 1,
		WAIT_0		= 2,
		FADEOUT_0	= 3,
		
		FADEIN_1	= 4,
		WAIT_1		= 5,
		FADEOUT_1	= 6,
	}
	
	/// <summary>
	/// The choice taken while a screen waits for input. Most enter methods reset it to NONE, a
	/// screen stays in WAIT_0 while it is NONE, and the fade-out phase checks it to decide which
	/// state comes next.
	/// </summary>
	public enum RESULT
	{
		NONE		,
		
		OK			,
		CANCEL		,
		NEXT		,
		BACK		,
		
		SETTINGS	,
		ABOUT		,
		SOUND		,
		MUSIC		,
		RESET		,
		
		PLAY		,
		STATS		,
		WORLD		,
		RANKING		,
		
		QUIT		,
	};
	
	/// <summary>
	/// Seconds each slide lasts. fadeRate is m_subStateTime divided by these values, so 0.15 s into
	/// a fade gives a rate of 0.5, and the phase ends on the first frame whose rate reaches 1.
	/// </summary>
	const float FADEIN_DURATION = 0.3f;
	const float FADEOUT_DURATION = 0.3f;
	/// <summary>
	/// Highest alpha of the shared dark panel. Fades move linearly between 0 and this value, so a
	/// rate of 0.5 gives an alpha of 0.4.
	/// </summary>
	const float FADE_ALPHA = 0.8f;
	
	/// <summary>
	/// Sizes of the shared display pools. The play menu uses indices i*2 and i*2+1 for each world,
	/// so with six number displays XGlobal.NUM_WORLDS can be at most 3; the debug screen fills all
	/// eight text displays.
	/// </summary>
	const int MAX_TEXTDISP_GENERIC			= 8;
	const int MAX_NUMBERDISP_GENERIC		= 6;
	
	/// <summary>
	/// Applied as -90 through SetPosOffsetY to every caption, which copies its round button's
	/// position each frame and so keeps this fixed y offset from it.
	/// </summary>
	const float ROUNDBUTTONTEXT_OFFSET		= 90.0f;
	
	STATE m_state;
	/// <summary>
	/// Advanced in Update and zeroed in SetState.
	/// </summary>
	float m_stateTime;
	
	/// <summary>
	/// Current phase and the seconds spent in it. SetSubState zeroes the timer, so every fade and
	/// wait measures from its own start.
	/// </summary>
	SUBSTATE m_subState;
	float m_subStateTime;
	/// <summary>
	/// Set by SetSubState and cleared at the start of each Update, so after an Update it tells the
	/// owner whether the phase changed during that frame or through a SetState call made since.
	/// </summary>
	bool m_bSubStateChangeFlag;
	
	RESULT m_result;
	
	/// <summary>
	/// Leaderboard picked in the leaderboard menu: 0 for the total board, and 1 to 3 for a world
	/// board whose world index is m_rankingType - 1.
	/// </summary>
	int m_rankingType;
	
	XTitleManager m_titleManager;
	
	/// <summary>
	/// Shared dark panel behind every screen except the main menu. Each enter method sets its
	/// height scale, its y position and alpha 0, and most update methods take their anchor position
	/// from it.
	/// </summary>
	JSprite m_spriteFade;
	
	/// <summary>
	/// Per-world widgets, indexed by world. In the play menu the lock and medal sprites are placed
	/// over the matching world button every frame.
	/// </summary>
	JSpriteButton[] m_buttonWorldList = new JSpriteButton[ XGlobal.NUM_WORLDS ];
	JSprite[] m_spriteMedalList = new JSprite[ XGlobal.NUM_WORLDS ];
	JSprite[] m_spriteLockList = new JSprite[ XGlobal.NUM_WORLDS ];
	
	XSpriteButtonPlay m_buttonPlay;
	XSpriteButtonStats m_buttonStats;
	XSpriteRoundButton m_buttonOK;
	XSpriteRoundButton m_buttonCancel;
	XSpriteRoundButton m_buttonNext;
	XSpriteRoundButton m_buttonBack;
	XSpriteRoundButton m_buttonRanking;
	XSpriteRoundButton m_buttonSettings;
	XSpriteRoundButton m_buttonAbout;
	
	/// <summary>
	/// Settings toggles whose on state mirrors XGlobal.m_bSoundOn and XGlobal.m_bMusicOn.
	/// </summary>
	XSpriteToggleButton m_buttonSound;
	XSpriteToggleButton m_buttonMusic;
	/// <summary>
	/// ResetG opens the reset screen from settings; ResetY is the hold-to-confirm button on that
	/// screen.
	/// </summary>
	XSpriteRoundButton m_buttonResetG;
	XSpriteRoundButton m_buttonResetY;
	
	XSpriteRoundButton m_buttonRemoveAds;
	XSpriteRoundButton m_buttonRestoreIAP;
	XSpriteRoundButton m_buttonMoreGames;
	XSpriteRoundButton m_buttonWebsite;
	XSpriteRoundButton m_buttonFacebook;
	
	/// <summary>
	/// Four leaderboard buttons and their captions: index 0 opens the total board, and 1 to 3 open
	/// the world boards.
	/// </summary>
	XSpriteRoundButton[] m_buttonRankingList = new XSpriteRoundButton[4];
	XSpriteButtonText[] m_buttonTextRankingList = new XSpriteButtonText[4];
	XSpriteButtonText m_buttonTextRanking;
	XSpriteButtonText m_buttonTextSettings;
	XSpriteButtonText m_buttonTextAbout;
	XSpriteButtonText m_buttonTextSound;
	XSpriteButtonText m_buttonTextMusic;
	XSpriteButtonText m_buttonTextReset;
	XSpriteButtonText m_buttonTextRemoveAds;
	XSpriteButtonText m_buttonTextRestoreIAP;
	XSpriteButtonText m_buttonTextMoreGames;
	XSpriteButtonText m_buttonTextWebsite;
	XSpriteButtonText m_buttonTextFacebook;
	
	JSprite m_spriteTextSettings;
	JSprite m_spriteTextStats;
	JSprite m_spriteTextReset;
	JSprite m_spriteTextSelect;
	JSprite m_spriteTextAbout;
	JSprite m_spriteTextLeaderboard;
	JSprite m_spriteTextLeaderboards;
	
	JSprite m_screenAbout;
	
	XStatsScreen m_screenStats;
	
	/// <summary>
	/// Text and number displays reused by the play menu, about, leaderboard, debug and reset
	/// screens. Whatever a screen changes on them is undone by ResetAllTextDispGeneric in its exit
	/// method.
	/// </summary>
	JTextDisplay[] m_textDispGeneric = new JTextDisplay[MAX_TEXTDISP_GENERIC];
	JNumberDisplay[] m_numDispGeneric = new JNumberDisplay[MAX_NUMBERDISP_GENERIC];
	
	XSpriteProgressBar m_spriteProgressBar;
	
	/// <summary>
	/// Scene objects found by name in Create. Their renderers are on only while a screen that draws
	/// on them is active.
	/// </summary>
	GameObject m_layerStopSignRef;
	GameObject m_layerProgressBarRef;
	GameObject m_layerOverlayAbout;
	GameObject m_layerOverlayFade;
	
	
	/// <summary>
	/// Only stores the owner; nothing is built until Create, so Update and Destroy must not be
	/// called before it.
	/// </summary>
	public XTitleOverlayManager( XTitleManager titleManager )
	{
		m_titleManager = titleManager;
	}
	
	public STATE State
	{
		get { return m_state; }
	}
	
	public SUBSTATE SubState
	{
		get { return m_subState; }
	}
	
	public bool SubStateChangeFlag
	{
		get { return m_bSubStateChangeFlag; }
	}
	
	public RESULT Result
	{
		get { return m_result; }
	}
	
	
	public void Create()
	{
		// GameObject.Find returns null when no active object has the given name, and the renderer
		// lines below would then throw, so all four objects must exist in the scene. Their
		// renderers start off, and the enter methods that need them switch them on.
		m_layerStopSignRef		= GameObject.Find( "SpriteManager_StopSign" );
		m_layerProgressBarRef 	= GameObject.Find( "SpriteManager_ProgressBar" );
		m_layerOverlayAbout		= GameObject.Find( "SpriteManager_OverlayAbout" );
		m_layerOverlayFade		= GameObject.Find( "SpriteManager_OverlayFade" );
		
		m_layerStopSignRef.renderer.enabled = 	false;
		m_layerProgressBarRef.renderer.enabled = false;
		m_layerOverlayAbout.renderer.enabled =	false;
		m_layerOverlayFade.renderer.enabled = 	false;
		
		// Builds every widget hidden; nothing becomes visible until SetState starts a screen.
		BuildSprites();
	}

	public void Destroy()
	{
		// Releases every widget made in BuildSprites and nulls each field, so it needs a prior
		// Create and can run only once. The four layer objects are only dropped, not destroyed,
		// because this class found them rather than made them.
		m_spriteFade.Destroy();				m_spriteFade = null;
		
		m_buttonPlay.Destroy();				m_buttonPlay = null;
		m_buttonStats.Destroy();			m_buttonStats = null;
		m_buttonOK.Destroy();				m_buttonOK = null;
		m_buttonCancel.Destroy();			m_buttonCancel = null;
		m_buttonNext.Destroy();				m_buttonNext = null;
		m_buttonBack.Destroy();				m_buttonBack = null;
		m_buttonRanking.Destroy();			m_buttonRanking = null;
		m_buttonSettings.Destroy();			m_buttonSettings = null;
		m_buttonAbout.Destroy();			m_buttonAbout = null;
		
		m_buttonSound.Destroy();			m_buttonSound = null;
		m_buttonMusic.Destroy();			m_buttonMusic = null;
		m_buttonResetG.Destroy();			m_buttonResetG = null;
		m_buttonResetY.Destroy();			m_buttonResetY = null;
		
		m_buttonRemoveAds.Destroy();		m_buttonRemoveAds = null;
		m_buttonRestoreIAP.Destroy();		m_buttonRestoreIAP = null;
		m_buttonMoreGames.Destroy();		m_buttonMoreGames = null;
		m_buttonWebsite.Destroy();			m_buttonWebsite = null;
		m_buttonFacebook.Destroy();			m_buttonFacebook = null;
		
		m_buttonTextRanking.Destroy();		m_buttonTextRanking = null;
		m_buttonTextSettings.Destroy();		m_buttonTextSettings = null;
		m_buttonTextAbout.Destroy();		m_buttonTextAbout = null;
		m_buttonTextSound.Destroy();		m_buttonTextSound = null;
		m_buttonTextMusic.Destroy();		m_buttonTextMusic = null;
		m_buttonTextReset.Destroy();		m_buttonTextReset = null;
		m_buttonTextRemoveAds.Destroy();	m_buttonTextRemoveAds = null;
		m_buttonTextRestoreIAP.Destroy();	m_buttonTextRestoreIAP = null;
		m_buttonTextMoreGames.Destroy();	m_buttonTextMoreGames = null;
		m_buttonTextWebsite.Destroy();		m_buttonTextWebsite = null;
		m_buttonTextFacebook.Destroy();		m_buttonTextFacebook = null;
		
		m_spriteTextSettings.Destroy();		m_spriteTextSettings = null;
		m_spriteTextStats.Destroy();		m_spriteTextStats = null;
		m_spriteTextReset.Destroy();		m_spriteTextReset = null;
		m_spriteTextSelect.Destroy();		m_spriteTextSelect = null;
		m_spriteTextAbout.Destroy();		m_spriteTextAbout = null;
		m_spriteTextLeaderboard.Destroy();	m_spriteTextLeaderboard = null;
		m_spriteTextLeaderboards.Destroy();	m_spriteTextLeaderboards = null;
		
		m_screenAbout.Destroy();			m_screenAbout = null;
		m_screenStats.Destroy();			m_screenStats = null;
		
		m_spriteProgressBar.Destroy();		m_spriteProgressBar = null;
		
		for(int i=0; i<XGlobal.NUM_WORLDS; i++)
		{
			m_buttonWorldList[i].Destroy();		m_buttonWorldList[i] = null;
		}
		
		for(int i=0; i<XGlobal.NUM_WORLDS; i++)
		{
			m_spriteMedalList[i].Destroy();		m_spriteMedalList[i] = null;
			m_spriteLockList[i].Destroy();		m_spriteLockList[i] = null;
		}
		
		for(int i=0; i<4; i++)
		{
			m_buttonRankingList[i].Destroy();		m_buttonRankingList[i] = null;
			m_buttonTextRankingList[i].Destroy();	m_buttonTextRankingList[i] = null;
		}
		
		for(int i=0; i<MAX_TEXTDISP_GENERIC; i++)
			{ m_textDispGeneric[i].Destroy();		m_textDispGeneric[i] = null; }
	
		for(int i=0; i<MAX_NUMBERDISP_GENERIC; i++)
			{ m_numDispGeneric[i].Destroy();		m_numDispGeneric[i] = null; }
		
		m_layerStopSignRef = null;			m_layerProgressBarRef = null;
		m_layerOverlayAbout = null;			m_layerOverlayFade = null;
	}
	
	public void Update( float deltaTime )
	{
		// Cleared first, so the flag reports only phase changes made during this frame's
		// StateUpdate.
		m_bSubStateChangeFlag = false;
		
		// Timers advance before the state update, so the fade rate already counts this frame. At
		// 60 frames per second, a fade reaches a rate of 1 after about 18 frames.
		m_stateTime += deltaTime;
		m_subStateTime += deltaTime;
		
		// The panel is updated every frame whatever the state, including its alpha during fades.
		m_spriteFade.Update( deltaTime );
		
		StateUpdate( deltaTime );
	}
	
	public void SetState( STATE newState )
	{
		// The exit runs before m_state changes, because StateExit dispatches on State. The first
		// call, made from NONE, has no exit to run.
		StateExit();
		
		m_state = newState;
		m_stateTime = 0;
		
		// Clears the phase and its timer before entering; every enter method in this class then
		// sets FADEIN_0 itself.
		SetSubState( SUBSTATE.NONE );
		
		StateEnter();
	}
	
	/// <summary>
	/// Plain if-chain over State. A new STATE needs a branch in this method, in StateExit and in
	/// StateUpdate, or it silently does nothing.
	/// </summary>
	void StateEnter()
	{
		if ( State == STATE.MAIN_MENU )			StateEnter_MainMenu();
		else if ( State == STATE.PLAY_MENU )	StateEnter_PlayMenu();
		else if ( State == STATE.SETTINGS )		StateEnter_Settings();
		else if ( State == STATE.STATS )		StateEnter_Stats();
		else if ( State == STATE.ABOUT )		StateEnter_About();
		else if ( State == STATE.LEADERBOARD_MENU )		StateEnter_LeaderboardMenu();
		else if ( State == STATE.LEADERBOARD_LOAD )		StateEnter_LeaderboardLoad();
		else if ( State == STATE.LEADERBOARD_ERROR )	StateEnter_LeaderboardError();
		else if ( State == STATE.RESET_GAME )	StateEnter_ResetGame();
		else if ( State == STATE.RESET_DONE )	StateEnter_ResetDone();
		else if ( State == STATE.DEBUG_STATS )	StateEnter_DebugStats();
	}

	void StateExit()
	{
		if ( State == STATE.MAIN_MENU )			StateExit_MainMenu();
		else if ( State == STATE.PLAY_MENU ) 	StateExit_PlayMenu();
		else if ( State == STATE.SETTINGS )		StateExit_Settings();
		else if ( State == STATE.STATS )		StateExit_Stats();
		else if ( State == STATE.ABOUT )		StateExit_About();
		else if ( State == STATE.LEADERBOARD_MENU )		StateExit_LeaderboardMenu();
		else if ( State == STATE.LEADERBOARD_LOAD )		StateExit_LeaderboardLoad();
		else if ( State == STATE.LEADERBOARD_ERROR )	StateExit_LeaderboardError();
		else if ( State == STATE.RESET_GAME )	StateExit_ResetGame();
		else if ( State == STATE.RESET_DONE )	StateExit_ResetDone();
		else if ( State == STATE.DEBUG_STATS )	StateExit_DebugStats();
	}
	
	void StateUpdate( float deltaTime )
	{
		if ( State == STATE.MAIN_MENU )			StateUpdate_MainMenu( deltaTime );
		else if ( State == STATE.PLAY_MENU )	StateUpdate_PlayMenu( deltaTime );
		else if ( State == STATE.SETTINGS )		StateUpdate_Settings( deltaTime );
		else if ( State == STATE.STATS )		StateUpdate_Stats( deltaTime );
		else if ( State == STATE.ABOUT )		StateUpdate_About( deltaTime );
		else if ( State == STATE.LEADERBOARD_MENU )		StateUpdate_LeaderboardMenu( deltaTime );
		else if ( State == STATE.LEADERBOARD_LOAD )		StateUpdate_LeaderboardLoad( deltaTime );
		else if ( State == STATE.LEADERBOARD_ERROR )	StateUpdate_LeaderboardError( deltaTime );
		else if ( State == STATE.RESET_GAME )	StateUpdate_ResetGame( deltaTime );
		else if ( State == STATE.RESET_DONE )	StateUpdate_ResetDone( deltaTime );
		else if ( State == STATE.DEBUG_STATS )	StateUpdate_DebugStats( deltaTime );
	}
	
	
	
	
	//----------------------
	// MAIN MENU
	//----------------------
	
	void StateEnter_MainMenu()
	{
		// Cleared so that WAIT_0 waits for a fresh choice instead of reusing the one that led away
		// from this menu earlier.
		m_result = RESULT.NONE;
		
		SetSubState( SUBSTATE.FADEIN_0 );
	}

	void StateExit_MainMenu()
	{
		// The update shows these widgets again every frame, so hiding them on exit is what makes
		// them disappear.
		m_buttonPlay.Show( false );
		m_buttonStats.Show( false );
		m_buttonSettings.Show( false );
		m_buttonRanking.Show( false );
		m_buttonAbout.Show( false );
		m_buttonTextSettings.Show( false );
		m_buttonTextRanking.Show( false );
		m_buttonTextAbout.Show( false );
	}

	void StateUpdate_MainMenu( float deltaTime )
	{
		// The main menu anchors at the origin rather than at the fade panel, and it draws no
		// panel.
		Vector2	screenPos = Vector2.zero;
		
		float fadeRate = 0.0f;
		
		if ( m_subState == SUBSTATE.FADEIN_0 )
		{
			// Slides in from the right, interpolating with power 2 from one screen width to 0 as
			// the rate goes from 0 to 1.
			fadeRate = m_subStateTime / FADEIN_DURATION;
			
			screenPos.x = JTools.InterpolatePowerInv( m_titleManager.ScreenSize.x, 0, 2, fadeRate );
		}
		else if ( m_subState == SUBSTATE.FADEOUT_0 )
		{
			fadeRate = m_subStateTime / FADEOUT_DURATION;
			
			// Slides out to the left, from 0 to minus one screen width.
			screenPos.x = JTools.InterpolatePower( 0, -m_titleManager.ScreenSize.x, 2, fadeRate );
		}
		
		// Every widget is repositioned and shown each frame in every phase, so it follows
		// screenPos during both slides and rests at screenPos.x = 0 during WAIT_0.
		m_buttonPlay.SetPos( screenPos );
		m_buttonPlay.ShiftPosY( 40 );
		m_buttonPlay.Show( true );
		m_buttonPlay.Update( deltaTime );
		
		m_buttonStats.SetPos( screenPos );
		m_buttonStats.ShiftPosY( -120 );
		m_buttonStats.Show( true );
		m_buttonStats.Update( deltaTime );
		
		// The ranking button appears only when XGlobal.m_bShowRanking is set. The settings and
		// about buttons then move to x -200 and 200 at y -275, leaving room in the middle; without
		// it they sit at -120 and 120 at y -300.
		if ( XGlobal.m_bShowRanking )
		{
			m_buttonRanking.SetPos( screenPos );
			m_buttonRanking.ShiftPos( 0, -310 );
			m_buttonRanking.Show( true );
			m_buttonRanking.Update( deltaTime );
	
			// Each caption copies its button's position after the button has updated, so the two
			// move together.
			m_buttonTextRanking.SetPos( m_buttonRanking.GetPos() );
			m_buttonTextRanking.Show( true );
			m_buttonTextRanking.Update( deltaTime );
		}
		
		m_buttonSettings.SetPos( screenPos );
		if ( XGlobal.m_bShowRanking )	m_buttonSettings.ShiftPos( -200, -275 );
		else							m_buttonSettings.ShiftPos( -120, -300 );
		m_buttonSettings.Show( true );
		m_buttonSettings.Update( deltaTime );
		
		m_buttonTextSettings.SetPos( m_buttonSettings.GetPos() );
		m_buttonTextSettings.Show( true );
		m_buttonTextSettings.Update( deltaTime );
		
		m_buttonAbout.SetPos( screenPos );
		if ( XGlobal.m_bShowRanking )	m_buttonAbout.ShiftPos( 200, -275 );
		else							m_buttonAbout.ShiftPos( 120, -300 );
		m_buttonAbout.Show( true );
		m_buttonAbout.Update( deltaTime );
		
		m_buttonTextAbout.SetPos( m_buttonAbout.GetPos() );
		m_buttonTextAbout.Show( true );
		m_buttonTextAbout.Update( deltaTime );
		
		if ( m_subState == SUBSTATE.FADEIN_0 )
		{
			// Ends the fade-in on the first frame whose rate reaches 1; input is read only from
			// the next frame on.
			if ( fadeRate >= 1.0f )
			{
				SetSubState( SUBSTATE.WAIT_0 );
			}
		}
		else if ( m_subState == SUBSTATE.WAIT_0 )
		{
			// Only the first true test in this chain counts, so when two buttons report a click on
			// the same frame, Play beats Stats, and so on down the chain. Escape counts only when
			// no button was clicked.
			if ( m_buttonPlay.IsClicked() )				m_result = RESULT.PLAY;
			else if ( m_buttonStats.IsClicked() )		m_result = RESULT.STATS;
			else if ( m_buttonSettings.IsClicked() )	m_result = RESULT.SETTINGS;
			else if ( m_buttonAbout.IsClicked() )		m_result = RESULT.ABOUT;
			else if ( m_buttonRanking.IsClicked() )		m_result = RESULT.RANKING;
			else if ( Input.GetKeyDown(KeyCode.Escape) )
														m_result = RESULT.QUIT;
			
			// Any choice starts the slide-out; the choice is acted on only once the slide-out
			// finishes.
			if ( m_result != RESULT.NONE )
			{
				SetSubState( SUBSTATE.FADEOUT_0 );
			}
		}
		else if ( m_subState == SUBSTATE.FADEOUT_0 )
		{
			if ( fadeRate >= 1.0f )
			{
				// Each result opens its own state. PLAY, the one result not named here, falls to
				// the final else and opens the world selection.
				if ( m_result == RESULT.SETTINGS )				SetState( STATE.SETTINGS );
				else if ( m_result == RESULT.STATS )			SetState( STATE.STATS );
				else if ( m_result == RESULT.ABOUT )			SetState( STATE.ABOUT );
				else if ( m_result == RESULT.RANKING )			SetState( STATE.LEADERBOARD_MENU );
				else if ( m_result == RESULT.QUIT )
				{
					// Escape in the main menu quits the application once the slide-out has
					// finished.
					JTools.Log ("QUIT");
					Application.Quit();
				}
				else
				{
					SetState( STATE.PLAY_MENU );
				}
			}
		}
	}
	
	
	//----------------------
	// PLAY MENU
	//----------------------
	
	void StateEnter_PlayMenu()
	{
		m_result = RESULT.NONE;
		
		// Fills the two text and number pairs for each world once, on entry. Pair i*2 shows the
		// mission count, and pair i*2+1 shows the high score in yellow; for example, world 1 uses
		// indices 2 and 3.
		for(int i=0; i<XGlobal.NUM_WORLDS; i++)
		{
			int textIdx0 = (i*2);
			int textIdx1 = (i*2) + 1;
			
			m_textDispGeneric[textIdx0].SetText( "MISSIONS" );
			m_numDispGeneric[textIdx0].SetNumber( XGlobal.GetWorldInfo(i).GetNumLevel() );
			
			// Places the number before the text with an 8-unit gap and centres the pair as one
			// line around their shared position.
			_CenterTwoText( m_numDispGeneric[textIdx0], m_textDispGeneric[textIdx0], 8 );
			
			m_textDispGeneric[textIdx1].SetText( "HIGH SCORE:" );
			m_numDispGeneric[textIdx1].SetNumber( XGlobal.m_highScore[i]	);
			m_numDispGeneric[textIdx1].SetColor( XGlobal.COLOR_YELLOW );
			
			// The high-score line puts the text first, with a 2-unit gap before the number.
			_CenterTwoText( m_textDispGeneric[textIdx1], m_numDispGeneric[textIdx1], 2 );
			
			// Worlds whose XGlobal.m_worldUnlocked entry is zero get a disabled button, and the
			// update method draws a lock over them.
			m_buttonWorldList[i].SetEnabled( (XGlobal.m_worldUnlocked[i]!=0)	);
		}
		
		// This screen uses a panel height scale of 0.74 at y 36. Alpha starts at 0 and rises
		// during the fade-in.
		m_spriteFade.SetScaleY( 0.74f );
		m_spriteFade.SetPosY( 36 );
		m_spriteFade.SetAlpha( 0 );
		
		SetSubState( SUBSTATE.FADEIN_0 );
		
		// The fade layer's renderer stays on for as long as this screen is open, and the exit
		// method turns it off.
		m_layerOverlayFade.renderer.enabled = true;
	}

	void StateExit_PlayMenu()
	{
		m_spriteTextSelect.Show( false );
		m_buttonBack.Show( false );
		
		for(int i=0; i<XGlobal.NUM_WORLDS; i++)
		{
			m_buttonWorldList[i].Show( false );
			m_spriteMedalList[i].Show( false );
			m_spriteLockList[i].Show( false );
		}
		
		// Clears the yellow colour and the centring offsets set on entry, so the next screen that
		// uses the pool starts from defaults.
		ResetAllTextDispGeneric();
		
		m_layerOverlayFade.renderer.enabled = false;
	}

	void StateUpdate_PlayMenu( float deltaTime )
	{
		// Starting from the panel's position makes every widget follow the panel's y (36 here),
		// while x is replaced during the slides.
		Vector2	screenPos = m_spriteFade.GetPos();
		
		float fadeRate = 0.0f;
		
		if ( m_subState == SUBSTATE.FADEIN_0 )
		{
			fadeRate = m_subStateTime / FADEIN_DURATION;
			
			screenPos.x = JTools.InterpolatePowerInv( m_titleManager.ScreenSize.x, 0, 2, fadeRate );
			
			// The panel's alpha rises linearly from 0 to FADE_ALPHA alongside the slide, and the
			// fade-out runs the same path in reverse.
			float alpha = JTools.InterpolateLinear( 0, FADE_ALPHA, fadeRate );
			m_spriteFade.SetAlpha( alpha );
		}
		else if ( m_subState == SUBSTATE.FADEOUT_0 )
		{
			fadeRate = m_subStateTime / FADEOUT_DURATION;
			
			screenPos.x = JTools.InterpolatePower( 0, -m_titleManager.ScreenSize.x, 2, fadeRate );
			
			float alpha = JTools.InterpolateLinear( FADE_ALPHA, 0, fadeRate );
			m_spriteFade.SetAlpha( alpha );
		}
		
		m_spriteTextSelect.SetPos( screenPos );
		m_spriteTextSelect.ShiftPosY( 297 );
		m_spriteTextSelect.Show( true );
		m_spriteTextSelect.Update( deltaTime );
		
		for(int i=0; i<XGlobal.NUM_WORLDS; i++)
		{
			m_buttonWorldList[i].SetPos( screenPos );
			// Stacks the world buttons 191 units apart, starting 184 above the anchor, which gives
			// offsets of 184, -7 and -198 for worlds 0 to 2.
			m_buttonWorldList[i].ShiftPosY( 184 - 191 * i );
			m_buttonWorldList[i].Show( true );
			m_buttonWorldList[i].Update( deltaTime );
			
			int textIdx0 = (i*2);
			int textIdx1 = (i*2) + 1;
			
			// The two text lines hang 69 and 104 units below their world button. Each number
			// display is placed at its text's position and kept apart from it by the x offsets
			// that _CenterTwoText set on entry.
			m_textDispGeneric[textIdx0].SetPos( m_buttonWorldList[i].GetPos() );
			m_textDispGeneric[textIdx0].ShiftPosY( -69 );
			m_textDispGeneric[textIdx0].Show( true );
			m_textDispGeneric[textIdx0].DoUpdateDisplay();
			
			m_numDispGeneric[textIdx0].SetPos( m_textDispGeneric[textIdx0].GetPos() );
			m_numDispGeneric[textIdx0].Show( true );
			m_numDispGeneric[textIdx0].DoUpdateDisplay();
			
			m_textDispGeneric[textIdx1].SetPos( m_buttonWorldList[i].GetPos() );
			m_textDispGeneric[textIdx1].ShiftPosY( -104 );
			m_textDispGeneric[textIdx1].Show( true );
			m_textDispGeneric[textIdx1].DoUpdateDisplay();
			
			m_numDispGeneric[textIdx1].SetPos( m_textDispGeneric[textIdx1].GetPos() );
			m_numDispGeneric[textIdx1].Show( true );
			m_numDispGeneric[textIdx1].DoUpdateDisplay();
			
			// For a locked world, the lock is placed 48% of the button's scaled width and 30% of
			// its scaled height away from the button's position. It also takes the button's
			// current scale offset, so it tracks the button's scaling.
			if ( !m_buttonWorldList[i].IsEnabled() )
			{
				m_spriteLockList[i].SetPos( m_buttonWorldList[i].GetPos() );
				m_spriteLockList[i].SetScaleOffset( m_buttonWorldList[i].GetScaleOffset() );
				m_spriteLockList[i].ShiftPos(	m_buttonWorldList[i].GetScaledSizeX() * 0.48f,
												m_buttonWorldList[i].GetScaledSizeY() * 0.30f	);
				m_spriteLockList[i].Show( true );
			}
				
			// For every world with a nonzero XGlobal.m_medalAwarded entry, the medal is shifted by
			// half the button's scaled width plus half its own width, so its edge meets the
			// button's edge.
			if ( XGlobal.m_medalAwarded[i] != 0 )
			{
				m_spriteMedalList[i].SetPos( m_buttonWorldList[i].GetPos() );
				m_spriteMedalList[i].SetScaleOffset( m_buttonWorldList[i].GetScaleOffset() );
				m_spriteMedalList[i].ShiftPosX(	m_buttonWorldList[i].GetScaledSizeX() * 0.50f +
												m_spriteMedalList[i].GetSizeX() * 0.5f	);
				m_spriteMedalList[i].Show( true );
			}
		}
		
		// The Back button takes only the slide's x and a fixed y of -400, so the panel's y does
		// not move it.
		m_buttonBack.SetPos( screenPos.x, 0 );
		m_buttonBack.ShiftPos( -240, -400 );
		m_buttonBack.Show( true );
		m_buttonBack.Update( deltaTime );
		
		if ( m_subState == SUBSTATE.FADEIN_0 )
		{
			if ( fadeRate >= 1.0f )
			{
				SetSubState( SUBSTATE.WAIT_0 );
			}
		}
		else if ( m_subState == SUBSTATE.WAIT_0 )
		{
			// Back or Escape outranks the world buttons. Otherwise the first clicked world,
			// scanned from index 0, becomes XGlobal.m_world.
			if ( m_buttonBack.IsClicked() ||
					Input.GetKeyDown(KeyCode.Escape) )		
			{
				m_result = RESULT.BACK;
			}
			else
			{
				for(int i=0; i<XGlobal.NUM_WORLDS; i++)
				{
					if ( m_buttonWorldList[i].IsClicked() )
					{
						m_result = RESULT.WORLD;
						XGlobal.m_world = i;
						break;
					}
				}
			}
			
			if ( m_result != RESULT.NONE )
			{
				SetSubState( SUBSTATE.FADEOUT_0 );
			}
		}
		else if ( m_subState == SUBSTATE.FADEOUT_0 )
		{
			if ( fadeRate >= 1.0f )
			{
				// Choosing a world does not change state: the overlay stays in PLAY_MENU with
				// SUBSTATE.NONE and Result WORLD. No branch here handles NONE, so the result is
				// left for code that reads the State, SubState and Result properties. Back returns
				// to the main menu.
				if ( m_result == RESULT.WORLD )	SetSubState( SUBSTATE.NONE );
				else							SetState( STATE.MAIN_MENU );
			}
		}
	}
	
	
	
	
	//----------------------
	// SETTINGS
	//----------------------
	
	void StateEnter_Settings()
	{
		m_result = RESULT.NONE;
		
		// The toggles are loaded from XGlobal on entry, so the buttons match the current flags.
		m_buttonSound.SetToggle( XGlobal.m_bSoundOn );
		m_buttonMusic.SetToggle( XGlobal.m_bMusicOn );
		
		m_spriteFade.SetScaleY( 0.35f );
		m_spriteFade.SetPosY( -80 );
		m_spriteFade.SetAlpha( 0 );
		
		SetSubState( SUBSTATE.FADEIN_0 );
		
		m_layerOverlayFade.renderer.enabled = true;
		// Settings is the only screen that turns on the stop-sign layer, and its exit turns it off
		// again.
		m_layerStopSignRef.renderer.enabled = true;
	}

	void StateExit_Settings()
	{
		m_spriteTextSettings.Show( false );
		m_buttonSound.Show( false );
		m_buttonMusic.Show( false );
		m_buttonResetG.Show( false );
		m_buttonRemoveAds.Show( false );
		m_buttonRestoreIAP.Show( false );
		m_buttonTextSound.Show( false );
		m_buttonTextMusic.Show( false );
		m_buttonTextReset.Show( false );
		m_buttonTextRemoveAds.Show( false );
		m_buttonTextRestoreIAP.Show( false );
		m_buttonBack.Show( false );
		
		m_layerOverlayFade.renderer.enabled = false;
		m_layerStopSignRef.renderer.enabled = false;
		
		// Saves on every way out of settings, including the path to the reset screen, so toggle
		// changes made while waiting are written here once rather than on each click.
		XGlobal.SaveSettings();
	}

	void StateUpdate_Settings( float deltaTime )
	{
		Vector2		screenPos = m_spriteFade.GetPos();
		
		float fadeRate = 0.0f;
		
		if ( m_subState == SUBSTATE.FADEIN_0 )
		{
			fadeRate = m_subStateTime / FADEIN_DURATION;
			
			screenPos.x = JTools.InterpolatePowerInv( m_titleManager.ScreenSize.x, 0, 2, fadeRate );
			
			float alpha = JTools.InterpolateLinear( 0, FADE_ALPHA, fadeRate );
			m_spriteFade.SetAlpha( alpha );
		}
		else if ( m_subState == SUBSTATE.FADEOUT_0 )
		{
			fadeRate = m_subStateTime / FADEOUT_DURATION;
			
			screenPos.x = JTools.InterpolatePower( 0, -m_titleManager.ScreenSize.x, 2, fadeRate );
			
			float alpha = JTools.InterpolateLinear( FADE_ALPHA, 0, fadeRate );
			m_spriteFade.SetAlpha( alpha );
		}
		
		// The header sits 110 above the anchor, and the three round buttons sit in a row 27 below
		// it at x -200, 0 and 200. The anchor's y is the panel's -80 set on entry.
		float textY = 110;
		float buttonY = -27;
		
		m_spriteTextSettings.SetPos( screenPos );
		m_spriteTextSettings.ShiftPosY( textY );
		m_spriteTextSettings.Show( true );
		m_spriteTextSettings.Update( deltaTime );
		
		m_buttonSound.SetPos( screenPos );
		m_buttonSound.ShiftPos( -200, buttonY );
		m_buttonSound.Show( true );
		m_buttonSound.Update( deltaTime );
		
		m_buttonTextSound.SetPos( m_buttonSound.GetPos() );
		m_buttonTextSound.Show( true );
		m_buttonTextSound.Update( deltaTime );
		
		m_buttonMusic.SetPos( screenPos );
		m_buttonMusic.ShiftPos( 0, buttonY );
		m_buttonMusic.Show( true );
		m_buttonMusic.Update( deltaTime );
		
		m_buttonTextMusic.SetPos( m_buttonMusic.GetPos() );
		m_buttonTextMusic.Show( true );
		m_buttonTextMusic.Update( deltaTime );
		
		m_buttonResetG.SetPos( screenPos );
		m_buttonResetG.ShiftPos( 200, buttonY );
		m_buttonResetG.Show( true );
		m_buttonResetG.Update( deltaTime );
		
		m_buttonTextReset.SetPos( m_buttonResetG.GetPos() );
		m_buttonTextReset.Show( true );
		m_buttonTextReset.Update( deltaTime );
		
		m_buttonBack.SetPos( screenPos.x, 0 );
		m_buttonBack.ShiftPos( -240, -400 );
		m_buttonBack.Show( true );
		m_buttonBack.Update( deltaTime );
		
		if ( m_subState == SUBSTATE.FADEIN_0 )
		{
			if ( fadeRate >= 1.0f )
			{
				SetSubState( SUBSTATE.WAIT_0 );
			}
		}
		else if ( m_subState == SUBSTATE.WAIT_0 )
		{
			// Back and Escape outrank reset. The sound and music toggles act at once and leave
			// m_result at NONE, so the screen stays in WAIT_0.
			if ( m_buttonBack.IsClicked() ||			
					Input.GetKeyDown(KeyCode.Escape) )		m_result = RESULT.BACK;
			else if ( m_buttonResetG.IsClicked() )			m_result = RESULT.RESET;
			else if ( m_buttonSound.IsClicked() )
			{
				// DoToggle flips the button first; its new state then becomes the global flag, and
				// the mute call is passed the opposite.
				m_buttonSound.DoToggle();
				
				XGlobal.m_bSoundOn = m_buttonSound.IsToggleOn();
				
				m_titleManager.AudioManager.MuteSound( !XGlobal.m_bSoundOn );
			}
			else if ( m_buttonMusic.IsClicked() )
			{
				m_buttonMusic.DoToggle();
				
				XGlobal.m_bMusicOn = m_buttonMusic.IsToggleOn();
				
	    	  	m_titleManager.AudioManager.MuteMusic( !XGlobal.m_bMusicOn );
				
				// Turning music on restarts the title track after unmuting; turning it off mutes
				// and then starts a 0.4 s fade-out of the music channel.
				if ( XGlobal.m_bMusicOn )
				{
					m_titleManager.AudioManager.Play( "Music/Title" );
				}
				else
				{
		          	m_titleManager.AudioManager.StartFadeOut( JAudioManager.TYPE.MUSIC, 0.4f );
				}
			}
			
			if ( m_result != RESULT.NONE )
			{
				SetSubState( SUBSTATE.FADEOUT_0 );
			}
		}
		else if ( m_subState == SUBSTATE.FADEOUT_0 )
		{
			if ( fadeRate >= 1.0f )
			{
				// Reset leads to the hold-to-confirm screen; Back or Escape returns to the main
				// menu.
				if ( m_result == RESULT.RESET )
				{
					SetState( STATE.RESET_GAME );
				}
				else
				{
					SetState( STATE.MAIN_MENU );
				}
			}
		}
	}
	
	
	
	
	
	
	
	//----------------------
	// STATS
	//----------------------
	
	void StateEnter_Stats()
	{
		m_result = RESULT.NONE;
		
		// Refreshes the figures once, on entry; they are not recomputed while the screen stays
		// open.
		m_screenStats.UpdateStats();
		
		m_screenStats.SetRefPosY( 0.0f );
		
		// Scales the panel's height by the screen height over 960: on a 1136-high screen the
		// factor is about 1.18, and on a 960-high screen it is exactly 1.
		m_spriteFade.SetScaleY( m_titleManager.ScreenSize.y / 960.0f );
		m_spriteFade.SetPosY( 0 );
		m_spriteFade.SetAlpha( 0 );
		
		SetSubState( SUBSTATE.FADEIN_0 );
		
		m_layerOverlayFade.renderer.enabled = true;
	}

	void StateExit_Stats()
	{
		m_screenStats.Show( false );
		// Called after Show(false) so the stats display applies the hide now; in this class only
		// StateUpdate_Stats calls its Update.
		m_screenStats.DoUpdateDisplay();
		
		m_buttonBack.Show( false );
		
		m_layerOverlayFade.renderer.enabled = false;
	}

	void StateUpdate_Stats( float deltaTime )
	{
		// Like the main menu, this screen anchors at the origin and moves only along x, through
		// SetRefPosX.
		Vector2	screenPos = Vector2.zero;
		
		float fadeRate = 0.0f;
		
		if ( m_subState == SUBSTATE.FADEIN_0 )
		{
			fadeRate = m_subStateTime / FADEIN_DURATION;
			
			screenPos.x = JTools.InterpolatePowerInv( m_titleManager.ScreenSize.x, 0, 2, fadeRate );
			
			float alpha = JTools.InterpolateLinear( 0, FADE_ALPHA, fadeRate );
			m_spriteFade.SetAlpha( alpha );
		}
		else if ( m_subState == SUBSTATE.FADEOUT_0 )
		{
			fadeRate = m_subStateTime / FADEOUT_DURATION;
			
			screenPos.x = JTools.InterpolatePower( 0, -m_titleManager.ScreenSize.x, 2, fadeRate );
			
			float alpha = JTools.InterpolateLinear( FADE_ALPHA, 0, fadeRate );
			m_spriteFade.SetAlpha( alpha );
		}
		
		m_screenStats.SetRefPosX( screenPos.x );
		m_screenStats.Show( true );
		m_screenStats.Update( deltaTime );
		
		m_buttonBack.SetPos( screenPos.x, 0 );
		// The Back button sits half the screen height below the origin plus 80; on a 960-high
		// screen that is -480 + 80 = -400, the same y the other screens use.
		m_buttonBack.ShiftPos( -240, m_titleManager.ScreenSize.y * -0.5f + 80 );
		m_buttonBack.Show( true );
		m_buttonBack.Update( deltaTime );
		
		if ( m_subState == SUBSTATE.FADEIN_0 )
		{
			if ( fadeRate >= 1.0f )
			{
				SetSubState( SUBSTATE.WAIT_0 );
			}
		}
		else if ( m_subState == SUBSTATE.WAIT_0 )
		{
			if ( m_buttonBack.IsClicked() ||			
					Input.GetKeyDown(KeyCode.Escape) )		m_result = RESULT.BACK;
			
			if ( m_result != RESULT.NONE )
			{
				SetSubState( SUBSTATE.FADEOUT_0 );
			}
		}
		else if ( m_subState == SUBSTATE.FADEOUT_0 )
		{
			if ( fadeRate >= 1.0f )
			{
				SetState( STATE.MAIN_MENU );
			}
		}
	}
	
	
	//----------------------
	// ABOUT
	//----------------------
	
	void StateEnter_About()
	{
		m_result = RESULT.NONE;
		
		// The version line uses text display 0, which the update method places 174 above the
		// anchor.
		m_textDispGeneric[0].SetText( "VERSION " + XGlobal.GetVersion() );
		
		m_spriteFade.SetScaleY( 0.74f );
		m_spriteFade.SetPosY( 36 );
		m_spriteFade.SetAlpha( 0 );
		
		SetSubState( SUBSTATE.FADEIN_0 );
		
		m_layerOverlayFade.renderer.enabled = true;
		// The about screen's own layer is shown alongside the fade layer, and both are turned off
		// in the exit method.
		m_layerOverlayAbout.renderer.enabled = true;
	}

	void StateExit_About()
	{
		m_spriteTextAbout.Show( false );
		m_screenAbout.Show( false );
		m_buttonWebsite.Show( false );
		m_buttonTextWebsite.Show( false );
		m_buttonMoreGames.Show( false );
		m_buttonTextMoreGames.Show( false );
		m_buttonFacebook.Show( false );
		m_buttonTextFacebook.Show( false );
		m_buttonBack.Show( false );
		
		ResetAllTextDispGeneric();
		
		m_layerOverlayFade.renderer.enabled = false;
		m_layerOverlayAbout.renderer.enabled = false;
	}

	void StateUpdate_About( float deltaTime )
	{
		Vector2	screenPos = m_spriteFade.GetPos();
		
		float fadeRate = 0.0f;
		
		if ( m_subState == SUBSTATE.FADEIN_0 )
		{
			fadeRate = m_subStateTime / FADEIN_DURATION;
			
			screenPos.x = JTools.InterpolatePowerInv( m_titleManager.ScreenSize.x, 0, 2, fadeRate );
			
			float alpha = JTools.InterpolateLinear( 0, FADE_ALPHA, fadeRate );
			m_spriteFade.SetAlpha( alpha );
		}
		else if ( m_subState == SUBSTATE.FADEOUT_0 )
		{
			fadeRate = m_subStateTime / FADEOUT_DURATION;
			
			screenPos.x = JTools.InterpolatePower( 0, -m_titleManager.ScreenSize.x, 2, fadeRate );
			
			float alpha = JTools.InterpolateLinear( FADE_ALPHA, 0, fadeRate );
			m_spriteFade.SetAlpha( alpha );
		}
		
		m_spriteTextAbout.SetPos( screenPos );
		m_spriteTextAbout.ShiftPosY( 297 );
		m_spriteTextAbout.Show( true );
		m_spriteTextAbout.Update( deltaTime );
		
		m_textDispGeneric[0].SetPos( screenPos );
		m_textDispGeneric[0].ShiftPosY( 174 );
		m_textDispGeneric[0].Show( true );
		m_textDispGeneric[0].Update( deltaTime );
		
		m_screenAbout.SetPos( screenPos );
		m_screenAbout.ShiftPosY( 60 );
		m_screenAbout.Show( true );
		m_screenAbout.Update( deltaTime );
		
		m_buttonWebsite.SetPos( screenPos );
		m_buttonWebsite.ShiftPos( -200, -215 );
		m_buttonWebsite.Show( true );
		m_buttonWebsite.Update( deltaTime );
		
		m_buttonTextWebsite.SetPos( m_buttonWebsite.GetPos() );
		m_buttonTextWebsite.Show( true );
		m_buttonTextWebsite.Update( deltaTime );
		
		m_buttonMoreGames.SetPos( screenPos );
		m_buttonMoreGames.ShiftPos( 0, -215 );
		m_buttonMoreGames.Show( true );
		m_buttonMoreGames.Update( deltaTime );
		
		m_buttonTextMoreGames.SetPos( m_buttonMoreGames.GetPos() );
		m_buttonTextMoreGames.Show( true );
		m_buttonTextMoreGames.Update( deltaTime );
		
		m_buttonFacebook.SetPos( screenPos );
		m_buttonFacebook.ShiftPos( 200, -215 );
		m_buttonFacebook.Show( true );
		m_buttonFacebook.Update( deltaTime );
		
		m_buttonTextFacebook.SetPos( m_buttonFacebook.GetPos() );
		m_buttonTextFacebook.Show( true );
		m_buttonTextFacebook.Update( deltaTime );
		
		m_buttonBack.SetPos( screenPos.x, 0 );
		m_buttonBack.ShiftPos( -240, -400 );
		m_buttonBack.Show( true );
		m_buttonBack.Update( deltaTime );
		
		if ( m_subState == SUBSTATE.FADEIN_0 )
		{
			if ( fadeRate >= 1.0f )
			{
				SetSubState( SUBSTATE.WAIT_0 );
			}
		}
		else if ( m_subState == SUBSTATE.WAIT_0 )
		{
			// Only Back or Escape sets a result. The website, social-page and more-games buttons
			// each open a URL from XGlobal through Application.OpenURL and keep the screen in
			// WAIT_0.
			if ( m_buttonBack.IsClicked() ||			
					Input.GetKeyDown(KeyCode.Escape) )		m_result = RESULT.BACK;
			else if ( m_buttonWebsite.IsClicked() )			Application.OpenURL( XGlobal.URL_WEBSITE );
			else if ( m_buttonFacebook.IsClicked() )		Application.OpenURL( XGlobal.URL_FACEBOOK );
			else if ( m_buttonMoreGames.IsClicked( ) )		Application.OpenURL( XGlobal.URL_MOREGAMES_ANDROID );
			
			if ( m_result != RESULT.NONE )
			{
				SetSubState( SUBSTATE.FADEOUT_0 );
			}
		}
		else if ( m_subState == SUBSTATE.FADEOUT_0 )
		{
			if ( fadeRate >= 1.0f )
			{
				SetState( STATE.MAIN_MENU );
			}
		}
	}
	
	
	
	
	
	
	//----------------------
	// LEADERBOARD MENU
	//----------------------
	
	void StateEnter_LeaderboardMenu()
	{
		m_result = RESULT.NONE;
		
		// Starts at the total board, so a value left from an earlier visit is not reused.
		m_rankingType = 0;
		
		m_spriteFade.SetScaleY( 0.53f );
		m_spriteFade.SetPosY( -65 );
		m_spriteFade.SetAlpha( 0 );
		
		SetSubState( SUBSTATE.FADEIN_0 );
		
		m_layerOverlayFade.renderer.enabled = true;
	}

	void StateExit_LeaderboardMenu()
	{
		m_spriteTextLeaderboards.Show( false );
		m_buttonBack.Show( false );
		
		for(int i=0; i<4; i++)
		{
			m_buttonRankingList[i].Show( false );
			m_buttonTextRankingList[i].Show( false );
		}
		
		m_layerOverlayFade.renderer.enabled = false;
	}

	void StateUpdate_LeaderboardMenu( float deltaTime )
	{
		Vector2	screenPos = m_spriteFade.GetPos();
		
		float fadeRate = 0.0f;
		
		if ( m_subState == SUBSTATE.FADEIN_0 )
		{
			fadeRate = m_subStateTime / FADEIN_DURATION;
			
			screenPos.x = JTools.InterpolatePowerInv( m_titleManager.ScreenSize.x, 0, 2, fadeRate );
			
			float alpha = JTools.InterpolateLinear( 0, FADE_ALPHA, fadeRate );
			m_spriteFade.SetAlpha( alpha );
		}
		else if ( m_subState == SUBSTATE.FADEOUT_0 )
		{
			fadeRate = m_subStateTime / FADEOUT_DURATION;
			
			screenPos.x = JTools.InterpolatePower( 0, -m_titleManager.ScreenSize.x, 2, fadeRate );
			
			float alpha = JTools.InterpolateLinear( FADE_ALPHA, 0, fadeRate );
			m_spriteFade.SetAlpha( alpha );
		}
		
		m_spriteTextLeaderboards.SetPos( screenPos );
		m_spriteTextLeaderboards.ShiftPosY( 195 );
		m_spriteTextLeaderboards.Show( true );
		m_spriteTextLeaderboards.Update( deltaTime );
		
		for(int i=0; i<4; i++)
		{
			m_buttonRankingList[i].SetPos( screenPos );
			m_buttonRankingList[i].Show( true );
			// The total-board button sits alone, 78 above the anchor; the three world-board
			// buttons share a row 115 below it at x -200, 0 and 200.
			if ( i == 0 )	m_buttonRankingList[i].ShiftPos( 0,    78 );
			if ( i == 1 )	m_buttonRankingList[i].ShiftPos( -200, -115 );
			if ( i == 2 )	m_buttonRankingList[i].ShiftPos( 0,    -115 );
			if ( i == 3 )	m_buttonRankingList[i].ShiftPos( 200,  -115 );
			m_buttonRankingList[i].Update( deltaTime );
			
			m_buttonTextRankingList[i].SetPos( m_buttonRankingList[i].GetPos() );
			m_buttonTextRankingList[i].Show( true );
			m_buttonTextRankingList[i].Update( deltaTime );
		}
		
		m_buttonBack.SetPos( screenPos.x, 0 );
		m_buttonBack.ShiftPos( -240, -400 );
		m_buttonBack.Show( true );
		m_buttonBack.Update( deltaTime );
		
		if ( m_subState == SUBSTATE.FADEIN_0 )
		{
			if ( fadeRate >= 1.0f )
			{
				SetSubState( SUBSTATE.WAIT_0 );
			}
		}
		else if ( m_subState == SUBSTATE.WAIT_0 )
		{
			if ( m_buttonBack.IsClicked() ||			
					Input.GetKeyDown(KeyCode.Escape) )		m_result = RESULT.BACK;
			else
			{
				// The first clicked board, scanned from index 0, sets m_rankingType.
				for(int i=0; i<4; i++)
				{
					if ( m_buttonRankingList[i].IsClicked() )
					{
						m_result = RESULT.RANKING;
						m_rankingType = i;
						break;
					}
				}
			}
			
			if ( m_result != RESULT.NONE )
			{
				if ( m_result == RESULT.RANKING )
				{
					// When signed in, the board is requested at once and the panel stays on screen
					// for a one-second WAIT_1. When not signed in, the panel slides out, and the
					// fade-out step opens the sign-in screen.
					if ( XGlobal.Leaderboard.IsAuthenticated() )
					{
						// Index 0 is the total board; indices 1 to 3 map to worlds 0 to 2 by
						// subtracting one, so a rankingType of 2 opens world 1's board.
						if ( m_rankingType == 0 )			XGlobal.Leaderboard.DoShowLeaderboard_Total();
						else if ( m_rankingType >= 1 &&
								  m_rankingType <= 3 )		XGlobal.Leaderboard.DoShowLeaderboard_World( m_rankingType - 1 );
						
						SetSubState( SUBSTATE.WAIT_1 );
					}
					else
					{
						SetSubState( SUBSTATE.FADEOUT_0 );
					}
				}
				else
				{
					SetSubState( SUBSTATE.FADEOUT_0 );
				}
			}
		}
		else if ( m_subState == SUBSTATE.WAIT_1 )
		{
			// After one second, clears the choice and returns to waiting so another board can be
			// picked; no buttons are read during WAIT_1.
			if ( m_subStateTime >= 1 )
			{
				m_result = RESULT.NONE;
				m_rankingType = 0;
				
				SetSubState( SUBSTATE.WAIT_0 );
			}
		}
		else if ( m_subState == SUBSTATE.FADEOUT_0 )
		{
			if ( fadeRate >= 1.0f )
			{
				// RANKING reaches this point only when the player was not authenticated, so it
				// leads to the error screen; Back or Escape returns to the main menu.
				if ( m_result == RESULT.RANKING )
				{
					SetState( STATE.LEADERBOARD_ERROR );
				}
				else
				{
					SetState( STATE.MAIN_MENU );
				}
			}
		}
	}
	
	
	
	
	//----------------------
	// LEADERBOARD LOAD
	//----------------------
	
	void StateEnter_LeaderboardLoad()
	{
		// Does not reset m_result; this screen leaves through its own timers rather than through a
		// result.
		m_textDispGeneric[0].SetText(  "LOADING..." );
		
		m_spriteFade.SetScaleY( 0.25f );
		m_spriteFade.SetPosY( -80 );
		m_spriteFade.SetAlpha( 0 );

		SetSubState( SUBSTATE.FADEIN_0 );
		
		m_layerOverlayFade.renderer.enabled = true;
	}

	void StateExit_LeaderboardLoad()
	{
		m_spriteTextLeaderboard.Show( false );
		
		ResetAllTextDispGeneric();
		
		m_layerOverlayFade.renderer.enabled = false;
	}
	
	void StateUpdate_LeaderboardLoad( float deltaTime )
	{
		Vector2	screenPos = m_spriteFade.GetPos();
		
		float fadeRate = 0.0f;
	
		if ( m_subState == SUBSTATE.FADEIN_0 )
		{
			fadeRate = m_subStateTime / FADEIN_DURATION;
			
			screenPos.x = JTools.InterpolatePowerInv( m_titleManager.ScreenSize.x, 0, 2, fadeRate );
			
			float alpha = JTools.InterpolateLinear( 0, FADE_ALPHA, fadeRate );
			m_spriteFade.SetAlpha( alpha );
		}
		else if ( m_subState == SUBSTATE.FADEOUT_0 )
		{
			fadeRate = m_subStateTime / FADEOUT_DURATION;
			
			screenPos.x = JTools.InterpolatePower( 0, -m_titleManager.ScreenSize.x, 2, fadeRate );
			
			float alpha = JTools.InterpolateLinear( FADE_ALPHA, 0, fadeRate );
			m_spriteFade.SetAlpha( alpha );
		}
		
		m_spriteTextLeaderboard.SetPos( screenPos );
		m_spriteTextLeaderboard.ShiftPosY( 62 );
		m_spriteTextLeaderboard.Show( true );
		m_spriteTextLeaderboard.Update( deltaTime );
		
		m_textDispGeneric[0].SetPos( screenPos );
		m_textDispGeneric[0].ShiftPosY( -40 );
		m_textDispGeneric[0].Show( true );
		m_textDispGeneric[0].Update( deltaTime );
		
		if ( m_subState == SUBSTATE.FADEIN_0 )
		{
			if ( fadeRate >= 1.0f )
			{
				// Requests the board picked by m_rankingType once, on the frame the fade-in
				// completes, then clears the loading text.
				if ( m_rankingType == 0 )			XGlobal.Leaderboard.DoShowLeaderboard_Total();
				else if ( m_rankingType >= 1 &&
						  m_rankingType <= 3 )		XGlobal.Leaderboard.DoShowLeaderboard_World( m_rankingType - 1 );
				
				m_textDispGeneric[0].SetText( "" );
						 
				SetSubState( SUBSTATE.WAIT_0 );
			}
		}
		else if ( m_subState == SUBSTATE.WAIT_0 )
		{
			// Waits a little over 0.15 s after the request before sliding back to the leaderboard
			// menu.
			if ( m_subStateTime > 0.15f )
			{
				SetSubState( SUBSTATE.FADEOUT_0 );
			}
		}
		else if ( m_subState == SUBSTATE.FADEOUT_0 )
		{
			if ( fadeRate >= 1.0f )
			{
				SetState( STATE.LEADERBOARD_MENU );
			}
		}
	}
	
	
	
	
	//----------------------
	// LEADERBOARD ERROR
	//----------------------
	
	void StateEnter_LeaderboardError()
	{
		m_result = RESULT.NONE;
		
		// This message is 30 characters long, within the 32-character limit set in BuildSprites.
		m_textDispGeneric[0].SetText(  "PLEASE SIGN IN TO GOOGLE PLAY." );
		
		m_spriteFade.SetScaleY( 0.25f );
		m_spriteFade.SetPosY( -80 );
		m_spriteFade.SetAlpha( 0 );
		
		SetSubState( SUBSTATE.FADEIN_0 );
		
		m_layerOverlayFade.renderer.enabled = true;
	}

	void StateExit_LeaderboardError()
	{
		m_spriteTextLeaderboard.Show( false );
		m_buttonBack.Show( false );
		
		ResetAllTextDispGeneric();
		
		m_layerOverlayFade.renderer.enabled = false;
	}

	void StateUpdate_LeaderboardError( float deltaTime )
	{
		Vector2	screenPos = m_spriteFade.GetPos();
		
		float fadeRate = 0.0f;
	
		if ( m_subState == SUBSTATE.FADEIN_0 )
		{
			fadeRate = m_subStateTime / FADEIN_DURATION;
			
			screenPos.x = JTools.InterpolatePowerInv( m_titleManager.ScreenSize.x, 0, 2, fadeRate );
			
			float alpha = JTools.InterpolateLinear( 0, FADE_ALPHA, fadeRate );
			m_spriteFade.SetAlpha( alpha );
		}
		else if ( m_subState == SUBSTATE.FADEOUT_0 )
		{
			fadeRate = m_subStateTime / FADEOUT_DURATION;
			
			screenPos.x = JTools.InterpolatePower( 0, -m_titleManager.ScreenSize.x, 2, fadeRate );
			
			float alpha = JTools.InterpolateLinear( FADE_ALPHA, 0, fadeRate );
			m_spriteFade.SetAlpha( alpha );
		}
		
		m_spriteTextLeaderboard.SetPos( screenPos );
		m_spriteTextLeaderboard.ShiftPosY( 62 );
		m_spriteTextLeaderboard.Show( true );
		m_spriteTextLeaderboard.Update( deltaTime );
		
		m_textDispGeneric[0].SetPos( screenPos );
		m_textDispGeneric[0].ShiftPosY( -40 );
		m_textDispGeneric[0].Show( true );
		m_textDispGeneric[0].Update( deltaTime );
		
		m_buttonBack.SetPos( screenPos.x, 0 );
		m_buttonBack.ShiftPos( -240, -400 );
		m_buttonBack.Show( true );
		m_buttonBack.Update( deltaTime );
		
		if ( m_subState == SUBSTATE.FADEIN_0 )
		{
			if ( fadeRate >= 1.0f )
			{
		        // Authentication is requested once, on the frame the fade-in ends, because the
		        // phase changes in the same step. Its outcome is not checked here; leaving always
		        // returns to the leaderboard menu, which tests IsAuthenticated again on the next
		        // pick.
		        XGlobal.Leaderboard.ManualAuthenticate();
		        SetSubState( SUBSTATE.WAIT_0 );
			}
		}
		else if ( m_subState == SUBSTATE.WAIT_0 )
		{
			if ( m_buttonBack.IsClicked() ||
					Input.GetKeyDown(KeyCode.Escape) )		
				SetSubState( SUBSTATE.FADEOUT_0 );
		}
		else if ( m_subState == SUBSTATE.FADEOUT_0 )
		{
			if ( fadeRate >= 1.0f )
			{
				SetState( STATE.LEADERBOARD_MENU );
			}
		}
	}
	
	
	
	
	//----------------------
	// DEBUG STATS
	//----------------------
	
	void StateEnter_DebugStats()
	{
		m_result = RESULT.NONE;
		
		// Labels in even slots are right-aligned and values in odd slots left-aligned. The update
		// places each value at its label's position, so each pair meets at one x.
		m_textDispGeneric[0].SetText( "NETWORK STATUS:" );
		m_textDispGeneric[0].SetAlign( JTextDisplay.ALIGN.RIGHT );
		
		m_textDispGeneric[1].SetAlign( JTextDisplay.ALIGN.LEFT );
		
		m_textDispGeneric[2].SetText( "PLAYER STATUS:" );
		m_textDispGeneric[2].SetAlign( JTextDisplay.ALIGN.RIGHT );
		
		m_textDispGeneric[3].SetAlign( JTextDisplay.ALIGN.LEFT );
		
		m_textDispGeneric[4].SetText( "SCORE STATUS:" );
		m_textDispGeneric[4].SetAlign( JTextDisplay.ALIGN.RIGHT );
		
		m_textDispGeneric[5].SetAlign( JTextDisplay.ALIGN.LEFT );
		
		m_textDispGeneric[6].SetText( "AUTHENTICATED:" );
		m_textDispGeneric[6].SetAlign( JTextDisplay.ALIGN.RIGHT );
		
		m_textDispGeneric[7].SetAlign( JTextDisplay.ALIGN.LEFT );
		
		m_spriteFade.SetScaleY( 0.35f );
		m_spriteFade.SetPosY( -80 );
		m_spriteFade.SetAlpha( 0 );
		
		SetSubState( SUBSTATE.FADEIN_0 );
		
		m_layerOverlayFade.renderer.enabled = true;
	}

	void StateExit_DebugStats()
	{
		m_buttonBack.Show( false );
		
		// Restores centre alignment and white colour, which this screen changed on several
		// displays of the shared pool.
		ResetAllTextDispGeneric();
		
		m_layerOverlayFade.renderer.enabled = false;
	}

	void StateUpdate_DebugStats( float deltaTime )
	{
		Vector2	screenPos = m_spriteFade.GetPos();
		
		float fadeRate = 0.0f;
		
		if ( m_subState == SUBSTATE.FADEIN_0 )
		{
			fadeRate = m_subStateTime / FADEIN_DURATION;
			
			screenPos.x = JTools.InterpolatePowerInv( m_titleManager.ScreenSize.x, 0, 2, fadeRate );
			
			float alpha = JTools.InterpolateLinear( 0, FADE_ALPHA, fadeRate );
			m_spriteFade.SetAlpha( alpha );
		}
		else if ( m_subState == SUBSTATE.FADEOUT_0 )
		{
			fadeRate = m_subStateTime / FADEOUT_DURATION;
			
			screenPos.x = JTools.InterpolatePower( 0, -m_titleManager.ScreenSize.x, 2, fadeRate );
			
			float alpha = JTools.InterpolateLinear( FADE_ALPHA, 0, fadeRate );
			m_spriteFade.SetAlpha( alpha );
		}
		
		// The values are rewritten every frame, so the authentication line switches between YES in
		// green and NO in red if the state changes while the screen is open.
		m_textDispGeneric[1].SetText(  "OBSOLETE" );
		m_textDispGeneric[3].SetText(  "OBSOLETE" );
		m_textDispGeneric[5].SetText(  "OBSOLETE" );
		
		m_textDispGeneric[7].SetText(  !XGlobal.Leaderboard.IsAuthenticated() ? "NO" : "YES" );
		m_textDispGeneric[7].SetColor( !XGlobal.Leaderboard.IsAuthenticated() ? XGlobal.COLOR_RED : XGlobal.COLOR_GREEN );
		
		m_textDispGeneric[0].SetPos( screenPos );
		// The four rows sit 40 units apart, at 37, -3, -43 and -83 from the anchor.
		m_textDispGeneric[0].ShiftPosY( 37 );
		m_textDispGeneric[0].Show( true );
		m_textDispGeneric[0].Update( deltaTime );
		
		m_textDispGeneric[1].SetPos( m_textDispGeneric[0].GetPos() );
		m_textDispGeneric[1].Show( true );
		m_textDispGeneric[1].Update( deltaTime );
		
		m_textDispGeneric[2].SetPos( screenPos );
		m_textDispGeneric[2].ShiftPosY( -3 );
		m_textDispGeneric[2].Show( true );
		m_textDispGeneric[2].Update( deltaTime );
		
		m_textDispGeneric[3].SetPos( m_textDispGeneric[2].GetPos() );
		m_textDispGeneric[3].Show( true );
		m_textDispGeneric[3].Update( deltaTime );
		
		m_textDispGeneric[4].SetPos( screenPos );
		m_textDispGeneric[4].ShiftPosY( -43 );
		m_textDispGeneric[4].Show( true );
		m_textDispGeneric[4].Update( deltaTime );
		
		m_textDispGeneric[5].SetPos( m_textDispGeneric[4].GetPos() );
		m_textDispGeneric[5].Show( true );
		m_textDispGeneric[5].Update( deltaTime );
		
		m_textDispGeneric[6].SetPos( screenPos );
		m_textDispGeneric[6].ShiftPosY( -83 );
		m_textDispGeneric[6].Show( true );
		m_textDispGeneric[6].Update( deltaTime );
		
		m_textDispGeneric[7].SetPos( m_textDispGeneric[6].GetPos() );
		m_textDispGeneric[7].Show( true );
		m_textDispGeneric[7].Update( deltaTime );
		
		m_buttonBack.SetPos( screenPos.x, 0 );
		m_buttonBack.ShiftPos( -240, -400 );
		m_buttonBack.Show( true );
		m_buttonBack.Update( deltaTime );
		
		if ( m_subState == SUBSTATE.FADEIN_0 )
		{
			if ( fadeRate >= 1.0f )
			{
				SetSubState( SUBSTATE.WAIT_0 );
			}
		}
		else if ( m_subState == SUBSTATE.WAIT_0 )
		{
			if ( m_buttonBack.IsClicked( ) ||
					Input.GetKeyDown(KeyCode.Escape) )		
				SetSubState( SUBSTATE.FADEOUT_0 );
		}
		else if ( m_subState == SUBSTATE.FADEOUT_0 )
		{
			if ( fadeRate >= 1.0f )
			{
				SetState( STATE.MAIN_MENU );
			}
		}
	}
	
	
	//---------
	// RESET_G
	//---------
	
	void StateEnter_ResetGame()
	{
		m_result = RESULT.NONE;
		
		m_textDispGeneric[0].SetText( "RESETTING THE GAME DATA WILL" );
		m_textDispGeneric[1].SetText( "DELETE ALL YOUR PROGRESS." );
		m_textDispGeneric[2].SetText( "HOLD DOWN THE RESET BUTTON" );
		m_textDispGeneric[3].SetText( "FOR 5 SECONDS TO CONFIRM." );
		
		m_spriteFade.SetScaleY( 0.5f );
		m_spriteFade.SetPosY( -80 );
		m_spriteFade.SetAlpha( 0 );
		
		SetSubState( SUBSTATE.FADEIN_0 );
		
		m_layerOverlayFade.renderer.enabled = true;
		// The progress bar's layer is visible only while this screen is open.
		m_layerProgressBarRef.renderer.enabled = true;
	}

	void StateExit_ResetGame()
	{
		m_spriteTextReset.Show( false );
		m_buttonResetY.Show( false );
		m_spriteProgressBar.Show( false );
		m_buttonBack.Show( false );
		
		ResetAllTextDispGeneric();
		
		m_layerOverlayFade.renderer.enabled = false;
		m_layerProgressBarRef.renderer.enabled = false;
	}
	
	void StateUpdate_ResetGame( float deltaTime )
	{
		Vector2	screenPos = m_spriteFade.GetPos();
		
		float fadeRate = 0.0f;
	
		if ( m_subState == SUBSTATE.FADEIN_0 )
		{
			fadeRate = m_subStateTime / FADEIN_DURATION;
			
			screenPos.x = JTools.InterpolatePowerInv( m_titleManager.ScreenSize.x, 0, 2, fadeRate );
			
			float alpha = JTools.InterpolateLinear( 0, FADE_ALPHA, fadeRate );
			m_spriteFade.SetAlpha( alpha );
		}
		else if ( m_subState == SUBSTATE.FADEOUT_0 )
		{
			fadeRate = m_subStateTime / FADEOUT_DURATION;
			
			screenPos.x = JTools.InterpolatePower( 0, -m_titleManager.ScreenSize.x, 2, fadeRate );
			
			float alpha = JTools.InterpolateLinear( FADE_ALPHA, 0, fadeRate );
			m_spriteFade.SetAlpha( alpha );
		}
		
		m_spriteTextReset.SetPos( screenPos );
		m_spriteTextReset.ShiftPosY( 182 );
		m_spriteTextReset.Show( true );
		m_spriteTextReset.Update( deltaTime );
		
		m_textDispGeneric[0].SetPos( screenPos );
		m_textDispGeneric[0].ShiftPosY( 108 );
		m_textDispGeneric[0].Show( true );
		m_textDispGeneric[0].Update( deltaTime );
		
		m_textDispGeneric[1].SetPos( screenPos );
		m_textDispGeneric[1].ShiftPosY( 68 );
		m_textDispGeneric[1].Show( true );
		m_textDispGeneric[1].Update( deltaTime );
		
		m_buttonResetY.SetPos( screenPos );
		m_buttonResetY.ShiftPos( 120, -39 );
		m_buttonResetY.Show( true );
		m_buttonResetY.Update( deltaTime );
		
		// The bar's fill is recomputed each frame from the button's current hold time over 5 s;
		// holding for 2.5 s gives 0.5.
		float progressRate = m_buttonResetY.GetButtonDownDuration() / 5.0f;
		m_spriteProgressBar.SetProgressRate( progressRate );
		
		m_spriteProgressBar.SetPos( screenPos );
		m_spriteProgressBar.ShiftPos( -100, -39 );
		m_spriteProgressBar.Show( true );
		m_spriteProgressBar.Update( deltaTime );
		
		m_textDispGeneric[2].SetPos( screenPos );
		m_textDispGeneric[2].ShiftPosY( -146 );
		m_textDispGeneric[2].Show( true );
		m_textDispGeneric[2].Update( deltaTime );
		
		m_textDispGeneric[3].SetPos( screenPos );
		m_textDispGeneric[3].ShiftPosY( -186 );
		m_textDispGeneric[3].Show( true );
		m_textDispGeneric[3].Update( deltaTime );
		
		m_buttonBack.SetPos( screenPos.x, 0 );
		m_buttonBack.ShiftPos( -240, -400 );
		m_buttonBack.Show( true );
		m_buttonBack.Update( deltaTime );
		
		if ( m_subState == SUBSTATE.FADEIN_0 )
		{
			if ( fadeRate >= 1.0f )
			{
				SetSubState( SUBSTATE.WAIT_0 );
			}
		}
		else if ( m_subState == SUBSTATE.WAIT_0 )
		{
			// Back and Escape win; otherwise the reset is confirmed on the first frame the hold
			// reaches 5 s. This check runs only in WAIT_0, so a hold cannot confirm the reset
			// before the fade-in ends.
			if ( m_buttonBack.IsClicked() ||			
					Input.GetKeyDown(KeyCode.Escape) )		m_result = RESULT.BACK;
			else if ( progressRate >= 1.0f )				m_result = RESULT.RESET;
			
			if ( m_result != RESULT.NONE )
			{
				SetSubState( SUBSTATE.FADEOUT_0 );
			}
		}
		else if ( m_subState == SUBSTATE.FADEOUT_0 )
		{
			if ( fadeRate >= 1.0f )
			{
				// A confirmed reset goes on to the done screen; Back or Escape returns to
				// settings.
				if ( m_result == RESULT.RESET )
				{
					SetState( STATE.RESET_DONE );
				}
				else
				{
					SetState( STATE.SETTINGS );
				}
			}
		}
	}
	
	void StateEnter_ResetDone()
	{
		// Progress is wiped and saved as soon as this screen is entered, before anything is drawn,
		// so leaving the screen cannot undo the reset.
		XGlobal.ResetProgress();
		XGlobal.SaveProgress();
		
		m_textDispGeneric[0].SetText( "YOUR PROGRESS HAS BEEN DELETED." );
		
		m_spriteFade.SetScaleY( 0.35f );
		m_spriteFade.SetPosY( -80 );
		m_spriteFade.SetAlpha( 0 );
		
		SetSubState( SUBSTATE.FADEIN_0 );
		
		m_layerOverlayFade.renderer.enabled = true;
		
		m_titleManager.AudioManager.Play("Sound/ResetComplete");
	}

	void StateExit_ResetDone()
	{
		m_spriteTextReset.Show( false );
		m_buttonNext.Show( false );
		
		ResetAllTextDispGeneric();
		
		m_layerOverlayFade.renderer.enabled = false;
	}
	
	void StateUpdate_ResetDone( float deltaTime )
	{
		Vector2	screenPos = m_spriteFade.GetPos();
		
		float fadeRate = 0.0f;
		
		if ( m_subState == SUBSTATE.FADEIN_0 )
		{
			fadeRate = m_subStateTime / FADEIN_DURATION;
			
			screenPos.x = JTools.InterpolatePowerInv( m_titleManager.ScreenSize.x, 0, 2, fadeRate );
			
			float alpha = JTools.InterpolateLinear( 0, FADE_ALPHA, fadeRate );
			m_spriteFade.SetAlpha( alpha );
		}
		else if ( m_subState == SUBSTATE.FADEOUT_0 )
		{
			fadeRate = m_subStateTime / FADEOUT_DURATION;
			
			screenPos.x = JTools.InterpolatePower( 0, -m_titleManager.ScreenSize.x, 2, fadeRate );
			
			float alpha = JTools.InterpolateLinear( FADE_ALPHA, 0, fadeRate );
			m_spriteFade.SetAlpha( alpha );
		}
		
		// Uses the same header sprite as the reset screen, placed 110 above the anchor instead of
		// 182.
		m_spriteTextReset.SetPos( screenPos );
		m_spriteTextReset.ShiftPosY( 110 );
		m_spriteTextReset.Show( true );
		m_spriteTextReset.Update( deltaTime );
		
		m_textDispGeneric[0].SetPos( screenPos );
		m_textDispGeneric[0].ShiftPosY( 37 );
		m_textDispGeneric[0].Show( true );
		m_textDispGeneric[0].Update( deltaTime );
		
		m_buttonNext.SetPos( screenPos );
		// The Next button sits 84 units above the panel's lower edge: half the panel's scaled
		// height below its centre, plus 84.
		m_buttonNext.ShiftPosY( -( m_spriteFade.GetScaledSizeY() * 0.5f ) + 84	);
		m_buttonNext.Show( true );
		m_buttonNext.Update( deltaTime );
		
		if ( m_subState == SUBSTATE.FADEIN_0 )
		{
			if ( fadeRate >= 1.0f )
			{
				SetSubState( SUBSTATE.WAIT_0 );
			}
		}
		else if ( m_subState == SUBSTATE.WAIT_0 )
		{
			// Next or Escape only starts the slide-out; there is no other choice on this screen.
			if ( m_buttonNext.IsClicked() ||			
					Input.GetKeyDown(KeyCode.Escape) )		
				SetSubState( SUBSTATE.FADEOUT_0 );
		}
		else if ( m_subState == SUBSTATE.FADEOUT_0 )
		{
			if ( fadeRate >= 1.0f )
			{
				// Returns to settings, whose enter method re-reads the sound and music flags into
				// its toggles.
				SetState( STATE.SETTINGS );
			}
		}
	}
	
	
	
	
	//---------------
	// COMMON
	//---------------
	
	void SetSubState( SUBSTATE newSubState )
	{
		// The only place the phase changes. Zeroing the timer restarts the next fade or wait from
		// its beginning, and the flag lets the owner notice the change.
		m_subState = newSubState;
		m_subStateTime = 0;
		m_bSubStateChangeFlag = true;
	}
	
	void BuildSprites()
	{	
		//............
		// OVERLAY
		
		m_spriteFade = new JSprite( m_titleManager );
		m_spriteFade.Create("SpriteManager_OverlayFade");
		m_spriteFade.SetPixelPerfect( false );
		
		// The panel is one screen width wide and width divided by JSceneManager.ASPECTRATIO_MAX
		// high; each screen then changes only its height scale and y.
		m_spriteFade.SetSize( m_titleManager.ScreenSize.x, m_titleManager.ScreenSize.x / JSceneManager.ASPECTRATIO_MAX );
		
		m_spriteFade.SetAlpha( 0 );
		m_spriteFade.SetPosY( 0 );
		
		
		//............
		// MAIN MENU
		
		m_buttonPlay = new XSpriteButtonPlay( m_titleManager );
		m_buttonPlay.Create();
		m_buttonPlay.Show( false );
		
		m_buttonStats = new XSpriteButtonStats( m_titleManager );
		m_buttonStats.Create();
		m_buttonStats.Show( false );
		
		
		//............
		// ROUND BUTTONS
		
		m_buttonOK = new XSpriteRoundButton( m_titleManager );
		m_buttonOK.Create( 0, 0 );					m_buttonOK.Show( false );
		
		m_buttonCancel = new XSpriteRoundButton( m_titleManager );
		m_buttonCancel.Create( 128, 0 );			m_buttonCancel.Show( false );
		
		m_buttonNext = new XSpriteRoundButton( m_titleManager );
		m_buttonNext.Create( 256, 0 );				m_buttonNext.Show( false );
		
		m_buttonBack = new XSpriteRoundButton( m_titleManager );
		m_buttonBack.Create( 384, 0 );				m_buttonBack.Show( false );
		
		m_buttonRanking = new XSpriteRoundButton( m_titleManager );
		m_buttonRanking.Create( 512, 0 );			m_buttonRanking.Show( false );
		
		m_buttonSettings = new XSpriteRoundButton( m_titleManager );
		m_buttonSettings.Create( 640, 0 );			m_buttonSettings.Show( false );
		
		m_buttonAbout = new XSpriteRoundButton( m_titleManager );
		m_buttonAbout.Create( 768, 0 );				m_buttonAbout.Show( false );
		
		m_buttonSound = new XSpriteToggleButton( m_titleManager );
		m_buttonSound.Create( 896, 0 );				m_buttonSound.Show( false );
		
		m_buttonMusic = new XSpriteToggleButton( m_titleManager );
		m_buttonMusic.Create( 896, 128 );			m_buttonMusic.Show( false );
		
		m_buttonResetG = new XSpriteRoundButton( m_titleManager );
		// These four buttons are created with CreateEx on the SpriteManager_Misc texture instead
		// of Create.
		m_buttonResetG.CreateEx( "SpriteManager_Misc", 384, 896 );
													m_buttonResetG.Show( false );
		
		m_buttonResetY = new XSpriteRoundButton( m_titleManager );
		m_buttonResetY.CreateEx( "SpriteManager_Misc", 256, 896 );
		// ResetY alone gets a zero input-disable time after a click; StateUpdate_ResetGame reads
		// its button-down duration every frame.
		m_buttonResetY.SetInputDisableDurationAfterClick( 0.0f );
													m_buttonResetY.Show( false );
		
		m_buttonRemoveAds = new XSpriteRoundButton( m_titleManager );
		m_buttonRemoveAds.CreateEx( "SpriteManager_Misc", 128, 896 );
													m_buttonRemoveAds.Show( false );
		
		m_buttonRestoreIAP = new XSpriteRoundButton( m_titleManager );
		m_buttonRestoreIAP.CreateEx( "SpriteManager_Misc", 0, 896 );
													m_buttonRestoreIAP.Show( false );
		
		m_buttonMoreGames = new XSpriteRoundButton( m_titleManager );
		m_buttonMoreGames.Create( 896, 256 );		m_buttonMoreGames.Show( false );
		
		m_buttonWebsite = new XSpriteRoundButton( m_titleManager );
		m_buttonWebsite.Create( 896, 384 );			m_buttonWebsite.Show( false );
		
		m_buttonFacebook = new XSpriteRoundButton( m_titleManager );
		m_buttonFacebook.Create( 768, 896 );		m_buttonFacebook.Show( false );
		
		
		//............
		// ROUND BUTTON TEXTS
		
		m_buttonTextRanking = new XSpriteButtonText( m_titleManager );
		m_buttonTextRanking.Create( 0,   512 );
		// Every caption gets the same y offset, so it keeps that distance from whatever button
		// position it copies.
		m_buttonTextRanking.SetPosOffsetY( -ROUNDBUTTONTEXT_OFFSET );
		m_buttonTextRanking.Show( false );
		
		m_buttonTextSettings = new XSpriteButtonText( m_titleManager );
		m_buttonTextSettings.Create( 0,   544 );
		m_buttonTextSettings.SetPosOffsetY( -ROUNDBUTTONTEXT_OFFSET );
		m_buttonTextSettings.Show( false );
		
		m_buttonTextAbout = new XSpriteButtonText( m_titleManager );
		m_buttonTextAbout.Create( 0,   576 );
		m_buttonTextAbout.SetPosOffsetY( -ROUNDBUTTONTEXT_OFFSET );
		m_buttonTextAbout.Show( false );
		
		m_buttonTextSound = new XSpriteButtonText( m_titleManager );
		m_buttonTextSound.Create( 0,   608 );
		m_buttonTextSound.SetPosOffsetY( -ROUNDBUTTONTEXT_OFFSET );
		m_buttonTextSound.Show( false );
		
		m_buttonTextMusic = new XSpriteButtonText( m_titleManager );
		m_buttonTextMusic.Create( 0,   640 );
		m_buttonTextMusic.SetPosOffsetY( -ROUNDBUTTONTEXT_OFFSET );
		m_buttonTextMusic.Show( false );
		
		m_buttonTextReset = new XSpriteButtonText( m_titleManager );
		m_buttonTextReset.Create( 0,   672 );
		m_buttonTextReset.SetPosOffsetY( -ROUNDBUTTONTEXT_OFFSET );
		m_buttonTextReset.Show( false );
		
		m_buttonTextRemoveAds = new XSpriteButtonText( m_titleManager );
		m_buttonTextRemoveAds.CreateEx( "SpriteManager_Misc", 0, 832 );
		m_buttonTextRemoveAds.SetPosOffsetY( -ROUNDBUTTONTEXT_OFFSET );
		m_buttonTextRemoveAds.Show( false );
		
		m_buttonTextRestoreIAP = new XSpriteButtonText( m_titleManager );
		m_buttonTextRestoreIAP.CreateEx( "SpriteManager_Misc", 0, 864 );
		// These two captions are given an explicit size and a matching UV size after creation,
		// unlike the others.
		m_buttonTextRestoreIAP.SetSize( 224, 32 );
		m_buttonTextRestoreIAP.SetUVSize( 224, 32 );
		m_buttonTextRestoreIAP.SetPosOffsetY( -ROUNDBUTTONTEXT_OFFSET );
		m_buttonTextRestoreIAP.Show( false );
		
		m_buttonTextMoreGames = new XSpriteButtonText( m_titleManager );
		m_buttonTextMoreGames.Create( 800, 832 );
		m_buttonTextMoreGames.SetPosOffsetY( -ROUNDBUTTONTEXT_OFFSET );
		m_buttonTextMoreGames.Show( false );
		
		m_buttonTextWebsite = new XSpriteButtonText( m_titleManager );
		m_buttonTextWebsite.Create( 352, 544 );
		m_buttonTextWebsite.SetPosOffsetY( -ROUNDBUTTONTEXT_OFFSET );
		m_buttonTextWebsite.Show( false );
		
		m_buttonTextFacebook = new XSpriteButtonText( m_titleManager );
		m_buttonTextFacebook.Create( 800, 864 );
		m_buttonTextFacebook.SetSize( 128, 32 );
		m_buttonTextFacebook.SetUVSize( 128, 32 );
		m_buttonTextFacebook.SetPosOffsetY( -ROUNDBUTTONTEXT_OFFSET );
		m_buttonTextFacebook.Show( false );
		
		
		//............
		// HEADER TEXT
		
		m_spriteTextSettings = new JSprite( m_titleManager );
		m_spriteTextSettings.Create("SpriteManager_OverlayHUD");
		m_spriteTextSettings.SetPixelPerfect( false );
		m_spriteTextSettings.SetUVPos( 0, 832 );
		m_spriteTextSettings.SetUVSize( 256, 64 );
		m_spriteTextSettings.SetSize( 256, 64 );
		m_spriteTextSettings.Show( false );
		
		m_spriteTextStats = new JSprite( m_titleManager );
		m_spriteTextStats.Create("SpriteManager_OverlayHUD");
		m_spriteTextStats.SetPixelPerfect( false );
		m_spriteTextStats.SetUVPos( 0, 896 );
		m_spriteTextStats.SetUVSize( 160, 64 );
		m_spriteTextStats.SetSize( 160, 64 );
		m_spriteTextStats.Show( false );
		
		m_spriteTextReset = new JSprite( m_titleManager );
		m_spriteTextReset.Create("SpriteManager_OverlayHUD");
		m_spriteTextReset.SetPixelPerfect( false );
		m_spriteTextReset.SetUVPos( 160, 640 );
		m_spriteTextReset.SetUVSize( 320, 64 );
		m_spriteTextReset.SetSize( 320, 64 );
		m_spriteTextReset.Show( false );
		
		m_spriteTextSelect = new JSprite( m_titleManager );
		m_spriteTextSelect.Create("SpriteManager_OverlayHUD");
		m_spriteTextSelect.SetPixelPerfect( false );
		m_spriteTextSelect.SetUVPos( 512, 576 );
		m_spriteTextSelect.SetUVSize( 352, 64 );
		m_spriteTextSelect.SetSize( 352, 64 );
		m_spriteTextSelect.Show( false );
		
		m_spriteTextAbout = new JSprite( m_titleManager );
		m_spriteTextAbout.Create("SpriteManager_OverlayHUD");
		m_spriteTextAbout.SetPixelPerfect( false );
		m_spriteTextAbout.SetUVPos( 576, 960 );
		m_spriteTextAbout.SetUVSize( 192, 64 );
		m_spriteTextAbout.SetSize( 192, 64 );
		m_spriteTextAbout.Show( false );
		
		m_spriteTextLeaderboard = new JSprite( m_titleManager );
		m_spriteTextLeaderboard.Create("SpriteManager_OverlayHUD");
		m_spriteTextLeaderboard.SetPixelPerfect( false );
		m_spriteTextLeaderboard.SetUVPos( 576, 768 );
		m_spriteTextLeaderboard.SetUVSize( 384, 64 );
		m_spriteTextLeaderboard.SetSize( 384, 64 );
		m_spriteTextLeaderboard.Show( false );
		
		m_spriteTextLeaderboards = new JSprite( m_titleManager );
		m_spriteTextLeaderboards.Create("SpriteManager_OverlayHUD");
		m_spriteTextLeaderboards.SetPixelPerfect( false );
		m_spriteTextLeaderboards.SetUVPos( 576, 704 );
		m_spriteTextLeaderboards.SetUVSize( 416, 64 );
		m_spriteTextLeaderboards.SetSize( 416, 64 );
		m_spriteTextLeaderboards.Show( false );
		
		
		//............
		// SCREEN
	
		m_screenAbout = new JSprite( m_titleManager );
		m_screenAbout.Create("SpriteManager_OverlayAbout");
		m_screenAbout.SetPixelPerfect( false );
		m_screenAbout.SetUVPos( 0, 160 );
		m_screenAbout.SetUVSize( 512, 352 );
		m_screenAbout.SetSize( 512, 352 );
		m_screenAbout.Show( false );
		
		m_screenStats = new XStatsScreen( m_titleManager );
		m_screenStats.Create();
		m_screenStats.Show( false );
		
		
		//............
		// PROGRESS BAR
		
		m_spriteProgressBar = new XSpriteProgressBar( m_titleManager );
		m_spriteProgressBar.Create();
		m_spriteProgressBar.Show( false );
		
		
		//............
		// WORLDS
	
		for(int i=0; i<XGlobal.NUM_WORLDS; i++)
		{
			m_buttonWorldList[i] = new JSpriteButton( m_titleManager );
			m_buttonWorldList[i].Create("SpriteManager_OverlayHUD");
			m_buttonWorldList[i].SetPixelPerfect( false );
			// The UV y steps by 96 per world, matching the 96-unit height, so world i takes the
			// row starting at 256 + 96 * i.
			m_buttonWorldList[i].SetUVPos( 512, 96 * i + 256 );
			m_buttonWorldList[i].SetUVSize( 384, 96 );
			m_buttonWorldList[i].SetSize( 384, 96 );
			m_buttonWorldList[i].SetScale( 1.0f );
			m_buttonWorldList[i].SetupScaleOffset( 1.0f, 1.15f, 1.0f );
			m_buttonWorldList[i].SetDisabledColor( 1.0f, 0.3f, 0.4f );
			m_buttonWorldList[i].SetAudioDown("Sound/ButtonDown0");
			m_buttonWorldList[i].SetDrawLayer ( 0 );
			m_buttonWorldList[i].Show ( false );
		}
		
		for(int i=0; i<XGlobal.NUM_WORLDS; i++)
		{
			m_spriteMedalList[i] = new JSprite( m_titleManager );
			m_spriteMedalList[i].Create("SpriteManager_OverlayHUD");
			m_spriteMedalList[i].SetPixelPerfect( false );
			m_spriteMedalList[i].SetUVPos( 960, 768 );
			m_spriteMedalList[i].SetUVSize( 64, 96 );
			m_spriteMedalList[i].SetSize( 64, 96 );
			m_spriteMedalList[i].Show ( false );
		}
		
		for(int i=0; i<XGlobal.NUM_WORLDS; i++)
		{
			m_spriteLockList[i] = new JSprite( m_titleManager );
			m_spriteLockList[i].Create("SpriteManager_OverlayHUD");
			m_spriteLockList[i].SetPixelPerfect( false );
			m_spriteLockList[i].SetUVPos( 704, 192 );
			m_spriteLockList[i].SetUVSize( 64, 64 );
			m_spriteLockList[i].SetSize( 64, 64 );
			// Locks get draw layer 10 and the world buttons layer 0. The SortDrawingOrder call at
			// the end of this method orders the OverlayHUD sprites once all of them exist.
			m_spriteLockList[i].SetDrawLayer( 10 );
			m_spriteLockList[i].Show ( false );
		}
		
		//............
		// RANKING
	  
		for(int i=0; i<4; i++)
		{
			m_buttonRankingList[i] = new XSpriteRoundButton( m_titleManager );
			// Button 0 uses the same Create arguments as the main-menu ranking button, and buttons
			// 1 to 3 share another pair. Their captions step 32 in UV y per index.
			if ( i == 0 ) m_buttonRankingList[i].Create( 512, 0 );
			else          m_buttonRankingList[i].Create( 896, 512 );
			m_buttonRankingList[i].Show( false );
			
			m_buttonTextRankingList[i] = new XSpriteButtonText( m_titleManager );
			m_buttonTextRankingList[i].Create( 192, 448 + 32*i );
			m_buttonTextRankingList[i].SetPosOffsetY( -ROUNDBUTTONTEXT_OFFSET );
			m_buttonTextRankingList[i].Show( false );
		}
		
		//............
		// TEXT DISPLAY
		
		for(int i=0; i<MAX_TEXTDISP_GENERIC; i++)
		{
			m_textDispGeneric[i] = new JTextDisplay( m_titleManager );
			// Each display is built from this character set on the SpriteManager_Misc texture.
			// Every literal string this class sets uses uppercase letters, digits, space and
			// punctuation from this set.
			m_textDispGeneric[i].Create( "SpriteManager_Misc", "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789.,:-+/*%()!?", new JIntVector2( 288, 0 ), new JIntVector2( 72, 512 ), new JIntVector2( 3, 16) );
			// The longest literal set in this class is 31 characters, the reset-done message,
			// which fits this limit of 32.
			m_textDispGeneric[i].SetMaxTextLength( 32 );
			m_textDispGeneric[i].SetWidthScaleOfCharacter( ' ', 0.6f );
			m_textDispGeneric[i].SetWidthScaleOfCharacter( '.', 0.6f );
			m_textDispGeneric[i].SetSpacing( -0.15f );
			m_textDispGeneric[i].SetAlign( JTextDisplay.ALIGN.CENTER );
			m_textDispGeneric[i].Show( false );
			m_textDispGeneric[i].DoUpdateDisplay();
		}

		
		//............
		// NUMBER DISPLAY
		
		for(int i=0; i<MAX_NUMBERDISP_GENERIC; i++)
		{
			m_numDispGeneric[i] = new JNumberDisplay( m_titleManager );
			m_numDispGeneric[i].Create( "SpriteManager_Misc", "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789.,:-+/*%()!?", new JIntVector2( 288, 0 ), new JIntVector2( 72, 512 ), new JIntVector2( 3, 16) );
			// Numbers are shown with up to six digits, and zero is hidden.
			m_numDispGeneric[i].SetNumDigits( 6 );
			m_numDispGeneric[i].SetShowZero( false );
			m_numDispGeneric[i].SetWidthScaleOfCharacter( ' ', 0.6f );
			m_numDispGeneric[i].SetWidthScaleOfCharacter( '.', 0.6f );
			m_numDispGeneric[i].SetSpacing( -0.2f );
			m_numDispGeneric[i].SetAlign( JTextDisplay.ALIGN.CENTER );
			m_numDispGeneric[i].Show( false );
			m_numDispGeneric[i].DoUpdateDisplay();
		}

		// Sorts once, after every OverlayHUD sprite has been created and given its draw layer.
		JSprite.SortDrawingOrder("SpriteManager_OverlayHUD");
	}
	
	void ResetAllTextDispGeneric()
	{
		// Undoes every per-screen change: the position, the x offsets from _CenterTwoText, colours
		// such as the play menu's yellow and the debug screen's red or green, and the debug
		// screen's left and right alignment.
		for(int i=0; i<MAX_TEXTDISP_GENERIC; i++)
		{
			m_textDispGeneric[i].SetPos( 0, 0 );
			m_textDispGeneric[i].SetPosOffset( 0, 0 );
			m_textDispGeneric[i].SetColor( XGlobal.COLOR_WHITE );
			m_textDispGeneric[i].SetAlign( JTextDisplay.ALIGN.CENTER );
			
			m_textDispGeneric[i].Show( false );
			m_textDispGeneric[i].DoUpdateDisplay();
		}
		
		for(int i=0; i<MAX_NUMBERDISP_GENERIC; i++)
		{
			m_numDispGeneric[i].SetPos( 0, 0 );
			m_numDispGeneric[i].SetPosOffset( 0, 0 );
			m_numDispGeneric[i].SetColor( XGlobal.COLOR_WHITE );
			m_numDispGeneric[i].SetAlign( JTextDisplay.ALIGN.CENTER );
			// Number displays also lose any prefix character and have their text part hidden
			// before being hidden themselves.
			m_numDispGeneric[i].SetPrefixChar( '\0' );
			
			m_numDispGeneric[i].SetShowText( false );
			m_numDispGeneric[i].Show( false );
			m_numDispGeneric[i].DoUpdateDisplay();
		}
	}
	
	/// <summary>
	/// Centres two displays that share a position as one line with a gap between them, by giving
	/// each an opposite x offset.
	/// </summary>
	void _CenterTwoText( JTextDisplay textDisp0, JTextDisplay textDisp1, float gap )
	{
		textDisp0.DoUpdateDisplay();
		textDisp1.DoUpdateDisplay();
		
		// Both displays are refreshed first so that GetDisplayWidth reflects their current text.
		// For example, widths of 100 and 60 with a gap of 8 give halfTotalWidth 84 and offsets -34
		// and 54, so the first display spans -84 to 16 and the second 24 to 84, leaving exactly
		// the 8-unit gap.
		float	halfTotalWidth = ( textDisp0.GetDisplayWidth() +
							   textDisp1.GetDisplayWidth() + gap ) * 0.5f;
		
		textDisp0.SetPosOffsetX( -halfTotalWidth + textDisp0.GetDisplayWidth() * 0.5f );
		textDisp1.SetPosOffsetX(  halfTotalWidth - textDisp1.GetDisplayWidth() * 0.5f );
	}
}
