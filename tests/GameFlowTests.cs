/*
 * Drives the whole player through Host: each test starts from a known state, either a new install
 * or a mission set up by Host.StartMission, then feeds command strings like those the console
 * player reads. It then checks the game and overlay state machines, XGlobal, PlayerPrefs, and the
 * printed [scene], [ads], [url] and [playgames] lines. XGlobal is static and outlives each test,
 * so tests that set ads removed or DEBUG reset them in finally blocks.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The mission scene's flow around the play: tutorial, game over, quit dialog, ads, leaderboards and saved progress,
// and the debug mode. Driven by taps at the buttons' places (pixels, origin bottom left).
public class GameFlowTests
{
	/// <summary>
	/// Every tap already runs 0.2 s (0.1 s pressed, 0.1 s released), so PLAY takes 1.2 s in all, 72
	/// frames at the fixed 1/60 s step.
	/// </summary>
	const string TO_MENU = "wait 8.5\n";
	const string PLAY = "tap 320 520\nwait 1\n";
	const string WORLD_1 = "tap 320 700\nwait 2\n";
	const string STATS = "tap 320 360\nwait 1\n";
	const string RANKING = "tap 320 170\nwait 1\n";
	const string SIGN_IN = "tap 320 493\nwait 2\n";
	const string BACK = "tap 80 80\nwait 1\n";
	const string MENU = "tap 600 38\nwait 1\n";
	const string OK = "tap 210 356\nwait 1\n";
	const string CANCEL = "tap 430 356\nwait 1\n";
	const string NEXT = "tap 320 298\nwait 1\n";
	const string AD_SCREEN = "tap 320 480\nwait 0.5\n";
	const string AD_CLOSE = "tap 80 806\nwait 1\n";
	const string TEST_BUTTON = "tap 32 32\nwait 1\n";
	const string DEBUG_COMPLETE = "tap 100 880\nwait 1\n";
	const string DEBUG_GAME_OVER = "tap 100 816\nwait 1\n";
	const string DEBUG_LAST_MISSION = "tap 100 752\nwait 1\n";

	static int State
	{
		get { return Host.Game.State; }
	}

	static XTitleOverlayManager TitleOverlay()
	{
		// The manager's object carries its type's name, as Program.Register names it, so this only
		// finds it while the Title scene is up.
		return Host.Field<XTitleOverlayManager>(Host.Find<XTitleManager>("XTitleManager"), "m_overlayManager");
	}

	// A new install with some games played (and ads removed or not), through the title to the first mission, ready to
	// fire.
	static string StartMission(int gamesPlayed, bool adsRemoved = false)
	{
		// Run before the mission starts; with gamesPlayed 2 the game that follows is the third,
		// which the own-ad test expects to end on the ad.
		return Host.StartMission(0, 0, () =>
		{
			XGlobal.m_numGamesPlayed[0] = gamesPlayed;
			XGlobal.m_bRemoveAdsPurchased = adsRemoved;
		});
	}

	// Passes the start screens (Escape) until the player may fire or the tutorial is up.
	static void PassStartScreens()
	{
		// A pressed key lasts one frame only, since RunFrame clears keys after Update, so Escape
		// is pressed again on each check while a start screen waits.
		Host.RunUntil(() =>
		{
			if (State == XGameManager.STATE.SELECT || State == XGameManager.STATE.TUTORIAL)
				return true;
			if (Host.GameOverlay.SubState == XOverlayManager.SUBSTATE.WAIT_0 || Host.GameOverlay.SubState == XOverlayManager.SUBSTATE.WAIT_1)
				EngineHost.PressKey(KeyCode.Escape);
			return false;
		}, 30);
	}

	// Sinks the destroyer, then fires at open water until the bombs run out.
	static string SinkOneShipAndRunOutOfBombs()
	{
		string output = "";
		foreach (XGridInfo cell in Host.Grid().Where(c => c.ShipType == XSHIP_TYPE.SMALL).ToList())
			output += Host.FireAt(cell);
		// Each shot takes the first untouched water cell; the 30-shot cap ends the loop even if
		// the state never leaves SELECT.
		for (int shot = 0; shot < 30 && State == XGameManager.STATE.SELECT; shot++)
			output += Host.FireAt(Host.Grid().First(c => c.ShipType == XSHIP_TYPE.NONE && c.IsAvailableForBomb()));
		return output;
	}

	// Passes the game's end screens (Escape) until the title is up.
	static string EndScreensToTitle()
	{
		string output = "";
		// The game manager's object disappears when a scene load destroys every object; at most 60
		// steps of 0.5 s, 30 s in all.
		for (int i = 0; i < 60 && GameObject.Find("XGameManager") != null; i++)
			output += Host.Continue(Host.GameOverlay.SubState == XOverlayManager.SUBSTATE.WAIT_0 ? "key Escape\nwait 0.5\n" : "wait 0.5\n");
		return output;
	}

	[Fact]
	public void TutorialShowsOnTheFirstMissionOfANewInstallAndATapClearsItForGood()
	{
		Host.NewInstall();
		Host.Play(TO_MENU + PLAY + WORLD_1);
		PassStartScreens();
		Assert.Equal(XGameManager.STATE.TUTORIAL, State);
		Assert.Equal(XOverlayManager.STATE.TUTORIAL, Host.GameOverlay.State);

		Host.Continue("wait 4\ntap 320 480\nwait 1\n");
		Assert.Equal(XGameManager.STATE.SELECT, State);
		Assert.Equal(0, XGlobal.m_bTutorial);
		// MENU then OK quits the mission and NEXT leaves the score screen; GetInt's default of 1
		// makes the check fail if nothing was saved.
		Host.Continue(MENU + OK + NEXT + "wait 2\n");
		Assert.Equal(0, PlayerPrefs.GetInt("Tutorial", 1));

		// Next run: straight to play
		XGlobal.m_bInitialized = false;
		Host.Play(TO_MENU + PLAY + WORLD_1);
		PassStartScreens();
		Assert.Equal(XGameManager.STATE.SELECT, State);
	}

	[Fact]
	public void BombsRunningOutEndTheGameAndItsStatsAreSaved()
	{
		Host.StartMission(0);
		SinkOneShipAndRunOutOfBombs();
		Assert.Equal(XGameManager.STATE.GAME_OVER, State);
		Assert.Equal(XOverlayManager.STATE.GAME_OVER_0, Host.GameOverlay.State);
		Assert.True(Host.RunUntil(() => Host.GameOverlay.State == XOverlayManager.STATE.GAME_OVER_1, 15));
		JNumberDisplay[] numbers = Host.Field<JNumberDisplay[]>(Host.GameOverlay, "m_numDispGeneric");
		Assert.Equal(XGlobal.Score, numbers[0].GetNumber());
		Assert.Equal(1, numbers[1].GetNumber());
		Assert.Equal(1, numbers[2].GetNumber());

		string output = EndScreensToTitle();
		Assert.Contains("[scene] Title", output);
		Assert.Equal(1, PlayerPrefs.GetInt("NumGamesPlayed[0]", 0));
		Assert.Equal(1, PlayerPrefs.GetInt("NumShipsSunk[0]", 0));
		// The default of -1 tells a missing key apart from level 0, the first mission.
		Assert.Equal(0, PlayerPrefs.GetInt("HighestLevelReached[0]", -1));
	}

	[Fact]
	public void QuitDialogCancelReturnsToPlayAndOkEndsTheGame()
	{
		Host.StartMission(0);
		Host.Continue(MENU);
		Assert.Equal(XGameManager.STATE.QUIT, State);
		Assert.Equal(XOverlayManager.STATE.QUIT, Host.GameOverlay.State);
		Host.Continue(CANCEL);
		Assert.Equal(XGameManager.STATE.SELECT, State);

		// Escape is the back key and opens the same quit dialog as MENU.
		Host.Continue("key Escape\nwait 1\n");
		Assert.Equal(XGameManager.STATE.QUIT, State);
		Host.Continue(OK);
		// A quick game over: straight to the score screen
		Assert.Equal(XGameManager.STATE.GAME_OVER, State);
		Assert.Equal(XOverlayManager.STATE.GAME_OVER_1, Host.GameOverlay.State);
		string output = Host.Continue(NEXT + "wait 2\n");
		Assert.Contains("[scene] Title", output);
	}

	[Fact]
	public void EveryThirdGameOverShowsTheGamesOwnAdWithItsStoreLink()
	{
		string output = StartMission(2);
		Assert.Contains("[ads] banner", output);
		// After this third game the scene stays in the own ad instead of going to the title, and
		// the banner is taken down.
		output = Host.Continue(MENU + OK + NEXT);
		Assert.Equal(XGameManager.STATE.MYOWN_AD, State);
		Assert.Contains("[ads] banner removed", output);

		output = Host.Continue("wait 0.5\n" + AD_SCREEN);
		// Tapping the ad opens its store link and keeps the ad up; only the close button leaves
		// it.
		Assert.Contains("[url] " + XOverlayManager.AD_LINK1, output);
		Assert.Equal(XGameManager.STATE.MYOWN_AD, State);
		output = Host.Continue(AD_CLOSE + "wait 2\n");
		Assert.DoesNotContain("[url]", output);
		Assert.Contains("[scene] Title", output);
	}

	[Fact]
	public void TheOwnAdSkipsOtherGameOversAndAdsRemovedShowNoAdAtAll()
	{
		StartMission(0);
		string output = Host.Continue(MENU + OK + NEXT + "wait 2\n");
		Assert.Contains("[scene] Title", output);

		// Restores the static flag even when an assertion fails, so later tests see ads.
		try
		{
			output = StartMission(2, true);
			output += Host.Continue(MENU + OK + NEXT + "wait 2\n");
			Assert.DoesNotContain("[ads]", output);
			Assert.Contains("[scene] Title", output);
		}
		finally
		{
			XGlobal.m_bRemoveAdsPurchased = false;
		}
	}

	[Fact]
	public void ScoresGoToTheLeaderboardsOnlyWhenSignedInAndTheTitleShowsTheSavedProgress()
	{
		Host.NewInstall();
		XGlobal.Initialize();
		XGlobal.m_bTutorial = 0;
		// One more ship sunk makes the next rank, which unlocks the second world
		XGlobal.m_rank = 1;
		XGlobal.m_numShipsSunk[0] = 69;
		Host.Play(TO_MENU + PLAY + WORLD_1);
		Host.SkipToSelect();
		string output = Host.Continue(MENU + OK + NEXT + "wait 2\n");
		// Not signed in: the score is only logged locally and nothing is submitted.
		Assert.Contains("DoSubmitScore_World: 0, 0", output);
		Assert.DoesNotContain("[playgames] submit", output);

		// RANKING and SIGN_IN sign in, two BACKs return to the menu, then the first world is
		// played again.
		output = Host.Continue(RANKING + SIGN_IN + BACK + BACK + PLAY + WORLD_1);
		Assert.Contains("[playgames] signed in", output);
		Host.SkipToSelect();
		output = SinkOneShipAndRunOutOfBombs() + EndScreensToTitle();
		Assert.True(XGlobal.m_highScore[0] > 0);
		Assert.Contains("[playgames] submit " + XGlobal.m_highScore[0] + " to LEADERBOARD_ID_TOTAL", output);
		Assert.Contains("[playgames] submit " + XGlobal.m_highScore[0] + " to LEADERBOARD_ID_WORLD_1", output);

		// Next run: the title shows it all
		XGlobal.m_bInitialized = false;
		Host.Play(TO_MENU + PLAY);
		Assert.Equal(XGlobal.m_highScore[0], Host.Field<JNumberDisplay[]>(TitleOverlay(), "m_numDispGeneric")[1].GetNumber());
		Assert.True(Host.Field<JSpriteButton[]>(TitleOverlay(), "m_buttonWorldList")[1].IsEnabled());
		Host.Continue(BACK + STATS);
		XStatsScreen stats = Host.Field<XStatsScreen>(TitleOverlay(), "m_screenStats");
		Assert.Equal("PETTY OFFICER", Host.Text(Host.Field<JTextDisplay>(stats, "m_textRankName")));
		JNumberDisplay[,] table = Host.Field<JNumberDisplay[,]>(stats, "m_numDispStats");
		Assert.Equal(XGlobal.m_highScore[0], table[0, 0].GetNumber());
		// Two games played in this test, and 69 preset ships plus the destroyer sunk give 70.
		Assert.Equal(2, table[1, 0].GetNumber());
		Assert.Equal(70, table[3, 0].GetNumber());
	}

	[Fact]
	public void DebugModeShowsTheFpsAndTheTestButtonOpensTheDebugMenu()
	{
		// The scene up is ended as it was built, before and after the debug run
		Host.Play("");
		XGlobal.DEBUG = true;
		try
		{
			Host.StartMission(0);
			JNumberDisplay fps = Host.Field<JNumberDisplay>(Host.Game, "m_numDispFPS");
			// Time.deltaTime is fixed at 1/60 s, so the measured rate should be near 60.
			Assert.InRange(Host.Game.FPS, 55, 60);
			Assert.Equal(Host.Game.FPS.ToString(), Host.Text(fps));
			// A two-digit rate shows two characters.
			Assert.Equal(2, Host.Field<List<JSpriteChar>>(fps, "m_spriteList").Count(c => c.IsShown()));
			Assert.True(Host.Field<XSpriteTestButton>(Host.Game, "m_buttonTest").IsShown());

			Host.Continue(TEST_BUTTON);
			Assert.Equal(XGameManager.STATE.DEBUG, State);
			Assert.Equal(XOverlayManager.STATE.DEBUG, Host.GameOverlay.State);
			Host.Continue(DEBUG_COMPLETE);
			Assert.Equal(XGameManager.STATE.LEVEL_COMPLETE, State);
			Host.SkipToSelect();
			// Completing the first mission (level 0) moves play on to level 1.
			Assert.Equal(1, XGlobal.m_level);

			Host.Continue(TEST_BUTTON + DEBUG_LAST_MISSION);
			Assert.Equal(XGameManager.STATE.LEVEL_START, State);
			Host.SkipToSelect();
			// Missions are counted from 0, so the last one is the count less one.
			Assert.Equal(XGlobal.GetWorldInfo(0).GetNumLevel() - 1, XGlobal.m_level);

			Host.Continue(TEST_BUTTON + DEBUG_GAME_OVER);
			Assert.Equal(XGameManager.STATE.GAME_OVER, State);
			Assert.Equal(XGlobal.m_level, XGlobal.m_highestLevelReached[0]);
		}
		finally
		{
			// Replaying nothing ends the debug scene before DEBUG is cleared, so later tests start
			// without it.
			Host.Play("");
			XGlobal.DEBUG = false;
		}
	}
}
