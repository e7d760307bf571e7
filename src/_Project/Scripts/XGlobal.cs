// =====================================
// Game globals
// =====================================
using System.Collections.Generic;
using UnityEngine;

// Ranking information
public class XRankInfo
{
	public string m_rankName;				// Name
	public int m_numShipsRequired;			// Number of ships required sunk to be this rank
	public int[] m_bonusBombCount;			// Bonus bomb count for this rank
}

// The Global class
public static class XGlobal
{
	// =================================
	// Game Version
	// =================================
	public const int VERSION_MAJOR = 1;					// Major changes
	public const int VERSION_MINOR = 1;					// Gameplay/new feature changes
	public const int VERSION_MINI = 0;					// Minor bug fixes

	// =================================
	// Banner Ads
	// =================================
	public const int AD_FREQUENCY = 3;					// Show banner ads on after 3 x N events

	// =================================
	// App and Web Info
	// =================================
	public static string URL_WEBSITE			= "http://www.example-games.example/";
	public static string URL_FACEBOOK			= "fb://profile/000000000000000";
	public static string URL_MOREGAMES_IPHONE	= "itms://itunes.apple.com/us/artist/example-games/id000000000";
	public static string URL_MOREGAMES_ANDROID	= "https://play.google.com/store/apps/developer?id=Example+Games";

	// =================================
	// AdMob Ad Unit ID
	// =================================
	public static string ADMOB_UNIT_ID_IPHONE		= "YOUR_ADMOB_UNIT_ID_IPHONE";	// iPhone Ad Unit ID
	public static string ADMOB_UNIT_ID_ANDROID		= "YOUR_ADMOB_UNIT_ID_ANDROID";	// Android Ad Unit ID

	// =================================
	// Colors
	// =================================
	public static Color COLOR_WHITE		= new Color(1f, 1f, 1f);
	public static Color COLOR_GREEN		= new Color(0.4f, 1.0f, 0.4f);
	public static Color COLOR_RED		= new Color(1f, 0.4f, 0.4f);
	public static Color COLOR_YELLOW	= new Color(1f, 1f, 0.65f);
	public static Color COLOR_ORANGE	= new Color(1f, 0.7f, 0.4f);
	public static Color COLOR_YELLOW_DARK	= new Color(0.6f, 0.6f, 0.0f);
	public static Color COLOR_GLAY_LITE	= new Color(0.75f, 0.75f, 0.75f);
	public static Color COLOR_FADE		= new Color(0.5f, 0.5f, 0.5f);

	// =================================
	// Miscs
	// =================================
	public static bool DEBUG = false;							// Debug flag
	public const int SIZE_GRID = 62;							// World pixel size of one grid
	public const int SCORE_HIT = 10;							// Score added per hit
	public const float POSY_GRID_CENTER = -40.0f;				// World y positon of grid center
	public const int NUM_WORLDS = 3;							// Number of worlds
	public const int NUM_RANKS = 14;							// Number of ranks
	/// <summary>
	/// 999999 is the largest 6-digit value, matching NUM_SCORE_DIGITS. MAX_STATS likewise matches
	/// NUM_STATS_DIGITS.
	/// </summary>
	public const int MAX_SCORE = 999999;						// Maximum allowed score
	public const int MAX_STATS = 99999;						// Maximum allowed stats
	public const int NUM_SCORE_DIGITS = 6;						// Number of digits of score
	public const int NUM_STATS_DIGITS = 5;						// Number of digits of stats
	public const int MAX_BOMBS = 99;							// Maximum allowed bombs
	public const float VOLUME_SOUND = 1.0f;					// Default sound volume
	public const float VOLUME_MUSIC = 1.0f;					// Default music volume
	public const XBOMB_TYPE MEDAL_BONUS_BOMB = XBOMB_TYPE.RADAR;	// Bonus medal holder gets for this bomb for each level starts

	// =================================
	// Worlds
	// =================================
	static List<XWorldInfo> m_worldList = new List<XWorldInfo>();

	// =================================
	// Ranks
	// =================================
	static List<XRankInfo> m_rankList = new List<XRankInfo>();


	// =================================
	// Leaderboards
	// =================================
	static XLeaderboard m_leaderboard = new XLeaderboard();


	// =================================
	// Global Variables
	// =================================
	public static bool m_bInitialized = false;					// Initialized flag
	public static bool m_bShowRanking = true;					// Game has been opened (for showing ranking on leaderboard)
	public static int m_fireCount = 0;							// Fire count
	public static int m_comboCount = 0;							// Combo count
	public static bool m_bSubmarineFound = false;				// Submarine found flag

	public static int m_world = 0;								// Current world
	public static int m_level = 0;								// Current level [0,N-1]
	public static int m_numShipsSunkGame = 0;					// Number of ships sunk in the current game
	static int m_score = 0;										// Current score
	public static bool m_bSoundOn = true;						// Sound setting flag (save)
	public static bool m_bMusicOn = true;						// Music setting flag (save)
	public static bool m_bRemoveAdsPurchased = false;			// Remove ads purchased flag (save)

	public static int m_bTutorial = 1;							// Tutorial flag
	public static int m_rank = 0;								// Current Rank
	/// <summary>
	/// These per-world arrays are indexed by world, 0 to NUM_WORLDS-1, and are saved under keys
	/// like "HighScore[0]".
	/// </summary>
	public static int[] m_highScore = new int[NUM_WORLDS];			// Hieh score
	public static int[] m_numGamesPlayed = new int[NUM_WORLDS];		// Number of games played
	public static int[] m_numShipsSunk = new int[NUM_WORLDS];			// Number of ships sunk
	public static int[] m_numGamesWon = new int[NUM_WORLDS];			// Number of games won
	public static int[] m_highestLevelReached = new int[NUM_WORLDS];	// Highest level reached
	public static int[] m_medalAwarded = new int[NUM_WORLDS];			// Medal awarded flag
	public static int[] m_worldUnlocked = new int[NUM_WORLDS];		// World unlocked flag


	// =================================
	// Properteis
	// =================================
	public static int Score																// Score
	{
		get { return m_score; }
		// Only the upper bound is enforced here. ResetGame writes m_score directly.
		set { m_score = JTools.MinI(value, MAX_SCORE); }
	}
	public static XLeaderboard Leaderboard { get { return m_leaderboard; } }			// Leaderboard


	// =================================
	// Public Functions
	// =================================
	// Game intialize
	public static void Initialize()
	{
		if (m_bInitialized == false)
		{
			// maximumDeltaTime caps each frame's delta, so after a long stall timers such as the
			// grid bomb check advance by at most 0.1 seconds.
			Application.targetFrameRate = 60;			// Target frame rate

			Time.maximumDeltaTime = 0.1f;					// Clamp delta time
	
			// Must run before LoadProgress, which calls GetWorldInfo to range-check the highest
			// level reached for each world.
			InitializeWorldList();
			InitializeRankList();

			AdBinding.fireHideShowEvents(true);

			m_bShowRanking = true;
			m_bSoundOn = true;
			m_bMusicOn = true;
			m_bRemoveAdsPurchased = false;
			ResetProgress();

			// Initialize leaderboard
			m_leaderboard.Initialize();

			LoadSettings();
			LoadProgress();
			m_bInitialized = true;
		}
	}

	// Reset progress
	public static void ResetProgress()
	{
		m_bTutorial = 1;
		m_rank = 0;
		for (int ii=0;ii<NUM_WORLDS;ii++)
		{
			m_highScore[ii] = 0;
			m_numGamesPlayed[ii] = 0;
			m_numShipsSunk[ii] = 0;
			m_numGamesWon[ii] = 0;
			// -1 means no level reached in this world. LoadProgress accepts -1 as its lower bound.
			m_highestLevelReached[ii] = -1;
			m_medalAwarded[ii] = 0;
			m_worldUnlocked[ii] = 0;
		}
		// World 0 is always unlocked after a reset.
		m_worldUnlocked[0] = 1;
	}

	// Save progress
	public static void SaveProgress()
	{
		JTools.Log("SaveProgress");

		// Save progress
		PlayerPrefs.SetInt("Tutorial", m_bTutorial);
		PlayerPrefs.SetInt("Rank", m_rank);
		for (int ii=0;ii<NUM_WORLDS;ii++)
		{
			// Key names must match those read in LoadProgress exactly, or the values load as
			// defaults.
			PlayerPrefs.SetInt(string.Format("HighScore[{0}]", ii), m_highScore[ii]);
			PlayerPrefs.SetInt(string.Format("NumGamesPlayed[{0}]", ii), m_numGamesPlayed[ii]);
			PlayerPrefs.SetInt(string.Format("NumShipsSunk[{0}]", ii), m_numShipsSunk[ii]);
			PlayerPrefs.SetInt(string.Format("NumGamesWon[{0}]", ii), m_numGamesWon[ii]);
			PlayerPrefs.SetInt(string.Format("HighestLevelReached[{0}]", ii), m_highestLevelReached[ii]);
			PlayerPrefs.SetInt(string.Format("MedalAwarded[{0}]", ii), m_medalAwarded[ii]);
			PlayerPrefs.SetInt(string.Format("WorldUnlocked[{0}]", ii), m_worldUnlocked[ii]);
		}
	}

	// Load progress
	public static void LoadProgress()
	{
		JTools.Log("LoadProgress");

		// A single out-of-range value anywhere makes the code below reset all progress, not only
		// the bad field.
		bool bOutOfLimit = false;

		m_bTutorial = PlayerPrefs.GetInt("Tutorial", 1);
		m_rank = PlayerPrefs.GetInt("Rank", 0);
		bOutOfLimit |= OutOfLimit(m_bTutorial, 0, 1);
		bOutOfLimit |= OutOfLimit(m_rank, 0, NUM_RANKS-1);
		for (int ii=0;ii<NUM_WORLDS;ii++)
		{
			m_highScore[ii] = PlayerPrefs.GetInt(string.Format("HighScore[{0}]", ii), 0);
			m_numGamesPlayed[ii] = PlayerPrefs.GetInt(string.Format("NumGamesPlayed[{0}]", ii), 0);
			m_numShipsSunk[ii] = PlayerPrefs.GetInt(string.Format("NumShipsSunk[{0}]", ii), 0);
			m_numGamesWon[ii] = PlayerPrefs.GetInt(string.Format("NumGamesWon[{0}]", ii), 0);
			m_highestLevelReached[ii] = PlayerPrefs.GetInt(string.Format("HighestLevelReached[{0}]", ii), -1);
			m_medalAwarded[ii] = PlayerPrefs.GetInt(string.Format("MedalAwarded[{0}]", ii), 0);
			m_worldUnlocked[ii] = PlayerPrefs.GetInt(string.Format("WorldUnlocked[{0}]", ii), 0);

			bOutOfLimit |= OutOfLimit(m_highScore[ii], 0, MAX_SCORE);
			bOutOfLimit |= OutOfLimit(m_numGamesPlayed[ii], 0, MAX_STATS);
			bOutOfLimit |= OutOfLimit(m_numShipsSunk[ii], 0, MAX_STATS);
			bOutOfLimit |= OutOfLimit(m_numGamesWon[ii], 0, MAX_STATS);
			// -1 means no level reached yet, and the upper bound is that world's last level index,
			// e.g. 10 levels gives a valid range of -1 to 9.
			bOutOfLimit |= OutOfLimit(m_highestLevelReached[ii], -1, GetWorldInfo(ii).GetNumLevel()-1);
			bOutOfLimit |= OutOfLimit(m_medalAwarded[ii], 0, 1);
			bOutOfLimit |= OutOfLimit(m_worldUnlocked[ii], 0, 1);
		}
		// Make sure this is unlocked (main game)
		m_worldUnlocked[0] = 1;

		// If out-of-limit detected, reset progress
		if (bOutOfLimit)
		{
			JTools.Log("[ERROR] Out-Of-Limit detected!");
			ResetProgress();
		}
	}

	// Save IAP flag
	public static void SaveIAPFlag()
	{
	}

	// Load IAP flag
	public static void LoadIAPFlag()
	{
	}

	// Load settings
	public static void LoadSettings()
	{
		JTools.Log("LoadSettings");

		// Any nonzero stored value counts as on.
		m_bSoundOn = (PlayerPrefs.GetInt("SoundOn", 1) == 0) ? false : true;
		m_bMusicOn = (PlayerPrefs.GetInt("MusicOn", 1) == 0) ? false : true;
		m_bRemoveAdsPurchased = (PlayerPrefs.GetInt("RemoveAdsPurchased", 0) == 0) ? false : true;
	}

	// Save settings
	public static void SaveSettings()
	{
		JTools.Log("SaveSettings");

		PlayerPrefs.SetInt("SoundOn", (m_bSoundOn) ? 1 : 0);
		PlayerPrefs.SetInt("MusicOn", (m_bMusicOn) ? 1 : 0);
		PlayerPrefs.SetInt("RemoveAdsPurchased", (m_bRemoveAdsPurchased) ? 1 : 0);
	}

	// Reset game
	public static void ResetGame()
	{
		m_level = 0;
		m_score = 0;
		m_numShipsSunkGame = 0;
	}

	// Reset level
	public static void ResetLevel()
	{
		m_fireCount = 0;
		m_comboCount = 0;
		m_bSubmarineFound = false;
	}

	// Get version string
	public static string GetVersion()
	{
		// For example, "1.1.0".
		return VERSION_MAJOR.ToString() + "." + VERSION_MINOR.ToString() + "." + VERSION_MINI.ToString();
	}

	// Get combo bonus score
	public static int ComboBonus(int comboCount)
	{
		if (comboCount == 0)
		{
			return SCORE_HIT;
		}
		else
		{
			// Integer arithmetic: combo 1 gives 10 + (5 + 5) = 20 and combo 2 gives 10 + (10 + 5)
			// = 25. Combo 17 reaches the cap (10 + 85 + 5 = 100). Combo 0 returns 10 above, not
			// the 15 this formula would give.
			int bonusScore = SCORE_HIT + (comboCount * SCORE_HIT/2 + SCORE_HIT/2);
			return JTools.MinI(bonusScore, 100);
		}
	}

	// Get perfect hit bonus score
	public static int PerfectHitBonus(int shipSize)
	{
		// For example, ship size 3 gives 150 + 50 = 200. The cap of 1000 is reached at size 19
		// (950 + 50).
		int bonusScore = shipSize * 5 * SCORE_HIT + SCORE_HIT * 5;
		bonusScore = JTools.MinI(bonusScore, 1000);
		return bonusScore;
	}

	// Get bomb hit rate bonus
	public static int BombHitRateBonus(float hitRate)
	{
		hitRate = JTools.ClampF(hitRate, 0.0f, 100.0f);
		// hitRate is a percentage, so the result runs from 0 to 1000, rounded half up. For
		// example, 87.45 becomes 875.
		return (int)(hitRate*10.0f + 0.5f);
	}

	// Get submarine find bonus score
	public static int SubmarineBonus(int world, int level)
	{
		XLevelInfo levelInfo = GetLevelInfo(world, level);
		// Scales with the x component of the level's grid count. For example, 8 gives 400.
		return levelInfo.m_levelGridNum.x * 50; // Base this on level field size
	}

	// Get world information
	public static XWorldInfo GetWorldInfo(int world)
	{
		return m_worldList[world];
	}

	// Get level information
	public static XLevelInfo GetLevelInfo(int world, int level)
	{
		return GetWorldInfo(world).GetLevelInfo(level);
	}

	// Get rank name
	public static string GetRankName(int rank)
	{
		return m_rankList[rank].m_rankName;
	}

	// Get rank require number of ships to be sunk (the next rank)
	public static int GetRankNumShipsRequired(int rank)
	{
		return m_rankList[rank].m_numShipsRequired;
	}

	// Get bonus bomb count for this rank
	public static int GetBonusBombCount(int rank, int bombTypeIndex, bool bIncludeMedalBonus)
	{
		int medalBonusCount = 0;
		// The medal bonus adds one bomb per world with a medal, and only for the MEDAL_BONUS_BOMB
		// slot. bombTypeIndex must be below the bonus array length of 8.
		if (bIncludeMedalBonus && bombTypeIndex == (int)MEDAL_BONUS_BOMB)
		{
			medalBonusCount += NumMedals();
		}

		// rank must be in 0 to NUM_RANKS-1.
		return m_rankList[rank].m_bonusBombCount[bombTypeIndex] + medalBonusCount;
	}

	// Check if the rank is the highest rank
	public static bool IsHighestRank(int rank)
	{
		// Uses >= so any rank index past the last one also counts as highest.
		return (rank >= NUM_RANKS-1);
	}

	// Get total high score
	public static int TotalHighScore()
	{
		int score = 0;
		for (int ii=0;ii<NUM_WORLDS;ii++)
		{
			score += m_highScore[ii];
		}

		return score;
	}

	// Get total number of games played
	public static int TotalGamesPlayed()
	{
		int count = 0;
		for (int ii=0;ii<NUM_WORLDS;ii++)
		{
			count += m_numGamesPlayed[ii];
		}

		return count;
	}

	// Get total number of ships sunk
	public static int TotalShipsSunk()
	{
		int count = 0;
		for (int ii=0;ii<NUM_WORLDS;ii++)
		{
			count += m_numShipsSunk[ii];
		}

		return count;
	}

	// Get number of medals
	public static int NumMedals()
	{
		int count = 0;
		for (int ii=0;ii<NUM_WORLDS;ii++)
		{
			if (m_medalAwarded[ii] != 0)
			{
				count++;
			}
		}

		return count;
	}

	// Incremnet the number of games played
	public static void IncrNumGamesPlayed(int world)
	{
		m_numGamesPlayed[world]++;
		// Capped at MAX_STATS so a later LoadProgress does not treat the saved value as out of
		// limit.
		if (m_numGamesPlayed[world] > MAX_STATS)
		{
			m_numGamesPlayed[world] = MAX_STATS;
		}
	}

	// Incremnet the number of games won
	public static void IncrNumGamesWon(int world)
	{
		m_numGamesWon[world]++;
		if (m_numGamesWon[world] > MAX_STATS)
		{
			m_numGamesWon[world] = MAX_STATS;
		}
	}

	// Incremnet the number of ships sunk
	public static void IncrNumShipSunk(int world, int amount)
	{
		m_numShipsSunk[world] += amount;
		if (m_numShipsSunk[world] > MAX_STATS)
		{
			m_numShipsSunk[world] = MAX_STATS;
		}
	}


	// =================================
	// Privite Functions
	// =================================
	// Intialize world list
	static void InitializeWorldList()
	{
		// Cleared first so the list index always equals the world number.
		m_worldList.Clear();
		for (int ii=0;ii<NUM_WORLDS;ii++)
		{
			m_worldList.Add(new XWorldInfo(ii));
		}
	}

	// Check integer out-of-limit
	static bool OutOfLimit(int value, int min, int max)
	{
		return (value < min || value > max);
	}

	// Initialize rank list
	static void InitializeRankList()
	{
		m_rankList.Clear();
		// Ranks are added in order, so the list index equals the rank number. Each rank needs a
		// branch below. A rank with no branch would keep a null name and a null bonus array.
		for (int ii=0;ii<NUM_RANKS;ii++)
		{
			XRankInfo rankInfo = new XRankInfo();
			if (ii == 0)
			{
				rankInfo.m_rankName = "SEAMAN";
				rankInfo.m_numShipsRequired = 0;
				rankInfo.m_bonusBombCount = new int[]{ 0, 1, 0, 0, 0, 0, 0, 0 };
			}
			if (ii == 1)
			{
				rankInfo.m_rankName = "LEADING SEAMAN";
				rankInfo.m_numShipsRequired = 30;
				rankInfo.m_bonusBombCount = new int[]{ 1, 1, 0, 0, 0, 0, 0, 0 };
			}
			if (ii == 2)
			{
				rankInfo.m_rankName = "PETTY OFFICER";
				rankInfo.m_numShipsRequired = 70;
				rankInfo.m_bonusBombCount = new int[]{ 2, 1, 0, 0, 0, 0, 0, 0 };
			}
			if (ii == 3)
			{
				rankInfo.m_rankName = "WARRANT OFFICER";
				rankInfo.m_numShipsRequired = 120;
				rankInfo.m_bonusBombCount = new int[]{ 0, 2, 0, 0, 0, 0, 0, 0 };
			}
			if (ii == 4)
			{
				rankInfo.m_rankName = "MIDSHIPMAN";
				rankInfo.m_numShipsRequired = 180;
				rankInfo.m_bonusBombCount = new int[]{ 1, 2, 0, 0, 0, 0, 0, 0 };
			}
			if (ii == 5)
			{
				rankInfo.m_rankName = "ENSIGN";
				rankInfo.m_numShipsRequired = 260;
				rankInfo.m_bonusBombCount = new int[]{ 2, 0, 1, 0, 0, 0, 0, 0 };
			}
			if (ii == 6)
			{
				rankInfo.m_rankName = "SUB-LIEUTENANT";
				rankInfo.m_numShipsRequired = 360;
				rankInfo.m_bonusBombCount = new int[]{ 0, 1, 1, 0, 0, 0, 0, 0 };
			}
			if (ii == 7)
			{
				rankInfo.m_rankName = "LIEUTENANT";
				rankInfo.m_numShipsRequired = 480;
				rankInfo.m_bonusBombCount = new int[]{ 2, 0, 0, 1, 0, 0, 0, 0 };
			}
			if (ii == 8)
			{
				rankInfo.m_rankName = "LIEUTENANT COMMANDER";
				rankInfo.m_numShipsRequired = 620;
				rankInfo.m_bonusBombCount = new int[]{ 0, 1, 0, 1, 0, 0, 0, 0 };
			}
			if (ii == 9)
			{
				rankInfo.m_rankName = "COMMANDER";
				rankInfo.m_numShipsRequired = 780;
				rankInfo.m_bonusBombCount = new int[]{ 0, 0, 0, 0, 1, 0, 0, 0 };
			}
			if (ii == 10)
			{
				rankInfo.m_rankName = "CAPTAIN";
				rankInfo.m_numShipsRequired = 960;
				rankInfo.m_bonusBombCount = new int[]{ 0, 1, 0, 0, 1, 0, 0, 0 };
			}
			if (ii == 11)
			{
				rankInfo.m_rankName = "COMMODORE";
				rankInfo.m_numShipsRequired = 1160;
				rankInfo.m_bonusBombCount = new int[]{ 0, 0, 1, 0, 1, 0, 0, 0 };
			}
			if (ii == 12)
			{
				rankInfo.m_rankName = "ADMIRAL";
				rankInfo.m_numShipsRequired = 1400;
				rankInfo.m_bonusBombCount = new int[]{ 0, 0, 0, 1, 1, 0, 0, 0 };
			}
			if (ii == 13)
			{
				rankInfo.m_rankName = "ADMIRAL OF THE FLEET";
				rankInfo.m_numShipsRequired = 1700;
				rankInfo.m_bonusBombCount = new int[]{ 0, 0, 0, 0, 2, 0, 0, 0 };
			}

			m_rankList.Add(rankInfo);
		}
	}
}
