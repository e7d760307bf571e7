/*
 ===========================================================================
 Main In-Game Manager class 
 ===========================================================================
*/
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// Runs one in-game scene as a state machine: Start loads audio, builds the managers and sprites
/// and enters FADE_IN; DoUpdate ticks every manager each frame; and the StateEnter, StateExit and
/// StateUpdate dispatchers send the current STATE to its matching handler. Play loops through
/// LEVEL_START, SELECT and then FIRE or RADAR, and branches to SUBMARINE, LEVEL_COMPLETE,
/// WORLD_COMPLETE, GAME_OVER, QUIT, TUTORIAL or DEBUG. Every ending path reaches FADE_OUT, which
/// saves progress and loads the Title scene. Most handlers wait for the overlay manager's SubState
/// to return to NONE before they move on. Progress, counters and settings are kept in XGlobal
/// static fields.
/// </summary>
public class XGameManager : JSceneManager 
{
	//States, in the order the state functions dispatch them (SetState takes an int)
	public static class STATE
	{
		/// <summary>
		/// Each dispatcher compares State against these constants in an if/else chain, so a value
		/// outside 0 to 14 runs no handler; GAME_START has all three handlers, but every one of
		/// them is empty.
		/// </summary>
		public const int FADE_IN = 0;
		public const int FADE_OUT = 1;
		public const int GAME_START = 2;
		public const int LEVEL_START = 3;
		public const int SELECT = 4;
		public const int FIRE = 5;
		public const int RADAR = 6;
		public const int SUBMARINE = 7;
		public const int LEVEL_COMPLETE = 8;
		public const int WORLD_COMPLETE = 9;
		public const int GAME_OVER = 10;
		public const int QUIT = 11;
		public const int TUTORIAL = 12;
		public const int MYOWN_AD = 13;
		public const int DEBUG = 14;
	}
	
	//Member variables
	XHUDManager    m_hudManager = null;
	/// <summary>
	/// Rebuilt for each level: StateUpdate_LevelStart destroys it and creates it again from that
	/// level's XLevelInfo.
	/// </summary>
	XGridManager   m_gridManager = null;
	/// <summary>
	/// Holds one shot at a time: Create runs on entering FIRE and Destroy runs on leaving it.
	/// </summary>
	XBombManager   m_bombManager = null;
	/// <summary>
	/// Sets the pace of most states: a handler sets its STATE and moves on once its SubState
	/// returns to NONE.
	/// </summary>
	XOverlayManager m_overlayManager = null;
	XParticleManager   m_particleManager = null;
	XFadeManager   m_fadeManager = null;
	XAdManager     m_adManager = null;
	
	JSprite	m_title = null;
	/// <summary>
	/// Every sprite added here is updated in DoUpdate and destroyed in OnDestroy.
	/// </summary>
	List<JSprite>  m_spriteList = new List<JSprite>();

	/// <summary>
	/// This field and the test button below are created, updated and destroyed only when
	/// XGlobal.DEBUG is set; otherwise they stay null.
	/// </summary>
	JNumberDisplay m_numDispFPS = null;
	XSpriteTestButton m_buttonTest = null;
	
	/// <summary>
	/// Line bomb orientation. It persists between touches, so a touch with no clear swipe reuses
	/// the last choice, and it is passed to the bomb manager when a shot is created.
	/// </summary>
	bool m_bSelectHorizontal = true;
	/// <summary>
	/// Snapshot of every cell's Highlighted flag, taken at the latest tap; ProcessInput_DoubleTap
	/// compares against it to decide whether a second tap should fire.
	/// </summary>
	List<bool> m_gridHighlightFlags = new List<bool>();
	
	/// <summary>
	/// Set when the player confirms quitting, so that StateEnter_GameOver skips the first game-over
	/// overlay phase.
	/// </summary>
	bool  m_bQuickGameOver = false;
	/// <summary>
	/// Countdown, in deltaTime units, until the scatter highlight is rolled again; it is set to 0.3
	/// whenever the bomb selection changes.
	/// </summary>
	float m_scatterTimer = 0.0f;
	
	/// <summary>
	/// Shake state read by UpdateCameraShake; StartCameraShake resets the elapsed time, so a new
	/// shake restarts from zero instead of extending the current one.
	/// </summary>
	bool m_bCameraShake = false;
	float m_cameraShakeTime = 0.0f;
	float m_cameraShakeDuration = 0.0f;
	float m_cameraShakeMagnitude = 0.0f;
	/// <summary>
	/// Rest position of the main camera; a shake moves only y away from it and restores it at the
	/// end.
	/// </summary>
	Vector3 m_cameraPos = Vector3.zero;
	
	//Properties
	public XHUDManager HUDManager{ get { return m_hudManager; } }
	public XGridManager GridManager{ get { return m_gridManager; } }
	public XBombManager BombManager{ get { return m_bombManager; } }
	public XParticleManager ParticleManager{ get { return m_particleManager; } }
	
	//Life cycle functions
	protected void Start()
	{
		// Base setup runs first; XGlobal.Initialize runs only while m_bInitialized is still false.
		base.Start();
		
		//Initialize globals
		if(!XGlobal.m_bInitialized) {
			XGlobal.Initialize();
		}
		
		//Setup game settings
		XGlobal.Leaderboard.SetSceneManager( this );
		// This game is counted right away, so TotalGamesPlayed already includes it when
		// StateUpdate_GameOver checks the ad frequency.
		XGlobal.ResetGame();
		XGlobal.IncrNumGamesPlayed( XGlobal.m_world );
		
		// Captured before any shake can start, so UpdateCameraShake has a fixed position to return
		// to.
		m_cameraPos = Camera.main.transform.position;
		
		//Audio
		AudioManager.MuteSound( !XGlobal.m_bSoundOn );
		// Mute flags come from the saved settings and are applied before the clips are registered;
		// the string keys registered here are the same ones later passed to AudioManager.Play.
		AudioManager.MuteMusic( !XGlobal.m_bMusicOn );
		AudioManager.AddMusic( "Music/Game", true );
		AudioManager.AddSound( "Sound/ButtonDown0", false );
		AudioManager.AddSound( "Sound/ButtonDown1", false );
		AudioManager.AddSound( "Sound/Falling0", false );
		AudioManager.AddSound( "Sound/Falling1", false );
		AudioManager.AddSound( "Sound/Missile0", false );
		AudioManager.AddSound( "Sound/Missile1", false );
		AudioManager.AddSound( "Sound/Splash0", false );
		AudioManager.AddSound( "Sound/Splash1", false );
		AudioManager.AddSound( "Sound/Explosion0", false );
		AudioManager.AddSound( "Sound/ExplosionShip", false );
		AudioManager.AddSound( "Sound/ExplosionSub", false );
		AudioManager.AddSound( "Sound/WeaponSelect", false );
		AudioManager.AddSound( "Sound/SubmarineFound", false );
		AudioManager.AddSound( "Sound/WeaponSeized", false );
		AudioManager.AddSound( "Sound/SonarRing", false );
		AudioManager.AddSound( "Sound/Bang", false );
		AudioManager.AddSound( "Sound/Bubble", false );
		AudioManager.AddSound( "Sound/Swoosh", false );
		AudioManager.AddSound( "Sound/SwooshSmall", false );
		AudioManager.AddSound( "Sound/Congrats", false );
		AudioManager.AddSound( "Sound/RankUp", false );
		AudioManager.AddSound( "Sound/MissionFailed", false );
		AudioManager.AddSound( "Sound/MissionComplete", false );
		
		//Create managers
		m_particleManager = new XParticleManager( this );
		
		// The bomb and grid managers are only constructed here: the grid gets its cells per level
		// in StateUpdate_LevelStart, and the bomb manager gets a shot in StateEnter_Fire. The
		// managers below also call Create now.
		m_bombManager = new XBombManager( this );
		m_gridManager = new XGridManager( this );
		
		m_overlayManager = new XOverlayManager( this );
		m_overlayManager.Create();
		
		m_hudManager = new XHUDManager( this );
		m_hudManager.Create();
		
		m_fadeManager = new XFadeManager( this );
		m_fadeManager.Create();
		
		m_adManager = new XAdManager( this );
		m_adManager.Create();
		
		//Build any in-scene jsprites
		BuildSprites();
		
		//Start first state
		SetState (STATE.FADE_IN);
	}
	
	/// <summary>
	/// Per-frame work shared by all states: the debug widgets, bomb icon selection, each manager's
	/// update, the in-scene sprites and the camera shake.
	/// </summary>
	protected override void DoUpdate( float deltaTime )
	{
		//Update general sprites
		if(XGlobal.DEBUG) {
			m_numDispFPS.SetNumber( this.FPS );
			m_numDispFPS.DoUpdateDisplay();
			
			m_buttonTest.Update( deltaTime );
		}
		
		//Special check during the selection phase
		if( State == STATE.SELECT || State == STATE.FIRE )
		{	
			// Icon selection is also read during FIRE, so a choice made while a bomb is in flight
			// carries into the next SELECT. A change clears the highlights and restarts their
			// timing. The 0.3 value makes a newly picked scatter bomb roll its cells after 0.3
			// instead of waiting a full 1.5 cycle.
			bool bHighlightChanged = ProcessInput_BombSelection();
			if( bHighlightChanged )
			{
				AudioManager.Play( "Sound/WeaponSelect" );	
				
				//Reset high light system if selection changed
				m_gridManager.ResetHighlights();
				m_gridManager.ResetHighlightTime();
				
				m_scatterTimer = 0.3f;
			}
		}
		
		//Update managers
		m_hudManager.Update( deltaTime );
		m_gridManager.Update( deltaTime );
		m_overlayManager.Update( deltaTime );
		m_particleManager.Update( deltaTime );
		m_fadeManager.Update( deltaTime );
		m_adManager.Update( deltaTime );
		
		for(int i=0; i<m_spriteList.Count; i++) {
			m_spriteList[i].Update( deltaTime );
		}
		
		UpdateCameraShake( deltaTime );
		
	}
		
	protected void OnDestroy()
	{
		// Managers are destroyed and their fields nulled; the particle manager is only cleared.
		// The sprites and, when DEBUG is set, the debug widgets are then destroyed, matching how
		// BuildSprites created them.
		base.OnDestroy();
		
		//Destroy managers
		m_gridHighlightFlags.Clear();
		
		m_hudManager.Destroy();
		m_hudManager = null;
		
		m_gridManager.Destroy();
		m_gridManager = null;
		
		m_bombManager.Destroy();
		m_bombManager = null;
		
		m_overlayManager.Destroy();
		m_overlayManager = null;
		
		m_particleManager.ClearAll();
		m_particleManager = null;
		
		m_fadeManager.Destroy();
		m_fadeManager = null;
		
		m_adManager.Destroy();
		m_adManager = null;
		
		//Destroy in-scene sprites
		for(int i=0; i<m_spriteList.Count; i++) {
			m_spriteList[i].Destroy();
			m_spriteList[i] = null;
		}
		m_spriteList.Clear();
		
		if(XGlobal.DEBUG) {
			m_numDispFPS.Destroy();
			m_numDispFPS = null;
			
			m_buttonTest.Destroy();
			m_buttonTest = null;
		}
	
		// Detached last, so the leaderboard no longer points at this destroyed scene manager.
		XGlobal.Leaderboard.SetSceneManager( null );
	}
	
	//State management functions
	protected override void StateEnter()
	{
		// Each branch forwards to the StateEnter_ handler of the same name; a new STATE needs a
		// branch here, in StateExit and in StateUpdate.
		if( State == STATE.FADE_IN ) {
			StateEnter_FadeIn();
		}else if( State == STATE.FADE_OUT ) {
			StateEnter_FadeOut();
		}else if( State == STATE.GAME_START ) {
			StateEnter_GameStart();
		}else if( State == STATE.LEVEL_START ) {
			StateEnter_LevelStart();
		}else if( State == STATE.SELECT ) {
			StateEnter_Select();
		}else if( State == STATE.FIRE ) {
			StateEnter_Fire();
		}else if( State == STATE.RADAR ) {
			StateEnter_Radar();
		}else if( State == STATE.SUBMARINE ) {
			StateEnter_Submarine();
		}else if( State == STATE.LEVEL_COMPLETE ) {
			StateEnter_LevelComplete();
		}else if( State == STATE.WORLD_COMPLETE ) {
			StateEnter_WorldComplete();
		}else if( State == STATE.GAME_OVER ) {
			StateEnter_GameOver();
		}else if( State == STATE.QUIT ) {
			StateEnter_Quit();
		}else if( State == STATE.TUTORIAL ) {
			StateEnter_Tutorial();
		}else if( State == STATE.MYOWN_AD ) {
			StateEnter_MyOwnAd();
		}else if( State == STATE.DEBUG ) {
			StateEnter_Debug();
		}
	}
		
	protected override void StateExit()
	{
		if( State == STATE.FADE_IN ) {
			StateExit_FadeIn();
		}else if( State == STATE.FADE_OUT ) {
			StateExit_FadeOut();
		}else if( State == STATE.GAME_START ) {
			StateExit_GameStart();
		}else if( State == STATE.LEVEL_START ) {
			StateExit_LevelStart();
		}else if( State == STATE.SELECT ) {
			StateExit_Select();
		}else if( State == STATE.FIRE ) {
			StateExit_Fire();
		}else if( State == STATE.RADAR ) {
			StateExit_Radar();
		}else if( State == STATE.SUBMARINE ) {
			StateExit_Submarine();
		}else if( State == STATE.LEVEL_COMPLETE ) {
			StateExit_LevelComplete();
		}else if( State == STATE.WORLD_COMPLETE ) {
			StateExit_WorldComplete();
		}else if( State == STATE.GAME_OVER ) {
			StateExit_GameOver();
		}else if( State == STATE.QUIT ) {
			StateExit_Quit();
		}else if( State == STATE.TUTORIAL ) {
			StateExit_Tutorial();
		}else if( State == STATE.MYOWN_AD ) {
			StateExit_MyOwnAd();
		}else if( State == STATE.DEBUG ) {
			StateExit_Debug();
		}
	}
	
	protected override void StateUpdate( float deltaTime )
	{
		// Runs each frame for the current state; most handlers below poll the overlay manager and
		// call SetState when their wait ends.
		if( State == STATE.FADE_IN ) {
			StateUpdate_FadeIn( deltaTime );
		}else if( State == STATE.FADE_OUT ) {
			StateUpdate_FadeOut( deltaTime );
		}else if( State == STATE.GAME_START ) {
			StateUpdate_GameStart( deltaTime );
		}else if( State == STATE.LEVEL_START ) {
			StateUpdate_LevelStart( deltaTime );
		}else if( State == STATE.SELECT ) {
			StateUpdate_Select( deltaTime );
		}else if( State == STATE.FIRE ) {
			StateUpdate_Fire( deltaTime );
		}else if( State == STATE.RADAR ) {
			StateUpdate_Radar( deltaTime );
		}else if( State == STATE.SUBMARINE ) {
			StateUpdate_Submarine( deltaTime );
		}else if( State == STATE.LEVEL_COMPLETE ) {
			StateUpdate_LevelComplete( deltaTime );
		}else if( State == STATE.WORLD_COMPLETE ) {
			StateUpdate_WorldComplete( deltaTime );
		}else if( State == STATE.GAME_OVER ) {
			StateUpdate_GameOver( deltaTime );
		}else if( State == STATE.QUIT ) {
			StateUpdate_Quit( deltaTime );
		}else if( State == STATE.TUTORIAL ) {
			StateUpdate_Tutorial( deltaTime );
		}else if( State == STATE.MYOWN_AD ) {
			StateUpdate_MyOwnAd( deltaTime );
		}else if( State == STATE.DEBUG ) {
			StateUpdate_Debug( deltaTime );
		}
	}

//-------------------------------------------------------------------------
// In-game functions
//-------------------------------------------------------------------------
	public void StartCameraShakeBig()
	{
		// Both presets go through StartCameraShake. UpdateCameraShake oscillates at 5 cycles per
		// unit of time whatever the duration, so the big shake runs 7 cycles over 1.4 with
		// magnitude 16, and the small one runs 6 cycles over 1.2 with magnitude 12.
		StartCameraShake( 1.4f, 16.0f );
	}
	public void StartCameraShakeSmall()
	{
		StartCameraShake( 1.2f, 12.0f );
	}
	public void StartCameraShake( float duration, float magnitude )
	{
		// Restarts from time zero even if a shake is running; the new duration and magnitude
		// replace the old ones.
		m_bCameraShake = true;
		m_cameraShakeTime = 0.0f;
		m_cameraShakeDuration = duration;
		m_cameraShakeMagnitude = magnitude;
	}
	
//-------------------------------------------------------------------------
// State - action functions
//-------------------------------------------------------------------------
	
	void StateEnter_FadeIn()
	{
		// The fade, the game-start overlay and the music start together; StateUpdate_FadeIn waits
		// until both the fade and the overlay have finished.
		m_fadeManager.StartFadeIn( 1.0f );
		
		m_overlayManager.SetState( XOverlayManager.STATE.GAME_START );
		
		AudioManager.Play( "Music/Game" );
	}
	void StateExit_FadeIn()
	{
		m_overlayManager.SetState( XOverlayManager.STATE.NONE );
	}
	void StateUpdate_FadeIn( float deltaTime )
	{
		// Rank bonus bombs are added once per scene here, before LEVEL_START adds each level's own
		// supply through IncreaseBombCount. Banner ads are shown unless ad removal was purchased.
		if( m_fadeManager.IsDone() && m_overlayManager.SubState == XOverlayManager.SUBSTATE.NONE ) {
			//Show banner ads
			if( XGlobal.m_bRemoveAdsPurchased == false ) {
				m_adManager.ShowBanner();
			}
			
			//Init bonus bombs
			for(int ti=0; ti<(int)XBOMB_TYPE.MAX; ti++) {
				int supplyCount = XGlobal.GetBonusBombCount( XGlobal.m_rank, ti, true );
				m_hudManager.IncreaseBombCount( (XBOMB_TYPE)ti, supplyCount );
			}
			
			SetState( STATE.LEVEL_START );
		}
	}

	void StateEnter_FadeOut()
	{
		// The music fades over 0.4 and the banner is hidden while the screen fades out.
		m_fadeManager.StartFadeOut( 0.0f );
		
		AudioManager.StartFadeOut( JAudioManager.TYPE.MUSIC, 0.4f );
		
		m_adManager.HideBanner();
	}
	void StateExit_FadeOut()
	{
	}
	void StateUpdate_FadeOut( float deltaTime )
	{
		// Progress is saved before the Title scene is loaded, because loading it replaces this
		// scene and this manager with it.
		if( m_fadeManager.IsDone() ) {
			//Back to title
			XGlobal.SaveProgress();
			Application.LoadLevel( "Title" );
		}
	}
	
	//------------------------------------------------------
	void StateEnter_GameStart()
	{
	}
	void StateExit_GameStart()
	{
	}
	void StateUpdate_GameStart( float deltaTime )
	{
	}
	
	//------------------------------------------------------
	void StateEnter_LevelStart()
	{
		//Reset level stuff
		XGlobal.ResetLevel();
		
		// Show level xx
		m_overlayManager.SetState( XOverlayManager.STATE.LEVEL_START );
	}
	void StateExit_LevelStart()
	{
		m_overlayManager.SetState( XOverlayManager.STATE.NONE );
	}
	void StateUpdate_LevelStart( float deltaTime )
	{	
		//Start initialize after the text display done
		if( m_overlayManager.SubStateChangeFlag )
		{
			// This block runs only when the overlay reports a substate change into WAIT_1. That is
			// when the grid is rebuilt from this level's XLevelInfo and the level's bomb supply is
			// added to the HUD.
			if( m_overlayManager.SubState == XOverlayManager.SUBSTATE.WAIT_1 )
			{
				XLevelInfo levelInfo = XGlobal.GetLevelInfo( XGlobal.m_world, XGlobal.m_level );
				
				//Setup grid
				m_gridManager.Destroy();
				// Destroy runs first, even on the first level when the grid was only constructed
				// in Start, so that no cells from a previous layout remain.
				m_gridManager.Create( levelInfo );
				
				//Remove previous ship icons
				m_hudManager.SetupShipIcons();
				
				//Initialize bombs
				for(int ti=0; ti<(int)XBOMB_TYPE.MAX; ti++) {
					// m_bombSupplyCount is indexed by bomb type, from 0 up to XBOMB_TYPE.MAX
					// exclusive, the same range the rank bonus loop uses.
					m_hudManager.IncreaseBombCount( (XBOMB_TYPE)ti, levelInfo.m_bombSupplyCount[ti] );
				}
				// Icons are rearranged after every count is set, then the first icon is selected,
				// so SELECT starts with a bomb type already chosen.
				m_hudManager.RearrangeBombIcons();
				m_hudManager.SelectFirstBombIcon();
			}			
		}
		
		// Once the overlay finishes, drawing order is sorted again for the sprites created during
		// the rebuild, and the tutorial flag decides whether TUTORIAL comes before SELECT.
		if( m_overlayManager.SubState == XOverlayManager.SUBSTATE.NONE ) {
			//Sort drawing orders
			JSprite.SortDrawingOrder( "SpriteManager_Misc" );
			JSprite.SortDrawingOrder( "SpriteManager_Static" );
			
			//Tutorial or normal
			if( XGlobal.m_bTutorial != 0 ) {
				SetState( STATE.TUTORIAL );
			}else{
				SetState( STATE.SELECT );
			}
		}
	}
	
	//------------------------------------------------------
	void StateEnter_Select()
	{
		//Setup the grid display according to currently selected bomb type
		m_gridManager.ResetHighlights();
		// Highlights are cleared and shown on entry, so a pattern left from an earlier SELECT does
		// not carry into this one.
		m_gridManager.ShowHighlights( true );
		
		//Make the selected bomb icon more noticeable
		m_hudManager.SetHighlightBombIcon( true );
		
		//Enable left bottom button
		m_hudManager.GetButtonMenu().SetEnabled( true );
	}
	/// <summary>
	/// Leaving SELECT by any route hides the highlights and disables both buttons. On entry only
	/// the menu button is enabled again; the fire button is set each frame by
	/// ProcessInput_ButtonFire.
	/// </summary>
	void StateExit_Select()
	{
		//Hide the grid's highlight
		m_gridManager.ShowHighlights( false );
		
		//return the highlighted bomb icon to normal
		m_hudManager.SetHighlightBombIcon( false );
		
		//Disable buttons
		m_hudManager.GetButtonFire().SetEnabled( false );
		m_hudManager.GetButtonMenu().SetEnabled( false );
	}
	void StateUpdate_Select( float deltaTime )
	{
		//Check selected bomb type
		XBOMB_TYPE selectedBombType = m_hudManager.GetSelectedBombType();
		int selectedBombCount = 0;
		if( selectedBombType != XBOMB_TYPE.NONE ) {
			selectedBombCount = m_hudManager.GetBombCount( selectedBombType );
		}
		
		// Highlight input runs only while the selected type has bombs left. RADAR has no branch
		// here, so the grid stays unhighlighted while it is selected.
		if( selectedBombCount > 0 )
		{
			//Check ship selection
			if( selectedBombType == XBOMB_TYPE.NORMAL ) {
				ProcessInput_HighlightNormal();
			}else if( selectedBombType == XBOMB_TYPE.LINE ) {
				 ProcessInput_HighlightLine();
			}else if( selectedBombType == XBOMB_TYPE.BIG ) {
				 ProcessInput_HighlightBig();
			}else if( selectedBombType == XBOMB_TYPE.SUPER ) {
				 ProcessInput_HighlightSuper();
			}else if( selectedBombType == XBOMB_TYPE.MEGA ) {
				 ProcessInput_HighlightMega();
			}else if( selectedBombType == XBOMB_TYPE.GIGA ) {
				 ProcessInput_HighlightGiga();
			}else if( selectedBombType == XBOMB_TYPE.SCATTER ) {
				 ProcessInput_HighlightScatter( deltaTime );
			}
		}
		
		// The || skips ProcessInput_DoubleTap whenever the fire button was clicked, which leaves
		// the highlight snapshot unchanged that frame. Firing takes priority over the menu button
		// or Escape, which lead to QUIT, and over the debug button.
		if( ProcessInput_ButtonFire( selectedBombType ) ||
			ProcessInput_DoubleTap() )
		{
			if( selectedBombType == XBOMB_TYPE.RADAR ) {
				SetState( STATE.RADAR );
			}else{
				SetState( STATE.FIRE );
			}
		}else if( m_hudManager.GetButtonMenu().IsClicked() ||
				  UnityEngine.Input.GetKeyDown(KeyCode.Escape) ){
			SetState( STATE.QUIT );
		}else if( XGlobal.DEBUG && m_buttonTest.IsClicked() == true ) {
			SetState( STATE.DEBUG );
		}
	}
	
	//------------------------------------------------------
	void StateEnter_Fire()
	{
		// The count is taken from the selected type, and then the bomb is created for that same
		// type with the current line orientation.
		XGlobal.m_fireCount++;
		
		//Decrement bomb count
		m_hudManager.DecreaseBombCount( m_hudManager.GetSelectedBombType() );
		
		//Create bomb
		m_bombManager.Create( m_hudManager.GetSelectedBombType(), m_bSelectHorizontal );
	}
	/// <summary>
	/// A hit adds to the combo and a miss resets it to 0, so m_comboCount counts consecutive
	/// hitting shots. The shot is then destroyed and the icons are rearranged to match the new
	/// counts.
	/// </summary>
	void StateExit_Fire()
	{
		//Increment combo count
		if( m_bombManager.BombHit ) {
			XGlobal.m_comboCount++;
		}else{
			XGlobal.m_comboCount = 0;
		}
		
		//Clear the bomb manager
		m_bombManager.Destroy();
		
		//Rearrange bomb icons
		m_hudManager.RearrangeBombIcons();
	}
	void StateUpdate_Fire( float deltaTime )
	{
		//Bomb manager updates itself
		m_bombManager.Update( deltaTime );
		
		//Check result
		if( m_bombManager.Finished ) 
		{
			// Order matters: a found submarine is handled first, then zero ships wins before zero
			// bombs loses, so sinking the last ship with the last bomb completes the level.
			if( m_bombManager.SubmarineFound ) {
				SetState( STATE.SUBMARINE );
			}else if( m_hudManager.FindTotalShipCount() <= 0 ) {
				SetState( STATE.LEVEL_COMPLETE );
			}else if( m_hudManager.FindTotalBombCount() <= 0 ) {
				SetState( STATE.GAME_OVER );
			}else{
				SetState( STATE.SELECT );
			}
		}
	}
	
	//------------------------------------------------------
	void StateEnter_Radar()
	{
		// The radar bomb is spent on entry, before its overlay runs; StateExit_Radar rearranges
		// the icons afterwards.
		m_hudManager.DecreaseBombCount( XBOMB_TYPE.RADAR );
		
		m_overlayManager.SetState( XOverlayManager.STATE.RADAR );
	}
	void StateExit_Radar()
	{
		m_hudManager.RearrangeBombIcons();
		
		m_overlayManager.SetState( XOverlayManager.STATE.NONE );
	}
	void StateUpdate_Radar( float deltaTime )
	{
		if( m_overlayManager.SubState == XOverlayManager.SUBSTATE.NONE ) {
			SetState( STATE.SELECT );
		}
	}
	
	//------------------------------------------------------
	void StateEnter_Submarine()
	{
		// Recorded in XGlobal on entry; StateUpdate_Submarine then goes through two overlay
		// phases.
		XGlobal.m_bSubmarineFound = true;
		
		//Notify submarine findings
		m_overlayManager.SetState( XOverlayManager.STATE.SUBMARINE_0 );
	}
	void StateExit_Submarine()
	{
		//Stop extra flash effects
		m_gridManager.StopSubmarineFlashEffects( 0.8f );
		
		m_overlayManager.SetState( XOverlayManager.STATE.NONE );
	}
	void StateUpdate_Submarine( float deltaTime )
	{
		// After SUBMARINE_0 finishes, the level's hidden bombs are added to the HUD and
		// SUBMARINE_1 starts. When that ends, the same win, lose or continue checks used in FIRE
		// pick the next state.
		if( m_overlayManager.State == XOverlayManager.STATE.SUBMARINE_0 &&
			m_overlayManager.SubState == XOverlayManager.SUBSTATE.NONE )
		{
			//Initialize bonus bombs
			XLevelInfo levelInfo = XGlobal.GetLevelInfo( XGlobal.m_world, XGlobal.m_level );
			for(int ti=0; ti<(int)XBOMB_TYPE.MAX; ti++) {
				m_hudManager.IncreaseBombCount( (XBOMB_TYPE)ti, levelInfo.m_bombHiddenCount[ti] );
			}
			m_hudManager.RearrangeBombIcons();
			
			//Proceed to next state
			m_overlayManager.SetState( XOverlayManager.STATE.SUBMARINE_1 );
		}
		
		if( m_overlayManager.State == XOverlayManager.STATE.SUBMARINE_1 &&
			m_overlayManager.SubState == XOverlayManager.SUBSTATE.NONE )
		{
			if( m_hudManager.FindTotalShipCount() <= 0 ) {
				SetState( STATE.LEVEL_COMPLETE );
			}else if( m_hudManager.FindTotalBombCount() <= 0 ) {
				SetState( STATE.GAME_OVER );
			}else{
				SetState( STATE.SELECT );
			}
		}
	}
	
	//------------------------------------------------------
	void StateEnter_LevelComplete()
	{
		//Start effect
		m_overlayManager.SetState( XOverlayManager.STATE.LEVEL_COMPLETE_0 );
	}
	/// <summary>
	/// Particles are cleared on leaving, whether the next state is LEVEL_START or WORLD_COMPLETE.
	/// </summary>
	void StateExit_LevelComplete()
	{
		//Remove particles
		m_particleManager.ClearAll();
		
		m_overlayManager.SetState( XOverlayManager.STATE.NONE );
	}
	void StateUpdate_LevelComplete( float deltaTime )
	{
		// The two overlay phases run in order, LEVEL_COMPLETE_0 and then LEVEL_COMPLETE_1; the
		// level advances only after the second ends.
		if( m_overlayManager.State == XOverlayManager.STATE.LEVEL_COMPLETE_0 &&
			m_overlayManager.SubState == XOverlayManager.SUBSTATE.NONE )
		{
			//Show new rank and sunken ships count
			m_overlayManager.SetState( XOverlayManager.STATE.LEVEL_COMPLETE_1 );
		}
		
		if( m_overlayManager.State == XOverlayManager.STATE.LEVEL_COMPLETE_1 &&
			m_overlayManager.SubState == XOverlayManager.SUBSTATE.NONE )
		{
			//Go to next level
			if( XGlobal.GetWorldInfo( XGlobal.m_world ).IsHighestLevel( XGlobal.m_level ) ){
				// At the world's highest level the run is won. Otherwise m_level goes up by one
				// and LEVEL_START rebuilds the grid for it.
				SetState( STATE.WORLD_COMPLETE );
			}else{
				XGlobal.m_level++;
				SetState( STATE.LEVEL_START );
			}
		}
	}
	
	//------------------------------------------------------
	void StateEnter_WorldComplete()
	{
		// Ship totals, the highest level and the win count are updated on entry, before any
		// overlay runs; StateEnter_GameOver applies the first two for a lost game as well.
		XGlobal.IncrNumShipSunk( XGlobal.m_world, XGlobal.m_numShipsSunkGame );
		
		// The stored highest level only grows; a lower m_level leaves it unchanged.
		if( XGlobal.m_level > XGlobal.m_highestLevelReached[XGlobal.m_world] ) {
			XGlobal.m_highestLevelReached[XGlobal.m_world] = XGlobal.m_level;
		}
		
		XGlobal.IncrNumGamesWon( XGlobal.m_world );
		
		//Show new rank and sunken ships count
		m_overlayManager.SetState( XOverlayManager.STATE.WORLD_COMPLETE );
	}
	void StateExit_WorldComplete()
	{
		m_overlayManager.SetState( XOverlayManager.STATE.NONE );
	}
	void StateUpdate_WorldComplete( float deltaTime )
	{
		// Overlay chain: WORLD_COMPLETE, then CONGRATURATIONS, then RANK_UP if the total earns a
		// higher rank, AWARD if this world has no medal yet and UNLOCKED if FindUnlockedWorld
		// finds a world. Each step after CONGRATURATIONS is optional, and FADE_OUT follows when
		// none is left.
		if( m_overlayManager.State == XOverlayManager.STATE.WORLD_COMPLETE && 
			m_overlayManager.SubState == XOverlayManager.SUBSTATE.NONE )
		{
			//Show congratulations
			m_overlayManager.SetState( XOverlayManager.STATE.CONGRATURATIONS );
		}
	
		if( m_overlayManager.State == XOverlayManager.STATE.CONGRATURATIONS && 
			m_overlayManager.SubState == XOverlayManager.SUBSTATE.NONE )
		{
			// The rank is computed again from all ships sunk, and m_rank only rises. Example: at
			// m_rank 2, a total that maps to rank 3 shows RANK_UP, while a total that still maps
			// to 2 goes on to the medal check.
			int newRank = FindRankForNumShipSunk( XGlobal.TotalShipsSunk() );
			if( XGlobal.m_rank < newRank ) {
				//Promote to next rank
				XGlobal.m_rank = newRank;
				
				m_overlayManager.SetState( XOverlayManager.STATE.RANK_UP );
				
			}else{
				//Check medal
				if( XGlobal.m_medalAwarded[XGlobal.m_world] == 0 ) {
					//Give medal
					XGlobal.m_medalAwarded[XGlobal.m_world] = 1;
					
					// The medal flag is set before AWARD is shown, so FindUnlockedWorld, called
					// after it, can count this world's medal toward unlocking the next world.
					m_overlayManager.SetState( XOverlayManager.STATE.AWARD );
					
				}else{
					//Done and back to title
					SetState( STATE.FADE_OUT );
				}
			}
		}
		
		if( m_overlayManager.State == XOverlayManager.STATE.RANK_UP && 
			m_overlayManager.SubState == XOverlayManager.SUBSTATE.NONE )
		{
			// After a rank-up the higher rank can satisfy a world's unlock rank, but the medal is
			// handled first; the unlock check runs again once AWARD ends.
			int worldUnlocked = FindUnlockedWorld();
			
			//Check medal
			if( XGlobal.m_medalAwarded[XGlobal.m_world] == 0 ) {
				//Give medal
				XGlobal.m_medalAwarded[XGlobal.m_world] = 1;
				
				m_overlayManager.SetState( XOverlayManager.STATE.AWARD );
				
			}else if( worldUnlocked >= 0 ) {
				//World unlocked
				XGlobal.m_worldUnlocked[worldUnlocked] = 1;
				// The unlock is stored in XGlobal and given to the overlay before UNLOCKED starts.
				m_overlayManager.SetUnlockedWorld( worldUnlocked );
				
				m_overlayManager.SetState( XOverlayManager.STATE.UNLOCKED );
			
			}else{
				//All done, go back to title
				SetState( STATE.FADE_OUT );
			}
		}
		
		if( m_overlayManager.State == XOverlayManager.STATE.AWARD && 
			m_overlayManager.SubState == XOverlayManager.SUBSTATE.NONE )
		{
			int worldUnlocked = FindUnlockedWorld();
			if( worldUnlocked >= 0 ) {
				//World unlocked
				XGlobal.m_worldUnlocked[worldUnlocked] = 1;
				m_overlayManager.SetUnlockedWorld( worldUnlocked );
				
				m_overlayManager.SetState( XOverlayManager.STATE.UNLOCKED );
				
			}else{
				//All done, do back to title
				SetState( STATE.FADE_OUT );
			}
		}
		
		if( m_overlayManager.State == XOverlayManager.STATE.UNLOCKED && 
			m_overlayManager.SubState == XOverlayManager.SUBSTATE.NONE )
		{
			SetState( STATE.FADE_OUT );
		}
	}
	
	//------------------------------------------------------
	void StateEnter_GameOver()
	{
		// A lost game still adds its sunk ships to the world total and can raise the highest level
		// reached. No win is counted, and this path never awards a medal.
		XGlobal.IncrNumShipSunk( XGlobal.m_world, XGlobal.m_numShipsSunkGame );
		
		if( XGlobal.m_level > XGlobal.m_highestLevelReached[XGlobal.m_world] ) {
			XGlobal.m_highestLevelReached[XGlobal.m_world] = XGlobal.m_level;
		}
		
		// A confirmed quit starts the overlay directly at GAME_OVER_1 and skips GAME_OVER_0.
		if( m_bQuickGameOver ) {
			m_overlayManager.SetState( XOverlayManager.STATE.GAME_OVER_1 );
		}else{
			m_overlayManager.SetState( XOverlayManager.STATE.GAME_OVER_0 );
		}
	}
	void StateExit_GameOver()
	{
		m_overlayManager.SetState( XOverlayManager.STATE.NONE );
	}
	void StateUpdate_GameOver( float deltaTime )
	{
		// bDone collects the three ways this chain can end: GAME_OVER_1 with no rank change,
		// RANK_UP with no world to unlock, or the end of UNLOCKED.
		bool bDone = false;
		
		if( m_overlayManager.State == XOverlayManager.STATE.GAME_OVER_0 && 
			m_overlayManager.SubState == XOverlayManager.SUBSTATE.NONE )
		{
			//Show defeat screen
			m_overlayManager.SetState( XOverlayManager.STATE.GAME_OVER_1 );
		}
	
		if( m_overlayManager.State == XOverlayManager.STATE.GAME_OVER_1 && 
			m_overlayManager.SubState == XOverlayManager.SUBSTATE.NONE )
		{
			int newRank = FindRankForNumShipSunk( XGlobal.TotalShipsSunk() );
			if( XGlobal.m_rank < newRank ) {
				//Promote to next rank
				XGlobal.m_rank = newRank;
				
				m_overlayManager.SetState( XOverlayManager.STATE.RANK_UP );
				
			}else{
				//Done
				bDone = true;			
			}
		}
		
		if( m_overlayManager.State == XOverlayManager.STATE.RANK_UP && 
			m_overlayManager.SubState == XOverlayManager.SUBSTATE.NONE )
		{
			int worldUnlocked = FindUnlockedWorld();
			if( worldUnlocked >= 0 ) {
				//World unlocked
				XGlobal.m_worldUnlocked[worldUnlocked] = 1;
				m_overlayManager.SetUnlockedWorld( worldUnlocked );
				
				m_overlayManager.SetState( XOverlayManager.STATE.UNLOCKED );
				
			}else{
				//Done
				bDone = true;
			}
		}
		
		if( m_overlayManager.State == XOverlayManager.STATE.UNLOCKED && 
			m_overlayManager.SubState == XOverlayManager.SUBSTATE.NONE )
		{
			//Done
			bDone = true;
		}
		
		// TotalGamesPlayed already includes this game, counted in Start. Example: with an
		// AD_FREQUENCY of 4, the fourth, eighth and twelfth games show MYOWN_AD before fading out;
		// every other game fades out at once.
		if( bDone ) {
			//Only if not remove ads purchased, and after 3 games, show mandatory ad
			if( XGlobal.m_bRemoveAdsPurchased == false &&
				XGlobal.TotalGamesPlayed() % XGlobal.AD_FREQUENCY == 0 )
			{
				SetState( STATE.MYOWN_AD );
			}else{
				SetState( STATE.FADE_OUT );
			}
		}
	}
	
	//------------------------------------------------------
	void StateEnter_Quit()
	{
		m_overlayManager.SetState( XOverlayManager.STATE.QUIT );
	}
	void StateExit_Quit()
	{
		m_overlayManager.SetState( XOverlayManager.STATE.NONE );
	}
	void StateUpdate_Quit( float deltaTime )
	{
		// Waits for the quit dialog to close. OK fades the music and ends the game as a quick game
		// over; any other result returns to SELECT.
		if( m_overlayManager.SubState == XOverlayManager.SUBSTATE.NONE ) {
			if( m_overlayManager.Result == XOverlayManager.RESULT.OK ) {
				AudioManager.StartFadeOut( JAudioManager.TYPE.MUSIC, 0.4f );
				m_bQuickGameOver = true;
								
				SetState( STATE.GAME_OVER );
			}else{
				SetState( STATE.SELECT );
			}
		}
	}
	
	//------------------------------------------------------
	void StateEnter_Tutorial()
	{
		m_overlayManager.SetState( XOverlayManager.STATE.TUTORIAL );
	}
	void StateExit_Tutorial()
	{
		m_overlayManager.SetState( XOverlayManager.STATE.NONE );
	}
	void StateUpdate_Tutorial( float deltaTime )
	{
		//Wait for touch
		if( m_overlayManager.SubState == XOverlayManager.SUBSTATE.NONE ) {
			//Remove flag
			XGlobal.m_bTutorial = 0;
			
			// The flag is cleared in XGlobal before SELECT starts, so the next LEVEL_START goes
			// straight to SELECT.
			SetState( STATE.SELECT );
		}
	}
	
	//------------------------------------------------------
	void StateEnter_MyOwnAd()
	{
		// The banner is hidden while the full-screen ad overlay is showing; FADE_OUT follows once
		// the overlay closes.
		m_overlayManager.SetState( XOverlayManager.STATE.MYOWN_AD );
		
		//Hide banner ads
		m_adManager.HideBanner();
	}
	void StateExit_MyOwnAd()
	{
		m_overlayManager.SetState( XOverlayManager.STATE.NONE );
	}
	void StateUpdate_MyOwnAd( float deltaTime )
	{
		if( m_overlayManager.SubState == XOverlayManager.SUBSTATE.NONE ) {
			SetState( STATE.FADE_OUT );
		}
	}
	
	//------------------------------------------------------
	void StateEnter_Debug()
	{
		m_overlayManager.SetState( XOverlayManager.STATE.DEBUG );
	}
	void StateExit_Debug()
	{
		m_overlayManager.SetState( XOverlayManager.STATE.NONE );
	}
	void StateUpdate_Debug( float deltaTime )
	{
		// Debug results jump straight to LEVEL_COMPLETE or GAME_OVER. DEBYG_LASTMISSION sets
		// m_level to the world's last index, GetNumLevel() - 1, and restarts LEVEL_START there; in
		// a world of 10 levels that is level 9. Any other result returns to SELECT.
		if( m_overlayManager.SubState == XOverlayManager.SUBSTATE.NONE ) {
			if( m_overlayManager.Result == XOverlayManager.RESULT.DEBUG_COMPLETE ) {
				SetState( STATE.LEVEL_COMPLETE );
			}else if( m_overlayManager.Result == XOverlayManager.RESULT.DEBUG_GAMEOVER ) {
				SetState( STATE.GAME_OVER );
			}else if( m_overlayManager.Result == XOverlayManager.RESULT.DEBYG_LASTMISSION ) {
				XGlobal.m_level = XGlobal.GetWorldInfo( XGlobal.m_world ).GetNumLevel() - 1;
				SetState( STATE.LEVEL_START );
			}else{
				SetState( STATE.SELECT );
			}
		}
	}
	
//-------------------------------------------------------------------------
// Sprite functions
//-------------------------------------------------------------------------
	void BuildSprites()
	{
		// The background and the title are added to m_spriteList, so DoUpdate updates them and
		// OnDestroy destroys them; m_title also keeps its own reference to the title.
		XSpriteGameBG spBG = new XSpriteGameBG( this );
		spBG.Create();
		m_spriteList.Add( spBG );
		
		//Title
		m_title = new JSprite( this );
		// Takes a 512 by 128 region from the static sheet, draws it at 1.2 scale at y 430 on draw
		// layer 100, and DoTransform applies these settings.
		m_title.Create( "SpriteManager_Static" );
		m_title.SetPixelPerfect( false );
		m_title.SetUVPos( 512, 256 );
		m_title.SetUVSize( 512, 128 );
		m_title.SetSize( 512.0f, 128.0f );
		m_title.SetScale( 1.2f );
		m_title.SetPos( 0.0f, 430.0f );
		m_title.SetDrawLayer( 100 );
		m_title.DoTransform();
		m_spriteList.Add( m_title );
		
		//FPS
		if(XGlobal.DEBUG) {
			// Debug-only FPS counter with two digits and leading zeros, placed half a screen left
			// of and below the origin and then raised by 20; the test button sits 32 in from that
			// same corner on both axes.
			m_numDispFPS = new JNumberDisplay( this );
			m_numDispFPS.Create( "SpriteManager_HUDNumber", "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789.,:-+/*%()!?",
											new JIntVector2( (72 * 4),0 ), //Left down texture coordinate of star in the letter sprite
											new JIntVector2( 72, 512 ), //with, height of the letter images in the letter sprite
											new JIntVector2( 3,16 ) ); //number of letter images in the letter sprite
			m_numDispFPS.SetNumDigits( 2 );
			m_numDispFPS.SetShowZero( true );
			m_numDispFPS.SetSpacing( -0.2f ); //letters are squeezed
			m_numDispFPS.SetAlign( JTextDisplay.ALIGN.LEFT );
			m_numDispFPS.SetPos( ScreenSize.x * (-0.5f), ScreenSize.y * (-0.5f) + 20.0f );
			m_numDispFPS.Show( true );
			m_numDispFPS.DoUpdateDisplay();
			
			m_buttonTest = new XSpriteTestButton( this );
			m_buttonTest.Create( "SpriteManager_HUD" );
			m_buttonTest.SetPos( ScreenSize.x * (-0.5f) + 32.0f, ScreenSize.y * (-0.5f) + 32.0f );
			m_buttonTest.Show( true );
		}
	}
	
//-------------------------------------------------------------------------
// Internal functions
//-------------------------------------------------------------------------	
	int GetTouchedGridIndex()
	{
		// Returns -1 when nothing is touched; otherwise it returns the grid manager's result for
		// the touch position, and callers treat a negative value as no cell.
		if( m_input.Touched ) {
			return m_gridManager.GetCollidedGridIndexAt( m_input.TouchPos );
		}
		
		return -1;
	}
	
	void ProcessInput_HighlightNormal()
	{
		// The highlight follows the finger: on each update with a touch on a cell, the highlights
		// are replaced by that single cell.
		int index = GetTouchedGridIndex();
		if( index >= 0 ) 
		{
			XGridInfo gridInfo = m_gridManager.GetGridInfoAt( index );
			int gridPosX = gridInfo.m_gridPos.x;
			int gridPosY = gridInfo.m_gridPos.y;
			
			//Reset all highlights
			m_gridManager.ResetHighlights();
			
			//Highlight the grid
			m_gridManager.SetHighlightCenter( gridPosX, gridPosY, false );
			m_gridManager.HighlightGridAt( gridPosX, gridPosY );
		}
	}
	void ProcessInput_HighlightLine()
	{
		int index = GetTouchedGridIndex();
		if( index >= 0 ) 
		{		
			// The orientation changes only on a clear swipe, more than 40 along one axis and not
			// the other. Example: a move of (55, 10) picks horizontal and (10, -60) picks
			// vertical, while (50, 60) or (5, 5) keeps the previous orientation.
			Vector2 touchMove = m_input.RetrieveTouchMove( 0.1f );
			
			bool horizontalDecision = (Math.Abs(touchMove.x) > 40);
			bool verticalDecision = 	(Math.Abs(touchMove.y) > 40);
			
			if( horizontalDecision && !verticalDecision ) {
				m_bSelectHorizontal = true;
			}
			if( !horizontalDecision && verticalDecision ) {
				m_bSelectHorizontal = false;
			}
		
			XGridInfo gridInfo = m_gridManager.GetGridInfoAt( index );
			
			//Reset all highlights
			m_gridManager.ResetHighlights();
			
			//Highlight the grid
			if( m_bSelectHorizontal ) {
				// Horizontal marks every cell with the touched cell's y, and vertical marks every
				// cell with its x. Highlighted is set on each cell directly rather than through
				// HighlightGridAt.
				for(int i=0; i<m_gridManager.GetGridInfoCount(); i++) {
					XGridInfo info = m_gridManager.GetGridInfoAt( i );
					info.Highlighted = (info.m_gridPos.y == gridInfo.m_gridPos.y);
				}
			}else{
				for(int i=0; i<m_gridManager.GetGridInfoCount(); i++) {
					XGridInfo info = m_gridManager.GetGridInfoAt( i );
					info.Highlighted = (info.m_gridPos.x == gridInfo.m_gridPos.x);
				}
			}
		}
	}
	void ProcessInput_HighlightBig()
	{
		int index = GetTouchedGridIndex();
		if( index >= 0 ) 
		{
			XGridInfo gridInfo = m_gridManager.GetGridInfoAt( index );
			int gridPosX = gridInfo.m_gridPos.x;
			int gridPosY = gridInfo.m_gridPos.y;
			
			//Find finger position in the grid
			int subIndex = gridInfo.CheckCollisionSubIndex( m_input.TouchPos );
			// The sub-index decides which corner of a 2x2 block the touched cell becomes: 0 moves
			// the block's origin back in both x and y, 1 back in y, 2 back in x, and any other
			// value keeps the touched cell as the origin. Clamping to GridNum - 2 keeps origin + 1
			// on the grid. Example: with 8 columns, a touch at x 7 with sub-index 3 gives origin
			// 7, which is clamped to 6, so the block covers columns 6 and 7.
			if( subIndex == 0 ) {
				gridPosX--;
				gridPosY--;
			}else if( subIndex == 1 ) {
				gridPosY--;
			}else if( subIndex == 2 ) {
				gridPosX--;
			}
			
			//Validate range
			gridPosX = JTools.ClampI( gridPosX, 0, m_gridManager.GridNum.x-2 );
			gridPosY = JTools.ClampI( gridPosY, 0, m_gridManager.GridNum.y-2 );
			
			//Reset all highlights
			m_gridManager.ResetHighlights();
			
			//Highlight the grid
			m_gridManager.SetHighlightCenter( gridPosX, gridPosY, true );
			m_gridManager.HighlightGridAt( gridPosX, gridPosY );
			m_gridManager.HighlightGridAt( gridPosX+1, gridPosY );
			m_gridManager.HighlightGridAt( gridPosX, gridPosY+1 );
			m_gridManager.HighlightGridAt( gridPosX+1, gridPosY+1 );
		}
	}
	void ProcessInput_HighlightSuper()
	{
		int index = GetTouchedGridIndex();
		if( index >= 0 ) 
		{
			// Centers a 3x3 block on the touched cell; clamping the center to 1 through GridNum -
			// 2 keeps all nine cells on the grid. Example: a touch at x 0 is centered at 1, so the
			// block covers columns 0 to 2.
			XGridInfo gridInfo = m_gridManager.GetGridInfoAt( index );
			int gridPosX = gridInfo.m_gridPos.x;
			int gridPosY = gridInfo.m_gridPos.y;
			
			//Validate range
			gridPosX = JTools.ClampI( gridPosX, 1, m_gridManager.GridNum.x-2 );
			gridPosY = JTools.ClampI( gridPosY, 1, m_gridManager.GridNum.y-2 );
			
			//Reset all highlights
			m_gridManager.ResetHighlights();
			
			//Highlight the grid
			m_gridManager.SetHighlightCenter( gridPosX, gridPosY, false );
			m_gridManager.HighlightGridAt( gridPosX-1, gridPosY-1 );
			m_gridManager.HighlightGridAt( gridPosX, gridPosY-1 );
			m_gridManager.HighlightGridAt( gridPosX+1, gridPosY-1 );
			m_gridManager.HighlightGridAt( gridPosX-1, gridPosY );
			m_gridManager.HighlightGridAt( gridPosX, gridPosY );
			m_gridManager.HighlightGridAt( gridPosX+1, gridPosY );
			m_gridManager.HighlightGridAt( gridPosX-1, gridPosY+1 );
			m_gridManager.HighlightGridAt( gridPosX, gridPosY+1 );
			m_gridManager.HighlightGridAt( gridPosX+1, gridPosY+1 );
		}
	}
	void ProcessInput_HighlightMega()
	{
		int index = GetTouchedGridIndex();
		if( index >= 0 ) 
		{
			XGridInfo gridInfo = m_gridManager.GetGridInfoAt( index );
			int gridPosX = gridInfo.m_gridPos.x;
			int gridPosY = gridInfo.m_gridPos.y;
			
			//Find finger position in the grid
			int subIndex = gridInfo.CheckCollisionSubIndex( m_input.TouchPos );
			// Uses the same 2x2 anchoring and clamp as the big bomb.
			if( subIndex == 0 ) {
				gridPosX--;
				gridPosY--;
			}else if( subIndex == 1 ) {
				gridPosY--;
			}else if( subIndex == 2 ) {
				gridPosX--;
			}
			
			//Validate range
			gridPosX = JTools.ClampI( gridPosX, 0, m_gridManager.GridNum.x-2 );
			gridPosY = JTools.ClampI( gridPosY, 0, m_gridManager.GridNum.y-2 );
			
			//Reset all highlights
			m_gridManager.ResetHighlights();
			
			//Highlight the grid
			m_gridManager.SetHighlightCenter( gridPosX, gridPosY, true );
			m_gridManager.HighlightGridAt( gridPosX, gridPosY );
			m_gridManager.HighlightGridAt( gridPosX+1, gridPosY );
			m_gridManager.HighlightGridAt( gridPosX, gridPosY+1 );
			m_gridManager.HighlightGridAt( gridPosX+1, gridPosY+1 );
			
			// Adds two cells beyond each side of the 2x2 core, 12 cells in all; the clamp covers
			// only the core, so these outer cells can lie one cell past the grid edge.
			m_gridManager.HighlightGridAt( gridPosX, gridPosY-1 );
			m_gridManager.HighlightGridAt( gridPosX+1, gridPosY-1 );
			
			m_gridManager.HighlightGridAt( gridPosX, gridPosY+2 );
			m_gridManager.HighlightGridAt( gridPosX+1, gridPosY+2 );
			
			m_gridManager.HighlightGridAt( gridPosX-1, gridPosY );
			m_gridManager.HighlightGridAt( gridPosX-1, gridPosY+1 );
			
			m_gridManager.HighlightGridAt( gridPosX+2, gridPosY );
			m_gridManager.HighlightGridAt( gridPosX+2, gridPosY+1 );
		}
	}
	void ProcessInput_HighlightGiga()
	{
		int index = GetTouchedGridIndex();
		if( index >= 0 ) 
		{
			// Uses the same center clamp as the super bomb.
			XGridInfo gridInfo = m_gridManager.GetGridInfoAt( index );
			int gridPosX = gridInfo.m_gridPos.x;
			int gridPosY = gridInfo.m_gridPos.y;
			
			//Validate range
			gridPosX = JTools.ClampI( gridPosX, 1, m_gridManager.GridNum.x-2 );
			gridPosY = JTools.ClampI( gridPosY, 1, m_gridManager.GridNum.y-2 );
			
			//Reset all highlights
			m_gridManager.ResetHighlights();
			
			//Highlight the grid
			m_gridManager.SetHighlightCenter( gridPosX, gridPosY, false );
			m_gridManager.HighlightGridAt( gridPosX-1, gridPosY-1 );
			m_gridManager.HighlightGridAt( gridPosX, gridPosY-1 );
			m_gridManager.HighlightGridAt( gridPosX+1, gridPosY-1 );
			m_gridManager.HighlightGridAt( gridPosX-1, gridPosY );
			m_gridManager.HighlightGridAt( gridPosX, gridPosY );
			m_gridManager.HighlightGridAt( gridPosX+1, gridPosY );
			m_gridManager.HighlightGridAt( gridPosX-1, gridPosY+1 );
			m_gridManager.HighlightGridAt( gridPosX, gridPosY+1 );
			m_gridManager.HighlightGridAt( gridPosX+1, gridPosY+1 );
			
			// Extends the 3x3 core with a three-cell strip two cells out on each side, 21 cells in
			// all; the clamp covers only the core, so a strip can lie past the grid edge.
			m_gridManager.HighlightGridAt( gridPosX-1, gridPosY-2 );
			m_gridManager.HighlightGridAt( gridPosX, gridPosY-2 );
			m_gridManager.HighlightGridAt( gridPosX+1, gridPosY-2 );
			
			m_gridManager.HighlightGridAt( gridPosX-1, gridPosY+2 );
			m_gridManager.HighlightGridAt( gridPosX, gridPosY+2 );
			m_gridManager.HighlightGridAt( gridPosX+1, gridPosY+2 );
			
			m_gridManager.HighlightGridAt( gridPosX-2, gridPosY-1 );
			m_gridManager.HighlightGridAt( gridPosX-2, gridPosY );
			m_gridManager.HighlightGridAt( gridPosX-2, gridPosY+1 );
			
			m_gridManager.HighlightGridAt( gridPosX+2, gridPosY-1 );
			m_gridManager.HighlightGridAt( gridPosX+2, gridPosY );
			m_gridManager.HighlightGridAt( gridPosX+2, gridPosY+1 );
		}
	}
	
	void ProcessInput_HighlightScatter( float deltaTime )
	{
		//Shift heighlights
		m_scatterTimer -= deltaTime;
		// The pattern is rolled again every 1.5; adding to the timer instead of setting it keeps
		// the cycle length when a frame overshoots zero.
		if( m_scatterTimer <= 0 ) {
			m_scatterTimer += 1.5f;
			
			//Reset all highlights
			m_gridManager.ResetHighlights();
			
			// Up to 13 distinct cells are picked at random. The safeguard caps the loop at 65
			// attempts, so a crowded grid ends with fewer highlights instead of looping on.
			const int c_MAX_SAFEGUARD = 65;	//13*4+13
			int safeGuardCount = 0;
			
			//Set random highlights
			int num = 0;
			while( num < 13 && safeGuardCount < c_MAX_SAFEGUARD ) {
				safeGuardCount++;
			
				//Retrieve random grid index
				int gridPosX = JTools.RandomI( 0, m_gridManager.GridNum.x );
				// Every candidate counts as an attempt, including ones rejected below, because the
				// counter rises before any continue.
				int gridPosY = JTools.RandomI( 0, m_gridManager.GridNum.y );
				int index = m_gridManager.ConvertGridPosToIndex( gridPosX, gridPosY );
				
				if( m_gridManager.GetGridInfoAt( index ).Highlighted ){
					continue;	//Duplicated!!
				}
				
				//For the first one, make sure it is not hit before
				if( num == 0 ) 
				{
					// The first pick steps from the random cell one index at a time, forward with
					// wrap-around or backward wrapping to the last index, until it reaches a cell
					// available for a bomb. If no cell is available, the full pass of steps brings
					// the index back to the starting cell, which is then used.
					bool bDirection = JTools.RandomB();
					for(int i=0; i<m_gridManager.GetGridInfoCount();i++) {
						if( m_gridManager.GetGridInfoAt( index ).IsAvailableForBomb() ) {
							break;
						}else{
							if( bDirection ) {
								index = (index+1) % (m_gridManager.GetGridInfoCount());
							}else{
								index--;
								if( index < 0 ) {
									index = m_gridManager.GetGridInfoCount()-1;
								}
							}
						}
					}
				}else{
					//Make sure other grids that are not neighbor to the previous highlighted grid
					int otherGrid = m_gridManager.ConvertGridPosToIndex( gridPosX - 1, gridPosY );
					// A later pick is skipped when any of its four side neighbours is already
					// highlighted, so scattered cells may touch diagonally but not along a side. A
					// negative converted index counts as no neighbour.
					if( otherGrid >= 0 && m_gridManager.GetGridInfoAt( otherGrid ).Highlighted ) {
						continue;
					}
					otherGrid = m_gridManager.ConvertGridPosToIndex( gridPosX + 1, gridPosY );
					if( otherGrid >= 0 && m_gridManager.GetGridInfoAt( otherGrid ).Highlighted ) {
						continue;
					}
					otherGrid = m_gridManager.ConvertGridPosToIndex( gridPosX, gridPosY - 1 );
					if( otherGrid >= 0 && m_gridManager.GetGridInfoAt( otherGrid ).Highlighted ) {
						continue;
					}
					otherGrid = m_gridManager.ConvertGridPosToIndex( gridPosX, gridPosY + 1 );
					if( otherGrid >= 0 && m_gridManager.GetGridInfoAt( otherGrid ).Highlighted ) {
						continue;
					}
				}
				
				//Set highlight
				m_gridManager.GetGridInfoAt( index ).Highlighted = true;
				num++;
			}
		}
	}
	
	XBOMB_TYPE GetTouchedBombIconType()
	{
		// Returns NONE when nothing is touched; otherwise it returns the icon type the HUD reports
		// under the touch.
		if( m_input.Touched ) {
			return m_hudManager.GetCollidedBombIconTypeAt( m_input.TouchPos );
		}
		return XBOMB_TYPE.NONE;
	}
	bool ProcessInput_BombSelection()
	{
		// Returns true only when a touched icon makes SelectBombIconType report a change; DoUpdate
		// uses that to play the sound and reset the highlights.
		XBOMB_TYPE iconType = GetTouchedBombIconType();
		if( iconType != XBOMB_TYPE.NONE ) {
			//Process select or use
			bool selectChanged = m_hudManager.SelectBombIconType( iconType );
			if( selectChanged ) {
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// The fire button is enabled on every call: always for RADAR, and otherwise only when the grid
	/// reports at least one valid highlight. The return value is whether the button was clicked.
	/// </summary>
	bool ProcessInput_ButtonFire( XBOMB_TYPE selectedBombType )
	{
		//Validate selected bomb
		m_hudManager.GetButtonFire().SetEnabled( selectedBombType == XBOMB_TYPE.RADAR ||
												 m_gridManager.GetValidHighlightCount() > 0 );

		//Check pressed
		return m_hudManager.GetButtonFire().IsClicked();
	}
	
	/// <summary>
	/// A double tap fires only when it lands on a grid cell and the highlight pattern equals the
	/// snapshot taken at the previous tap. Example: tap cell A, then tap A again; the highlight
	/// step marks A both times, the patterns match, and the shot fires. If B is tapped second, the
	/// pattern changes and the shot does not fire.
	/// </summary>
	bool ProcessInput_DoubleTap()
	{
		bool bIssueFire = false;
		if( m_input.TapDetected ) 
		{
			if( m_input.DoubleTapDetected && m_gridManager.GetCollidedGridIndexAt( m_input.LastTapPos ) >= 0 )	{
				//Check if there's any change in grid highlight (do not issue double tap if there's none) 
				bool highlightChanged = false;
				// A count mismatch, such as the empty list before the first tap, counts as a
				// change.
				if( m_gridHighlightFlags.Count != m_gridManager.GetGridInfoCount() ) {
					highlightChanged = true;
				}else{
					for(int i=0; i<m_gridManager.GetGridInfoCount(); i++) {
						if( m_gridManager.GetGridInfoAt( i ).Highlighted != m_gridHighlightFlags[i] ) {
							highlightChanged = true;
							break;
						}
					}
				}
				
				//If not change, issue fire command
				if( !highlightChanged ) {
					bIssueFire = true;
				}
			}
			
			//Save flags as a record
			m_gridHighlightFlags.Clear();
			// The snapshot is taken again on every tap, whether or not it fired, so it always
			// holds the pattern from the latest tap.
			for(int i=0; i<m_gridManager.GetGridInfoCount(); i++) {
				m_gridHighlightFlags.Add( m_gridManager.GetGridInfoAt( i ).Highlighted );
			}
		}
		
		// Even an unchanged double tap does not fire without a valid highlight.
		return bIssueFire && (m_gridManager.GetValidHighlightCount() > 0);
	}
	
	void UpdateCameraShake( float deltaTime )
	{
		// t runs from 0 to 1 over the duration. The sine argument reduces to elapsed time times 2π
		// times 5, so the oscillation is 5 per unit of time for any duration. It is scaled by the
		// magnitude InterpolateSin gives between the start value and 0 at t. Only y moves.
		if( m_bCameraShake ) {
			m_cameraShakeTime += deltaTime;
			float t = m_cameraShakeTime / m_cameraShakeDuration;
			
			//Interpolate magnitude with sine wave
			float curMagnitude = JTools.InterpolateSin( m_cameraShakeMagnitude, 0.0f, t );
			
			//Interpolate with sine wave
			float shake = Mathf.Sin( t * Mathf.PI * 2.0f * 5 * m_cameraShakeDuration ) * curMagnitude;
			Camera.main.transform.position = new Vector3( m_cameraPos.x, m_cameraPos.y + shake, m_cameraPos.z );
			
			//Done?
			if( t >= 1.0f ) {
				// On the frame t reaches 1, the camera snaps back to its rest position and the
				// shake stops.
				Camera.main.transform.position = m_cameraPos;
				m_bCameraShake = false;
			}
		}
	}
	
	int FindRankForNumShipSunk( int numShipSunk )
	{
		// Scans from the highest rank down and returns the first rank whose required count the
		// total meets, or 0 when none is met. Example: if ranks needed 0, 10 and 30 ships, 15
		// ships gives rank 1 and 30 gives rank 2.
		for(int i=XGlobal.NUM_RANKS-1; i>=0; i--) {
			if( numShipSunk >= XGlobal.GetRankNumShipsRequired( i ) ) {
				return i;
			}
		}
		return 0;
	}
	int FindUnlockedWorld()
	{
		// Returns the lowest locked world whose predecessor has a medal, or whose unlock rank the
		// player has reached, and -1 if there is none; world 0 is never returned, and each call
		// unlocks at most one world. Example: with worlds 1 and 2 locked, a medal in world 0 only
		// and a rank below world 2's unlock rank, it returns 1.
		for(int i=1; i<XGlobal.NUM_WORLDS; i++) {
			if( XGlobal.m_worldUnlocked[i] == 0 ) {
				if( XGlobal.m_medalAwarded[i-1] == 1 ||
					XGlobal.m_rank >= XGlobal.GetWorldInfo( i ).GetUnlockRank() )
				{
					return i;
				}
			}
		}
		return -1;
	}
}
