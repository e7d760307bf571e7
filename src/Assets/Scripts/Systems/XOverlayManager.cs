using UnityEngine;


/**
 * @brief   NGUI用オーバーレイ管理.
 * @date    Since 2013/06/11
 */
public class XOverlayManager
{
	//==============================================================================
	// 定数
	//==============================================================================
	// フェードイン秒数
	private const float FADEIN_DURATION = 0.3f;

	// フェードアウト秒数
	private const float FADEOUT_DURATION = 0.3f;
	
	// フェードのアルファ
	private const float FADE_ALPHA = 0.75f;

	// 船表示のギャップ
	private const float SHIPDISPLAY_GAP = 18.0f;

	// 船アイコンのマージン
	private const float SHIPICON_MARGIN = 7.0f;

	// ボム表示のギャップ
	private const float BOMBDISPLAY_GAP = 20.0f;

	// ボムアイコンのマージン
	private const float BOMBICON_MARGIN = 7.0f;

	// ジェネリックテキストの最大数
	private const int MAX_TEXTDISP_GENERIC = 9;

	// ジェネリック数字の最大数
	private const int MAX_NUMBERDISP_GENERIC = 9;

	// 最大チュートリアル吹き出し数
	private const int NUM_TUTORIALBUBBLES = 5;

	/// <summary>
	/// Ten test buttons are built and destroyed whenever XGlobal.DEBUG is true, but the debug
	/// screen places, updates and polls only indices 0 to 7, so raising or lowering this count does
	/// not change the menu rows.
	/// </summary>
	private const int NUM_TESTBUTTONS = 10;


	//==============================================================================
	// 列挙
	//==============================================================================
	// 結果
	public enum RESULT : int
	{
		/// <summary>
		/// The reset value: QUIT and DEBUG store it on entry, and their WAIT_0 handling leaves only
		/// once a button or key has replaced it with one of the values below.
		/// </summary>
		NONE = 0,
		/// <summary>
		/// Stored by the quit dialog when its OK button is clicked or Escape is pressed, so Escape
		/// confirms quitting rather than cancelling.
		/// </summary>
		OK = 1,
		/// <summary>
		/// Stored by the quit dialog's Cancel button, and by the Cancel button or Escape on the
		/// debug screen.
		/// </summary>
		CANCEL = 2,
		NEXT = 3,
		/// <summary>
		/// DEBUG_COMPLETE, DEBUG_GAMEOVER and DEBYG_LASTMISSION are stored by debug test buttons 0,
		/// 1 and 2 respectively; each ends the debug sequence at once.
		/// </summary>
		DEBUG_COMPLETE = 4,
		DEBUG_GAMEOVER = 5,
		DEBYG_LASTMISSION = 6,
	}

	// ステート
	public enum STATE : int
	{
		/// <summary>
		/// NONE is the field's default before any SetState and has no enter, exit or update branch,
		/// so the first SetState runs no exit code and Update does nothing state-specific while it
		/// is current.
		/// </summary>
		NONE = 0,
		GAME_START = 1,
		LEVEL_START = 2,
		/// <summary>
		/// LEVEL_COMPLETE_0 plays the stamp sequence over the board; LEVEL_COMPLETE_1 then shows
		/// the bonus panel and adds the bonuses to the score.
		/// </summary>
		LEVEL_COMPLETE_0 = 3,
		LEVEL_COMPLETE_1 = 4,
		/// <summary>
		/// GAME_OVER_0 and GAME_OVER_1 mirror the two completion states, using the failed stamp and
		/// ending on a final score panel with a best-score check.
		/// </summary>
		GAME_OVER_0 = 5,
		GAME_OVER_1 = 6,
		WORLD_COMPLETE = 7,
		CONGRATURATIONS = 8,
		RANK_UP = 9,
		UNLOCKED = 10,
		AWARD = 11,
		/// <summary>
		/// SUBMARINE_0 shows the discovery picture with two counter-rotating flashes and no button;
		/// SUBMARINE_1 lists the weapons seized and waits for Next.
		/// </summary>
		SUBMARINE_0 = 12,
		SUBMARINE_1 = 13,
		/// <summary>
		/// RADAR draws no panel: it darkens the screen and sweeps a sonar bar down and back over
		/// the grid, creating rings at cells that hold ships.
		/// </summary>
		RADAR = 14,
		QUIT = 15,
		TUTORIAL = 16,
		MYOWN_AD = 17,
		DEBUG = 18,
	}

	// サブステート
	public enum SUBSTATE : int
	{
		/// <summary>
		/// NONE means the current state's sequence has finished; SetState also passes through it
		/// just before the enter handler chooses the first real sub-state.
		/// </summary>
		NONE = 0,
		/// <summary>
		/// In the panel states FADEIN_0 and FADEOUT_0 slide content in from the right and out to
		/// the left over 0.3 s while the band's alpha ramps; RADAR uses them for a 0.2 s darken,
		/// and the stamp states use FADEIN_0 for a 0.4 s stamp drop.
		/// </summary>
		FADEIN_0 = 1,
		WAIT_0 = 2,
		FADEOUT_0 = 3,
		FADEIN_1 = 4,
		WAIT_1 = 5,
		/// <summary>
		/// FADEOUT_1 and WAIT_2 appear only in the two stamp sequences: a 1.2 s stamp fade followed
		/// by a final hold before NONE.
		/// </summary>
		FADEOUT_1 = 6,
		WAIT_2 = 7,
		/// <summary>
		/// CUSTOM_0 and CUSTOM_1 are used only by RADAR, for the downward and the return pass of
		/// the sonar bar, each lasting 5 s.
		/// </summary>
		CUSTOM_0 = 8,
		CUSTOM_1 = 9,
	}


	//==============================================================================
	// 変数(readonly)
	//==============================================================================
	// 広告リンク1
	public static string AD_LINK0 = @"https://play.google.com/store/apps/details?id=com.example.game.free";
	
	// 広告リンク2
	public static string AD_LINK1 = @"https://play.google.com/store/apps/details?id=com.example.game.free";


	//==============================================================================
	// 変数
	//==============================================================================
	// ステート
	private STATE m_state;
	/// <summary>
	/// Read-only to callers; only SetState changes the state, and it does so between the outgoing
	/// exit handler and the incoming enter handler.
	/// </summary>
	public STATE State
	{
		get
		{
			return m_state;
		}
	}

	// ステートタイマー
	private float m_stateTime;
	
	// サブステート
	private SUBSTATE m_subState;
	/// <summary>
	/// Callers can poll this for NONE to learn that the current state's sequence has finished,
	/// since every update handler ends its sequence there and none moves on from NONE by itself.
	/// </summary>
	public SUBSTATE SubState
	{
		get
		{
			return m_subState;
		}
	}
	
	// サブステートタイマー
	private float m_subStateTime;
	
	// サブステート変更時の１回フラグ
	private bool m_bSubStateChangeFlag;
	/// <summary>
	/// True from a SetSubState call until the start of the next Update, so a caller reading it
	/// after Update returns learns whether that frame changed sub-state; a change made by SetState
	/// between frames is cleared at the start of the next Update.
	/// </summary>
	public bool SubStateChangeFlag
	{
		get
		{
			return m_bSubStateChangeFlag;
		}
	}
	
	// 結果
	private RESULT m_result;
	/// <summary>
	/// Holds the last choice made in QUIT or DEBUG; it is reset only when one of those two states
	/// is entered, so it keeps its value after the state is left and can be read afterwards.
	/// </summary>
	public RESULT Result
	{
		get
		{
			return m_result;
		}
	}
	
	
	// ゲームマネージャー
	private XGameManager m_gameManager;
	

	// フェードスプライト
	private JSprite m_spriteFade;
	
	// テキストスプライト：キャンペーン1
	private JSprite m_spriteTextCampaign;

	// テキストスプライト：ミッション
	private JSprite m_spriteTextMission;

	// テキストスプライト：完了
	private JSprite m_spriteTextComplete;
	
	// テキストスプライト：キャンペーン完了
	private JSprite m_spriteTextCompleteG;
	
	// テキストスプライト：潜水艦
	private JSprite m_spriteTextSubmarine;
	
	// テキストスプライト：発見
	private JSprite m_spriteTextDiscovered;
	
	// テキストスプライト：ゲームオーバー
	private JSprite m_spriteTextGameOver;

	// テキストスプライト：おめでとう
	private JSprite m_spriteTextCongra;

	// テキストスプライト：ランクアップ
	private JSprite m_spriteTextRankUp;
	
	// テキストスプライト：受賞
	private JSprite m_spriteTextAward;
	
	// テキストスプライト：クイット
	private JSprite m_spriteTextQuit;
	
	// 潜水艦のピクチャスプライト
	private JSprite m_spritePicSubmarine;
	
	// クリアのピクチャスプライト
	private JSprite m_spritePicComplete;
	
	// 潜水艦フラッシュ０スプライト
	private JSprite m_spriteSubmarineFlash0;
	
	// 潜水艦フラッシュ１スプライト
	private JSprite m_spriteSubmarineFlash1;

	// 不合格スタンプスプライト
	private JSprite m_spriteStampFailed;

	// 完了スタンプスプライト
	private JSprite m_spriteStampComplete;

	// ソナー画面スプライト
	private JSprite m_spriteSonarBar;

	// 大きいメダルスプライト
	private JSprite m_spriteLargeMedal;


	// ミッション進行スプライト
	private XSpriteMissionProgressive m_spriteMissionProg;
	
	// トロフィースプライト
	private XSpriteHighScoreTrophy m_spriteTrophyIcon;

	// 高スコアスプライト
	private XSpriteHighScoreText m_spriteTrophyText;
	
	// 数字表示：キャンペーン1
	private JNumberDisplay m_numDispCampaign;

	// 数字表示：ミッション
	private JNumberDisplay m_numDispMission;


	// ＯＫボタンスプライト
	private XSpriteRoundButton m_buttonOK;
	
	// キャンセルボタンスプライト
	private XSpriteRoundButton m_buttonCancel;

	// 次へボタンスプライト
	private XSpriteRoundButton m_buttonNext;
	
	// 広告ボタンスプライト
	private JSpriteButton m_buttonAdScreen;

	// 広告を閉じるボタンスプライト
	private JSpriteButton m_buttonAdClose;
	
	// ボムラベルスプライト
	private XSpriteBombLabel[] m_spriteBombLabelList = new XSpriteBombLabel[(int)XBOMB_TYPE.MAX];

	// 船ラベルスプライト
	private XSpriteShipLabel[] m_spriteShipLabelList = new XSpriteShipLabel[(int)XSHIP_TYPE.MAX];

	// 表示用ボムスプライト
	private XSpriteOverlayBomb[] m_spriteBombList = new XSpriteOverlayBomb[(int)XBOMB_TYPE.MAX];

	// 表示用船スプライト
	private XSpriteOverlayShip[] m_spriteShipList = new XSpriteOverlayShip[(int)XSHIP_TYPE.MAX];

	// 数字表示・ボムリスト
	private JNumberDisplay[] m_numDispBombList = new JNumberDisplay[(int)XBOMB_TYPE.MAX];

	// 数字表示・船リスト
	private JNumberDisplay[] m_numDispShipList = new JNumberDisplay[(int)XSHIP_TYPE.MAX];

	// テキスト表示：ジェネリック
	private JTextDisplay[] m_textDispGeneric = new JTextDisplay[MAX_TEXTDISP_GENERIC];
	
	// 数字表示：ジェネリック
	private JNumberDisplay[] m_numDispGeneric = new JNumberDisplay[MAX_NUMBERDISP_GENERIC];

	// チュートリアルの吹き出しスプライト
	private XSpriteTutorialBubble[] m_spriteTutorialBubbles = new XSpriteTutorialBubble[NUM_TUTORIALBUBBLES];

	// メダル
	private XSpriteMedal[] m_spriteMedalList = new XSpriteMedal[XGlobal.NUM_WORLDS];


	// テストボタンスプライト
	private XSpriteTestButton[] m_buttonTest = new XSpriteTestButton[NUM_TESTBUTTONS];


	
	// レイヤーオーバーレイHUD
	private GameObject m_layerOverlayHUDRef;

	// レイヤーオーバーレイ数字
	private GameObject m_layerOverlayNumberRef;

	// レイヤーオーバーレイアイコン
	private GameObject m_layerOverlayIconRef;
	
	// レイヤーオーバーレイ潜水艦絵
	private GameObject m_layerOverlayPicSubRef;
	
	// レイヤーオーバーレイクリア絵
	private GameObject m_layerOverlayPicCompRef;

	// レイヤーオーバーレイパーティクル
	private GameObject m_layerOverlayParticleRef;
	
	// レイヤーオーバーレイフェードパーティクル
	private GameObject m_layerOverlayFadeRef;
	
	// レイヤーオーバーレイチュートリアル
	private GameObject m_layerOverlayTutorialRef;

	// レイヤーオーバーレイ広告
	private GameObject m_layerOverlayAdRef;


	// ソナーバースタート座標Y
	private float m_sonarBarStartPosY;

	// ソナーバーエンド座標Y
	private float m_sonarBarEndPosY;

	// 船表示の横幅
	private float m_shipDisplayWidth;

	// ボム表示全体の横幅
	private float m_bombDisplayWidth;

	// 未使用ボム数
	private float m_unusedWeaponTypes;

	// メダル数
	private int m_numMedals;

	// ワールド解除数
	private int m_unlockedWorld;
	
	// 広告リンク
	private string m_adLink;


	//==============================================================================
	// メソッド
	//==============================================================================
	/**
	 * @brief       コンストラクタ.
	 * @date        Since 2013/06/11
	 * @param[in]   gameManager
	 */
	public XOverlayManager( XGameManager gameManager )
	{
		// Only keeps the manager; every sprite and layer field stays null until Create, so Create
		// must run before Update, SetState or Destroy are called.
		m_gameManager		= gameManager;
	}
	
	
	/**
	 * @brief   データ構築.
	 * @date    Since 2013/06/12
	 */
	public void Create()
	{
		// レイヤーオーバーレイを参照取得
		m_layerOverlayHUDRef		= GameObject.Find( "SpriteManager_OverlayHUD" );
		// GameObject.Find returns null when no active object has the name, so the scene must
		// contain each of these layer objects; all start with rendering switched off and each
		// state enables only the layers it draws on.
		m_layerOverlayHUDRef.renderer.enabled = false;

		m_layerOverlayNumberRef		= GameObject.Find( "SpriteManager_OverlayNumber" );
		m_layerOverlayNumberRef.renderer.enabled = false;
		
		m_layerOverlayIconRef		= GameObject.Find( "SpriteManager_OverlayIcon" );
		m_layerOverlayIconRef.renderer.enabled = false;

		m_layerOverlayPicSubRef		= GameObject.Find( "SpriteManager_OverlayPicSub" );
		m_layerOverlayPicSubRef.renderer.enabled = false;
		
		m_layerOverlayPicCompRef		= GameObject.Find( "SpriteManager_OverlayPicComp" );
		m_layerOverlayPicCompRef.renderer.enabled = false;
		
		m_layerOverlayParticleRef	= GameObject.Find( "SpriteManager_OverlayParticle" );
		m_layerOverlayParticleRef.renderer.enabled = false;
		
		m_layerOverlayFadeRef		= GameObject.Find( "SpriteManager_OverlayFade" );
		m_layerOverlayFadeRef.renderer.enabled = false;

		m_layerOverlayTutorialRef		= GameObject.Find( "SpriteManager_OverlayTutorial" );
		m_layerOverlayTutorialRef.renderer.enabled = false;

		m_layerOverlayAdRef		= GameObject.Find( "SpriteManager_OverlayAd" );
		// The ad layer is switched on only by MYOWN_AD and the tutorial layer only by TUTORIAL;
		// the other layers are shared by several panels and toggled by each enter and exit
		// handler.
		m_layerOverlayAdRef.renderer.enabled = false;
		
		// スプライト構築
		BuildSprites();
	}
	
	
	/**
	 * @brief   データ破棄.
	 * @date    Since 2013/06/12
	 */
	public void Destroy()
	{
		// Fadeスプライト破棄
		m_spriteFade.Destroy();
		// Destroy releases every sprite BuildSprites made and nulls each field, so the instance
		// cannot be updated or destroyed again without another Create.
		m_spriteFade = null;
		
		// Campaignテキストを破棄
		m_spriteTextCampaign.Destroy();
		m_spriteTextCampaign = null;
		
		// ミッションテキストを破棄
		m_spriteTextMission.Destroy();
		m_spriteTextMission = null;
		
		// Completeテキストを破棄
		m_spriteTextComplete.Destroy();
		m_spriteTextComplete = null;
		
		// Complete Gテキストを破棄
		m_spriteTextCompleteG.Destroy();
		m_spriteTextCompleteG = null;
		
		// Submarineテキストを破棄
		m_spriteTextSubmarine.Destroy();
		m_spriteTextSubmarine = null;
		
		// Discoveredテキストを破棄
		m_spriteTextDiscovered.Destroy();
		m_spriteTextDiscovered = null;
		
		// ゲームオーバーテキストを破棄
		m_spriteTextGameOver.Destroy();
		m_spriteTextGameOver = null;
		
		// おめでとうテキストを破棄
		m_spriteTextCongra.Destroy();
		m_spriteTextCongra = null;

		// RANK UPテキストを破棄
		m_spriteTextRankUp.Destroy();
		m_spriteTextRankUp = null;
		
		// Awardテキストを破棄
		m_spriteTextAward.Destroy();
		m_spriteTextAward = null;
		
		// Quitテキストを破棄
		m_spriteTextQuit.Destroy();
		m_spriteTextQuit = null;
			
		// Submarine Picを破棄
		m_spritePicSubmarine.Destroy();
		m_spritePicSubmarine = null;
		
		// Complete Picを破棄
		m_spritePicComplete.Destroy();
		m_spritePicComplete = null;
		
		// Submarine Flash0を破棄
		m_spriteSubmarineFlash0.Destroy();
		m_spriteSubmarineFlash0 = null;
		
		// Submarine Flash1を破棄
		m_spriteSubmarineFlash1.Destroy();
		m_spriteSubmarineFlash1 = null;
		
		// Failed Stampを破棄
		m_spriteStampFailed.Destroy();
		m_spriteStampFailed = null;
		
		// Complete Stampを破棄
		m_spriteStampComplete.Destroy();
		m_spriteStampComplete = null;
		
		// Sonar Barを破棄
		m_spriteSonarBar.Destroy();
		m_spriteSonarBar = null;

		// Large Medalを破棄
		m_spriteLargeMedal.Destroy();
		m_spriteLargeMedal = null;

		// ミッション進行を破棄
		m_spriteMissionProg.Destroy();
		m_spriteMissionProg = null;

		// トロフィースプライトを破棄
		m_spriteTrophyIcon.Destroy();
		m_spriteTrophyIcon = null;
		
		// テキスト高スコアを破棄
		m_spriteTrophyText.Destroy();
		m_spriteTrophyText = null;

		// キャンペーン表示を破棄
		m_numDispCampaign.Destroy();
		m_numDispCampaign = null;
		
		// ミッションを破棄
		m_numDispMission.Destroy();
		m_numDispMission = null;

		// OKボタンスプライトを破棄
		m_buttonOK.Destroy();
		m_buttonOK = null;
		
		// キャンセルボタンスプライトを破棄
		m_buttonCancel.Destroy();
		m_buttonCancel = null;

		// 次へボタンスプライトを破棄
		m_buttonNext.Destroy();
		m_buttonNext = null;
		
		// 広告ボタンスプライトを破棄
		m_buttonAdScreen.Destroy();
		m_buttonAdScreen = null;

		// 広告を閉じるボタンスプライトを破棄
		m_buttonAdClose.Destroy();
		m_buttonAdClose = null;
		
		
		// ボムラベルスプライトを破棄
		int a;
		// These arrays are sized from XBOMB_TYPE.MAX and XSHIP_TYPE.MAX, the same bounds
		// BuildSprites fills, so Length covers exactly the entries that were built.
		for ( a = 0; a < m_spriteBombLabelList.Length; a++ )
		{
			m_spriteBombLabelList[a].Destroy();
			m_spriteBombLabelList[a] = null;
		}
	
		// ボムスプライトを破棄
		int b;
		for ( b = 0; b < m_spriteBombList.Length; b++ )
		{
			m_spriteBombList[b].Destroy();
			m_spriteBombList[b] = null;
		}

		// 船スプライトを破棄
		int c;
		for ( c = 0; c < m_spriteShipList.Length; c++ )
		{
			m_spriteShipList[c].Destroy();
			m_spriteShipList[c] = null;
		}

		// 船ラベルスプライトを破棄
		for ( c = 0; c < m_spriteShipLabelList.Length; c++ )
		{
			m_spriteShipLabelList[c].Destroy();
			m_spriteShipLabelList[c] = null;
		}

		// 数字表示ボムスプライトリストを破棄
		int g;
		for ( g = 0; g < m_numDispBombList.Length; g++ )
		{
			m_numDispBombList[g].Destroy();
			m_numDispBombList[g] = null;
		}

		// 数字表示船スプライトリストを破棄
		int h;
		for ( h = 0; h < m_numDispShipList.Length; h++ )
		{
			m_numDispShipList[h].Destroy();
			m_numDispShipList[h] = null;
		}

		// テキスト表示ジェネリックを破棄
		int j;
		for ( j = 0; j < MAX_TEXTDISP_GENERIC; j++ )
		{
			m_textDispGeneric[j].Destroy();
			m_textDispGeneric[j] = null;
		}
		
		// 数字表示ジェネリックを破棄
		int k;
		for ( k = 0; k < MAX_NUMBERDISP_GENERIC; k++ )
		{
			m_numDispGeneric[k].Destroy();
			m_numDispGeneric[k] = null;
		}
		
		// チュートリアル吹き出しを破棄
		int l;
		for ( l = 0; l < NUM_TUTORIALBUBBLES; l++ )
		{
			m_spriteTutorialBubbles[l].Destroy();
			m_spriteTutorialBubbles[l] = null;
		}
		
		// メダルを破棄
		int m;
		// The medal list has XGlobal.NUM_WORLDS entries, matching the loop that built it.
		for ( m = 0; m < XGlobal.NUM_WORLDS; m++ )
		{
			m_spriteMedalList[m].Destroy();
			m_spriteMedalList[m] = null;
		}
		
		
		// レイヤーオーバーレイを参照破棄
		m_layerOverlayHUDRef				= null;

		// Only the references are dropped; the layer objects belong to the scene and are not
		// destroyed here.
		m_layerOverlayNumberRef				= null;

		m_layerOverlayIconRef				= null;

		m_layerOverlayPicSubRef				= null;

		m_layerOverlayPicCompRef			= null;

		m_layerOverlayParticleRef			= null;
		
		m_layerOverlayFadeRef				= null;

		m_layerOverlayTutorialRef			= null;

		m_layerOverlayAdRef					= null;

		
		// テストボタンを破棄
		if ( XGlobal.DEBUG )
		{
			// Guarded by the same XGlobal.DEBUG check as in BuildSprites, because the test buttons
			// are never created otherwise and the two checks must agree.
			int n;
			for ( n = 0; n < NUM_TESTBUTTONS; n++ )
			{
				m_buttonTest[n].Destroy();
				m_buttonTest[n] = null;
			}
		}
	}
	
	
	/**
	 * @brief   アップデート.
	 * @date    Since 2013/06/12
	 * @param[in]   deltaTime
	 */
	public void Update( float deltaTime )
	{
		// フラグリセット
		m_bSubStateChangeFlag			= false;
		
		// ステートタイマー加算
		m_stateTime						+= deltaTime;
		
		// サブステートタイマー加算
		m_subStateTime					+= deltaTime;
		
		// フェードスプライトを更新
		m_spriteFade.Update( deltaTime );
			
		// ステートアップデートを処理する			
		StateUpdate( deltaTime );
	}
	
	
	/**
	 * @brief   ステート設定.
	 * @date    Since 2013/06/12
	 * @param[in]   newState
	 */
	public void SetState( STATE newState )
	{
		// ステート出口
		StateExit();

		// ステートを変更する
		m_state							= newState;

		// ステートタイマーをリセットする
		m_stateTime						= 0.0f;

		// サブステートを初期化する
		SetSubState( SUBSTATE.NONE );
		
		// ステート入口
		StateEnter();
	}
	
	
	/**
	 * @brief   解除すみワールド数設定.
	 * @date    Since 2013/11/19
	 * @param[in]   world
	 */
	public void SetUnlockedWorld( int world )
	{
		// Used only to build the UNLOCKED message, so it must be set before
		// SetState(STATE.UNLOCKED); the value is 0-based, so world 1 appears as CAMPAIGN2.
		m_unlockedWorld = world;
	}
	

	/**
	 * @brief   ステート開始.
	 * @date    Since 2013/06/12
	 */
	private void StateEnter()
	{
		// Picks the enter handler for the state just assigned; STATE.NONE matches no branch, so
		// entering it only clears the sub-state and leaves all layers as the previous exit handler
		// set them.
		if ( State == STATE.GAME_START )					{	StateEnter_GameStart();					}
		else if ( State == STATE.LEVEL_START )				{	StateEnter_LevelStart();				}
		else if ( State == STATE.LEVEL_COMPLETE_0 )			{	StateEnter_LevelComplete0();			}
		else if ( State == STATE.LEVEL_COMPLETE_1 )			{	StateEnter_LevelComplete1();			}
		else if ( State == STATE.GAME_OVER_0 )				{	StateEnter_GameOver0();					}
		else if ( State == STATE.GAME_OVER_1 )				{	StateEnter_GameOver1();					}
 		else if ( State == STATE.WORLD_COMPLETE )			{	StateEnter_WorldComplete();				}
		else if ( State == STATE.CONGRATURATIONS )			{	StateEnter_Congrats();					}
		else if ( State == STATE.RANK_UP )					{	StateEnter_RankUp();					}	
		else if ( State == STATE.UNLOCKED )					{	StateEnter_Unlocked();					}	
		else if ( State == STATE.AWARD )					{	StateEnter_Award();						}
		else if ( State == STATE.SUBMARINE_0 )				{	StateEnter_Submarine0();				}
		else if ( State == STATE.SUBMARINE_1 )				{	StateEnter_Submarine1();				}
		else if ( State == STATE.RADAR )					{	StateEnter_Radar();						}
		else if ( State == STATE.QUIT )						{	StateEnter_Quit();						}
		else if ( State == STATE.TUTORIAL )					{	StateEnter_Tutorial();					}
		else if ( State == STATE.MYOWN_AD )					{	StateEnter_MyOwnAd();					}
		else if ( State == STATE.DEBUG )					{	StateEnter_Debug();						}
	}


	/**
	 * @brief   ステート終了.
	 * @date    Since 2013/06/12
	 */
	private void StateExit()
	{
		// Runs while m_state still holds the outgoing state, which is why SetState calls it before
		// assigning the new one; each exit handler hides what its own update handler showed.
		if ( State == STATE.GAME_START )					{	StateExit_GameStart();					}
		else if ( State == STATE.LEVEL_START )				{	StateExit_LevelStart();					}
		else if ( State == STATE.LEVEL_COMPLETE_0 )			{	StateExit_LevelComplete0();				}
		else if ( State == STATE.LEVEL_COMPLETE_1 )			{	StateExit_LevelComplete1();				}
		else if ( State == STATE.GAME_OVER_0 )				{	StateExit_GameOver0();					}
		else if ( State == STATE.GAME_OVER_1 )				{	StateExit_GameOver1();					}
 		else if ( State == STATE.WORLD_COMPLETE )			{	StateExit_WorldComplete();				}
		else if ( State == STATE.CONGRATURATIONS )			{	StateExit_Congrats();					}
		else if ( State == STATE.RANK_UP )					{	StateExit_RankUp();						}		
		else if ( State == STATE.UNLOCKED )					{	StateExit_Unlocked();					}		
		else if ( State == STATE.AWARD )					{	StateExit_Award();						}
		else if ( State == STATE.SUBMARINE_0 )				{	StateExit_Submarine0();					}
		else if ( State == STATE.SUBMARINE_1 )				{	StateExit_Submarine1();					}
		else if ( State == STATE.RADAR )					{	StateExit_Radar();						}
		else if ( State == STATE.QUIT )						{	StateExit_Quit();						}
		else if ( State == STATE.TUTORIAL )					{	StateExit_Tutorial();					}
		else if ( State == STATE.MYOWN_AD )					{	StateExit_MyOwnAd();					}
		else if ( State == STATE.DEBUG )					{	StateExit_Debug();						}
	}


	/**
	 * @brief   ステートアップデート.
	 * @date    Since 2013/06/12
	 */
	private void StateUpdate( float deltaTime )
	{
		// Called every Update after the timers advance, so each handler sees m_subStateTime that
		// already includes this frame's delta.
		if ( State == STATE.GAME_START )					{	StateUpdate_GameStart( deltaTime );					}
		else if ( State == STATE.LEVEL_START )				{	StateUpdate_LevelStart( deltaTime );				}
		else if ( State == STATE.LEVEL_COMPLETE_0 )			{	StateUpdate_LevelComplete0( deltaTime );			}
		else if ( State == STATE.LEVEL_COMPLETE_1 )			{	StateUpdate_LevelComplete1( deltaTime );			}	
		else if ( State == STATE.GAME_OVER_0 )				{	StateUpdate_GameOver0( deltaTime );					}
		else if ( State == STATE.GAME_OVER_1 )				{	StateUpdate_GameOver1( deltaTime );					}
 		else if ( State == STATE.WORLD_COMPLETE )			{	StateUpdate_WorldComplete( deltaTime );				}
		else if ( State == STATE.CONGRATURATIONS )			{	StateUpdate_Congrats( deltaTime );					}	
		else if ( State == STATE.RANK_UP )					{	StateUpdate_RankUp( deltaTime );					}	
		else if ( State == STATE.UNLOCKED )					{	StateUpdate_Unlocked( deltaTime );					}		
		else if ( State == STATE.AWARD )					{	StateUpdate_Award( deltaTime );						}
		else if ( State == STATE.SUBMARINE_0 )				{	StateUpdate_Submarine0( deltaTime );				}
		else if ( State == STATE.SUBMARINE_1 )				{	StateUpdate_Submarine1( deltaTime );				}
		else if ( State == STATE.RADAR )					{	StateUpdate_Radar( deltaTime );						}
		else if ( State == STATE.QUIT )						{	StateUpdate_Quit( deltaTime );						}
		else if ( State == STATE.TUTORIAL )					{	StateUpdate_Tutorial( deltaTime );					}
		else if ( State == STATE.MYOWN_AD )					{	StateUpdate_MyOwnAd( deltaTime );					}
		else if ( State == STATE.DEBUG )					{	StateUpdate_Debug( deltaTime );						}
	}
	
	
	/**
	 * @brief   ゲームスタートレーション開始
	 * @date    Since 2013/08/16
	 */
	private void	StateEnter_GameStart()
	{
		// メダル数を取得
		m_numMedals						= XGlobal.NumMedals();
	
		// キャンペーン番号を設定
		m_numDispCampaign.SetNumber( XGlobal.m_world + 1 );
		
		// 中央寄せ
		_CenterSpriteAndText( m_spriteTextCampaign, m_numDispCampaign, 0.0f );
		
		// あなたのランク：
		m_textDispGeneric[0].SetText( "YOUR RANK:" );
		// The GAME_START briefing is filled once here: rank line, rank name, total ships sunk,
		// ships needed for the next rank and the rank bonus weapons; the update handler only moves
		// these pieces with the fade position. Vertical placement is kept as a position offset,
		// while the update sets the base position every frame.
		m_textDispGeneric[0].SetPosOffsetY( 205.0f );

		// ランク番号を設定
		m_numDispGeneric[0].SetNumber( XGlobal.m_rank + 1 );
		m_numDispGeneric[0].SetColor( XGlobal.COLOR_YELLOW );
		m_numDispGeneric[0].SetPosOffsetY( 205.0f );
		
		// 中央寄せ
		_CenterTwoText( m_textDispGeneric[0], m_numDispGeneric[0], 2.0f );
	
		// ランク名
		m_textDispGeneric[1].SetText( XGlobal.GetRankName( XGlobal.m_rank ) );
		// The rank name gets its own row 40 below the rank line and is drawn in orange rather than
		// centered against a value.
		m_textDispGeneric[1].SetColor( XGlobal.COLOR_ORANGE );
		m_textDispGeneric[1].SetPosOffsetY( 165.0f );

		// 沈めた船の数：
		m_textDispGeneric[2].SetText( "SHIPS SUNK TOTAL:" );
		m_textDispGeneric[2].SetPosOffsetY( -104.0f );
		
		// 沈めた船の数
		m_numDispGeneric[1].SetNumber( XGlobal.TotalShipsSunk() );
		m_numDispGeneric[1].SetColor( XGlobal.COLOR_YELLOW );
		m_numDispGeneric[1].SetPosOffsetY( -104.0f );
		
		// 中央寄せ
		_CenterTwoText( m_textDispGeneric[2], m_numDispGeneric[1], 2.0f );
		
		// 次のランクへ必要な沈没数：
		m_textDispGeneric[3].SetText( "REQUIREMENT FOR NEXT RANK:" );
		m_textDispGeneric[3].SetPosOffsetY( -144.0f );
		
		// 次のランクへ必要な沈没数
		m_numDispGeneric[2].SetColor( XGlobal.COLOR_YELLOW );
		m_numDispGeneric[2].SetPosOffsetY( -144.0f );
		// At the top rank there is no further requirement, so the number slot switches to text
		// mode and shows N/A; ResetAllTextDispGeneric switches text mode off again on exit.
		if ( XGlobal.IsHighestRank( XGlobal.m_rank ) )
		{
			m_numDispGeneric[2].SetShowText( true );
			m_numDispGeneric[2].SetText( "N/A" );
		}
		else
		{
			// Otherwise the slot shows the ships required by the next rank index, m_rank + 1.
			m_numDispGeneric[2].SetNumber( XGlobal.GetRankNumShipsRequired( XGlobal.m_rank + 1 ) );
		}

		// 中央寄せ
		_CenterTwoText( m_textDispGeneric[3], m_numDispGeneric[2], 2.0f );
		
		// ランクボーナスウェポン：
		m_textDispGeneric[4].SetText( "RANK BONUS WEAPONS:" );

		// ボーナスボム数を設定
		int a;
		// Counts are stored in the count displays first because _FindRankBonusBombDisplayWidth
		// measures those displays and the update handler draws only types whose stored number is
		// above zero.
		for ( a = 0; a < (int)XBOMB_TYPE.MAX; a++ )
		{
			// Passing true includes the medal bonus in the count, unlike RANK_UP, which passes
			// false.
			int count		= XGlobal.GetBonusBombCount( XGlobal.m_rank, a, true );
			m_numDispBombList[a].SetNumber( count );
		}
		
		// ボム表示の横幅を調べる
		m_bombDisplayWidth	= _FindRankBonusBombDisplayWidth( true );
		
		// フェードを初期化
		m_spriteFade.SetPosY( 0.0f );
		// The band is centered at y 0 and scaled to 0.70 (FADE_ALPHA − 0.05) of its height; its
		// alpha goes straight to 0.75 because this state starts in WAIT_0 with no fade-in.
		m_spriteFade.SetScaleY( FADE_ALPHA - 0.05f );
		m_spriteFade.SetAlpha( FADE_ALPHA );
		
		// サブステートを初期化する
		SetSubState( SUBSTATE.WAIT_0 );

		// レイヤーフェードを表示する
		m_layerOverlayFadeRef.renderer.enabled = true;

		// レイヤーHUDを表示する
		m_layerOverlayHUDRef.renderer.enabled = true;
		
		// レイヤー数字を表示する
		m_layerOverlayNumberRef.renderer.enabled = true;
		
		// レイヤーアイコンを表示する
		m_layerOverlayIconRef.renderer.enabled = true;
	}


	/**
	 * @brief   ゲームスタートレーション終了
	 * @date    Since 2013/08/16
	 */
	private void	StateExit_GameStart()
	{
		// フェードスプライトの位置を戻す
		m_spriteFade.SetPosY( -40.0f );

		// キャンペーンテキストスプライトを非表示にする
		m_spriteTextCampaign.Show( false );
		
		// キャンペーン表示を非表示にする
		m_numDispCampaign.Show( false );
		
		// キャンペーン表示を更新しておく
		m_numDispCampaign.DoUpdateDisplay();
		
		// 次へボタンを非表示にする
		m_buttonNext.Show( false );
		
		// ジェネリック表示を初期化する
		ResetAllTextDispGeneric();
		
		// メダルスプライトリストを非表示にする
		int a;
		// Hides all NUM_WORLDS medals rather than only the m_numMedals that were shown.
		for ( a = 0; a < XGlobal.NUM_WORLDS; a++ )
		{
			m_spriteMedalList[a].Show( false );
		}

		// ボムスプライト非表示
		int d;
		// Hides every weapon type regardless of which ones were drawn, and refreshes each count
		// display after hiding it.
		for ( d = 0; d < (int)XBOMB_TYPE.MAX; d++ )
		{
			m_spriteBombLabelList[d].Show( false );
			m_spriteBombList[d].Show( false );
			m_numDispBombList[d].Show( false );
			m_numDispBombList[d].DoUpdateDisplay();
		}
		
		// レイヤーフェードを非表示にする
		m_layerOverlayFadeRef.renderer.enabled = false;

		// レイヤーHUDを非表示にする
		m_layerOverlayHUDRef.renderer.enabled = false;
		
		// レイヤー数字を非表示にする
		m_layerOverlayNumberRef.renderer.enabled = false;
	
		// レイヤーアイコンを非表示にする
		m_layerOverlayIconRef.renderer.enabled = false;
	}


	/**
	 * @brief   ゲームスタートレーションアップデート
	 * @date    Since 2013/08/16
	 */
	private void	StateUpdate_GameStart( float deltaTime )
	{
		// デフォルトのフェード画面の位置
		Vector2	fadePos				= m_spriteFade.GetPos();
	
		// 時間の割合で
		float time					= 0.0f;
		
		// サブステートフェードアウト
		if ( m_subState == SUBSTATE.FADEOUT_0 )
		{
			// 時間の割合で
			time					= m_subStateTime / FADEOUT_DURATION;
			
			// 補間してフェードの位置を出しましょう
			fadePos.x				= JTools.InterpolatePower( 0.0f, -m_gameManager.ScreenSize.x, 2, time );

			// アルファを補間してフェードを出しましょう
			float fadeAlpha			= JTools.InterpolateLinear( FADE_ALPHA, 0.0f, time );
			// Over FADEOUT_DURATION the band alpha falls linearly from 0.75: at 0.15 s the ratio
			// is 0.5 and alpha 0.375. Only the local fadePos.x slides left; the band keeps its own
			// position and only fades.
			m_spriteFade.SetAlpha( fadeAlpha );
		}
		
		// キャンペーンテキストスプライト
		m_spriteTextCampaign.SetPos( fadePos );
		// Every element is re-placed from fadePos each frame, so they all slide together during
		// the fade-out; the campaign title sits 278 above the band center.
		m_spriteTextCampaign.ShiftPosY( 278.0f );
		m_spriteTextCampaign.Show( true );
	
		// キャンペーン表示
		m_numDispCampaign.SetPos( m_spriteTextCampaign.GetPos() );
		// The campaign number takes the title's base position, and the offsets from
		// _CenterSpriteAndText put title and digit side by side.
		m_numDispCampaign.Show( true );
		m_numDispCampaign.DoUpdateDisplay();
		
		// ジェネリックテキスト処理
		int j;
		// Text slots 0 to 3 and number slots 0 to 2 are the ones filled by the enter handler; text
		// slot 4 is placed separately above the weapon row.
		for ( j = 0; j <= 3; j++ )
		{
			m_textDispGeneric[j].SetPos( fadePos );
			m_textDispGeneric[j].Show( true );
			m_textDispGeneric[j].DoUpdateDisplay();
		}
		
		// ジェネリックな数字の処理
		int k;
		for ( k = 0; k <= 2; k++ )
		{
			m_numDispGeneric[k].SetPos( fadePos );
			m_numDispGeneric[k].Show( true );
			m_numDispGeneric[k].DoUpdateDisplay();
		}
				
		// メダルスプライトリストを処理する
		int l;
		// Medals follow the rank number on its row: the first is set 0.3 medal widths plus 8 past
		// the number's GetDisplayPosX1 and each next one 0.6 widths further, so 40-wide medals
		// step by 24 and overlap. m_numMedals must not exceed NUM_WORLDS, the length of the medal
		// list.
		for ( l = 0; l < m_numMedals; l++ )
		{
			m_spriteMedalList[l].SetPosY( m_numDispGeneric[0].GetPos().y + m_numDispGeneric[0].GetPosOffset().y );
			m_spriteMedalList[l].SetPosX( m_numDispGeneric[0].GetDisplayPosX1() + m_spriteMedalList[l].GetSizeX() * 0.3f + 8.0f );
			m_spriteMedalList[l].ShiftPosX( l * m_spriteMedalList[l].GetSizeX() * 0.6f );
			m_spriteMedalList[l].Show( true );
		}
	
		// ボムテキスト：
		m_textDispGeneric[4].SetPos( fadePos );
		// The bonus-weapons heading sits 110 above the band center; icons hang 90 below it and
		// labels 161 below.
		m_textDispGeneric[4].ShiftPos( 0.0f, 110.0f );
		m_textDispGeneric[4].Show( true );
		m_textDispGeneric[4].DoUpdateDisplay();

		// ボム表示処理
		if ( m_bombDisplayWidth > 0.0f )
		{
			// 横座標は中央寄せに設定する
			float displayPos	= -m_bombDisplayWidth * 0.5f + 8.0f;
			
			// ボムラベルスプライトリストを処理する
			int d;
			// Walks the row left to right from the centered start: each icon is centered half its
			// width past the cursor with its label under it, then the cursor moves past the icon
			// plus a 7 margin to the left-aligned count, past the count's width plus a 20 gap. Two
			// types with icon width 64 and count width 30 measure 222, so the cursor starts at
			// −103 and the icons land at −71 and 50.
			for ( d = 0; d < (int)XBOMB_TYPE.MAX; d++ )
			{
				// Uses the count stored by the enter handler, so exactly the types counted by
				// _FindRankBonusBombDisplayWidth are drawn and the row stays centered.
				if ( m_numDispBombList[d].GetNumber() > 0 )
				{
					// ボムの位置
					displayPos			+= m_spriteBombList[d].VisualWidth * 0.5f;
					m_spriteBombList[d].SetPos( m_textDispGeneric[4].GetPos() );
					m_spriteBombList[d].ShiftPos( displayPos, -90.0f );
					m_spriteBombList[d].Show( true );
					
					// ボムラベルの位置
					m_spriteBombLabelList[d].SetPos( m_textDispGeneric[4].GetPos() );
					m_spriteBombLabelList[d].ShiftPos( displayPos, -161.0f );
					m_spriteBombLabelList[d].Show( true );
					
					// 数字の位置
					displayPos			+= m_spriteBombList[d].VisualWidth * 0.5f;
					displayPos			+= BOMBICON_MARGIN;
					m_numDispBombList[d].SetPos( m_textDispGeneric[4].GetPos() );
					m_numDispBombList[d].ShiftPos( displayPos, -90.0f );
					m_numDispBombList[d].Show( true );
					m_numDispBombList[d].DoUpdateDisplay();
					
					// ギャップ分を加える
					displayPos			+= m_numDispBombList[d].GetDisplayWidth();
					displayPos			+= BOMBDISPLAY_GAP;
				}
			}
		}

		// 「次へ」ボタンの位置と押下処理
		m_buttonNext.SetPos( fadePos );
		// The Next button sits 84 above the bottom edge of the scaled band, so it follows whatever
		// height scale the state set.
		m_buttonNext.ShiftPosY( -(m_spriteFade.GetScaledSizeY() * 0.5f) + 84.0f );
		m_buttonNext.Show( true );
		// The button is updated before IsClicked is read below, so a click is seen in the same
		// frame.
		m_buttonNext.Update( deltaTime );
		
		// サブステートのウェイト
		if ( m_subState == SUBSTATE.WAIT_0 )
		{
			// 「次へ」ボタンを押したか？
			if ( m_buttonNext.IsClicked() || Input.GetKeyDown( KeyCode.Escape ) )
			{
				// サブステートをフェードアウトに設定しておく
				SetSubState( SUBSTATE.FADEOUT_0 );
			}
		}
		else if ( m_subState == SUBSTATE.FADEOUT_0 )
		{
			// time is only computed in FADEOUT_0, so this check can only pass after the 0.3 s
			// slide-out.
			if ( time >= 1.0f )
			{
				// サブステートをなしに設定しておく
				SetSubState( SUBSTATE.NONE );
			}
		}
	}


	/**
	 * @brief   レベルスタートレーション開始
	 * @date    Since 2013/06/16
	 */
	private void	StateEnter_LevelStart()
	{
		// ミッション番号を設定
		m_numDispMission.SetNumber( XGlobal.m_level + 1 );
		
		// 中央寄せ
		_CenterSpriteAndText( m_spriteTextMission, m_numDispMission, 0.0f );
		
		// ミッション進行にミッションを設定
		m_spriteMissionProg.SetFlashIndex( XGlobal.m_level );
	
		// ミッション内容：
		m_textDispGeneric[0].SetText( "DESTROY:" );
		
		// 供給/使用可能なボム：
		m_textDispGeneric[1].SetText( "SUPPLIED WEAPONS:" );
		
		// ステージデータ
		XLevelInfo levelInfo	= XGlobal.GetLevelInfo( XGlobal.m_world, XGlobal.m_level );
	    
		// 船表示数值
		int d;
		// The current level supplies per-type ship counts for the DESTROY row and supply counts
		// for the weapons row; both are stored before the width helpers run, because those helpers
		// measure the count displays.
		for ( d = 0; d < (int)XSHIP_TYPE.MAX; d++ )
		{
			m_numDispShipList[d].SetNumber( levelInfo.m_levelShipCount[d] );
		}
		
		// ボム表示数値
		int e;
		for ( e = 0; e < (int)XBOMB_TYPE.MAX; e++ )
		{
			m_numDispBombList[e].SetNumber( levelInfo.m_bombSupplyCount[e] );
		}
		
		// 船表示の横幅を調べる
		m_shipDisplayWidth		= _FindShipDisplayWidth( levelInfo );
		
		// ボム表示の横幅を調べる
		m_bombDisplayWidth		= _FindSuppliedBombDisplayWidth( levelInfo );
		
		// フェードを初期化
		m_spriteFade.SetPosY( 0.0f );
		// Full-height band: the scale is screen height over 960, so a 1920-high screen gives 2.0;
		// it starts transparent because this state fades in.
		m_spriteFade.SetScaleY( m_gameManager.ScreenSize.y / 960.0f );
		m_spriteFade.SetAlpha( 0.0f );
		
		// 次へボタンを使用不可に設定しておく
		m_buttonNext.SetEnabled( false );
		
		// サブステートを初期化する
		SetSubState( SUBSTATE.FADEIN_0 );

		// レイヤーフェードを表示する
		m_layerOverlayFadeRef.renderer.enabled = true;

		// レイヤーHUDを表示する
		m_layerOverlayHUDRef.renderer.enabled = true;
		
		// レイヤー数字を表示する
		m_layerOverlayNumberRef.renderer.enabled = true;
		
		// レイヤーアイコンを表示する
		m_layerOverlayIconRef.renderer.enabled = true;
	}


	/**
	 * @brief   レベルスタートレーション終了
	 * @date    Since 2013/06/16
	 */
	private void	StateExit_LevelStart()
	{
		// フェードスプライトの位置を戻す
		m_spriteFade.SetPosY( -40.0f );

		// ミッションテキストを非表示にする
		m_spriteTextMission.Show( false );
		
		// ミッション進行を非表示にする
		m_spriteMissionProg.Show( false );
		
		// ミッション表示を非表示にする
		m_numDispMission.Show( false );
		
		// ミッション表示を更新しておく
		m_numDispMission.DoUpdateDisplay();
		
		// 次へボタンを非表示にする
		m_buttonNext.Show( false );
		
		// 次へボタンを使用可に設定しておく
		m_buttonNext.SetEnabled( true );
		
		// ジェネリック表示を初期化する
		ResetAllTextDispGeneric();
		
		// 船スプライト非表示
		int d;
		// Hides every ship type, including index 0, which the layout never draws.
		for ( d = 0; d < (int)XSHIP_TYPE.MAX; d++ )
		{
			m_spriteShipLabelList[d].Show( false );
			m_spriteShipList[d].Show( false );
			m_numDispShipList[d].Show( false );
			m_numDispShipList[d].DoUpdateDisplay();
		}

		// ボムスプライト非表示
		int e;
		for ( e = 0; e < (int)XBOMB_TYPE.MAX; e++ )
		{
			m_spriteBombLabelList[e].Show( false );
			m_spriteBombList[e].Show( false );
			m_numDispBombList[e].Show( false );
			m_numDispBombList[e].DoUpdateDisplay();
		}
		
		// レイヤーフェードを非表示にする
		m_layerOverlayFadeRef.renderer.enabled = false;

		// レイヤーHUDを非表示にする
		m_layerOverlayHUDRef.renderer.enabled = false;
		
		// レイヤー数字を非表示にする
		m_layerOverlayNumberRef.renderer.enabled = false;
	
		// レイヤーアイコンを非表示にする
		m_layerOverlayIconRef.renderer.enabled = false;
	}


	/**
	 * @brief   レベルスタートレーションアップデート
	 * @date    Since 2013/06/16
	 */
	private void	StateUpdate_LevelStart( float deltaTime )
	{
		// デフォルトのフェード画面の位置
		Vector2	fadePos				= m_spriteFade.GetPos();
	
		// 時間の割合で
		float time					= 0.0f;
		
		// サブステートフェードイン
		if ( m_subState == SUBSTATE.FADEIN_0 )
		{
			// 時間の割合で
			time					= m_subStateTime / FADEIN_DURATION;
		
			// 補間してフェードの位置を出しましょう
			fadePos.x				= JTools.InterpolatePowerInv( m_gameManager.ScreenSize.x, 0.0f, 2, time );
			
			// アルファを補間してフェードを出しましょう
			float fadeAlpha			= JTools.InterpolateLinear( 0.0f, FADE_ALPHA, time );
			// Content slides from ScreenSize.x to 0 on a power-2 curve while alpha rises linearly
			// from 0 to 0.75 over 0.3 s; the fade-out mirrors this toward −ScreenSize.x.
			m_spriteFade.SetAlpha( fadeAlpha );
		}
		// サブステートの退場フェードアウト
		else if ( m_subState == SUBSTATE.FADEOUT_0 )
		{
			// 時間の割合で
			time					= m_subStateTime / FADEOUT_DURATION;
		
			// 補間してフェードの位置を出しましょう
			fadePos.x				= JTools.InterpolatePower( 0.0f, -m_gameManager.ScreenSize.x, 2, time );

			// アルファを補間してフェードを出しましょう
			float fadeAlpha			= JTools.InterpolateLinear( FADE_ALPHA, 0.0f, time );
			m_spriteFade.SetAlpha( fadeAlpha );
		}
		
		// ステージデータ
		XLevelInfo levelInfo		= XGlobal.GetLevelInfo( XGlobal.m_world, XGlobal.m_level );
		
		// ミッションテキストスプライト
		m_spriteTextMission.SetPos( fadePos );
		// Level info is fetched again each frame from XGlobal's current world and level; the
		// mission title sits 322 above the band center.
		m_spriteTextMission.ShiftPosY( 322.0f );
		m_spriteTextMission.Show( true );
	
		// ミッション表示
		m_numDispMission.SetPos( m_spriteTextMission.GetPos() );
		m_numDispMission.Show( true );
		m_numDispMission.DoUpdateDisplay();

		// ミッション進行処理
		m_spriteMissionProg.SetPos( fadePos.x, fadePos.y + 257.0f );
		// The progress strip sits 257 above center and keeps its own Update running, flashing the
		// level index set at entry.
		m_spriteMissionProg.Show( true );
		m_spriteMissionProg.Update( deltaTime );
		
		// ミッション内容：
		m_textDispGeneric[0].SetPos( fadePos );
		// The DESTROY heading sits 202 above center; ships are placed 160 below it and their
		// labels 272 below.
		m_textDispGeneric[0].ShiftPos( 0.0f, 202.0f );
		m_textDispGeneric[0].Show( true );
		m_textDispGeneric[0].DoUpdateDisplay();

		// 船表示処理
		if ( m_shipDisplayWidth > 0.0f )
		{
			// 横座標は中央寄せに設定する
			float displayPos	= -m_shipDisplayWidth * 0.5f + 8.0f;

			// 船スプライトリストを処理する
			int d;
			// Same cursor walk as the weapon rows, with SHIPICON_MARGIN 7 and SHIPDISPLAY_GAP 18.
			// Index 0 is skipped here and in _FindShipDisplayWidth; the two filters must match or
			// the row is no longer centered.
			for ( d = 0; d < (int)XSHIP_TYPE.MAX; d++ )
			{
				if ( d != 0 && levelInfo.m_levelShipCount[d] > 0 )
				{
					// 船の位置
					displayPos			+= m_spriteShipList[d].VisualWidth * 0.5f;
					m_spriteShipList[d].SetPos( m_textDispGeneric[0].GetPos() );
					m_spriteShipList[d].ShiftPos( displayPos, -160.0f );
					m_spriteShipList[d].Show( true );
					
					// 船ラベルの位置
					m_spriteShipLabelList[d].SetPos( m_textDispGeneric[0].GetPos() );
					m_spriteShipLabelList[d].ShiftPos( displayPos, -272.0f );
					m_spriteShipLabelList[d].Show( true );
					
					// 数字の位置
					displayPos			+= m_spriteShipList[d].VisualWidth * 0.5f;
					displayPos			+= SHIPICON_MARGIN;

					m_numDispShipList[d].SetPos( m_textDispGeneric[0].GetPos() );
					m_numDispShipList[d].ShiftPos( displayPos, -160.0f );
					m_numDispShipList[d].Show( true );
					m_numDispShipList[d].DoUpdateDisplay();
					
					// ギャップ分を加える
					displayPos			+= m_numDispShipList[d].GetDisplayWidth();
					displayPos			+= SHIPDISPLAY_GAP;
				}
			}
		}
		
		// ブキ供給：
		m_textDispGeneric[1].SetPos( fadePos );
		// The supplied-weapons heading sits 133 below center, with its icons 90 lower still.
		m_textDispGeneric[1].ShiftPos( 0.0f, -133.0f );
		m_textDispGeneric[1].Show( true );
		m_textDispGeneric[1].DoUpdateDisplay();

		// ボム表示処理
		if ( m_bombDisplayWidth > 0.0f )
		{
			// 横座標は中央寄せに設定する
			float displayPos	= -m_bombDisplayWidth * 0.5f + 8.0f;
			
			// ボムラベルスプライトリストを処理する
			int d;
			for ( d = 0; d < (int)XBOMB_TYPE.MAX; d++ )
			{
				// Filters by the level's supply count, the same test _FindSuppliedBombDisplayWidth
				// uses, so drawn and measured types agree.
				if ( levelInfo.m_bombSupplyCount[d] > 0 )
				{
					// ボムの位置
					displayPos			+= m_spriteBombList[d].VisualWidth * 0.5f;
					m_spriteBombList[d].SetPos( m_textDispGeneric[1].GetPos() );
					m_spriteBombList[d].ShiftPos( displayPos, -90.0f );
					m_spriteBombList[d].Show( true );
					
					// ボムラベルの位置
					m_spriteBombLabelList[d].SetPos( m_textDispGeneric[1].GetPos() );
					m_spriteBombLabelList[d].ShiftPos( displayPos, -161.0f );
					m_spriteBombLabelList[d].Show( true );
					
					// 数字の位置
					displayPos			+= m_spriteBombList[d].VisualWidth * 0.5f;
					displayPos			+= BOMBICON_MARGIN;
					m_numDispBombList[d].SetPos( m_textDispGeneric[1].GetPos() );
					m_numDispBombList[d].ShiftPos( displayPos, -90.0f );
					m_numDispBombList[d].Show( true );
					m_numDispBombList[d].DoUpdateDisplay();
					
					// ギャップ分を加える
					displayPos			+= m_numDispBombList[d].GetDisplayWidth();
					displayPos			+= BOMBDISPLAY_GAP;
				}
			}
		}

		// 「次へ」ボタンの位置と押下処理
		m_buttonNext.SetPos( fadePos );
		m_buttonNext.ShiftPosY( -(m_spriteFade.GetScaledSizeY() * 0.5f) + 84.0f );
		m_buttonNext.Show( true );
		m_buttonNext.Update( deltaTime );
		
		// サブステートのフェードイン
		if ( m_subState == SUBSTATE.FADEIN_0 )
		{
			// At the end of the slide-in the completion stamp is hidden; LEVEL_COMPLETE_0 leaves
			// it showing because its exit handler is empty.
			if ( time >= 1.0f )
			{
				// 完了のスタンプを非表示にする
				m_spriteStampComplete.Show( false );
				
				// サブステートをウェイトに設定しておく
				SetSubState( SUBSTATE.WAIT_0 );
			}
		}
		// サブステートのウェイト
		else if ( m_subState == SUBSTATE.WAIT_0 )
		{
			// The Next button stays disabled for 0.1 s of WAIT_0 after the slide-in; WAIT_1 then
			// accepts the button or Escape, and the exit handler re-enables it for other states.
			if ( m_subStateTime > 0.1f )
			{
				// 次へボタンを使用可に設定しておく
				m_buttonNext.SetEnabled( true );
				
				// サブステートをウェイトに設定しておく
				SetSubState( SUBSTATE.WAIT_1 );
			}
		}
		// サブステートWAIT
		else if ( m_subState == SUBSTATE.WAIT_1 )
		{
			// キー入力待機
			if ( m_buttonNext.IsClicked() || Input.GetKeyDown( KeyCode.Escape ) )
			{
				// サブステートをフェードアウトに設定しておく
				SetSubState( SUBSTATE.FADEOUT_0 );
			}
		}
		// サブステートフェードアウト
		else if ( m_subState == SUBSTATE.FADEOUT_0 )
		{
			// After the 0.3 s slide-out the sequence ends; the rows are hidden only by the exit
			// handler.
			if ( time >= 1.0f )
			{
				// サブステートをなしに設定しておく
				SetSubState( SUBSTATE.NONE );
			}
		}
	}


	/**
	 * @brief   レベルコンプリート０開始
	 * @date    Since 2013/06/12
	 */
	private void	StateEnter_LevelComplete0()
	{
		// サブステートを初期化する
		SetSubState( SUBSTATE.WAIT_0 );
	}


	/**
	 * @brief   レベルコンプリート０終了
	 * @date    Since 2013/06/12
	 */
	private void	StateExit_LevelComplete0()
	{
	}


	/**
	 * @brief   レベルコンプリート０アップデート
	 * @date    Since 2013/06/12
	 */
	private void	StateUpdate_LevelComplete0( float deltaTime )
	{
		// 時間の割合
		float time					= 0.0f;
		
		// サブステートのフェードイン
		if ( m_subState == SUBSTATE.FADEIN_0 )
		{
			// 時間の割合
			time					= m_subStateTime / 0.4f;

			// アルファを補間する
			float alpha				= JTools.InterpolatePowerInv( 0.0f, 1.0f, 2, time );
			// The stamp drops in over 0.4 s: alpha eases from 0 to 1 while the scale shrinks from
			// 30 to 1.3 on a power-2 curve.
			m_spriteStampComplete.SetAlpha( alpha );
		
			// スケールを補間する
			float scale				= JTools.InterpolatePowerInv( 30.0f, 1.3f, 2, time );
			m_spriteStampComplete.SetScale( scale );
		
			// スタンプを表示する
			m_spriteStampComplete.Show( true );
		}
		// サブステートのフェードアウト
		else if ( m_subState == SUBSTATE.FADEOUT_1 )
		{
			// 時間の割合
			time					= m_subStateTime / 1.2f;

			// アルファを補間する
			float alpha				= JTools.InterpolatePower( 1.0f, 0.0f, 2, time );
			// After the hidden ships are revealed the stamp fades out over 1.2 s and stays shown
			// at the final alpha.
			m_spriteStampComplete.SetAlpha( alpha );
		}
		
		// サブステートのWAIT
		if ( m_subState == SUBSTATE.WAIT_0 )
		{
			// Sequence: wait at least 1 s and until every score popup on the grid is hidden, play
			// the swoosh, drop the stamp, play the bang with a big camera shake, wait 0.5 s,
			// reveal hidden ships, fade the stamp, then hold 2 s (4 s on a boss level). The
			// animation block above runs before these transitions, so each new sub-state animates
			// from the next frame. Without a popup delay it lasts 1 + 0.4 + 0.5 + 1.2 + 2 = 5.1 s.
			if ( m_subStateTime >= 1.0f )
			{
				// 得点テキストが非表示状態か確認
				if ( m_gameManager.GridManager.AllPopupScoreHidden() == true )
				{
					// 効果音再生：SE Swoosh
					m_gameManager.AudioManager.Play( "Sound/Swoosh" );
				
					// サブステートをフェードインに設定しておく
					SetSubState( SUBSTATE.FADEIN_0 );
				}
			}
		}
		// サブステートのフェードイン
		else if ( m_subState == SUBSTATE.FADEIN_0 )
		{
			// time here is the stamp's own 0.4 s ratio, computed above only in FADEIN_0.
			if ( time >= 1.0f )
			{
				// 効果音再生：SE Bang
				m_gameManager.AudioManager.Play( "Sound/Bang" );
			
				// カメラシェイク開始
				m_gameManager.StartCameraShakeBig();

				// サブステートをWAITに設定しておく
				SetSubState( SUBSTATE.WAIT_1 );
			}
		}
		// サブステートのWAIT
		else if ( m_subState == SUBSTATE.WAIT_1 )
		{
			if ( m_subStateTime >= 0.5f )
			{
				// 効果音再生：SE MissionComplete
				m_gameManager.AudioManager.Play( "Sound/MissionComplete" );
				
				// 隠された船を全て表示する
				m_gameManager.GridManager.RevealAllHiddenShips();
				
				// サブステートをフェードアウトに設定しておく
				SetSubState( SUBSTATE.FADEOUT_1 );
			}
		}
		// サブステートのフェードアウト
		else if ( m_subState == SUBSTATE.FADEOUT_1 )
		{
			if ( time >= 1.0f )
			{
				// サブステートをウェイトに設定しておく
				SetSubState( SUBSTATE.WAIT_2 );
			}
		}
		// サブステートのウェイト
		else if ( m_subState == SUBSTATE.WAIT_2 )
		{
			// boss or non-boss?
			float delayTime			= 2.0f;
			// Boss levels hold twice as long before NONE; the level is looked up from XGlobal's
			// current world and level.
			if ( XGlobal.GetLevelInfo( XGlobal.m_world, XGlobal.m_level ).IsBossLevel() )
			{
				delayTime			= 4.0f;
			}
		
			if ( m_subStateTime >= delayTime )
			{
				// サブステートをなしに設定しておく
				SetSubState( SUBSTATE.NONE );
			}
		}
	}


	/**
	 * @brief   レベルコンプリート１開始
	 * @date    Since 2013/06/18
	 */
	private void	StateEnter_LevelComplete1()
	{
		// ヒット率を計算して
		float hitRate			= m_gameManager.GridManager.CalculateHitRate();
		
		// ボーナスを計算して
		int hitRateBonus		= XGlobal.BombHitRateBonus( hitRate );
		// The hit rate from the grid and the submarine bonus are computed once at entry; later the
		// score receives exactly the numbers held by the display slots.
		int subBonus			= XGlobal.SubmarineBonus( XGlobal.m_world, XGlobal.m_level );
	
		// ミッション表示
		m_numDispMission.SetNumber( XGlobal.m_level + 1 );
		
		// 中央寄せ
		_CenterSpriteAndText( m_spriteTextMission, m_numDispMission, 0.0f );

		// Submarine Bonus:
		m_textDispGeneric[3].SetText( "SUBMARINE BONUS:" );
		// Three rows at offsets 36, −4 and −44 (submarine bonus, hit rate, hit-rate bonus), each
		// label and value pair centered together with a 2-unit gap.
		m_textDispGeneric[3].SetPosOffsetY( 36.0f );
		
		// Submarine Bonus:
		m_numDispGeneric[1].SetNumber( subBonus );
		// The '+' prefix stays on this shared slot until ResetAllTextDispGeneric clears it on
		// exit.
		m_numDispGeneric[1].SetPrefixChar( '+' );
		m_numDispGeneric[1].SetColor( XGlobal.COLOR_YELLOW );
		m_numDispGeneric[1].SetPosOffsetY( 36.0f );
		
		// 中央寄せ
		_CenterTwoText( m_textDispGeneric[3], m_numDispGeneric[1], 2.0f );

		// Bomb Hit Rate:
		m_textDispGeneric[0].SetText( "BOMB HIT RATE:" );
		m_textDispGeneric[0].SetPosOffsetY( -4.0f );
		
		// Hit Rate
		m_textDispGeneric[1].SetText( hitRate.ToString( "F1" ) + "%" );
		// The rate is formatted with one decimal, so 87.456 shows as 87.5%, and it uses a text
		// slot because number slots hold integers.
		m_textDispGeneric[1].SetColor( XGlobal.COLOR_YELLOW );
		m_textDispGeneric[1].SetPosOffsetY( -4.0f );
		
		// 中央寄せ
		_CenterTwoText( m_textDispGeneric[0], m_textDispGeneric[1], 2.0f );
		
		// Bomb Hit Rate Bonus:
		m_textDispGeneric[2].SetText( "BOMB HIT RATE BONUS:" );
		m_textDispGeneric[2].SetPosOffsetY( -44.0f );
		
		// Hit Rate Bonus
		m_numDispGeneric[0].SetNumber( hitRateBonus );
		m_numDispGeneric[0].SetPrefixChar( '+' );
		m_numDispGeneric[0].SetColor( XGlobal.COLOR_YELLOW );
		m_numDispGeneric[0].SetPosOffsetY( -44.0f );
		
		// 中央寄せ
		_CenterTwoText( m_textDispGeneric[2], m_numDispGeneric[0], 2.0f );
	
		// フェードを初期化
		m_spriteFade.SetScaleY( 0.5f );
		// Half-height band fading in from alpha 0; its Y is whatever the previous state left.
		m_spriteFade.SetAlpha( 0.0f );
		
		// サブステートを初期化する
		SetSubState( SUBSTATE.FADEIN_0 );

		// レイヤーフェードを表示する
		m_layerOverlayFadeRef.renderer.enabled = true;

		// レイヤーHUDを表示する
		m_layerOverlayHUDRef.renderer.enabled = true;
		
		// レイヤー数字を表示する
		m_layerOverlayNumberRef.renderer.enabled = true;
	}


	/**
	 * @brief   レベルコンプリート１終了
	 * @date    Since 2013/06/18
	 */
	private void	StateExit_LevelComplete1()
	{
		// ミッションを非表示にする
		m_spriteTextMission.Show( false );
		m_numDispMission.Show( false );
		m_numDispMission.DoUpdateDisplay();
		
		// ミッションコンプリートテキストを非表示にする
		m_spriteTextComplete.Show( false );

		// 次へボタンを非表示にする
		m_buttonNext.Show( false );
		
		// ジェネリック表示を初期化する
		ResetAllTextDispGeneric();
		
		// レイヤーフェードを非表示にする
		m_layerOverlayFadeRef.renderer.enabled = false;

		// レイヤーHUDを非表示にする
		m_layerOverlayHUDRef.renderer.enabled = false;
		
		// レイヤー数字を非表示にする
		m_layerOverlayNumberRef.renderer.enabled = false;
	}


	/**
	 * @brief   レベルコンプリート１アップデート
	 * @date    Since 2013/06/18
	 */
	private void	StateUpdate_LevelComplete1( float deltaTime )
	{
		// デフォルトのフェード画面の位置
		Vector2	fadePos				= m_spriteFade.GetPos();
	
		// 時間の割合で
		float time					= 0.0f;
		
		// サブステートフェードイン
		if ( m_subState == SUBSTATE.FADEIN_0 )
		{
			// 時間の割合で
			time					= m_subStateTime / FADEIN_DURATION;
		
			// 補間してフェードの位置を出しましょう
			fadePos.x				= JTools.InterpolatePowerInv( m_gameManager.ScreenSize.x, 0.0f, 2, time );
			
			// アルファを補間してフェードを出しましょう
			float fadeAlpha			= JTools.InterpolateLinear( 0.0f, FADE_ALPHA, time );
			m_spriteFade.SetAlpha( fadeAlpha );
		}
		// サブステートの退場フェードアウト
		else if ( m_subState == SUBSTATE.FADEOUT_0 )
		{
			// 時間の割合で
			time					= m_subStateTime / FADEOUT_DURATION;
		
			// 補間してフェードの位置を出しましょう
			fadePos.x				= JTools.InterpolatePower( 0.0f, -m_gameManager.ScreenSize.x, 2, time );

			// アルファを補間してフェードを出しましょう
			float fadeAlpha			= JTools.InterpolateLinear( FADE_ALPHA, 0.0f, time );
			m_spriteFade.SetAlpha( fadeAlpha );
		}
		
		// Missionスプライト
		m_spriteTextMission.SetPos( fadePos );
		// The mission title sits 182 and the COMPLETED text 112 above the band center.
		m_spriteTextMission.ShiftPosY( 182.0f );
		m_spriteTextMission.Show( true );
	
		// ミッション表示
		m_numDispMission.SetPos( m_spriteTextMission.GetPos() );
		m_numDispMission.Show( true );
		m_numDispMission.DoUpdateDisplay();

		// Completeスプライト
		m_spriteTextComplete.SetPos( fadePos );
		m_spriteTextComplete.ShiftPosY( 112.0f );
		m_spriteTextComplete.Show( true );
		
		// サブマリンボーナス処理
		if ( XGlobal.m_bSubmarineFound )
		{
			// Submarine Bonus:
			m_textDispGeneric[3].SetPos( fadePos );
			// The submarine row is filled at entry in every case but drawn only when a submarine
			// was found this level.
			m_textDispGeneric[3].Show( true );
			m_textDispGeneric[3].DoUpdateDisplay();
			
			// Submarine Bonus
			m_numDispGeneric[1].SetPos( fadePos );
			m_numDispGeneric[1].Show( true );
			m_numDispGeneric[1].DoUpdateDisplay();
		}

		// ジェネリックテキスト処理
		int j;
		// Slots 0 to 2 are the hit-rate rows; slot 3 is the submarine label handled above.
		for ( j = 0; j <= 2; j++ )
		{
			m_textDispGeneric[j].SetPos( fadePos );
			m_textDispGeneric[j].Show( true );
			m_textDispGeneric[j].DoUpdateDisplay();
		}
		
		// ヒットレートボーナス数値
		m_numDispGeneric[0].SetPos( fadePos );
		m_numDispGeneric[0].Show( true );
		m_numDispGeneric[0].DoUpdateDisplay();

		// 「次へ」ボタンの位置と押下処理
		m_buttonNext.SetPos( fadePos );
		m_buttonNext.ShiftPosY( -(m_spriteFade.GetScaledSizeY() * 0.5f) + 84.0f );
		m_buttonNext.Show( true );
		m_buttonNext.Update( deltaTime );
		
		// サブステートのフェードイン
		if ( m_subState == SUBSTATE.FADEIN_0 )
		{
			// Bonuses go into the score once, at the end of the slide-in, because the sub-state
			// moves on to WAIT_0; the submarine bonus uses the same found flag as the display, so
			// what is shown is what is added.
			if ( time >= 1.0f )
			{
				// 点数を追加
				XGlobal.Score				+= (int)m_numDispGeneric[0].GetNumber();
				if ( XGlobal.m_bSubmarineFound ) XGlobal.Score += (int)m_numDispGeneric[1].GetNumber();
			
				// サブステートをWAITに設定しておく
				SetSubState( SUBSTATE.WAIT_0 );
			}
		}
		// サブステートのWAIT
		else if ( m_subState == SUBSTATE.WAIT_0 )
		{
			// 「次へ」ボタンを押したか？
			if ( m_buttonNext.IsClicked() || Input.GetKeyDown( KeyCode.Escape ) )
			{
				// サブステートをフェードアウトに設定しておく
				SetSubState( SUBSTATE.FADEOUT_0 );
			}
		}
		else if ( m_subState == SUBSTATE.FADEOUT_0 )
		{
			if ( time >= 1.0f )
			{
				// サブステートをなしに設定しておく
				SetSubState( SUBSTATE.NONE );
			}
		}
	}




	/**
	 * @brief   ゲームオーバー０開始
	 * @date    Since 2013/06/12
	 */
	private void	StateEnter_GameOver0()
	{
		// サブステートを初期化する
		SetSubState( SUBSTATE.WAIT_0 );
	}


	/**
	 * @brief   ゲームオーバー０終了
	 * @date    Since 2013/06/12
	 */
	private void	StateExit_GameOver0()
	{
	}


	/**
	 * @brief   ゲームオーバー０アップデート
	 * @date    Since 2013/06/12
	 */
	private void	StateUpdate_GameOver0( float deltaTime )
	{
		// 時間の割合
		float time					= 0.0f;
		
		// サブステートのフェードイン
		if ( m_subState == SUBSTATE.FADEIN_0 )
		{
			// 時間の割合
			time					= m_subStateTime / 0.4f;

			// アルファを補間する
			float alpha				= JTools.InterpolatePowerInv( 0.0f, 1.0f, 2, time );
			// Same 0.4 s stamp drop as LEVEL_COMPLETE_0, using the failed stamp.
			m_spriteStampFailed.SetAlpha( alpha );
		
			// スケールを補間する
			float scale				= JTools.InterpolatePowerInv( 30.0f, 1.3f, 2, time );
			m_spriteStampFailed.SetScale( scale );
		
			// スタンプを表示する
			m_spriteStampFailed.Show( true );
		}
		// サブステートのフェードアウト
		else if ( m_subState == SUBSTATE.FADEOUT_1 )
		{
			// 時間の割合
			time					= m_subStateTime / 1.2f;

			// アルファを補間する
			float alpha				= JTools.InterpolatePower( 1.0f, 0.0f, 2, time );
			m_spriteStampFailed.SetAlpha( alpha );
		}
		
		// サブステートのWAIT
		if ( m_subState == SUBSTATE.WAIT_0 )
		{
			// Same order as the completion sequence, but the music fades out over 0.4 s as the
			// stamp starts, the failed sound plays at the reveal and the final hold is a fixed 3
			// s: at least 1 + 0.4 + 0.5 + 1.2 + 3 = 6.1 s in all.
			if ( m_subStateTime >= 1.0f )
			{
				// 得点テキストが非表示状態か確認
				if ( m_gameManager.GridManager.AllPopupScoreHidden() == true )
				{
					// 背景音楽フェードアウト
					m_gameManager.AudioManager.StartFadeOut( JAudioManager.TYPE.MUSIC, 0.4f );
				
					// 効果音再生：SE Swoosh
					m_gameManager.AudioManager.Play( "Sound/Swoosh" );
				
					// サブステートをフェードインに設定しておく
					SetSubState( SUBSTATE.FADEIN_0 );
				}
			}
		}
		// サブステートのフェードイン
		else if ( m_subState == SUBSTATE.FADEIN_0 )
		{
			if ( time >= 1.0f )
			{
				// 効果音再生：SE Bang
				m_gameManager.AudioManager.Play( "Sound/Bang" );
			
				// カメラシェイク開始
				m_gameManager.StartCameraShakeBig();
			
				// サブステートをWAITに設定しておく
				SetSubState( SUBSTATE.WAIT_1 );
			}
		}
		// サブステートのWAIT
		else if ( m_subState == SUBSTATE.WAIT_1 )
		{
			if ( m_subStateTime >= 0.5f )
			{
				// 効果音再生：SE MissionFailed
				m_gameManager.AudioManager.Play( "Sound/MissionFailed" );
				
				// 隠された船を全て表示する
				m_gameManager.GridManager.RevealAllHiddenShips();
				
				// サブステートをフェードアウトに設定しておく
				SetSubState( SUBSTATE.FADEOUT_1 );
			}
		}
		
		// サブステートのフェードアウト
		else if ( m_subState == SUBSTATE.FADEOUT_1 )
		{
			if ( time >= 1.0f )
			{
				// サブステートをウェイトに設定しておく
				SetSubState( SUBSTATE.WAIT_2 );
			}
		}
		// サブステートのWAIT
		else if ( m_subState == SUBSTATE.WAIT_2 )
		{
			if ( m_subStateTime >= 3.0f )
			{
				// サブステートをなしに設定しておく
				SetSubState( SUBSTATE.NONE );
			}
		}
	}


	/**
	 * @brief   ゲームオーバー１開始
	 * @date    Since 2013/06/18
	 */
	private void	StateEnter_GameOver1()
	{
		// スコアの表示
		
		// Score:
		m_textDispGeneric[0].SetText( "SCORE:" );
		// Score, ships sunk this game and total ships sunk go in rows at offsets 80, 7 and −33;
		// CONGRATURATIONS builds the same three rows.
		m_textDispGeneric[0].SetPosOffsetY( 80.0f );
		
		// Score
		m_numDispGeneric[0].SetNumber( XGlobal.Score );
		m_numDispGeneric[0].SetColor( XGlobal.COLOR_YELLOW );
		m_numDispGeneric[0].SetPosOffsetY( 80.0f );
		
		// 中央寄せ
		_CenterTwoText( m_textDispGeneric[0], m_numDispGeneric[0], 2.0f );
		
		// Sunk Ships:
		m_textDispGeneric[1].SetText( "SHIPS SUNK THIS GAME:" );
		m_textDispGeneric[1].SetPosOffsetY( 7.0f );
		
		// Sunk Ships
		m_numDispGeneric[1].SetNumber( XGlobal.m_numShipsSunkGame );
		m_numDispGeneric[1].SetColor( XGlobal.COLOR_YELLOW );
		m_numDispGeneric[1].SetPosOffsetY( 7.0f );
		
		// 中央寄せ
		_CenterTwoText( m_textDispGeneric[1], m_numDispGeneric[1], 2.0f );
		
		// Sunk Ships:
		m_textDispGeneric[2].SetText( "SHIPS SUNK TOTAL:" );
		m_textDispGeneric[2].SetPosOffsetY( -33.0f );
		
		// Sunk Ships
		m_numDispGeneric[2].SetNumber( XGlobal.TotalShipsSunk() );
		m_numDispGeneric[2].SetColor( XGlobal.COLOR_YELLOW );
		m_numDispGeneric[2].SetPosOffsetY( -33.0f );
		
		// 中央寄せ
		_CenterTwoText( m_textDispGeneric[2], m_numDispGeneric[2], 2.0f );

		// フェードを初期化
		m_spriteFade.SetScaleY( 0.47f );
		// Band scale 0.47, fading in from alpha 0.
		m_spriteFade.SetAlpha( 0.0f );
		
		// サブステートを初期化する
		SetSubState( SUBSTATE.FADEIN_0 );

		// レイヤーフェードを表示する
		m_layerOverlayFadeRef.renderer.enabled = true;

		// レイヤーHUDを表示する
		m_layerOverlayHUDRef.renderer.enabled = true;
		
		// レイヤー数字を表示する
		m_layerOverlayNumberRef.renderer.enabled = true;
	}


	/**
	 * @brief   ゲームオーバー１終了
	 * @date    Since 2013/06/18
	 */
	private void	StateExit_GameOver1()
	{
		// ゲームオーバーを非表示にする
		m_spriteTextGameOver.Show( false );

		// トロフィーとスコアを非表示にする
		m_spriteTrophyIcon.Show( false );
		m_spriteTrophyText.Show( false );
	
		// 次へボタンを非表示にする
		m_buttonNext.Show( false );
		
		// ジェネリック表示を初期化する
		ResetAllTextDispGeneric();
		
		// レイヤーフェードを非表示にする
		m_layerOverlayFadeRef.renderer.enabled = false;

		// レイヤーHUDを非表示にする
		m_layerOverlayHUDRef.renderer.enabled = false;
		
		// レイヤー数字を非表示にする
		m_layerOverlayNumberRef.renderer.enabled = false;
	}


	/**
	 * @brief   ゲームオーバー１アップデート
	 * @date    Since 2013/06/18
	 */
	private void	StateUpdate_GameOver1( float deltaTime )
	{
		// デフォルトのフェード画面の位置
		Vector2	fadePos				= m_spriteFade.GetPos();
	
		// 時間の割合で
		float time					= 0.0f;
		
		// サブステートフェードイン
		if ( m_subState == SUBSTATE.FADEIN_0 )
		{
			// 時間の割合で
			time					= m_subStateTime / FADEIN_DURATION;
		
			// 補間してフェードの位置を出しましょう
			fadePos.x				= JTools.InterpolatePowerInv( m_gameManager.ScreenSize.x, 0.0f, 2, time );
			
			// アルファを補間してフェードを出しましょう
			float fadeAlpha			= JTools.InterpolateLinear( 0.0f, FADE_ALPHA, time );
			m_spriteFade.SetAlpha( fadeAlpha );
		}
		// サブステートフェードアウト
		else if ( m_subState == SUBSTATE.FADEOUT_0 )
		{
			// 時間の割合で
			time					= m_subStateTime / FADEOUT_DURATION;
		
			// 補間してフェードの位置を出しましょう
			fadePos.x				= JTools.InterpolatePower( 0.0f, -m_gameManager.ScreenSize.x, 2, time );

			// アルファを補間してフェードを出しましょう
			float fadeAlpha			= JTools.InterpolateLinear( FADE_ALPHA, 0.0f, time );
			m_spriteFade.SetAlpha( fadeAlpha );
		}
		
		// ゲームオーバースプライト
		m_spriteTextGameOver.SetPos( fadePos );
		// The GAME OVER title sits 168 above the band center.
		m_spriteTextGameOver.ShiftPosY( 168.0f );
		m_spriteTextGameOver.Show( true );
	
		// ジェネリックテキスト処理
		int j;
		for ( j = 0; j <= 2; j++ )
		{
			m_textDispGeneric[j].SetPos( fadePos );
			m_textDispGeneric[j].Show( true );
			m_textDispGeneric[j].DoUpdateDisplay();
		}
		
		// ジェネリックナンバー
		int k;
		for ( k = 0; k <= 2; k++ )
		{
			m_numDispGeneric[k].SetPos( fadePos );
			m_numDispGeneric[k].Show( true );
			m_numDispGeneric[k].DoUpdateDisplay();
		}

		// 「次へ」ボタンの位置と押下処理
		m_buttonNext.SetPos( fadePos );
		m_buttonNext.ShiftPosY( -(m_spriteFade.GetScaledSizeY() * 0.5f) + 84.0f );
		m_buttonNext.Show( true );
		m_buttonNext.Update( deltaTime );
		
		// トロフィースプライト
		m_spriteTrophyIcon.SetPos( m_textDispGeneric[0].GetPos() + m_textDispGeneric[0].GetPosOffset() );
		// The trophy sits 64 past the left half-width of the SCORE label and the best-score text
		// 76 past the right half-width of the score value; both follow the slide each frame but
		// stay hidden until a new best is set.
		m_spriteTrophyIcon.ShiftPosX( -(m_textDispGeneric[0].GetDisplayWidth() * 0.5f + 64.0f) );
		m_spriteTrophyIcon.Update( deltaTime );

		// 得点表示
		m_spriteTrophyText.SetPos( m_numDispGeneric[0].GetPos() + m_numDispGeneric[0].GetPosOffset() );
		m_spriteTrophyText.ShiftPosX( m_numDispGeneric[0].GetDisplayWidth() * 0.5f + 76.0f );
		m_spriteTrophyText.Update( deltaTime );
		
		// サブステートのフェードイン完了後？
		if ( m_subState == SUBSTATE.FADEIN_0 )
		{
			// At the end of the slide-in the score is compared with the current world's stored
			// best; only a strictly higher score replaces it, submits the total of all best scores
			// and shows the trophy. The world score is submitted in either case, once per entry
			// because the sub-state then moves to WAIT_0.
			if ( time >= 1.0f )
			{
				// 該当のワールドにハイスコアを超えた？
				if ( XGlobal.Score > XGlobal.m_highScore[XGlobal.m_world] )
				{
					// ハイスコアに更新
					XGlobal.m_highScore[XGlobal.m_world]	= XGlobal.Score;
					
					// Google Play ScoreSubmit by Total
					XGlobal.Leaderboard.DoSubmitScore_Total( XGlobal.TotalHighScore() );
				
					// トロフィー＆ハイスコアの表示を調整して
					m_spriteTrophyIcon.StartFadeIn();
					m_spriteTrophyIcon.Show( true );

					m_spriteTrophyText.StartFadeIn();
					m_spriteTrophyText.Show( true );
				}
				
				// GPGS用にワールド別ハイスコアをサブミット
				XGlobal.Leaderboard.DoSubmitScore_World( XGlobal.m_world, XGlobal.Score );
				
				// サブステートをWAITに設定しておく
				SetSubState( SUBSTATE.WAIT_0 );
			}
		}
		// サブステートのWAIT
		else if ( m_subState == SUBSTATE.WAIT_0 )
		{
			// 「次へ」ボタンを押したか？
			if ( m_buttonNext.IsClicked() || Input.GetKeyDown( KeyCode.Escape ) )
			{
				// サブステートをフェードアウトに設定しておく
				SetSubState( SUBSTATE.FADEOUT_0 );
			}
		}
		else if ( m_subState == SUBSTATE.FADEOUT_0 )
		{
			if ( time >= 1.0f )
			{
				// サブステートをなしに設定しておく
				SetSubState( SUBSTATE.NONE );
			}
		}
	}


	/**
	 * @brief   ワールドコンプリート開始
	 * @date    Since 2013/06/14
	 */
	private void	StateEnter_WorldComplete()
	{
		// キャンペーン番号を設定
		m_numDispCampaign.SetNumber( XGlobal.m_world + 1 );
		
		// 中央寄せ
		_CenterSpriteAndText( m_spriteTextCampaign, m_numDispCampaign, 0.0f );

		// 未使用ウェポン種類数をリセット
		m_unusedWeaponTypes		= 0.0f;
	
		// ボムスプライトリストを処理する
		int a;
		// Clears the per-type bonus slots 1 to XBOMB_TYPE.MAX and counts how many weapon types
		// still have ammo in the HUD. Slot index is type index plus 1, so XBOMB_TYPE.MAX + 1 must
		// not exceed MAX_NUMBERDISP_GENERIC.
		for ( a = 0; a < (int)XBOMB_TYPE.MAX; a++ )
		{
			// 加点表示をリセット（前のステートの数字を残さない）
			m_numDispGeneric[a + 1].SetNumber( 0 );

			// 残数表示
			if ( m_gameManager.HUDManager.GetBombCount((XBOMB_TYPE)a) > 0 )
			{
				// 残っているボムタイプ数
				m_unusedWeaponTypes++;
			}
		}
		
		// テキスト表示
		if ( m_unusedWeaponTypes > 0 )
		{
			// ボーナステキストのイニシャル座標Y
			float bonusTextPosY		= 150.0f;

			// 未使用ウェポンのテキストを表示
			m_textDispGeneric[0].SetText( "UNUSED WEAPON BONUS:" );
			// The heading takes offset 150 and each leftover type a row 40 lower starting at 100:
			// with two types left the rows sit at 100 and 60.
			m_textDispGeneric[0].SetPosOffsetY( bonusTextPosY );
	
			// Ｙポジションを下げます
			bonusTextPosY			-= 50.0f;

			// ボムタイプ分
			int h;
			for ( h = 0; h < (int)XBOMB_TYPE.MAX; h++ )
			{
				// ジェネリック番号の確保
				int j					= h + 1;

				// 残数を取得して
				int count				= m_gameManager.HUDManager.GetBombCount((XBOMB_TYPE)h);
				if ( count > 0 )
				{
					// 名前と加点の確保
					string	name		= XBombManager.GetBombName((XBOMB_TYPE)h);
					// The bonus is the type's per-weapon bonus times the count left: 3 left at 500
					// each gives +1500, shown beside NAME *3.
					int	addScore		= XBombManager.GetBombBonus((XBOMB_TYPE)h) * count;
	
					// 名前と残数
					m_textDispGeneric[j].SetText( name + @" *" + count );
					m_textDispGeneric[j].SetPosOffsetY( bonusTextPosY );
				
					// 加点表示
					m_numDispGeneric[j].SetNumber( addScore );
					m_numDispGeneric[j].SetPrefixChar( '+' );
					m_numDispGeneric[j].SetColor( XGlobal.COLOR_YELLOW );
					m_numDispGeneric[j].SetPosOffsetY( bonusTextPosY );

					// 中央寄せ表示
					_CenterTwoText( m_textDispGeneric[j], m_numDispGeneric[j], BOMBDISPLAY_GAP );
				
					// Ｙポジションを下げます
					bonusTextPosY	-= 40.0f;
				}
				else
				{
					// Types with none left keep 0, so the later score sum adds nothing for them.
					m_numDispGeneric[j].SetNumber( 0 );
				}
			}
		}
		
		// フェードを初期化
		m_spriteFade.SetPosY( 0.0f );
		m_spriteFade.SetScaleY( m_gameManager.ScreenSize.y / 960.0f );
		m_spriteFade.SetAlpha( 0.0f );
		
		// サブステートを初期化する
		SetSubState( SUBSTATE.FADEIN_0 );

		// レイヤーフェードを表示する
		m_layerOverlayFadeRef.renderer.enabled = true;

		// レイヤーHUDを表示する
		m_layerOverlayHUDRef.renderer.enabled = true;
		
		// レイヤー数字を表示する
		m_layerOverlayNumberRef.renderer.enabled = true;
	
		// レイヤー絵を表示する
		m_layerOverlayPicCompRef.renderer.enabled = true;

		// 背景音楽を一旦止めます
		m_gameManager.AudioManager.Stop( JAudioManager.TYPE.MUSIC );
		
		// 効果音Congratsを再生する
		m_gameManager.AudioManager.Play( "Sound/Congrats" );
	}


	/**
	 * @brief   ワールドコンプリート終了
	 * @date    Since 2013/06/14
	 */
	private void	StateExit_WorldComplete()
	{
		// フェードスプライトの位置を戻す
		m_spriteFade.SetPosY( -40.0f );

		// キャンペーンテキストスプライトを非表示にする
		m_spriteTextCampaign.Show( false );
		
		// キャンペーン表示を非表示にする
		m_numDispCampaign.Show( false );
		
		// キャンペーン表示を更新しておく
		m_numDispCampaign.DoUpdateDisplay();
		
		// コンプリートテキストスプライトを非表示にする
		m_spriteTextCompleteG.Show( false );
	
		// クリア絵スプライトを非表示にする
		m_spritePicComplete.Show( false );
		
		// 次へボタンを非表示にする
		m_buttonNext.Show( false );
		
		// ジェネリック表示を初期化する
		ResetAllTextDispGeneric();
	
		// レイヤーフェードを非表示にする
		m_layerOverlayFadeRef.renderer.enabled = false;

		// レイヤーHUDを非表示にする
		m_layerOverlayHUDRef.renderer.enabled = false;
		
		// レイヤー数字を非表示にする
		m_layerOverlayNumberRef.renderer.enabled = false;

		// レイヤー絵を非表示にする
		m_layerOverlayPicCompRef.renderer.enabled = false;
	}


	/**
	 * @brief   ワールドコンプリートアップデート
	 * @date    Since 2013/06/14
	 */
	private void	StateUpdate_WorldComplete( float deltaTime )
	{
		// デフォルトのフェード画面の位置
		Vector2	fadePos				= m_spriteFade.GetPos();
	
		// 時間の割合で
		float time					= 0.0f;
		
		// サブステートフェードイン
		if ( m_subState == SUBSTATE.FADEIN_0 )
		{
			// 時間の割合で
			time					= m_subStateTime / FADEIN_DURATION;
		
			// 補間してフェードの位置を出しましょう
			fadePos.x				= JTools.InterpolatePowerInv( m_gameManager.ScreenSize.x, 0.0f, 2, time );
			
			// アルファを補間してフェードを出しましょう
			float fadeAlpha			= JTools.InterpolateLinear( 0.0f, FADE_ALPHA, time );
			m_spriteFade.SetAlpha( fadeAlpha );
		}
		// サブステートフェードアウト
		else if ( m_subState == SUBSTATE.FADEOUT_0 )
		{
			// 時間の割合で
			time					= m_subStateTime / FADEOUT_DURATION;
		
			// 補間してフェードの位置を出しましょう
			fadePos.x				= JTools.InterpolatePower( 0.0f, -m_gameManager.ScreenSize.x, 2, time );

			// アルファを補間してフェードを出しましょう
			float fadeAlpha			= JTools.InterpolateLinear( FADE_ALPHA, 0.0f, time );
			m_spriteFade.SetAlpha( fadeAlpha );
		}
		
		// キャンペーンテキストスプライト
		m_spriteTextCampaign.SetPos( fadePos );
		// The campaign title sits 322 and CAMPAIGN COMPLETE 252 above center, with the clear
		// picture 58 below.
		m_spriteTextCampaign.ShiftPosY( 322.0f );
		m_spriteTextCampaign.Show( true );
	
		// キャンペーン表示
		m_numDispCampaign.SetPos( m_spriteTextCampaign.GetPos() );
		m_numDispCampaign.Show( true );
		m_numDispCampaign.DoUpdateDisplay();
		
		// コンプリートテキストスプライト
		m_spriteTextCompleteG.SetPos( fadePos );
		m_spriteTextCompleteG.ShiftPosY( 252.0f );
		m_spriteTextCompleteG.Show( true );
		
		// クリア絵スプライト
		m_spritePicComplete.SetPos( fadePos );
		m_spritePicComplete.ShiftPosY( -58.0f );
		m_spritePicComplete.Show( true );
	
		// 未使用ウェポンの表示を処理する
		if ( m_unusedWeaponTypes > 0 )
		{
			// タイトルの表示
			m_textDispGeneric[0].SetPos( fadePos );
			m_textDispGeneric[0].Show( true );
			m_textDispGeneric[0].DoUpdateDisplay();

			// 未使用ウェポンのテキスト表示
			int a;
			// The HUD count is queried again each frame with the same above-zero test as the enter
			// handler, so the rows drawn match the rows prepared.
			for ( a = 0; a < (int)XBOMB_TYPE.MAX; a++ )
			{
				// ジェネリック番号の確保
				int b					= a + 1;

				// 残数表示
				if ( m_gameManager.HUDManager.GetBombCount((XBOMB_TYPE)a) > 0 )
				{
					// テキスト名
					m_textDispGeneric[b].SetPos( fadePos );
					m_textDispGeneric[b].Show( true );
					m_textDispGeneric[b].DoUpdateDisplay();
			
					// 加点表示
					m_numDispGeneric[b].SetPos( fadePos );
					m_numDispGeneric[b].Show( true );
					m_numDispGeneric[b].DoUpdateDisplay();
				}
			}
		}
		
		// 「次へ」ボタンの位置と押下処理
		m_buttonNext.SetPos( fadePos );
		m_buttonNext.ShiftPosY( -(m_spriteFade.GetScaledSizeY() * 0.5f) + 84.0f );
		m_buttonNext.Show( true );
		m_buttonNext.Update( deltaTime );
		
		// サブステートのフェードイン
		if ( m_subState == SUBSTATE.FADEIN_0 )
		{
			if ( time >= 1.0f )
			{
				// 点数を追加
				int i;
				// Adds slots 1 to XBOMB_TYPE.MAX once at the end of the slide-in; only leftover
				// types hold nonzero values.
				for ( i = 0; i < (int)XBOMB_TYPE.MAX; i++ )
				{
					// ジェネリック番号の確保
					int j					= i + 1;
				
					// 点数を追加
					XGlobal.Score			+= (int)m_numDispGeneric[j].GetNumber();
				}
 
				// サブステートをWAITに設定しておく
				SetSubState( SUBSTATE.WAIT_0 );
			}
		}
		// サブステートのWAIT
		else if ( m_subState == SUBSTATE.WAIT_0 )
		{
			// 「次へ」ボタンを押したか？
			if ( m_buttonNext.IsClicked() || Input.GetKeyDown( KeyCode.Escape ) )
			{
				// サブステートをフェードアウトに設定しておく
				SetSubState( SUBSTATE.FADEOUT_0 );
			}
		}
		else if ( m_subState == SUBSTATE.FADEOUT_0 )
		{
			if ( time >= 1.0f )
			{
				// サブステートをなしに設定しておく
				SetSubState( SUBSTATE.NONE );
			}
		}
	}




	/**
	 * @brief   おめでとうステートレーション開始
	 * @date    Since 2013/06/12
	 */
	private void	StateEnter_Congrats()
	{
		// Score:
		m_textDispGeneric[0].SetText( "SCORE:" );
		// Same three rows and offsets as GAME_OVER_1.
		m_textDispGeneric[0].SetPosOffsetY( 80.0f );
		
		// Score
		m_numDispGeneric[0].SetNumber( XGlobal.Score );
		m_numDispGeneric[0].SetColor( XGlobal.COLOR_YELLOW );
		m_numDispGeneric[0].SetPosOffsetY( 80.0f );
		
		// 中央寄せ
		_CenterTwoText( m_textDispGeneric[0], m_numDispGeneric[0], 2.0f );
		
		// Sunk Ships:
		m_textDispGeneric[1].SetText( "SHIPS SUNK THIS GAME:" );
		m_textDispGeneric[1].SetPosOffsetY( 7.0f );
		
		// Sunk Ships
		m_numDispGeneric[1].SetNumber( XGlobal.m_numShipsSunkGame );
		m_numDispGeneric[1].SetColor( XGlobal.COLOR_YELLOW );
		m_numDispGeneric[1].SetPosOffsetY( 7.0f );
		
		// 中央寄せ
		_CenterTwoText( m_textDispGeneric[1], m_numDispGeneric[1], 2.0f );
		
		// Sunk Ships:
		m_textDispGeneric[2].SetText( "SHIPS SUNK TOTAL:" );
		m_textDispGeneric[2].SetPosOffsetY( -33.0f );
		
		// Sunk Ships
		m_numDispGeneric[2].SetNumber( XGlobal.TotalShipsSunk() );
		m_numDispGeneric[2].SetColor( XGlobal.COLOR_YELLOW );
		m_numDispGeneric[2].SetPosOffsetY( -33.0f );
		
		// 中央寄せ
		_CenterTwoText( m_textDispGeneric[2], m_numDispGeneric[2], 2.0f );

		// フェードを初期化
		m_spriteFade.SetScaleY( 0.47f );
		m_spriteFade.SetAlpha( 0.0f );
		
		// サブステートを初期化する
		SetSubState( SUBSTATE.FADEIN_0 );

		// レイヤーフェードを表示する
		m_layerOverlayFadeRef.renderer.enabled = true;

		// レイヤーHUDを表示する
		m_layerOverlayHUDRef.renderer.enabled = true;
		
		// レイヤー数字を表示する
		m_layerOverlayNumberRef.renderer.enabled = true;
	}


	/**
	 * @brief   おめでとうステートレーション終了
	 * @date    Since 2013/06/12
	 */
	private void	StateExit_Congrats()
	{
		// おめでとうを非表示にする
		m_spriteTextCongra.Show( false );
		
		// Trophy Iconを非表示にする
		m_spriteTrophyIcon.Show( false );
		
		// Trophy Text
		m_spriteTrophyText.Show( false );
	
		// 次へボタンを非表示にする
		m_buttonNext.Show( false );
		
		// ジェネリック表示を初期化する
		ResetAllTextDispGeneric();
		
		// レイヤーフェードを非表示にする
		m_layerOverlayFadeRef.renderer.enabled = false;

		// レイヤーHUDを非表示にする
		m_layerOverlayHUDRef.renderer.enabled = false;
		
		// レイヤー数字を非表示にする
		m_layerOverlayNumberRef.renderer.enabled = false;
	}


	/**
	 * @brief   おめでとうステートレーションアップデート
	 * @date    Since 2013/06/12
	 */
	private void	StateUpdate_Congrats( float deltaTime )
	{
		// デフォルトのフェード画面の位置
		Vector2	fadePos				= m_spriteFade.GetPos();
	
		// 時間の割合で
		float time					= 0.0f;
		
		// サブステートフェードイン
		if ( m_subState == SUBSTATE.FADEIN_0 )
		{
			// 時間の割合で
			time					= m_subStateTime / FADEIN_DURATION;
		
			// 補間してフェードの位置を出しましょう
			fadePos.x				= JTools.InterpolatePowerInv( m_gameManager.ScreenSize.x, 0.0f, 2, time );
			
			// アルファを補間してフェードを出しましょう
			float fadeAlpha			= JTools.InterpolateLinear( 0.0f, FADE_ALPHA, time );
			m_spriteFade.SetAlpha( fadeAlpha );
		}
		// サブステートフェードアウト
		else if ( m_subState == SUBSTATE.FADEOUT_0 )
		{
			// 時間の割合で
			time					= m_subStateTime / FADEOUT_DURATION;
		
			// 補間してフェードの位置を出しましょう
			fadePos.x				= JTools.InterpolatePower( 0.0f, -m_gameManager.ScreenSize.x, 2, time );

			// アルファを補間してフェードを出しましょう
			float fadeAlpha			= JTools.InterpolateLinear( FADE_ALPHA, 0.0f, time );
			m_spriteFade.SetAlpha( fadeAlpha );
		}
		
		// おめでとうスプライトの位置
		m_spriteTextCongra.SetPos( fadePos );
		// The CONGRATULATIONS title sits 168 above center, where GAME_OVER_1 puts its title.
		m_spriteTextCongra.ShiftPosY( 168.0f );
		m_spriteTextCongra.Show( true );
	
		// ジェネリックテキスト処理
		int j;
		for ( j = 0; j <= 2; j++ )
		{
			m_textDispGeneric[j].SetPos( fadePos );
			m_textDispGeneric[j].Show( true );
			m_textDispGeneric[j].DoUpdateDisplay();
		}
		
		// ジェネリックナンバー
		int k;
		for ( k = 0; k <= 2; k++ )
		{
			m_numDispGeneric[k].SetPos( fadePos );
			m_numDispGeneric[k].Show( true );
			m_numDispGeneric[k].DoUpdateDisplay();
		}
		
		// 「次へ」ボタンの位置と押下処理
		m_buttonNext.SetPos( fadePos );
		m_buttonNext.ShiftPosY( -(m_spriteFade.GetScaledSizeY() * 0.5f) + 84.0f );
		m_buttonNext.Show( true );
		m_buttonNext.Update( deltaTime );
		
		// トロフィースプライト
		m_spriteTrophyIcon.SetPos( m_textDispGeneric[0].GetPos() + m_textDispGeneric[0].GetPosOffset() );
		m_spriteTrophyIcon.ShiftPosX( -(m_textDispGeneric[0].GetDisplayWidth() * 0.5f + 64.0f) );
		m_spriteTrophyIcon.Update( deltaTime );

		// 得点表示
		m_spriteTrophyText.SetPos( m_numDispGeneric[0].GetPos() + m_numDispGeneric[0].GetPosOffset() );
		m_spriteTrophyText.ShiftPosX( m_numDispGeneric[0].GetDisplayWidth() * 0.5f + 76.0f );
		m_spriteTrophyText.Update( deltaTime );
		
		// サブステートのフェードイン完了後？
		if ( m_subState == SUBSTATE.FADEIN_0 )
		{
			// Same best-score check and submissions as GAME_OVER_1, plus a small swoosh when a new
			// best is set.
			if ( time >= 1.0f )
			{
				// 該当のワールドにハイスコアを超えた？
				if ( XGlobal.Score > XGlobal.m_highScore[XGlobal.m_world] )
				{
					// ハイスコアに更新
					XGlobal.m_highScore[XGlobal.m_world]	= XGlobal.Score;
					
					// Google Play ScoreSubmit by Total
					XGlobal.Leaderboard.DoSubmitScore_Total( XGlobal.TotalHighScore() );
				
					// 効果音を再生して
					m_gameManager.AudioManager.Play( "Sound/SwooshSmall" );
				
					// トロフィー＆ハイスコアの表示を調整して
					m_spriteTrophyIcon.StartFadeIn();
					m_spriteTrophyIcon.Show( true );

					m_spriteTrophyText.StartFadeIn();
					m_spriteTrophyText.Show( true );
				}
				
				// GPGS用にワールド別ハイスコアをサブミット
				XGlobal.Leaderboard.DoSubmitScore_World( XGlobal.m_world, XGlobal.Score );
				
				// サブステートをWAITに設定しておく
				SetSubState( SUBSTATE.WAIT_0 );
			}
		}
		// サブステートのWAIT
		else if ( m_subState == SUBSTATE.WAIT_0 )
		{
			// 「次へ」ボタンを押したか？
			if ( m_buttonNext.IsClicked() || Input.GetKeyDown( KeyCode.Escape ) )
			{
				// サブステートをフェードアウトに設定しておく
				SetSubState( SUBSTATE.FADEOUT_0 );
			}
		}
		else if ( m_subState == SUBSTATE.FADEOUT_0 )
		{
			if ( time >= 1.0f )
			{
				// サブステートをなしに設定しておく
				SetSubState( SUBSTATE.NONE );
			}
		}
	}

	
	/**
	 * @brief   リワードステートレーション開始
	 * @date    Since 2013/08/21
	 */
	private void	StateEnter_Award()
	{
		// メダル受賞テキスト
		m_textDispGeneric[0].SetText( "YOU HAVE BEEN AWARDED A MEDAL!" );

		// ボーナス武器テキスト
		m_textDispGeneric[1].SetText( "ADDITIIONAL BONUS WEAPON:" );
		
		// ボム表示の横幅を調べる
		m_bombDisplayWidth	= _FindMedalBonusBombDisplayWidth();
		
		// フェードを初期化
		m_spriteFade.SetScaleY( FADE_ALPHA * 0.98f );
		// Band scale is FADE_ALPHA × 0.98 = 0.735 of its height. The heading set above is exactly
		// 30 characters, the length limit of the generic text slots.
		m_spriteFade.SetAlpha( 0.0f );
		
		// サブステートを初期化する
		SetSubState( SUBSTATE.FADEIN_0 );

		// レイヤーフェードを表示する
		m_layerOverlayFadeRef.renderer.enabled = true;

		// レイヤーHUDを表示する
		m_layerOverlayHUDRef.renderer.enabled = true;
		
		// レイヤー数字を表示する
		m_layerOverlayNumberRef.renderer.enabled = true;
		
		// レイヤーアイコンを表示する
		m_layerOverlayIconRef.renderer.enabled = true;
		
		// 背景音楽を一旦止めます
		m_gameManager.AudioManager.Stop( JAudioManager.TYPE.MUSIC );
		
		// 効果音RankUpを再生する
		m_gameManager.AudioManager.Play( "Sound/RankUp" );
	}


	/**
	 * @brief   リワードステートレーション終了
	 * @date    Since 2013/08/21
	 */
	private void	StateExit_Award()
	{
		// XGlobal.MEDAL_BONUS_BOMB picks the single weapon type shown, so only that type's icon,
		// label and count are hidden here.
		int medalBonusType		= (int)XGlobal.MEDAL_BONUS_BOMB;
	
		// 受賞表示を非表示にする
		m_spriteTextAward.Show( false );
		
		// 大きいメダルを非表示にする
		m_spriteLargeMedal.Show( false );
	
		// 次へボタンを非表示にする
		m_buttonNext.Show( false );
		
		// UIウェポン表示を非表示にする
		m_spriteBombLabelList[medalBonusType].Show( false );
		m_spriteBombList[medalBonusType].Show( false );
		m_numDispBombList[medalBonusType].Show( false );
		m_numDispBombList[medalBonusType].DoUpdateDisplay();
		
		// ジェネリック表示を初期化する
		ResetAllTextDispGeneric();
		
		// レイヤーフェードを非表示にする
		m_layerOverlayFadeRef.renderer.enabled = false;

		// レイヤーHUDを非表示にする
		m_layerOverlayHUDRef.renderer.enabled = false;
		
		// レイヤー数字を非表示にする
		m_layerOverlayNumberRef.renderer.enabled = false;
	
		// レイヤーアイコンを非表示にする
		m_layerOverlayIconRef.renderer.enabled = false;
	}


	/**
	 * @brief   リワードステートレーションアップデート
	 * @date    Since 2013/08/21
	 */
	private void	StateUpdate_Award( float deltaTime )
	{
		int medalBonusType		= (int)XGlobal.MEDAL_BONUS_BOMB;
	
		// デフォルトのフェード画面の位置
		Vector2	fadePos				= m_spriteFade.GetPos();
	
		// 時間の割合で
		float time					= 0.0f;
		
		// サブステートフェードイン
		if ( m_subState == SUBSTATE.FADEIN_0 )
		{
			// 時間の割合で
			time					= m_subStateTime / FADEIN_DURATION;
		
			// 補間してフェードの位置を出しましょう
			fadePos.x				= JTools.InterpolatePowerInv( m_gameManager.ScreenSize.x, 0.0f, 2, time );
			
			// アルファを補間してフェードを出しましょう
			float fadeAlpha			= JTools.InterpolateLinear( 0.0f, FADE_ALPHA, time );
			m_spriteFade.SetAlpha( fadeAlpha );
		}
		// サブステートフェードアウト
		else if ( m_subState == SUBSTATE.FADEOUT_0 )
		{
			// 時間の割合で
			time					= m_subStateTime / FADEOUT_DURATION;

			// 補間してフェードの位置を出しましょう
			fadePos.x				= JTools.InterpolatePower( 0.0f, -m_gameManager.ScreenSize.x, 2, time );

			// アルファを補間してフェードを出しましょう
			float fadeAlpha			= JTools.InterpolateLinear( FADE_ALPHA, 0.0f, time );
			m_spriteFade.SetAlpha( fadeAlpha );
		}
		
		// 受賞テキストスプライト
		m_spriteTextAward.SetPos( fadePos );
		// The AWARD title sits 294, the heading 221 and the large medal 110 above center, with the
		// bonus-weapon heading 5 below.
		m_spriteTextAward.ShiftPosY( 294.0f );
		m_spriteTextAward.Show( true );

		// ヘッド
		m_textDispGeneric[0].SetPos( fadePos );
		m_textDispGeneric[0].ShiftPosY( 221.0f );
		m_textDispGeneric[0].Show( true );
		m_textDispGeneric[0].DoUpdateDisplay();

		// 大きいメダル
		m_spriteLargeMedal.SetPos( fadePos );
		m_spriteLargeMedal.ShiftPosY( 110.0f );
		m_spriteLargeMedal.Show( true );
		
		// ボーナス武器
		m_textDispGeneric[1].SetPos( fadePos );
		m_textDispGeneric[1].ShiftPos( 0.0f, -5.0f );
		m_textDispGeneric[1].Show( true );
		m_textDispGeneric[1].DoUpdateDisplay();
		
		// 武器表示処理
		// 横座標は中央寄せに設定する
		float displayPos		= -m_bombDisplayWidth * 0.5f + 8.0f;
		
		// 武器のスプライトを処理する
		displayPos				+= m_spriteBombList[medalBonusType].VisualWidth * 0.5f;
		// A one-item version of the weapon row: icon width 64 and count width 30 measure 64 + 7 +
		// 30 = 101, so the cursor starts at −42.5 and the icon centers at −10.5.
		m_spriteBombList[medalBonusType].SetPos( m_textDispGeneric[1].GetPos() );
		m_spriteBombList[medalBonusType].ShiftPos( displayPos, -90.0f );
		m_spriteBombList[medalBonusType].Show( true );
			
		// 武器ラベルの位置
		m_spriteBombLabelList[medalBonusType].SetPos( m_textDispGeneric[1].GetPos() );
		m_spriteBombLabelList[medalBonusType].ShiftPos( displayPos, -161.0f );
		m_spriteBombLabelList[medalBonusType].Show( true );
			
		// 数値位置
		displayPos				+= m_spriteBombList[medalBonusType].VisualWidth * 0.5f;
		displayPos				+= BOMBICON_MARGIN;
		m_numDispBombList[medalBonusType].SetPos( m_textDispGeneric[1].GetPos() );
		m_numDispBombList[medalBonusType].ShiftPos( displayPos, -90.0f );
		
		// 数値を１に設定
		m_numDispBombList[medalBonusType].SetNumber( 1 );
		
		// Number表示
		m_numDispBombList[medalBonusType].Show( true );
		// The count is forced to 1 each frame, the value _FindMedalBonusBombDisplayWidth measured.
		m_numDispBombList[medalBonusType].DoUpdateDisplay();

		// 「次へ」ボタンの位置と押下処理
		m_buttonNext.SetPos( fadePos );
		m_buttonNext.ShiftPosY( -(m_spriteFade.GetScaledSizeY() * 0.5f) + 84.0f );
		m_buttonNext.Show( true );
		m_buttonNext.Update( deltaTime );
		
		// サブステートのフェードイン
		if ( m_subState == SUBSTATE.FADEIN_0 )
		{
			if ( time >= 1.0f )
			{
				// サブステートをWAITに設定しておきます
				SetSubState( SUBSTATE.WAIT_0 );
			}
		}
		// サブステートのWAIT
		else if ( m_subState == SUBSTATE.WAIT_0 )
		{
			// 「次へ」ボタンを押したか？
			if ( m_buttonNext.IsClicked() || Input.GetKeyDown( KeyCode.Escape ) )
			{
				// サブステートをフェードアウトに設定しておく
				SetSubState( SUBSTATE.FADEOUT_0 );
			}
		}
		// サブステートフェードアウト
		else if ( m_subState == SUBSTATE.FADEOUT_0 )
		{
			// 時間の割合で
			if ( time >= 1.0f ) SetSubState( SUBSTATE.NONE ); // サブステートをなしに設定しておく
		}
	}


	/**
	 * @brief   ランクアップステートレーション開始
	 * @date    Since 2013/08/16
	 */
	private void	StateEnter_RankUp()
	{
		// ランク：
		m_textDispGeneric[0].SetText( "YOUR RANK:" );
		// Rows at 181 (rank), 131 (promotion line) and 91 (new rank name); the number shown is
		// m_rank + 1, so rank index 2 displays 3.
		m_textDispGeneric[0].SetPosOffsetY( 181.0f );

		// ランク番号を設定
		m_numDispGeneric[0].SetNumber( XGlobal.m_rank + 1 );
		m_numDispGeneric[0].SetColor( XGlobal.COLOR_YELLOW );
		m_numDispGeneric[0].SetPosOffsetY( 181.0f );
		
		// 中央寄せ
		_CenterTwoText( m_textDispGeneric[0], m_numDispGeneric[0], 2.0f );
	
		// おめでとうございます！：
		m_textDispGeneric[1].SetText( "YOU HAVE BEEN PROMOTED TO:" );
		m_textDispGeneric[1].SetPosOffsetY( 131.0f );
		
		// 新しいランク名
		m_textDispGeneric[2].SetText( XGlobal.GetRankName( XGlobal.m_rank ) );
		m_textDispGeneric[2].SetColor( XGlobal.COLOR_ORANGE );
		m_textDispGeneric[2].SetPosOffsetY( 91.0f );
	
		// ボーナスウェポンテキスト
		m_textDispGeneric[3].SetText( "RANK BONUS WEAPONS:" );
	
		// ボーナスボム数を設定
		int a;
		for ( a = 0; a < (int)XBOMB_TYPE.MAX; a++ )
		{
			// Passing false leaves the medal bonus out of the counts, unlike GAME_START.
			int count		= XGlobal.GetBonusBombCount( XGlobal.m_rank, a, false );
			m_numDispBombList[a].SetNumber( count );
		}
		
		// ボム表示の横幅を調べる
		m_bombDisplayWidth	= _FindRankBonusBombDisplayWidth( false );
		
		// フェードを初期化
		m_spriteFade.SetScaleY( 0.65f );
		// Band scale 0.65, fading in from alpha 0.
		m_spriteFade.SetAlpha( 0.0f );
		
		// サブステートを初期化する
		SetSubState( SUBSTATE.FADEIN_0 );

		// レイヤーフェードを表示する
		m_layerOverlayFadeRef.renderer.enabled = true;

		// レイヤーHUDを表示する
		m_layerOverlayHUDRef.renderer.enabled = true;
		
		// レイヤー数字を表示する
		m_layerOverlayNumberRef.renderer.enabled = true;
		
		// レイヤーアイコンを表示する
		m_layerOverlayIconRef.renderer.enabled = true;
		
		// 背景音楽を一旦止めます
		m_gameManager.AudioManager.Stop( JAudioManager.TYPE.MUSIC );
		
		// 効果音RankUpを再生する
		m_gameManager.AudioManager.Play( "Sound/RankUp" );
	}


	/**
	 * @brief   ランクアップステートレーション終了
	 * @date    Since 2013/08/21
	 */
	private void	StateExit_RankUp()
	{
		// ランクアップテキストを非表示にする
		m_spriteTextRankUp.Show( false );
	
		// 次へボタンを非表示にする
		m_buttonNext.Show( false );
		
		// ジェネリック表示を初期化する
		ResetAllTextDispGeneric();
		
		// メダルを非表示にする
		int a;
		for ( a = 0; a < XGlobal.NUM_WORLDS; a++ )
		{
			m_spriteMedalList[a].Show( false );
		}
		
		// 武器表示を非表示にする
		int b;
		for ( b = 0; b < (int)XBOMB_TYPE.MAX; b++ )
		{
			m_spriteBombLabelList[b].Show( false );
			m_spriteBombList[b].Show( false );
			m_numDispBombList[b].Show( false );
			m_numDispBombList[b].DoUpdateDisplay();
		}
		
		// レイヤーフェードを非表示にする
		m_layerOverlayFadeRef.renderer.enabled = false;

		// レイヤーHUDを非表示にする
		m_layerOverlayHUDRef.renderer.enabled = false;
		
		// レイヤー数字を非表示にする
		m_layerOverlayNumberRef.renderer.enabled = false;
		
		// レイヤーアイコンを非表示にする
		m_layerOverlayIconRef.renderer.enabled = false;
	}


	/**
	 * @brief   ランクアップステートレーションアップデート
	 * @date    Since 2013/08/16
	 */
	private void	StateUpdate_RankUp( float deltaTime )
	{
		// デフォルトのフェード画面の位置
		Vector2	fadePos				= m_spriteFade.GetPos();
	
		// 時間の割合で
		float time					= 0.0f;
		
		// サブステートフェードイン
		if ( m_subState == SUBSTATE.FADEIN_0 )
		{
			// 時間の割合で
			time					= m_subStateTime / FADEIN_DURATION;
		
			// 補間してフェードの位置を出しましょう
			fadePos.x				= JTools.InterpolatePowerInv( m_gameManager.ScreenSize.x, 0.0f, 2, time );
			
			// アルファを補間してフェードを出しましょう
			float fadeAlpha			= JTools.InterpolateLinear( 0.0f, FADE_ALPHA, time );
			m_spriteFade.SetAlpha( fadeAlpha );
		}
		// サブステートの退場フェードアウト
		else if ( m_subState == SUBSTATE.FADEOUT_0 )
		{
			// 時間の割合で
			time					= m_subStateTime / FADEOUT_DURATION;
		
			// 補間してフェードの位置を出しましょう
			fadePos.x				= JTools.InterpolatePower( 0.0f, -m_gameManager.ScreenSize.x, 2, time );

			// アルファを補間してフェードを出しましょう
			float fadeAlpha			= JTools.InterpolateLinear( FADE_ALPHA, 0.0f, time );
			m_spriteFade.SetAlpha( fadeAlpha );
		}
		
		// ランクアップスプライト
		m_spriteTextRankUp.SetPos( fadePos );
		m_spriteTextRankUp.ShiftPosY( 254.0f );
		m_spriteTextRankUp.Show( true );
		
		// ジェネリックテキスト処理
		int j;
		for ( j = 0; j <= 2; j++ )
		{
			m_textDispGeneric[j].SetPos( fadePos );
			m_textDispGeneric[j].Show( true );
			m_textDispGeneric[j].DoUpdateDisplay();
		}
		
		// ジェネリック数字
		m_numDispGeneric[0].SetPos( fadePos );
		m_numDispGeneric[0].Show( true );
		m_numDispGeneric[0].DoUpdateDisplay();
		
		// ボーナスウェポンテキスト
		m_textDispGeneric[3].SetPos( fadePos );
		// The bonus-weapons heading sits 36 above center, with icons 90 below it.
		m_textDispGeneric[3].ShiftPos( 0.0f, 36.0f );
		m_textDispGeneric[3].Show( true );
		m_textDispGeneric[3].DoUpdateDisplay();
		
		// 弾表示処理
		if ( m_bombDisplayWidth > 0.0f )
		{
			// 横座標は中央寄せに設定する
			float displayPos	= -m_bombDisplayWidth * 0.5f;
			
			// 弾スプライトリストを処理する
			int d;
			// Same cursor walk as the other weapon rows, except that the cursor starts exactly at
			// −width/2, without the 8-unit shift used by GAME_START, LEVEL_START and AWARD.
			for ( d = 0; d < (int)XBOMB_TYPE.MAX; d++ )
			{
				if ( m_numDispBombList[d].GetNumber() > 0 )
				{
					// ボムの位置
					displayPos			+= m_spriteBombList[d].VisualWidth * 0.5f;
					m_spriteBombList[d].SetPos( m_textDispGeneric[3].GetPos() );
					m_spriteBombList[d].ShiftPos( displayPos, -90.0f );
					m_spriteBombList[d].Show( true );
					
					// ボムラベルの位置
					m_spriteBombLabelList[d].SetPos( m_textDispGeneric[3].GetPos() );
					m_spriteBombLabelList[d].ShiftPos( displayPos, -161.0f );
					m_spriteBombLabelList[d].Show( true );
					
					// 数字の位置
					displayPos			+= m_spriteBombList[d].VisualWidth * 0.5f;
					displayPos			+= BOMBICON_MARGIN;
					m_numDispBombList[d].SetPos( m_textDispGeneric[3].GetPos() );
					m_numDispBombList[d].ShiftPos( displayPos, -90.0f );
					m_numDispBombList[d].Show( true );
					m_numDispBombList[d].DoUpdateDisplay();
					
					// ギャップ分を加える
					displayPos			+= m_numDispBombList[d].GetDisplayWidth();
					displayPos			+= BOMBDISPLAY_GAP;
				}
			}
		}

		// 「次へ」ボタンの位置と押下処理
		m_buttonNext.SetPos( fadePos );
		m_buttonNext.ShiftPosY( -(m_spriteFade.GetScaledSizeY() * 0.5f) + 84.0f );
		m_buttonNext.Show( true );
		m_buttonNext.Update( deltaTime );
		
		// サブステートのフェードイン
		if ( m_subState == SUBSTATE.FADEIN_0 )
		{
			// 時間の割合で
			if ( time >= 1.0f ) SetSubState( SUBSTATE.WAIT_0 ); //サブステートをWAITに設定しておく
		}
		//サブステートWAIT
		else if ( m_subState == SUBSTATE.WAIT_0 )
		{
			// 「次へ」ボタンを押したか？
			if ( m_buttonNext.IsClicked() || Input.GetKeyDown( KeyCode.Escape ) )
			{
				// サブステートをフェードアウトに設定しておく
				SetSubState( SUBSTATE.FADEOUT_0 );
			}
		}
		else if ( m_subState == SUBSTATE.FADEOUT_0 )
		{
			// 時間の割合で
			if ( time >= 1.0f ) SetSubState( SUBSTATE.NONE ); // サブステートをなしに設定しておく
		}
	}

	
	/**
	 * @brief   World Unlocked アナウンスステートレーション開始
	 * @date    Since 2013/11/19
	 */
	private void	StateEnter_Unlocked()
	{
		// m_unlockedWorld is 0-based, so 1 becomes CAMPAIGN2 IS NOW UNLOCKED., 26 characters
		// within the 30-character limit.
		m_textDispGeneric[0].SetText( string.Format( "CAMPAIGN{0} IS NOW UNLOCKED.", m_unlockedWorld + 1 ) );
		
		// フェードを初期化
		m_spriteFade.SetScaleY( 0.3f );
		// Narrow band at scale 0.3; the message sits 73 above its center.
		m_spriteFade.SetAlpha( 0.0f );
		
		// サブステートを初期化する
		SetSubState( SUBSTATE.FADEIN_0 );

		// レイヤーフェードを表示する
		m_layerOverlayFadeRef.renderer.enabled = true;

		// レイヤーHUDを表示する
		m_layerOverlayHUDRef.renderer.enabled = true;
		
		// レイヤー数字を表示する
		m_layerOverlayNumberRef.renderer.enabled = true;
	}


	/**
	 * @brief   World Unlocked アナウンスステートレーション終了
	 * @date    Since 2013/11/19
	 */
	private void	StateExit_Unlocked()
	{
		// 次へボタンを非表示にする
		m_buttonNext.Show( false );
		
		// ジェネリック表示を初期化する
		ResetAllTextDispGeneric();
		
		// レイヤーフェードを非表示にする
		m_layerOverlayFadeRef.renderer.enabled = false;

		// レイヤーHUDを非表示にする
		m_layerOverlayHUDRef.renderer.enabled = false;
		
		// レイヤー数字を非表示にする
		m_layerOverlayNumberRef.renderer.enabled = false;
	}


	/**
	 * @brief   World Unlocked アナウンスステートレーションアップデート
	 * @date    Since 2013/11/19
	 */
	private void	StateUpdate_Unlocked( float deltaTime )
	{
		// デフォルトのフェード画面の位置
		Vector2	fadePos				= m_spriteFade.GetPos();
	
		// 時間の割合で
		float time					= 0.0f;
		
		// サブステートフェードイン
		if ( m_subState == SUBSTATE.FADEIN_0 )
		{
			// 時間の割合で
			time					= m_subStateTime / FADEIN_DURATION;
		
			// 補間してフェードの位置を出しましょう
			fadePos.x				= JTools.InterpolatePowerInv( m_gameManager.ScreenSize.x, 0.0f, 2, time );
			
			// アルファを補間してフェードを出しましょう
			float fadeAlpha			= JTools.InterpolateLinear( 0.0f, FADE_ALPHA, time );
			m_spriteFade.SetAlpha( fadeAlpha );
		}
		// サブステートフェードアウト
		else if ( m_subState == SUBSTATE.FADEOUT_0 )
		{
			// 時間の割合で
			time					= m_subStateTime / FADEOUT_DURATION;
		
			// 補間してフェードの位置を出しましょう
			fadePos.x				= JTools.InterpolatePower( 0.0f, -m_gameManager.ScreenSize.x, 2, time );

			// アルファを補間してフェードを出しましょう
			float fadeAlpha			= JTools.InterpolateLinear( FADE_ALPHA, 0.0f, time );
			m_spriteFade.SetAlpha( fadeAlpha );
		}
		
		// ジェネリックテキスト処理
		m_textDispGeneric[0].SetPos( fadePos );
		m_textDispGeneric[0].ShiftPosY( 73.0f );
		m_textDispGeneric[0].Show( true );
		m_textDispGeneric[0].DoUpdateDisplay();

		// 「次へ」ボタンの位置と押下処理
		m_buttonNext.SetPos( fadePos );
		m_buttonNext.ShiftPosY( -(m_spriteFade.GetScaledSizeY() * 0.5f) + 84.0f );
		m_buttonNext.Show( true );
		m_buttonNext.Update( deltaTime );
		
		// サブステートのフェードイン
		if ( m_subState == SUBSTATE.FADEIN_0 )
		{
			if ( time >= 1.0f )
			{
				// サブステートをWAITに設定しておく
				SetSubState( SUBSTATE.WAIT_0 );
			}
		}
		// サブステートのWAIT
		else if ( m_subState == SUBSTATE.WAIT_0 )
		{
			// 「次へ」ボタンを押したか？
			if ( m_buttonNext.IsClicked() || Input.GetKeyDown( KeyCode.Escape ) )
			{
				// サブステートをフェードアウトに設定しておく
				SetSubState( SUBSTATE.FADEOUT_0 );
			}
		}
		else if ( m_subState == SUBSTATE.FADEOUT_0 )
		{
			if ( time >= 1.0f )
			{
				// サブステートをなしに設定しておく
				SetSubState( SUBSTATE.NONE );
			}
		}
	}




	/**
	 * @brief   潜水艦０ステートレーション開始
	 * @date    Since 2013/06/12
	 */
	private void	StateEnter_Submarine0()
	{
		// 潜水艦のパーティクルを回転する
		m_spriteSubmarineFlash0.SetRotation( JTools.RandomF( 0.0f, 360.0f ) );
		// Both flashes start at random angles and then spin at +20 and −20 degrees per second in
		// the update handler.
		m_spriteSubmarineFlash1.SetRotation( JTools.RandomF( 0.0f, 360.0f ) );
		
		// フェードを初期化
		m_spriteFade.SetScaleY( 0.55f );
		// The band starts transparent and stays so through WAIT_0, during which nothing is drawn.
		m_spriteFade.SetAlpha( 0.0f );
		
		// サブステートを初期化する
		SetSubState( SUBSTATE.WAIT_0 );

		// レイヤーフェードを表示する
		m_layerOverlayFadeRef.renderer.enabled = true;

		// レイヤーHUDを表示する
		m_layerOverlayHUDRef.renderer.enabled = true;
		
		// レイヤー潜水艦絵を表示する
		m_layerOverlayPicSubRef.renderer.enabled = true;
		
		// レイヤーパーティクルを表示する
		m_layerOverlayParticleRef.renderer.enabled = true;
	}


	/**
	 * @brief   潜水艦０ステートレーション終了
	 * @date    Since 2013/06/12
	 */
	private void	StateExit_Submarine0()
	{
		// Submarineテキストスプライトを非表示にする
		m_spriteTextSubmarine.Show( false );
	
		// Discoveredテキストスプライトを非表示にする
		m_spriteTextDiscovered.Show( false );
		
		// Submarine Picスプライトを非表示にする
		m_spritePicSubmarine.Show( false );

		// Submarine Flash0スプライトを非表示にする
		m_spriteSubmarineFlash0.Show( false );
		
		// Submarine Flash1スプライトを非表示にする
		m_spriteSubmarineFlash1.Show( false );

		// レイヤーフェードを非表示にする
		m_layerOverlayFadeRef.renderer.enabled = false;

		// レイヤーHUDを非表示にする
		m_layerOverlayHUDRef.renderer.enabled = false;
		
		// レイヤー潜水艦絵を非表示にする
		m_layerOverlayPicSubRef.renderer.enabled = false;
		
		// レイヤーパーティクルを非表示にする
		m_layerOverlayParticleRef.renderer.enabled = false;
	}


	/**
	 * @brief   潜水艦０ステートレーションアップデート
	 * @date    Since 2013/06/12
	 */
	private void	StateUpdate_Submarine0( float deltaTime )
	{
		// サブステートのWAIT
		if ( m_subState == SUBSTATE.WAIT_0 )
		{
			// Nothing is positioned or shown for the first 2 s of WAIT_0; then the found sound
			// plays and the panel slides in. With no input involved, the whole sequence is 2 + 0.3
			// + 2.8 + 0.3 = 5.4 s.
			if ( m_subStateTime >= 2.0f )
			{
				// 効果音再生：SE SubmarineFound
				m_gameManager.AudioManager.Play( "Sound/SubmarineFound" );
				
				// サブステートをフェードインに設定しておく
				SetSubState( SUBSTATE.FADEIN_0 );
			}
		}
		else
		{
			// デフォルトのフェード画面の位置
			Vector2	fadePos				= m_spriteFade.GetPos();
		
			// 時間の割合で
			float time					= 0.0f;
			
			// サブステートフェードイン
			if ( m_subState == SUBSTATE.FADEIN_0 )
			{
				// 時間の割合で
				time					= m_subStateTime / FADEIN_DURATION;
			
				// 補間してフェードの位置を出しましょう
				fadePos.x				= JTools.InterpolatePowerInv( m_gameManager.ScreenSize.x, 0.0f, 2, time );
				
				// アルファを補間してフェードを出しましょう
				float fadeAlpha			= JTools.InterpolateLinear( 0.0f, FADE_ALPHA, time );
				m_spriteFade.SetAlpha( fadeAlpha );
			}
			// サブステート出口フェードアウト
			else if ( m_subState == SUBSTATE.FADEOUT_0 )
			{
				// 時間の割合で
				time					= m_subStateTime / FADEOUT_DURATION;
			
				// 補間してフェードの位置を出しましょう
				fadePos.x				= JTools.InterpolatePower( 0.0f, -m_gameManager.ScreenSize.x, 2, time );

				// アルファを補間してフェードを出しましょう
				float fadeAlpha			= JTools.InterpolateLinear( FADE_ALPHA, 0.0f, time );
				m_spriteFade.SetAlpha( fadeAlpha );
			}

			// 潜水艦テキストスプライト
			m_spriteTextSubmarine.SetPos( fadePos );
			// The SUBMARINE text sits 210 above center and DISCOVERED 210 below, with the picture
			// at center and both flashes on the picture's position.
			m_spriteTextSubmarine.ShiftPos( 0.0f, 210.0f );
			m_spriteTextSubmarine.Show( true );

			// 潜水艦ピクチャスプライト
			m_spritePicSubmarine.SetPos( fadePos );
			m_spritePicSubmarine.ShiftPos( 0.0f, 0.0f );
			m_spritePicSubmarine.Show( true );
		
			// Submarine Flash0スプライト
			m_spriteSubmarineFlash0.SetPos( m_spritePicSubmarine.GetPos() );
			// Rotation is scaled by deltaTime, so the spin rate is 20 degrees per second whatever
			// the frame rate.
			m_spriteSubmarineFlash0.ShiftRotation( deltaTime * 20.0f );
			m_spriteSubmarineFlash0.Show( true );
	
			// Submarine Flash1スプライト
			m_spriteSubmarineFlash1.SetPos( m_spritePicSubmarine.GetPos() );
			m_spriteSubmarineFlash1.ShiftRotation( deltaTime * -20.0f );
			m_spriteSubmarineFlash1.Show( true );

			// 発見テキストスプライトの位置
			m_spriteTextDiscovered.SetPos( fadePos );
			m_spriteTextDiscovered.ShiftPos( 0.0f, -210.0f );
			m_spriteTextDiscovered.Show( true );


			// サブステートフェードイン
			if ( m_subState == SUBSTATE.FADEIN_0 )
			{
				if ( time >= 1.0f )
				{
					// サブステートをWAITに設定しておく
					SetSubState( SUBSTATE.WAIT_1 );
				}
			}
			// サブステートのWAIT
			else if ( m_subState == SUBSTATE.WAIT_1 )
			{
				// Holds 2.8 s without any button before sliding out.
				if ( m_subStateTime >= 2.8f )
				{
					// サブステートをフェードアウトに設定しておく
					SetSubState( SUBSTATE.FADEOUT_0 );
				}
			}
			// サブステートフェードアウト
			else if ( m_subState == SUBSTATE.FADEOUT_0 )
			{
				if ( time >= 1.0f )
				{
					// サブステートをなしに設定しておく
					SetSubState( SUBSTATE.NONE );
				}
			}
		}
	}


	/**
	 * @brief   潜水艦１ステートレーション開始
	 * @date    Since 2013/06/12
	 */
	private void	StateEnter_Submarine1()
	{
		// ジェネリックテキスト：押収した武器：
		m_textDispGeneric[0].SetText( "SEIZED WEAPONS:" );
		
		// ステージデータ
		XLevelInfo levelInfo	= XGlobal.GetLevelInfo( XGlobal.m_world, XGlobal.m_level );
		
		// ボム表示数値
		int a;
		for ( a = 0; a < (int)XBOMB_TYPE.MAX; a++ )
		{
			// Counts come from the level's hidden-weapon table, the same table
			// _FindHiddenBombDisplayWidth and the update handler test.
			m_numDispBombList[a].SetNumber( levelInfo.m_bombHiddenCount[a] );
		}
		
		// 武器表示の横幅を調べる
		m_bombDisplayWidth		= _FindHiddenBombDisplayWidth( levelInfo );
		
		// フェードを初期化
		m_spriteFade.SetScaleY( 0.415f );
		// Band scale 0.415, fading in from alpha 0.
		m_spriteFade.SetAlpha( 0.0f );
		
		// サブステートを初期化する
		SetSubState( SUBSTATE.FADEIN_0 );

		// レイヤーフェードを表示する
		m_layerOverlayFadeRef.renderer.enabled = true;

		// レイヤーHUDを表示する
		m_layerOverlayHUDRef.renderer.enabled = true;
		
		// レイヤー数字を表示する
		m_layerOverlayNumberRef.renderer.enabled = true;
		
		// レイヤーアイコンを表示する
		m_layerOverlayIconRef.renderer.enabled = true;
		
		// 効果音再生：SE WeaponSeized
		m_gameManager.AudioManager.Play( "Sound/WeaponSeized" );
	}


	/**
	 * @brief   潜水艦１ステートレーション終了
	 * @date    Since 2013/06/12
	 */
	private void	StateExit_Submarine1()
	{
		// 次へボタンを非表示にする
		m_buttonNext.Show( false );
		
		// ジェネリック表示を初期化する
		ResetAllTextDispGeneric();
		
		// ボムスプライト非表示
		int d;
		for ( d = 0; d < (int)XBOMB_TYPE.MAX; d++ )
		{
			m_spriteBombLabelList[d].Show( false );
			m_spriteBombList[d].Show( false );
			m_numDispBombList[d].Show( false );
			m_numDispBombList[d].DoUpdateDisplay();
		}
		
		// レイヤーフェードを非表示にする
		m_layerOverlayFadeRef.renderer.enabled = false;

		// レイヤーHUDを非表示にする
		m_layerOverlayHUDRef.renderer.enabled = false;
		
		// レイヤー数字を非表示にする
		m_layerOverlayNumberRef.renderer.enabled = false;
	
		// レイヤーアイコンを非表示にする
		m_layerOverlayIconRef.renderer.enabled = false;
	}


	/**
	 * @brief   潜水艦１ステートレーションアップデート
	 * @date    Since 2013/06/12
	 */
	private void	StateUpdate_Submarine1( float deltaTime )
	{
		// デフォルトのフェード画面の位置
		Vector2	fadePos				= m_spriteFade.GetPos();

		// 時間の割合で
		float time					= 0.0f;
		
		// サブステートフェードイン
		if ( m_subState == SUBSTATE.FADEIN_0 )
		{
			// 時間の割合で
			time					= m_subStateTime / FADEIN_DURATION;
		
			// 補間してフェードの位置を出しましょう
			fadePos.x				= JTools.InterpolatePowerInv( m_gameManager.ScreenSize.x, 0.0f, 2, time );
		
			// アルファを補間してフェードを出しましょう
			float fadeAlpha			= JTools.InterpolateLinear( 0.0f, FADE_ALPHA, time );
			m_spriteFade.SetAlpha( fadeAlpha );
		}
		// サブステートフェードアウト
		else if ( m_subState == SUBSTATE.FADEOUT_0 )
		{
			// 時間の割合で
			time					= m_subStateTime / FADEOUT_DURATION;
		
			// 補間してフェードの位置を出しましょう
			fadePos.x				= JTools.InterpolatePower( 0.0f, -m_gameManager.ScreenSize.x, 2, time );

			// アルファを補間してフェードを出しましょう
			float fadeAlpha			= JTools.InterpolateLinear( FADE_ALPHA, 0.0f, time );
			m_spriteFade.SetAlpha( fadeAlpha );
		}
		
		// ジェネリックテキスト処理
		m_textDispGeneric[0].SetPos( fadePos );
		// The SEIZED WEAPONS heading sits 150 above center.
		m_textDispGeneric[0].ShiftPos( 0.0f, 150.0f );
		m_textDispGeneric[0].Show( true );
		m_textDispGeneric[0].DoUpdateDisplay();

		// ボム表示処理
		if ( m_bombDisplayWidth > 0.0f )
		{
			// ステージデータ
			XLevelInfo levelInfo	= XGlobal.GetLevelInfo( XGlobal.m_world, XGlobal.m_level );
		
			// 横座標は中央寄せに設定する
			float displayPos		= -m_bombDisplayWidth * 0.5f;
			
			// ボムラベルスプライトリストを処理する
			int d;
			// Like RANK_UP, this row starts exactly at −width/2 with no 8-unit shift; the level
			// info is fetched again each frame.
			for ( d = 0; d < (int)XBOMB_TYPE.MAX; d++ )
			{
				if ( levelInfo.m_bombHiddenCount[d] > 0 )
				{
					// ボムの位置
					displayPos			+= m_spriteBombList[d].VisualWidth * 0.5f;
					m_spriteBombList[d].SetPos( m_textDispGeneric[0].GetPos() );
					m_spriteBombList[d].ShiftPos( displayPos, -90.0f );
					m_spriteBombList[d].Show( true );
					
					// ボムラベルの位置
					m_spriteBombLabelList[d].SetPos( m_textDispGeneric[0].GetPos() );
					m_spriteBombLabelList[d].ShiftPos( displayPos, -161.0f );
					m_spriteBombLabelList[d].Show( true );
					
					// 数字の位置
					displayPos			+= m_spriteBombList[d].VisualWidth * 0.5f;
					displayPos			+= BOMBICON_MARGIN;
					m_numDispBombList[d].SetPos( m_textDispGeneric[0].GetPos() );
					m_numDispBombList[d].ShiftPos( displayPos, -90.0f );
					m_numDispBombList[d].Show( true );
					m_numDispBombList[d].DoUpdateDisplay();
					
					// ギャップ分を加える
					displayPos			+= m_numDispBombList[d].GetDisplayWidth();
					displayPos			+= BOMBDISPLAY_GAP;
				}
			}
		}

		// 「次へ」ボタンの位置と押下処理
		m_buttonNext.SetPos( fadePos );
		m_buttonNext.ShiftPosY( -(m_spriteFade.GetScaledSizeY() * 0.5f) + 84.0f );
		m_buttonNext.Show( true );
		m_buttonNext.Update( deltaTime );
		
		// サブステートのフェードイン
		if ( m_subState == SUBSTATE.FADEIN_0 )
		{
			// 時間の割合で
			if ( time >= 1.0f ) SetSubState( SUBSTATE.WAIT_0 ); //　サブステートをWAITに設定しておく
		}
		//サブステートのWAIT
		else if ( m_subState == SUBSTATE.WAIT_0 )
		{
			// 「次へ」ボタンを押したか？
			if ( m_buttonNext.IsClicked() || Input.GetKeyDown( KeyCode.Escape ) )
			{
				// サブステートをフェードアウトに設定しておく
				SetSubState( SUBSTATE.FADEOUT_0 );
			}
		}
		// サブステートフェードアウト
		else if ( m_subState == SUBSTATE.FADEOUT_0 )
		{
			// 時間の割合で
			if ( time >= 1.0f ) SetSubState( SUBSTATE.NONE ); // サブステートをなしに設定しておく
		}
	}




	/**
	 * @brief   レーダーステートレーション開始
	 * @date    Since 2013/06/18
	 */
	private void	StateEnter_Radar()
	{
		// フェードスプライトを初期化
		m_spriteFade.SetPosY( 0.0f );
		// Full-height band centered at y 0, starting transparent.
		m_spriteFade.SetScaleY( m_gameManager.ScreenSize.y / 960.0f );
		m_spriteFade.SetAlpha( 0.0f );

		// グリッド数
		int gridNum				= m_gameManager.GridManager.GetGridInfoCount();
		
		// グリッドサイズ
		float gridSize			= m_gameManager.GridManager.GridSize;
		
		// Y開始要素と終端
		m_sonarBarStartPosY		= m_gameManager.GridManager.GetGridInfoAt(0).m_worldPosCenter.y - gridSize;
		// The sweep runs from one grid size beyond the first grid entry's center to one grid size
		// beyond the last entry's, taking those two entries as the vertical ends of the board.
		m_sonarBarEndPosY		= m_gameManager.GridManager.GetGridInfoAt( gridNum-1 ).m_worldPosCenter.y + gridSize;
	
		// ソナーバーY開始要素
		m_spriteSonarBar.SetPosY( m_sonarBarStartPosY );

		// グリッドフェードイン
		m_gameManager.GridManager.StartFadeInRadarGrids();
		
		// サブステートを初期化する
		SetSubState( SUBSTATE.FADEIN_0 );
		
		// レイヤーフェードを表示する
		m_layerOverlayFadeRef.renderer.enabled = true;

		// レイヤーパーティクルを表示する
		m_layerOverlayParticleRef.renderer.enabled = true;
	}


	/**
	 * @brief   レーダーステートレーション終了
	 * @date    Since 2013/06/18
	 */
	private void	StateExit_Radar()
	{
		// スプライトフェードの位置を戻す
		m_spriteFade.SetPosY( -40.0f );
		
		// ソナーバースプライトを非表示にする
		m_spriteSonarBar.Show( false );
		
		// レイヤーフェードを非表示にする
		m_layerOverlayFadeRef.renderer.enabled = false;

		// レイヤーパーティクルを非表示にする
		m_layerOverlayParticleRef.renderer.enabled = false;
	}


	/**
	 * @brief   レーダーステートレーションアップデート
	 * @date    Since 2013/06/18
	 */
	private void	StateUpdate_Radar( float deltaTime )
	{
		// 時間の割合で
		float time				= 0.0f;
	
		// サブステートフェードイン
		if ( m_subState == SUBSTATE.FADEIN_0 )
		{
			// 時間の割合で
			time					= m_subStateTime / 0.2f;

			// 画面を黒くフェードする背景を表示
			float fadeAlpha			= JTools.InterpolateLinear( 0.0f, 0.6f, time );
			// The band darkens to 0.6 over 0.2 s, lighter than the 0.75 the panels use.
			m_spriteFade.SetAlpha( fadeAlpha );
		}
		// カスタムステートレーダースキャン
		else if ( m_subState == SUBSTATE.CUSTOM_0 || m_subState == SUBSTATE.CUSTOM_1 )
		{
			// 補間フェードイン透明度
			float alpha				= 1.0f;
			// The bar's alpha eases in over the first 0.5 s and out after 4.5 s of each 5 s pass:
			// at 4.75 s the fade-out ratio is 0.5.
			if ( m_subStateTime < 0.5f )
			{
				// フェードイン
				float time1			= m_subStateTime / 0.5f;
				alpha				= JTools.InterpolateSin( 0.0f, 1.0f, time1 );
			}
			else if ( m_subStateTime > 4.5f )
			{
				// フェードアウト
				float time1			= ( m_subStateTime - 4.5f ) / 0.5f;
				alpha				= JTools.InterpolateSinInv( 1.0f, 0.0f, time1 );
			}


			// ソナーバーを動かす
			time					= m_subStateTime / 5.0f;
			
			// ソナーバーの前の座標Y
			float lastPosY			= m_spriteSonarBar.GetPos().y;
			
			// ソナーバーの位置を補間
			float posY				= 0.0f;
			// CUSTOM_0 moves the bar from start to end and CUSTOM_1 back again, each over 5 s, so
			// the radar lasts 0.2 + 5 + 5 + 0.2 = 10.4 s.
			if ( m_subState == SUBSTATE.CUSTOM_0 )
			{
				posY				= JTools.InterpolateLinear( m_sonarBarStartPosY, m_sonarBarEndPosY, time );
			}
			else
			{
				posY				= JTools.InterpolateLinear( m_sonarBarEndPosY, m_sonarBarStartPosY, time );
			}
		
			// 座標とアルファを設定しておく
			m_spriteSonarBar.SetPosY( posY );
			m_spriteSonarBar.SetAlpha( alpha );		// GLOBAL FADING
			m_spriteSonarBar.Show( true );


			// 当スコープ内にいる船のリングパーティクルを生成
			// 音波の描画範囲
			float			sonarStart	= JTools.MinF( lastPosY, posY );
			// The span between last frame's bar Y and this frame's is the strip swept in this
			// frame.
			float			sonarEnd	= JTools.MaxF( lastPosY, posY );

			// リングパーティクルの生成
			int gridNum				= m_gameManager.GridManager.GetGridInfoCount();
			int b;
			// A ring is created for each ship cell whose center lies in (start, end]; the open
			// lower bound keeps a cell on a frame boundary from being pinged twice in one pass, so
			// each ship is pinged once going down and once coming back.
			for ( b = 0; b < gridNum; b++ )
			{
				// グリッド情報を参照取得
				XGridInfo	grid	= m_gameManager.GridManager.GetGridInfoAt( b );
				
				// 船があり音波の描画範囲内にある？
				if ( grid.ShipType != XSHIP_TYPE.NONE
					 && grid.m_worldPosCenter.y > sonarStart
					 && grid.m_worldPosCenter.y <= sonarEnd )
				{
					// 船の位置にリングパーティクルを生成
					m_gameManager.ParticleManager.CreateSonarRing( grid.m_worldPosCenter );
				}
			}
		}
		// サブステートフェードアウト
		else if ( m_subState == SUBSTATE.FADEOUT_0 )
		{
			// 時間の割合で
			time					= m_subStateTime / 0.2f;

			// 画面を黒くフェードする背景を表示
			float fadeAlpha			= JTools.InterpolateLinear( 0.6f, 0.0f, time );
			m_spriteFade.SetAlpha( fadeAlpha );
		}
		
		
		// サブステートフェードイン
		if ( m_subState == SUBSTATE.FADEIN_0 )
		{
			// 時間の割合で
			if ( time >= 1.0f ) SetSubState( SUBSTATE.CUSTOM_0 ); // サブステートをカスタムに設定しておく
		}
		//サブステートカスタム
		else if ( m_subState == SUBSTATE.CUSTOM_0 )
		{
			// 時間の割合で
			if ( time >= 1.0f ) SetSubState( SUBSTATE.CUSTOM_1 ); // サブステートをカスタムに設定しておく
		}
		//サブステートカスタム
		else if ( m_subState == SUBSTATE.CUSTOM_1 )
		{
			// 時間の割合で
			if ( time >= 1.0f )
			{
				//グリッドフェードアウト
				m_gameManager.GridManager.StartFadeOutRadarGrids();
				
				// サブステートをフェードアウトに設定しておく
				SetSubState( SUBSTATE.FADEOUT_0 );
			}
		}
		// サブステートフェードアウト
		else if ( m_subState == SUBSTATE.FADEOUT_0 )
		{
			// 時間の割合で
			if ( time >= 1.0f ) SetSubState( SUBSTATE.NONE ); // サブステートをなしに設定しておく
		}
	}


	/**
	 * @brief   クイットステートレーション開始
	 * @date    Since 2013/06/21
	 */
	private void	StateEnter_Quit()
	{
		// リターンコードをリセット
		m_result				= RESULT.NONE;
	
		// ジェネリックテキスト
		m_textDispGeneric[0].SetText( "DO YOU WANT TO QUIT THE GAME?" );

		// フェードを初期化
		m_spriteFade.SetScaleY( ( FADE_ALPHA - 0.05f ) * 0.5f );
		// Band scale (0.75 − 0.05) × 0.5 = 0.35, fading in from alpha 0.
		m_spriteFade.SetAlpha( 0.0f );
		
		// サブステートを初期化する
		SetSubState( SUBSTATE.FADEIN_0 );
		
		// レイヤーフェードを表示する
		m_layerOverlayFadeRef.renderer.enabled = true;
		
		// レイヤーHUDを表示する
		m_layerOverlayHUDRef.renderer.enabled = true;
		
		// レイヤー数字を表示する
		m_layerOverlayNumberRef.renderer.enabled = true;
	}


	/**
	 * @brief   クイットステートレーション終了
	 * @date    Since 2013/06/21
	 */
	private void	StateExit_Quit()
	{
		// クイットを非表示にする
		m_spriteTextQuit.Show( false );
		
		// OKボタンを非表示にする
		m_buttonOK.Show( false );
		
		// Cancelボタンを非表示にする
		m_buttonCancel.Show( false );
		
		// ジェネリック表示を初期化する
		ResetAllTextDispGeneric();
		
		// レイヤーフェードを非表示にする
		m_layerOverlayFadeRef.renderer.enabled = false;

		// レイヤーHUDを非表示にする
		m_layerOverlayHUDRef.renderer.enabled = false;
		
		// レイヤー数字を非表示にする
		m_layerOverlayNumberRef.renderer.enabled = false;
	}


	/**
	 * @brief   クイットステートレーションアップデート
	 * @date    Since 2013/06/21
	 */
	private void	StateUpdate_Quit( float deltaTime )
	{
		// デフォルトのフェード画面の位置
		Vector2	fadePos				= m_spriteFade.GetPos();
	
		// 時間の割合で
		float time					= 0.0f;
		
		// サブステートフェードイン
		if ( m_subState == SUBSTATE.FADEIN_0 )
		{
			// 時間の割合で
			time					= m_subStateTime / FADEIN_DURATION;
		
			// 補間してフェードの位置を出しましょう
			fadePos.x				= JTools.InterpolatePowerInv( m_gameManager.ScreenSize.x, 0.0f, 2, time );
			
			// アルファを補間してフェードを出しましょう
			float fadeAlpha			= JTools.InterpolateLinear( 0.0f, FADE_ALPHA, time );
			m_spriteFade.SetAlpha( fadeAlpha );
		}
		// サブステートフェードアウト
		else if ( m_subState == SUBSTATE.FADEOUT_0 )
		{
			// 時間の割合で
			time					= m_subStateTime / FADEOUT_DURATION;
		
			// 補間してフェードの位置を出しましょう
			fadePos.x				= JTools.InterpolatePower( 0.0f, -m_gameManager.ScreenSize.x, 2, time );

			// アルファを補間してフェードを出しましょう
			float fadeAlpha			= JTools.InterpolateLinear( FADE_ALPHA, 0.0f, time );
			m_spriteFade.SetAlpha( fadeAlpha );
		}
		
		// クイットテキストの位置
		m_spriteTextQuit.SetPos( fadePos );
		// The QUIT title sits 110 and the question 37 above center; OK goes 110 left and Cancel
		// 110 right of center, both 84 above the band's bottom edge.
		m_spriteTextQuit.ShiftPosY( 110.0f );
		m_spriteTextQuit.Show( true );

		// ジェネリックテキスト処理
		m_textDispGeneric[0].SetPos( fadePos );
		m_textDispGeneric[0].ShiftPosY( 37.0f );
		m_textDispGeneric[0].Show( true );
		m_textDispGeneric[0].DoUpdateDisplay();
		
		// OKボタンの位置と押下処理
		m_buttonOK.SetPos( fadePos );
		m_buttonOK.ShiftPos( -110.0f, -(m_spriteFade.GetScaledSizeY() * 0.5f) + 84.0f );
		m_buttonOK.Show( true );
		m_buttonOK.Update( deltaTime );
		
		// Cancelボタンの位置と押下処理
		m_buttonCancel.SetPos( fadePos );
		m_buttonCancel.ShiftPos( 110.0f, -(m_spriteFade.GetScaledSizeY() * 0.5f) + 84.0f );
		m_buttonCancel.Show( true );
		m_buttonCancel.Update( deltaTime );
		
		// サブステートのフェードイン
		if ( m_subState == SUBSTATE.FADEIN_0 )
		{
			// 時間の割合で
			if ( time >= 1.0f )
			{
				// サブステートをWAITに設定しておく
				SetSubState( SUBSTATE.WAIT_0 );
			}
		}
		// サブステートのWAIT
		else if ( m_subState == SUBSTATE.WAIT_0 )
		{
			// OK判定
			if ( m_buttonOK.IsClicked() || Input.GetKeyDown( KeyCode.Escape ) )
			{
				// リターンコードをOKにセットしておきます
				m_result			= RESULT.OK;
			}
			// キャンセル判定
			else if ( m_buttonCancel.IsClicked() )
			{
				// リターンコードをキャンセルにセットしておきます
				m_result			= RESULT.CANCEL;
			}
			
			//リターンコード判定
			if ( m_result != RESULT.NONE )
			{
				// サブステートをフェードアウトに設定しておく
				SetSubState( SUBSTATE.FADEOUT_0 );
			}
		}
		// サブステートフェードアウト
		else if ( m_subState == SUBSTATE.FADEOUT_0 )
		{
			// 時間の割合で
			if ( time >= 1.0f ) SetSubState( SUBSTATE.NONE ); // サブステートをなしに設定しておく
		}
	}


	/**
	 * @brief   チュートリアルステートレーション開始
	 * @date    Since 2013/12/25
	 */
	private void	StateEnter_Tutorial()
	{
		int a;
		// Every bubble starts fading in at once; the state stays in WAIT_0 until the player skips
		// it.
		for ( a = 0; a < NUM_TUTORIALBUBBLES; a++ )
		{
			m_spriteTutorialBubbles[a].StartFadeIn();
		}
	
		// レイヤーチュートリアルを表示する
		m_layerOverlayTutorialRef.renderer.enabled = true;
		
		// サブステートを初期化する
		SetSubState( SUBSTATE.WAIT_0 );
	}


	/**
	 * @brief   チュートリアルステートレーション終了
	 * @date    Since 2013/12/25
	 */
	private void	StateExit_Tutorial()
	{
		// レイヤーチュートリアルを非表示にする
		m_layerOverlayTutorialRef.renderer.enabled = false;
	}


	/**
	 * @brief   チュートリアルステートレーションアップデート
	 * @date    Since 2013/12/25
	 */
	private void	StateUpdate_Tutorial( float deltaTime )
	{
		// スキップ可能フラグ
		bool bSkipState				= true;
	
		// チュートリアルの吹き出しスプライトを処理する
		int a;
		// The tutorial can be dismissed only when every bubble reports done; a touch or Escape
		// before then is ignored rather than remembered.
		for ( a = 0; a < NUM_TUTORIALBUBBLES; a++ )
		{
			// 吹き出しを表示
			m_spriteTutorialBubbles[a].Show( true );
			
			// 吹き出しを更新
			m_spriteTutorialBubbles[a].Update( deltaTime );
			
			// 吹き出しのフェードインが完了していなければスキップできない
			if ( m_spriteTutorialBubbles[a].IsDone() == false ) bSkipState = false;
		}
		
		// 画面をタップでスキップする
		if ( bSkipState == true )
		{
			// フィンガータップ／Escape
			if ( m_gameManager.Input.Touched || Input.GetKeyDown( KeyCode.Escape ) )
			{
				// サブステートをなしに設定しておく
				SetSubState( SUBSTATE.NONE );
			}
		}
	}
	
	

	/**
	 * @brief   広告ステートレーション開始
	 * @date    Since 2014/11/21
	 */
	private void	StateEnter_MyOwnAd()
	{
		// フェードを初期化
		m_spriteFade.SetPosY( 0.0f );
		m_spriteFade.SetScaleY( m_gameManager.ScreenSize.y / 960.0f );
		// Full-height band, like LEVEL_START, with the ad sliding in from the right.
		m_spriteFade.SetAlpha( 0.0f );
		
		// サブステートをフェードインに設定
		SetSubState( SUBSTATE.FADEIN_0 );

		// レイヤーフェードを表示する
		m_layerOverlayFadeRef.renderer.enabled = true;
		
		// レイヤー広告を表示する
		m_layerOverlayAdRef.renderer.enabled = true;
		
		// 広告画像を設定します
		int adIndex	= XGlobal.TotalGamesPlayed() / XGlobal.AD_FREQUENCY % 2;
		// Switches the ad every AD_FREQUENCY games: integer division, then modulo 2, so with a
		// frequency of 3, games 0 to 2 pick frame 0, games 3 to 5 frame 1 and games 6 to 8 frame 0
		// again. The same index picks the matching link.
		m_buttonAdScreen.SetUVFrameIndex( adIndex );

		// 広告リンクを取得する
		if ( adIndex == 1 ) m_adLink = AD_LINK1;
		else m_adLink = AD_LINK0;
	}


	/**
	 * @brief   広告ステートレーション終了
	 * @date    Since 2014/11/21
	 */
	private void	StateExit_MyOwnAd()
	{
		// 広告表示を非表示にして
		m_buttonAdScreen.Show( false );
		
		// 広告を閉じるボタンを非表示にする
		m_buttonAdClose.Show( false );
		
		// レイヤーフェードを非表示にする
		m_layerOverlayFadeRef.renderer.enabled = false;
		
		// レイヤー広告を非表示にする
		m_layerOverlayAdRef.renderer.enabled = false;
	}


	/**
	 * @brief   広告ステートレーションアップデート
	 * @date    Since 2014/11/21
	 */
	private void	StateUpdate_MyOwnAd( float deltaTime )
	{
		// デフォルトのフェード画面の位置
		Vector2	fadePos				= m_spriteFade.GetPos();
	
		// 時間の割合で
		float time					= 0.0f;
		
		// サブステートフェードイン
		if ( m_subState == SUBSTATE.FADEIN_0 )
		{
			// 時間の割合で
			time					= m_subStateTime / FADEIN_DURATION;
		
			// 補間してフェードの位置を出しましょう
			fadePos.x				= JTools.InterpolatePowerInv( m_gameManager.ScreenSize.x, 0.0f, 2, time );
			
			// アルファを補間してフェードを出しましょう
			float fadeAlpha			= JTools.InterpolateLinear( 0.0f, FADE_ALPHA, time );
			m_spriteFade.SetAlpha( fadeAlpha );
		}
		// サブステートフェードアウト
		else if ( m_subState == SUBSTATE.FADEOUT_0 )
		{
			// 時間の割合で
			time					= m_subStateTime / FADEOUT_DURATION;
		
			// 補間してフェードの位置を出しましょう
			fadePos.x				= JTools.InterpolatePower( 0.0f, -m_gameManager.ScreenSize.x, 2, time );

			// アルファを補間してフェードを出しましょう
			float fadeAlpha			= JTools.InterpolateLinear( FADE_ALPHA, 0.0f, time );
			m_spriteFade.SetAlpha( fadeAlpha );
		}
		
		// 広告スプライト
		m_buttonAdScreen.SetPos( fadePos );
		// The ad image itself slides with fadePos while the band only fades.
		m_buttonAdScreen.Show( true );
		m_buttonAdScreen.Update( deltaTime );
		
		// 広告を閉じるボタンのコントロール
		m_buttonAdClose.SetPos( m_buttonAdScreen.GetPos() );
		// The close button is inset 16 from the ad's top-left corner: at the built 512 × 684 size
		// and scale 1 that is 240 left and 326 up from the ad's center.
		m_buttonAdClose.ShiftPos( m_buttonAdScreen.GetScaledSizeX() * -0.5f + 16.0f, m_buttonAdScreen.GetScaledSizeY() * 0.5f - 16.0f );
		m_buttonAdClose.Show( true );
		// Both buttons are updated before the WAIT_0 checks; close is tested first, so if both
		// report a click in the same frame the ad closes, and opening the link leaves the ad on
		// screen.
		m_buttonAdClose.Update( deltaTime );

		// サブステートのフェードイン
		if ( m_subState == SUBSTATE.FADEIN_0 )
		{
			// 時間の割合で
			if ( time >= 1.0f ) SetSubState( SUBSTATE.WAIT_0 );	//　サブステートをWAITに設定しておく
		}
		//サブステートWAIT
		else if ( m_subState == SUBSTATE.WAIT_0 )
		{
			// 広告を閉じるタッチしているか？
			if ( m_buttonAdClose.IsClicked() )
			{
				// サブステートをフェードアウトに設定しておく
				SetSubState( SUBSTATE.FADEOUT_0 );
			}
			// 広告スクリーンをタッチしているか？
			else if ( m_buttonAdScreen.IsClicked() )
			{
				// 広告リンクを開く
				Application.OpenURL( m_adLink );
			}
		}
		// サブステートフェードアウト
		else if ( m_subState == SUBSTATE.FADEOUT_0 )
		{
			// 時間の割合で
			if ( time >= 1.0f ) SetSubState( SUBSTATE.NONE );	//　サブステートをなしに設定しておく
		}
	}





	/**
	 * @brief   デバッグステートレーション開始
	 * @date    Since 2013/07/02
	 */
	private void	StateEnter_Debug()
	{
		// リセット・リターン・コード
		m_result				= RESULT.NONE;
	
		// デバッグ０
		m_textDispGeneric[0].SetText( "MISSION COMPLTE" );
		// Rows are left-aligned for the menu; ResetAllTextDispGeneric restores center alignment on
		// exit.
		m_textDispGeneric[0].SetAlign( JTextDisplay.ALIGN.LEFT );
		
		// デバッグ１
		m_textDispGeneric[1].SetText( "GAME OVER" );
		m_textDispGeneric[1].SetAlign( JTextDisplay.ALIGN.LEFT );
		
		// デバッグ２
		m_textDispGeneric[2].SetText( "JUMP TO LAST MISSION" );
		m_textDispGeneric[2].SetAlign( JTextDisplay.ALIGN.LEFT );

		// デバッグ３
		m_textDispGeneric[3].SetText( "SHIPS SUNK THIS GAME:" );
		m_textDispGeneric[3].SetAlign( JTextDisplay.ALIGN.LEFT );
		
		// Sunk Ships
		m_numDispGeneric[3].SetColor( XGlobal.COLOR_YELLOW );
		m_numDispGeneric[3].SetAlign( JTextDisplay.ALIGN.LEFT );

		// デバッグ
		m_textDispGeneric[4].SetText( "RESET TUTORIAL FLAG" );
		m_textDispGeneric[4].SetAlign( JTextDisplay.ALIGN.LEFT );
		
		// デバッグ
		m_textDispGeneric[5].SetText( "RESET MEDAL FLAG" );
		m_textDispGeneric[5].SetAlign( JTextDisplay.ALIGN.LEFT );

		// CameraShake Big
		m_textDispGeneric[6].SetText( "Camera Shake Big" );
		m_textDispGeneric[6].SetAlign( JTextDisplay.ALIGN.LEFT );
	
		// CameraShake Small
		m_textDispGeneric[7].SetText( "Camera Shake Small" );
		m_textDispGeneric[7].SetAlign( JTextDisplay.ALIGN.LEFT );

		
		
		
		
		// フェードを初期化
		m_spriteFade.SetPosY( 0.0f );
		// Full-height band shown at once at a light 0.3 alpha with no fade; the exit handler
		// returns the alpha to 0.
		m_spriteFade.SetScaleY( 1.0f );
		m_spriteFade.SetAlpha( 0.3f );

		// レイヤーフェードを表示する
		m_layerOverlayFadeRef.renderer.enabled = true;

		// レイヤーHUDを表示する
		m_layerOverlayHUDRef.renderer.enabled = true;
		
		// レイヤー数字を表示する
		m_layerOverlayNumberRef.renderer.enabled = true;
		
		// サブステートを初期化する
		SetSubState( SUBSTATE.WAIT_0 );
	}


	/**
	 * @brief   デバッグステートレーション終了
	 * @date    Since 2013/06/12
	 */
	private void	StateExit_Debug()
	{
		// スプライトフェードの位置を戻す
		m_spriteFade.SetPosY( -40.0f );
		
		// フェードのアルファを初期値にリセットする
		m_spriteFade.SetAlpha( 0.0f );
		
		// キャンセルボタンを非表示にする
		m_buttonCancel.Show( false );
		
		// ジェネリック表示を初期化する
		ResetAllTextDispGeneric();
		
		// テストボタンを非表示にする
		int a;
		// The test buttons exist only when XGlobal.DEBUG is true, so the DEBUG state may only be
		// entered in that case.
		for ( a = 0; a < NUM_TESTBUTTONS; a++ )m_buttonTest[a].Show( false );
		
		// レイヤーフェードを非表示にする
		m_layerOverlayFadeRef.renderer.enabled = false;

		// レイヤーHUDを非表示にする
		m_layerOverlayHUDRef.renderer.enabled = false;
		
		// レイヤー数字を非表示にする
		m_layerOverlayNumberRef.renderer.enabled = false;
	}


	/**
	 * @brief   デバッグステートレーションアップデート
	 * @date    Since 2013/07/02
	 */
	private void	StateUpdate_Debug( float deltaTime )
	{
		// デフォルトのX座標とY座標
		float	posX				= -220.0f;
		// Rows step down 64 from y 400: buttons at 400, 336, 272, 208, 144, 80, 16 and −48, each
		// with its label 60 to the right.
		float	posY				= 400.0f;
		
		// テスト０
		{
			// 位置
			m_buttonTest[0].SetPos( posX, posY );
			m_buttonTest[0].Show( true );
			m_buttonTest[0].Update( deltaTime );
				
			// ラベル
			m_textDispGeneric[0].SetPos( posX + 60.0f, posY );
			m_textDispGeneric[0].Show( true );
			m_textDispGeneric[0].DoUpdateDisplay();
		}
		
		posY				-= 64.0f;
		
		// テスト１
		{
			// 位置
			m_buttonTest[1].SetPos( posX, posY );
			m_buttonTest[1].Show( true );
			m_buttonTest[1].Update( deltaTime );
				
			// ラベル
			m_textDispGeneric[1].SetPos( posX + 60.0f, posY );
			m_textDispGeneric[1].Show( true );
			m_textDispGeneric[1].DoUpdateDisplay();
		}

		posY				-= 64.0f;
		
		// テスト２
		{
			// 位置
			m_buttonTest[2].SetPos( posX, posY );
			m_buttonTest[2].Show( true );
			m_buttonTest[2].Update( deltaTime );
				
			// ラベル
			m_textDispGeneric[2].SetPos( posX + 60.0f, posY );
			m_textDispGeneric[2].Show( true );
			m_textDispGeneric[2].DoUpdateDisplay();
		}

		posY				-= 64.0f;
		
		// テスト３
		{
			// 位置
			m_buttonTest[3].SetPos( posX, posY );
			m_buttonTest[3].Show( true );
			m_buttonTest[3].Update( deltaTime );
				
			// ラベル
			m_textDispGeneric[3].SetPos( posX + 60.0f, posY );
			m_textDispGeneric[3].Show( true );
			m_textDispGeneric[3].DoUpdateDisplay();
			
			// Sunk Ships
			m_numDispGeneric[3].SetPos( m_textDispGeneric[3].GetPos() );
			// The ships-sunk count follows its label and is refreshed every frame, so button 3's
			// +20 shows at once.
			m_numDispGeneric[3].ShiftPosX( m_textDispGeneric[3].GetDisplayWidth() );
			m_numDispGeneric[3].SetNumber( XGlobal.m_numShipsSunkGame );
			m_numDispGeneric[3].Show( true );
			m_numDispGeneric[3].DoUpdateDisplay();
		}

		posY				-= 64.0f;
		
		// テスト４
		{
			// 位置
			m_buttonTest[4].SetPos( posX, posY );
			m_buttonTest[4].Show( true );
			m_buttonTest[4].Update( deltaTime );
				
			// ラベル
			m_textDispGeneric[4].SetPos( posX + 60.0f, posY );
			m_textDispGeneric[4].Show( true );
			m_textDispGeneric[4].DoUpdateDisplay();
		}

		posY				-= 64.0f;
		
		// テスト５
		{
			// 位置
			m_buttonTest[5].SetPos( posX, posY );
			m_buttonTest[5].Show( true );
			m_buttonTest[5].Update( deltaTime );
				
			// ラベル
			m_textDispGeneric[5].SetPos( posX + 60.0f, posY );
			m_textDispGeneric[5].Show( true );
			m_textDispGeneric[5].DoUpdateDisplay();
		}

		posY				-= 64.0f;
		
		// テスト６
		{
			// 位置
			m_buttonTest[6].SetPos( posX, posY );
			m_buttonTest[6].Show( true );
			m_buttonTest[6].Update( deltaTime );
				
			// ラベル
			m_textDispGeneric[6].SetPos( posX + 60.0f, posY );
			m_textDispGeneric[6].Show( true );
			m_textDispGeneric[6].DoUpdateDisplay();
		}

		posY				-= 64.0f;
		
		// テスト７
		{
			// 位置
			m_buttonTest[7].SetPos( posX, posY );
			m_buttonTest[7].Show( true );
			m_buttonTest[7].Update( deltaTime );
				
			// ラベル
			m_textDispGeneric[7].SetPos( posX + 60.0f, posY );
			m_textDispGeneric[7].Show( true );
			m_textDispGeneric[7].DoUpdateDisplay();
		}
		
		// Cancelボタンの位置と押下処理
		m_buttonCancel.SetPos( 0.0f, 0.0f );
		// Cancel sits at (−240, −400), independent of the band. Only buttons 0 to 2 and Cancel or
		// Escape set a result and end the sequence; buttons 3 to 7 act at once and leave the menu
		// open, and the else-if chain handles at most one button per frame.
		m_buttonCancel.ShiftPos( -240.0f, -400.0f );
		m_buttonCancel.Show( true );
		m_buttonCancel.Update( deltaTime );
		
		// サブステートのWAIT
		if ( m_subState == SUBSTATE.WAIT_0 )
		{
			// テスト
			if ( m_buttonTest[0].IsClicked() )
			{
				// リターンコードをデバッグコンプリートにセットしておく
				m_result		= RESULT.DEBUG_COMPLETE;
			}
			// テスト
			else if ( m_buttonTest[1].IsClicked() )
			{
				// リターンコードをデバッグゲームオーバーにセットしておく
				m_result		= RESULT.DEBUG_GAMEOVER;
			}
			// テスト
			else if ( m_buttonTest[2].IsClicked() )
			{
				// リターンコードをデバッグラストミッションにセットしておく
				m_result		= RESULT.DEBYG_LASTMISSION;
			}
			// テスト
			else if ( m_buttonTest[3].IsClicked() )
			{
				// 沈没数を加算
				XGlobal.m_numShipsSunkGame	+= 20;
			}
			// テスト
			else if ( m_buttonTest[4].IsClicked() )
			{
				// チュートリアルフラグをリセットする
				XGlobal.m_bTutorial		= 1;
			}
			// テスト
			else if ( m_buttonTest[5].IsClicked() )
			{
				// メダル受賞フラグをリセットする
				XGlobal.m_medalAwarded[XGlobal.m_world]		= 0;
			}
			// テスト
			else if ( m_buttonTest[6].IsClicked() )
			{
				// CameraShake Big
				m_gameManager.StartCameraShakeBig();
			}
			// テスト
			else if ( m_buttonTest[7].IsClicked() )
			{
				// CameraShake Small
				m_gameManager.StartCameraShakeSmall();
			}
			// キャンセルボタンの判定
			else if ( m_buttonCancel.IsClicked() || Input.GetKeyDown( KeyCode.Escape ) )
			{
				// リターンコードをキャンセルにセットしておく
				m_result		= RESULT.CANCEL;
			}
			
			//リターンコードの判定
			if ( m_result != RESULT.NONE )
			{
				// サブステートをなしに設定しておく
				SetSubState( SUBSTATE.NONE );
			}
		}
	}




	/**
	 * @brief   サブステートの設定
	 * @date    Since 2013/06/12
	 */
	private void	SetSubState( SUBSTATE newSubState )
	{
		// サブステートの切り替え
		m_subState					= newSubState;
		
		// サブステートタイマーをリセット
		m_subStateTime				= 0.0f;
		
		// サブステートの切り替わり時に１回だけ発生するコードに使用
		m_bSubStateChangeFlag		= true;
	}
	
	
	/**
	 * @brief   スプライト構築
	 * @date    Since 2013/06/16
	 */
	private void	BuildSprites()
	{
		// フェードスプライト構築
		m_spriteFade				= new JSprite( m_gameManager );
		// The band is screen-wide and ScreenSize.x / ASPECTRATIO_MAX tall before any SetScaleY,
		// starts transparent at y −40, and is the sprite every panel fade drives.
		m_spriteFade.Create( "SpriteManager_OverlayFade" );
		m_spriteFade.SetPixelPerfect( false );
		m_spriteFade.SetSize( m_gameManager.ScreenSize.x, m_gameManager.ScreenSize.x / JSceneManager.ASPECTRATIO_MAX );
		m_spriteFade.SetAlpha( 0.0f );
		m_spriteFade.SetPosY( -40.0f );
		
		// キャンペーンテキスト構築
		m_spriteTextCampaign		= new JSprite( m_gameManager );
		m_spriteTextCampaign.Create( "SpriteManager_OverlayHUD" );
		m_spriteTextCampaign.SetPixelPerfect( false );
		// Title texts are cut from the HUD sheet by UV position and size and drawn at the size of
		// their UV rectangle.
		m_spriteTextCampaign.SetUVPos( 160, 896 );
		m_spriteTextCampaign.SetUVSize( 288, 64 );
		m_spriteTextCampaign.SetSize( 288.0f, 64.0f );
		m_spriteTextCampaign.Show( false );
		
		// ミッションテキスト構築
		m_spriteTextMission			= new JSprite( m_gameManager );
		m_spriteTextMission.Create( "SpriteManager_OverlayHUD" );
		m_spriteTextMission.SetPixelPerfect( false );
		m_spriteTextMission.SetUVPos( 332, 960 );
		m_spriteTextMission.SetUVSize( 232, 64 );		// MISSION
		m_spriteTextMission.SetSize( 232.0f, 64.0f );
		m_spriteTextMission.Show( false );
		
		// Completedテキスト構築
		m_spriteTextComplete		= new JSprite( m_gameManager );
		m_spriteTextComplete.Create( "SpriteManager_OverlayHUD" );
		m_spriteTextComplete.SetPixelPerfect( false );
		m_spriteTextComplete.SetUVPos( 256, 832 );
		m_spriteTextComplete.SetUVSize( 320, 64 );		// MISSION COMPLETED
		m_spriteTextComplete.SetSize( 320.0f, 64.0f );
		m_spriteTextComplete.Show( false );
		
		// Completedテキスト構築
		m_spriteTextCompleteG		= new JSprite( m_gameManager );
		m_spriteTextCompleteG.Create( "SpriteManager_OverlayHUD" );
		m_spriteTextCompleteG.SetPixelPerfect( false );
		m_spriteTextCompleteG.SetUVPos( 448, 896 );
		m_spriteTextCompleteG.SetUVSize( 320, 64 );
		m_spriteTextCompleteG.SetSize( 320.0f, 64.0f );
		m_spriteTextCompleteG.Show( false );
		
		// Submarineテキスト構築
		m_spriteTextSubmarine		= new JSprite( m_gameManager );
		m_spriteTextSubmarine.Create( "SpriteManager_OverlayHUD" );
		m_spriteTextSubmarine.SetPixelPerfect( false );
		m_spriteTextSubmarine.SetUVPos( 0, 704 );
		m_spriteTextSubmarine.SetUVSize( 576, 64 );
		m_spriteTextSubmarine.SetSize( 576.0f, 64.0f );
		m_spriteTextSubmarine.Show( false );
		
		// Discoveredテキスト構築
		m_spriteTextDiscovered		= new JSprite( m_gameManager );
		m_spriteTextDiscovered.Create( "SpriteManager_OverlayHUD" );
		m_spriteTextDiscovered.SetPixelPerfect( false );
		m_spriteTextDiscovered.SetUVPos( 160, 576 );
		m_spriteTextDiscovered.SetUVSize( 352, 64 );
		m_spriteTextDiscovered.SetSize( 352.0f, 64.0f );
		m_spriteTextDiscovered.Show( false );
		
		// ゲームオーバーテキスト構築
		m_spriteTextGameOver		= new JSprite( m_gameManager );
		m_spriteTextGameOver.Create( "SpriteManager_OverlayHUD" );
		m_spriteTextGameOver.SetPixelPerfect( false );
		m_spriteTextGameOver.SetUVPos( 0, 960 );
		m_spriteTextGameOver.SetUVSize( 320, 64 );		// GAME OVER
		m_spriteTextGameOver.SetSize( 320.0f, 64.0f );
		m_spriteTextGameOver.Show( false );
		
		// おめでとうテキスト構築
		m_spriteTextCongra			= new JSprite( m_gameManager );
		m_spriteTextCongra.Create( "SpriteManager_OverlayHUD" );
		m_spriteTextCongra.SetPixelPerfect( false );
		m_spriteTextCongra.SetUVPos( 480, 640 );
		m_spriteTextCongra.SetUVSize( 544, 64 );		// CONGRATULATIONS
		m_spriteTextCongra.SetSize( 544.0f, 64.0f );
		m_spriteTextCongra.Show( false );

		// RANK UPテキスト構築
		m_spriteTextRankUp			= new JSprite( m_gameManager );
		m_spriteTextRankUp.Create( "SpriteManager_OverlayHUD" );
		m_spriteTextRankUp.SetPixelPerfect( false );
		m_spriteTextRankUp.SetUVPos( 320, 768 );
		m_spriteTextRankUp.SetUVSize( 256, 64 );		// RANK UP
		m_spriteTextRankUp.SetSize( 256.0f, 64.0f );
		m_spriteTextRankUp.Show( false );
		
		// 受賞テキスト構築
		m_spriteTextAward			= new JSprite( m_gameManager );
		m_spriteTextAward.Create( "SpriteManager_OverlayHUD" );
		m_spriteTextAward.SetPixelPerfect( false );
		m_spriteTextAward.SetUVPos( 576, 832 );
		m_spriteTextAward.SetUVSize( 224, 64 );		// AWARD
		m_spriteTextAward.SetSize( 224.0f, 64.0f );
		m_spriteTextAward.Show( false );
		
		// クイットテキスト構築
		m_spriteTextQuit			= new JSprite( m_gameManager );
		m_spriteTextQuit.Create( "SpriteManager_OverlayHUD" );
		m_spriteTextQuit.SetPixelPerfect( false );
		m_spriteTextQuit.SetUVPos( 0, 768 );
		m_spriteTextQuit.SetUVSize( 320, 64 );
		m_spriteTextQuit.SetSize( 320.0f, 64.0f );
		m_spriteTextQuit.Show( false );
		
		// 潜水艦絵
		m_spritePicSubmarine		= new JSprite( m_gameManager );
		m_spritePicSubmarine.Create( "SpriteManager_OverlayPicSub" );
		m_spritePicSubmarine.SetPixelPerfect( false );
		m_spritePicSubmarine.SetScale( 1.0f );
		m_spritePicSubmarine.Show( false );

		// クリアー写真
		m_spritePicComplete			= new JSprite( m_gameManager );
		m_spritePicComplete.Create( "SpriteManager_OverlayPicComp" );
		m_spritePicComplete.SetPixelPerfect( false );
		m_spritePicComplete.SetSize( 512.0f, 512.0f );
		m_spritePicComplete.Show( false );
		
		// 潜水艦フラッシュ１
		m_spriteSubmarineFlash0		= new JSprite( m_gameManager );
		m_spriteSubmarineFlash0.Create( "SpriteManager_OverlayParticle" );
		m_spriteSubmarineFlash0.SetPixelPerfect( false );
		m_spriteSubmarineFlash0.SetUVPos( 128, 128 );
		m_spriteSubmarineFlash0.SetUVSize( 128, 128 );
		m_spriteSubmarineFlash0.SetSize( 128, 128 );
		m_spriteSubmarineFlash0.SetScale( 5.0f );
		m_spriteSubmarineFlash0.SetAlpha( 0.8f );
		m_spriteSubmarineFlash0.Show( false );

		// 潜水艦フラッシュ２
		m_spriteSubmarineFlash1		= new JSprite( m_gameManager );
		m_spriteSubmarineFlash1.Create( "SpriteManager_OverlayParticle" );
		m_spriteSubmarineFlash1.SetPixelPerfect( false );
		m_spriteSubmarineFlash1.SetUVPos( 128, 128 );
		m_spriteSubmarineFlash1.SetUVSize( 128, 128 );
		m_spriteSubmarineFlash1.SetSize( 128, 128 );
		m_spriteSubmarineFlash1.SetScale( 5.0f );
		m_spriteSubmarineFlash1.SetAlpha( 0.8f );
		m_spriteSubmarineFlash1.Show( false );
		
		// Failedスタンプの構築
		m_spriteStampFailed			= new JSprite( m_gameManager );
		// The stamps use a sheet outside the overlay layers, so the layer toggling in Create and
		// the state handlers does not hide them; they are tilted −45 degrees and drawn on layer
		// 1000.
		m_spriteStampFailed.Create( "SpriteManager_Misc" );
		m_spriteStampFailed.SetPixelPerfect( false );
		m_spriteStampFailed.SetUVPos( 0, 512 );
		m_spriteStampFailed.SetUVSize( 512, 128 );
		m_spriteStampFailed.SetSize( 512.0f, 128.0f );
		m_spriteStampFailed.SetRotation( -45.0f );
		m_spriteStampFailed.SetPosY( -40.0f );
		m_spriteStampFailed.SetDrawLayer( 1000 );
		m_spriteStampFailed.Show( false );
		
		// Completeスタンプの構築
		m_spriteStampComplete		= new JSprite( m_gameManager );
		m_spriteStampComplete.Create( "SpriteManager_Misc" );
		m_spriteStampComplete.SetPixelPerfect( false );
		m_spriteStampComplete.SetUVPos( 0, 640 );
		m_spriteStampComplete.SetUVSize( 512, 128 );
		m_spriteStampComplete.SetSize( 512.0f, 128.0f );
		m_spriteStampComplete.SetRotation( -45.0f );
		m_spriteStampComplete.SetPosY( -40.0f );
		m_spriteStampComplete.SetDrawLayer( 1000 );
		m_spriteStampComplete.Show( false );
		
		// Sonarバー構築
		m_spriteSonarBar			= new JSprite( m_gameManager );
		m_spriteSonarBar.Create( "SpriteManager_OverlayParticle" );
		m_spriteSonarBar.SetPixelPerfect( false );
		m_spriteSonarBar.SetUVPos( 2, 65 );
		m_spriteSonarBar.SetUVSize( 124, 62 );
		// The sonar bar stretches to the full screen width at 64 high.
		m_spriteSonarBar.SetSize( m_gameManager.ScreenSize.x, 64.0f );
		m_spriteSonarBar.Show( false );
		
		// 大きなメダルスプライト
		m_spriteLargeMedal			= new JSprite( m_gameManager );
		m_spriteLargeMedal.Create( "SpriteManager_OverlayHUD" );
		m_spriteLargeMedal.SetPixelPerfect( false );
		m_spriteLargeMedal.SetUVPos( 928, 864 );
		m_spriteLargeMedal.SetUVSize( 96, 160 );
		m_spriteLargeMedal.SetSize( 96.0f, 160.0f );
		m_spriteLargeMedal.Show( false );
		
		// ミッション進行構築
		m_spriteMissionProg			= new XSpriteMissionProgressive( m_gameManager );
		// The progress strip is sized for the level count of the world that is current when
		// BuildSprites runs.
		m_spriteMissionProg.Create( XGlobal.GetWorldInfo(XGlobal.m_world).GetNumLevel() );
		m_spriteMissionProg.Show( false );
		
		// 高スコアトロフィースプライト構築
		m_spriteTrophyIcon			= new XSpriteHighScoreTrophy( m_gameManager );
		m_spriteTrophyIcon.Create();
		m_spriteTrophyIcon.Show( false );
		
		// 高スコアテキストスプライト構築
		m_spriteTrophyText			= new XSpriteHighScoreText( m_gameManager );
		m_spriteTrophyText.Create();
		m_spriteTrophyText.Show( false );

		// キャンペーン構築
		m_numDispCampaign			= new JNumberDisplay( m_gameManager );
		m_numDispCampaign.Create(
			"SpriteManager_OverlayNumber",
			"01234+56789*",				// UVマップテーブル：10文字プラス先頭に+とか
			new JIntVector2(192,0),		// ピクチャ開始位置
			new JIntVector2(76,360),	// 文字スプライトのサイズ
			new JIntVector2(2,6) );
		// Campaign uses 1 digit and mission 2, both shown even when zero, centered and with glyphs
		// drawn slightly overlapped.
		m_numDispCampaign.SetNumDigits( 1 ); // 桁数
		m_numDispCampaign.SetAlign( JTextDisplay.ALIGN.CENTER ); // 中央寄せ
		m_numDispCampaign.SetSpacing( -0.15f );
		m_numDispCampaign.SetShowZero( true );
		m_numDispCampaign.Show( false );
		m_numDispCampaign.DoUpdateDisplay();

		// ミッション構築
		m_numDispMission			= new JNumberDisplay( m_gameManager );
		m_numDispMission.Create(
			"SpriteManager_OverlayNumber",
			"01234+56789*",				// UVマップテーブル：10文字プラス先頭に+とか
			new JIntVector2(192,0),		// ピクチャ開始位置
			new JIntVector2(76,360),	// 文字スプライトのサイズ
			new JIntVector2(2,6) );
		m_numDispMission.SetNumDigits( 2 ); // 桁数
		m_numDispMission.SetAlign( JTextDisplay.ALIGN.CENTER ); // 中央寄せ
		m_numDispMission.SetSpacing( -0.15f );
		m_numDispMission.SetShowZero( true );
		m_numDispMission.Show( false );
		m_numDispMission.DoUpdateDisplay();

		// ＯＫボタン構築
		m_buttonOK					= new XSpriteRoundButton( m_gameManager );
		// The three round buttons share one builder and differ only by the 0, 128 and 256 passed
		// to Create.
		m_buttonOK.Create( 0, 0 );
		m_buttonOK.SetScale( 1.0f );
		m_buttonOK.Show( false );
		
		// キャンセルボタン構築
		m_buttonCancel				= new XSpriteRoundButton( m_gameManager );
		m_buttonCancel.Create( 128, 0 );
		m_buttonCancel.SetScale( 1.0f );
		m_buttonCancel.Show( false );
		
		// 次へボタン構築
		m_buttonNext				= new XSpriteRoundButton( m_gameManager );
		m_buttonNext.Create( 256, 0 );
		m_buttonNext.SetScale( 1.0f );
		m_buttonNext.Show( false );

		// 広告ボタン構築
		m_buttonAdScreen			= new JSpriteButton( m_gameManager );
		m_buttonAdScreen.Create( "SpriteManager_OverlayAd" );
		// Frame change on press is turned off; the two UV frames hold the two ad images that
		// StateEnter_MyOwnAd selects by index.
		m_buttonAdScreen.SetEnableFrameChange( false );
		m_buttonAdScreen.SetPixelPerfect( false );
		m_buttonAdScreen.SetUVFrame( 0, 0, 512 );			// Ad Screen 0
		m_buttonAdScreen.SetUVFrame( 1, 512, 512 );			// Ad Screen 1
		m_buttonAdScreen.SetUVSize( 512, 512 );
		// The 512-square UV area is drawn at 512 × 684.
		m_buttonAdScreen.SetSize( 512, 684 );
		m_buttonAdScreen.Show( false );

		// 広告を閉じるボタン
		m_buttonAdClose				= new JSpriteButton( m_gameManager );
		m_buttonAdClose.Create( "SpriteManager_OverlayAd" );
		m_buttonAdClose.SetPixelPerfect( false );
		m_buttonAdClose.SetUVPos( 512, 432 );				// Ad Close
		m_buttonAdClose.SetUVSize( 80, 80 );
		m_buttonAdClose.SetSize( 80, 80 );
		m_buttonAdClose.Show( false );
		
		// ウェポンスプライトリスト構築
		int a;
		// One icon, label and count display per weapon type, indexed by XBOMB_TYPE; the three
		// arrays must stay parallel for the row layouts.
		for ( a = 0; a < (int)XBOMB_TYPE.MAX; a++ )
		{
			// 表示用弾
			XSpriteOverlayBomb	bom	= new XSpriteOverlayBomb( m_gameManager, (XBOMB_TYPE)a );
			bom.Create();
			bom.Show( false );
			m_spriteBombList[a]		= bom;
			
			// ボムラベル
			XSpriteBombLabel	lab	= new XSpriteBombLabel( m_gameManager, (XBOMB_TYPE)a );
			lab.Create();
			lab.SetColor( XGlobal.COLOR_YELLOW );
			lab.Show( false );
			m_spriteBombLabelList[a]	= lab;
			
			// 数量表示ボムを生成する
			JNumberDisplay	num	= new JNumberDisplay( m_gameManager );
			num.Create(
				"SpriteManager_OverlayNumber",
				"01234+56789*",				// UVマップテーブル：10文字プラス先頭に+とか
				new JIntVector2(192,0),		// ピクチャ開始位置
				new JIntVector2(76,360),	// 文字スプライトのサイズ
				new JIntVector2(2,6) );
			// Counts use 2 digits with a '*' prefix, left-aligned at 0.75 scale so the layouts can
			// start them at the cursor, and zero display is turned off.
			num.SetNumDigits( 2 ); // 桁数
			num.SetPrefixChar( '*' );
			num.SetAlign( JTextDisplay.ALIGN.LEFT ); // 左寄せ
			num.SetSpacing( -0.15f );
			num.SetScale( 0.75f );
			num.SetShowZero( false );
			num.Show( false );
			num.DoUpdateDisplay();
			m_numDispBombList[a]		= num;
		}
		
		// 船スプライトリスト構築
		int i;
		// Ships get the same icon, label and count set per XSHIP_TYPE, with the same count
		// formatting as weapons.
		for ( i = 0; i < (int)XSHIP_TYPE.MAX; i++ )
		{
			// 表示用の船
			XSpriteOverlayShip	ship	= new XSpriteOverlayShip( m_gameManager, (XSHIP_TYPE)i );
			ship.Create();
			ship.Show( false );
			m_spriteShipList[i]		= ship;
			
			// 船ラベル
			XSpriteShipLabel	lab	= new XSpriteShipLabel( m_gameManager, (XSHIP_TYPE)i );
			lab.Create();
			lab.SetColor( XGlobal.COLOR_YELLOW );
			lab.Show( false );
			m_spriteShipLabelList[i]	= lab;
			
			// 数量表示船を生成する
			JNumberDisplay	num	= new JNumberDisplay( m_gameManager );
			num.Create(
				"SpriteManager_OverlayNumber",
				"01234+56789*",				// UVマップテーブル：10文字プラス先頭に+とか
				new JIntVector2(192,0),		// ピクチャ開始位置
				new JIntVector2(76,360),	// 文字スプライトのサイズ
				new JIntVector2(2,6) );
			num.SetNumDigits( 2 ); // 桁数
			num.SetPrefixChar( '*' );
			num.SetAlign( JTextDisplay.ALIGN.LEFT ); // 左寄せ
			num.SetSpacing( -0.15f );
			num.SetScale( 0.75f );
			num.SetShowZero( false );
			num.Show( false );
			num.DoUpdateDisplay();
			m_numDispShipList[i]		= num;
		}
		
		// テキスト表示ジェネリック構築
		int n;
		for ( n = 0; n < MAX_TEXTDISP_GENERIC; n++ )
		{
			m_textDispGeneric[n] = new JTextDisplay( m_gameManager );
			m_textDispGeneric[n].Create(
				"SpriteManager_OverlayNumber",
				"ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789.,:-+/*%()!?",		// UVマップテーブル
				new JIntVector2(288,0),									// ピクチャ開始位置
				new JIntVector2(72,512),								// 文字スプライトのサイズ
				new JIntVector2(3,16) );
			// Text slots allow 30 characters, and a space is 0.6 of a normal glyph width.
			m_textDispGeneric[n].SetMaxTextLength( 30 );
			m_textDispGeneric[n].SetWidthScaleOfCharacter( ' ', 0.6f );
			m_textDispGeneric[n].SetSpacing( -0.15f );
			m_textDispGeneric[n].SetAlign( JTextDisplay.ALIGN.CENTER ); // 中央寄せ
			m_textDispGeneric[n].Show( false );
			m_textDispGeneric[n].DoUpdateDisplay();
		}
		
		// 数字表示ジェネリック構築
		int j;
		for ( j = 0; j < MAX_NUMBERDISP_GENERIC; j++ )
		{
			m_numDispGeneric[j] = new JNumberDisplay( m_gameManager );
			m_numDispGeneric[j].Create(
				"SpriteManager_OverlayNumber",
				"ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789.,:-+/*%()!?",		// UVマップテーブル
				new JIntVector2(288,0),									// ピクチャ開始位置
				new JIntVector2(72,512),								// 文字スプライトのサイズ
				new JIntVector2(3,16) );
			// Generic number slots use the same font sheet as the text slots, with 6 digits and
			// zero display turned off.
			m_numDispGeneric[j].SetNumDigits( 6 );
			m_numDispGeneric[j].SetShowZero( false );
			m_numDispGeneric[j].SetWidthScaleOfCharacter( ' ', 0.6f );
			m_numDispGeneric[j].SetSpacing( -0.2f );
			m_numDispGeneric[j].SetAlign( JTextDisplay.ALIGN.CENTER ); // 中央寄せ
			m_numDispGeneric[j].Show( false );
			m_numDispGeneric[j].DoUpdateDisplay();
		}
		
		// 吹き出しのスプライトリストを構築する
		int k;
		for ( k = 0; k < NUM_TUTORIALBUBBLES; k++ )
		{
			m_spriteTutorialBubbles[k]		= new XSpriteTutorialBubble( m_gameManager );
			// Each bubble is created with its own index.
			m_spriteTutorialBubbles[k].Create( k );
			m_spriteTutorialBubbles[k].Show( false );
		}
		
		// メダルのスプライトリストを処理する
		int l;
		for ( l = 0; l < XGlobal.NUM_WORLDS; l++ )
		{
			m_spriteMedalList[l]				= new XSpriteMedal( m_gameManager );
			m_spriteMedalList[l].Create();
			m_spriteMedalList[l].Show( false );
		}
		
		// テストボタン構築
		if ( XGlobal.DEBUG )
		{
			int m;
			// Built only when XGlobal.DEBUG is true; Destroy and the DEBUG state depend on the
			// same condition.
			for ( m = 0; m < NUM_TESTBUTTONS; m++ )
			{
				m_buttonTest[m]		= new XSpriteTestButton( m_gameManager );
				m_buttonTest[m].Create( "SpriteManager_OverlayHUD" );
				m_buttonTest[m].Show( false );
			}
		}
	}
	
	
	/**
	 * @brief   ジェネリック表示の初期化.
	 * @date    Since 2013/08/15
	 */
	private void ResetAllTextDispGeneric()
	{
		// テキストエリアをリセット
		int i;
		for ( i = 0; i < MAX_TEXTDISP_GENERIC; i++ )
		{
			// Returns every text slot to what the enter handlers expect: origin position and
			// offset, white, centered and hidden.
			m_textDispGeneric[i].SetPos( 0.0f, 0.0f );
			m_textDispGeneric[i].SetPosOffset( 0.0f, 0.0f );
			m_textDispGeneric[i].SetColor( XGlobal.COLOR_WHITE );
			m_textDispGeneric[i].SetAlign( JTextDisplay.ALIGN.CENTER ); // 中央寄せ
			m_textDispGeneric[i].Show( false );
			m_textDispGeneric[i].DoUpdateDisplay();
		}
		
		// 数字エリアをリセット
		int j;
		for ( j = 0; j < MAX_NUMBERDISP_GENERIC; j++ )
		{
			m_numDispGeneric[j].SetPos( 0.0f, 0.0f );
			m_numDispGeneric[j].SetPosOffset( 0.0f, 0.0f );
			m_numDispGeneric[j].SetColor( XGlobal.COLOR_WHITE );
			// The '\0' prefix clears any '+' set by bonus rows, and SetShowText(false) leaves the
			// text mode GAME_START uses for N/A.
			m_numDispGeneric[j].SetPrefixChar( '\0' );
			m_numDispGeneric[j].SetAlign( JTextDisplay.ALIGN.CENTER ); // 中央寄せ
			m_numDispGeneric[j].SetShowText( false );
			m_numDispGeneric[j].Show( false );
			m_numDispGeneric[j].DoUpdateDisplay();
		}
	}
	
	
	/**
	 * @brief   ２つのテキスト表示を真ん中に配置する
	 * @date    Since 2013/08/19
	 */
	private void	_CenterTwoText( JTextDisplay textDisp0, JTextDisplay textDisp1, float gap )
	{
		// 更新してから
		textDisp0.DoUpdateDisplay();
		// Both displays are refreshed first so GetDisplayWidth reflects the text just set.
		textDisp1.DoUpdateDisplay();
		
		// オフセットを計算して
		float	posOffset	= ( textDisp0.GetDisplayWidth() + textDisp1.GetDisplayWidth() + gap ) * 0.5f;

		// Set it to the right values
		textDisp0.SetPosOffsetX( -posOffset + textDisp0.GetDisplayWidth() * 0.5f );
		// Widths 200 and 60 with gap 2 give a half span of 131: the first display gets offset −31
		// and spans −131 to 69, the second 101 and spans 71 to 131, so the pair is centered with a
		// 2-unit gap. This assumes both displays are center-aligned.
		textDisp1.SetPosOffsetX(  posOffset - textDisp1.GetDisplayWidth() * 0.5f );
	}
	
	
	/**
	 * @brief   スプライトとテキスト表示を真ん中に配置する
	 * @date    Since 2013/08/20
	 */
	private void	_CenterSpriteAndText( JSprite sprite, JTextDisplay textDisp, float gap )
	{
		// 更新してから
		textDisp.DoUpdateDisplay();
		
		// オフセットを計算して
		float	posOffset	= ( sprite.GetScaledSizeX() + textDisp.GetDisplayWidth() + gap ) * 0.5f;

		// Set it to the right values
		sprite.SetPosOffsetX( -posOffset + sprite.GetScaledSizeX() * 0.5f );
		// Same split using the sprite's scaled width: a 232-wide title and a 40-wide number with
		// gap 0 give offsets −20 and 116.
		textDisp.SetPosOffsetX(  posOffset - textDisp.GetDisplayWidth() * 0.5f );
	}


	/**
	 * @brief   船表示の横幅を調べる
	 * @date    Since 2013/08/12
	 */
	private float	_FindShipDisplayWidth( XLevelInfo levelInfo )
	{
		int   shipTypeCount		= 0;
		float displayWidth		= 0.0f;

		// 船タイプ
		int a;
		for ( a = 0; a < (int)XSHIP_TYPE.MAX; a++ )
		{
			// Counts only types the layout will draw, skipping index 0 as the layout does.
			if ( a != 0 && levelInfo.m_levelShipCount[a] > 0 )
			{
				// 船のスプライトの横幅を足す
				displayWidth		+= m_spriteShipList[a].VisualWidth;
				
				// 船アイコン分のマージンを足して
				displayWidth		+= SHIPICON_MARGIN;

				// 中央寄せ表示対策としてNumberを更新して横幅を調べて足す
				m_numDispShipList[a].DoUpdateDisplay();
				// The count display is refreshed before measuring so its width matches the number
				// just set.
				displayWidth		+= m_numDispShipList[a].GetDisplayWidth();
				shipTypeCount++;
			}
		}

		// ギャップ分を足す
		if ( shipTypeCount > 0 ) displayWidth	+= ( shipTypeCount - 1 ) * SHIPDISPLAY_GAP;
		
		// Gaps come only between items: three types at 64 + 7 + 30 measure 3 × 101 + 2 × 18 = 339,
		// and no types give 0, which makes the update skip the row.
		return displayWidth;
	}


	/**
	 * @brief   供給ボム表示の横幅を調べる
	 * @date    Since 2013/08/12
	 */
	private float	_FindSuppliedBombDisplayWidth( XLevelInfo levelInfo )
	{
		int   bombTypeCount		= 0;
		float displayWidth		= 0.0f;

		// ボムタイプ
		int a;
		for ( a = 0; a < (int)XBOMB_TYPE.MAX; a++ )
		{
			// Uses the supply count, the same filter the LEVEL_START row applies.
			if ( levelInfo.m_bombSupplyCount[a] > 0 )
			{
				// 弾のスプライトの横幅を足す
				displayWidth		+= m_spriteBombList[a].VisualWidth;
				
				// プラスボムアイコン分のマージンを足して
				displayWidth		+= BOMBICON_MARGIN;

				// 中央寄せ表示対策としてNumberを更新して横幅を調べて足す
				m_numDispBombList[a].DoUpdateDisplay();
				displayWidth		+= m_numDispBombList[a].GetDisplayWidth();
				bombTypeCount++;
			}
		}

		// ギャップ分を足す
		if ( bombTypeCount > 0 ) displayWidth	+= ( bombTypeCount - 1 ) * BOMBDISPLAY_GAP;
		
		// Weapon rows use gap 20, so two items of 101 measure 222.
		return displayWidth;
	}


	/**
	 * @brief   潜水艦見つけた武器表示の横幅を調べる
	 * @date    Since 2013/08/12
	 */
	private float	_FindHiddenBombDisplayWidth( XLevelInfo levelInfo )
	{
		int   bombTypeCount		= 0;
		float displayWidth		= 0.0f;

		// ボムタイプ
		int a;
		for ( a = 0; a < (int)XBOMB_TYPE.MAX; a++ )
		{
			// 表示・ウェポン
			if ( levelInfo.m_bombHiddenCount[a] > 0 )
			{
				// 弾のスプライトの横幅を足す
				displayWidth		+= m_spriteBombList[a].VisualWidth;
				
				// プラスボムアイコン分のマージンを足して
				displayWidth		+= BOMBICON_MARGIN;

				// 中央寄せ表示対策としてNumberを更新して横幅を調べて足す
				m_numDispBombList[a].DoUpdateDisplay();
				// Measured from the hidden-weapon counts set by StateEnter_Submarine1 just before
				// this call.
				displayWidth		+= m_numDispBombList[a].GetDisplayWidth();
				bombTypeCount++;
			}
		}

		// ギャップ分を足す
		if ( bombTypeCount > 0 ) displayWidth	+= ( bombTypeCount - 1 ) * BOMBDISPLAY_GAP;
		
		return displayWidth;
	}


	/**
	 * @brief   ランクボーナス武器表示の横幅を調べる
	 * @date    Since 2013/08/12
	 */
	private float	_FindRankBonusBombDisplayWidth( bool bIncludeMedalBonus )
	{
		int   bombTypeCount		= 0;
		float displayWidth		= 0.0f;

		// ボムタイプ
		int a;
		for ( a = 0; a < (int)XBOMB_TYPE.MAX; a++ )
		{
			// ボーナスボム数
			int count			= XGlobal.GetBonusBombCount( XGlobal.m_rank, a, bIncludeMedalBonus );
			// Calls GetBonusBombCount with the same arguments as the enter handler, so the counted
			// types match the stored numbers.
			if ( count > 0 )
			{
				// 弾のスプライトの横幅を足す
				displayWidth		+= m_spriteBombList[a].VisualWidth;
				
				// プラスボムアイコン分のマージンを足して
				displayWidth		+= BOMBICON_MARGIN;

				// 中央寄せ表示対策としてNumberを更新して横幅を調べて足す
				m_numDispBombList[a].DoUpdateDisplay();
				displayWidth		+= m_numDispBombList[a].GetDisplayWidth();
				bombTypeCount++;
			}
		}

		// ギャップ分を足す
		if ( bombTypeCount > 0 ) displayWidth	+= ( bombTypeCount - 1 ) * BOMBDISPLAY_GAP;
		
		return displayWidth;
	}


	/**
	 * @brief   メダルボーナス武器表示の横幅を調べる
	 * @date    Since 2013/08/22
	 */
	private float	_FindMedalBonusBombDisplayWidth()
	{
		float displayWidth		= 0.0f;

		// ダーティクラウド
		int medalBonusType		= (int)XGlobal.MEDAL_BONUS_BOMB;
		
		// 武器のスプライトの横幅を足す
		displayWidth			+= m_spriteBombList[medalBonusType].VisualWidth;
			
		// ボムアイコンのマージンを追加する
		displayWidth			+= BOMBICON_MARGIN;

		// 中央寄せ表示対策としてNumberを更新して横幅を調べて足す
		m_numDispBombList[medalBonusType].SetNumber( 1 );
		// Sets the count to 1 before measuring, the value the AWARD update shows; the width is the
		// icon, the 7 margin and the width of the prefixed count.
		m_numDispBombList[medalBonusType].DoUpdateDisplay();
		displayWidth			+= m_numDispBombList[medalBonusType].GetDisplayWidth();
		
		return displayWidth;
	}
}
