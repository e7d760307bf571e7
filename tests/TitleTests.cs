/*
 * Drives the title scene with scripted taps, presses and keys, then checks the overlay's state,
 * private display fields, saved progress and the host's output lines for sounds, URLs, scene
 * changes and leaderboards. Tests that need progress save it before playing so the menus show
 * stored values. Host.Play starts a run from the logo and Host.Continue feeds more input to the
 * same run; the overlay is fetched again after each step.
 */
using UnityEngine;
using Xunit;

// The title scene, reached from the logo, driven by taps at the buttons' places (pixels, origin bottom left).
public class TitleTests
{
	/// <summary>
	/// Waiting 8.5 seconds takes the logo through to the main menu; each button step then waits a
	/// second for the change to finish.
	/// </summary>
	const string TO_MENU = "wait 8.5\n";
	const string PLAY = "tap 320 520\nwait 1\n";
	const string STATS = "tap 320 360\nwait 1\n";
	const string RANKING = "tap 320 170\nwait 1\n";
	const string SETTINGS = "tap 120 205\nwait 1\n";
	const string ABOUT = "tap 520 205\nwait 1\n";
	const string BACK = "tap 80 80\nwait 1\n";
	const string ESCAPE = "key Escape\nwait 1\n";

	public TitleTests()
	{
		Host.NewInstall();
	}

	static XTitleOverlayManager Overlay()
	{
		// Read from the title manager's private field on each call, so the state reflects the
		// latest input.
		return Host.Field<XTitleOverlayManager>(Host.Find<XTitleManager>("XTitleManager"), "m_overlayManager");
	}

	[Fact]
	public void PlayShowsTheWorldsAndAnUnlockedOneStartsTheMissions()
	{
		XGlobal.Initialize();
		XGlobal.m_worldUnlocked[1] = 1;
		XGlobal.m_highScore[1] = 4321;
		XGlobal.m_medalAwarded[0] = 1;
		XGlobal.SaveProgress();

		Host.Play(TO_MENU + PLAY);
		XTitleOverlayManager overlay = Overlay();
		Assert.Equal(XTitleOverlayManager.STATE.PLAY_MENU, overlay.State);
		JSpriteButton[] worlds = Host.Field<JSpriteButton[]>(overlay, "m_buttonWorldList");
		Assert.True(worlds[0].IsEnabled());
		Assert.True(worlds[1].IsEnabled());
		// Only worlds 0 and 1 are unlocked, so world 2 is disabled and shows its lock.
		Assert.False(worlds[2].IsEnabled());
		Assert.True(Host.Field<JSprite[]>(overlay, "m_spriteMedalList")[0].IsShown());
		Assert.False(Host.Field<JSprite[]>(overlay, "m_spriteMedalList")[1].IsShown());
		Assert.True(Host.Field<JSprite[]>(overlay, "m_spriteLockList")[2].IsShown());
		JNumberDisplay[] numbers = Host.Field<JNumberDisplay[]>(overlay, "m_numDispGeneric");
		Assert.Equal(XGlobal.GetWorldInfo(1).GetNumLevel(), numbers[2].GetNumber());
		Assert.Equal(4321, numbers[3].GetNumber());

		// The locked world does nothing; the second world starts
		string output = Host.Continue("tap 320 318\nwait 1\n");
		Assert.Equal(XTitleOverlayManager.STATE.PLAY_MENU, Overlay().State);
		output = Host.Continue("tap 320 509\nwait 1.5\n");
		Assert.Contains("[scene] Game", output);
		Assert.Equal(1, XGlobal.m_world);
	}

	[Fact]
	public void StatsShowTheSavedProgressAndBackReturns()
	{
		XGlobal.Initialize();
		XGlobal.m_rank = 2;
		XGlobal.m_numShipsSunk[0] = 50;
		XGlobal.m_numShipsSunk[2] = 7;
		XGlobal.m_numGamesPlayed[1] = 3;
		XGlobal.m_medalAwarded[1] = 1;
		XGlobal.SaveProgress();

		Host.Play(TO_MENU + STATS);
		XStatsScreen stats = Host.Field<XStatsScreen>(Overlay(), "m_screenStats");
		JNumberDisplay[,] table = Host.Field<JNumberDisplay[,]>(stats, "m_numDispStats");
		// Row 3 holds ships sunk: world 0 has 50, and column 3 totals 50+7=57; row 4 column 3
		// counts the one medal.
		Assert.Equal(3, table[1, 1].GetNumber());
		Assert.Equal(50, table[3, 0].GetNumber());
		Assert.Equal(57, table[3, 3].GetNumber());
		Assert.Equal(1, table[4, 3].GetNumber());
		// At rank 2 the next-rank figure is the ships required for rank 3.
		Assert.Equal(XGlobal.GetRankNumShipsRequired(3), Host.Field<JNumberDisplay>(stats, "m_numDispNextRank").GetNumber());

		Host.Continue(BACK);
		Assert.Equal(XTitleOverlayManager.STATE.MAIN_MENU, Overlay().State);
		Host.Continue(STATS + ESCAPE);
		Assert.Equal(XTitleOverlayManager.STATE.MAIN_MENU, Overlay().State);
	}

	[Fact]
	public void SoundAndMusicTogglesSilenceAndAreKeptForTheNextRun()
	{
		// 120 373 turns sound off and 320 373 turns music off, so stopping the title music is the
		// last output.
		string output = Host.Play(TO_MENU + SETTINGS + "tap 120 373\nwait 0.5\ntap 320 373\nwait 1\n");
		Assert.EndsWith("[sound] stop Music/Title", output.Trim());
		// Effects are silent now
		output = Host.Continue("tap 520 373\nwait 1\n" + BACK + SETTINGS);
		// With sound off the button sound ButtonDown0 is never played.
		Assert.DoesNotContain("ButtonDown0", output);

		output = Host.Continue("tap 320 373\nwait 1\n");
		Assert.Contains("[sound] Music/Title", output);
		output = Host.Continue("tap 320 373\nwait 1\n" + ESCAPE);
		Assert.Contains("[sound] stop Music/Title", output);

		// Next run: both still off
		XGlobal.m_bInitialized = false;
		output = Host.Play(TO_MENU + SETTINGS);
		Assert.DoesNotContain("[sound] Music/Title", output);
		Assert.DoesNotContain("ButtonDown0", output);
		// Turning sound back on leaves music off, as stored.
		Host.Continue("tap 120 373\nwait 0.5\n" + ESCAPE);
		Assert.True(XGlobal.m_bSoundOn);
		Assert.False(XGlobal.m_bMusicOn);
	}

	[Fact]
	public void ResetHeldFiveSecondsClearsTheProgress()
	{
		XGlobal.Initialize();
		XGlobal.m_rank = 4;
		XGlobal.m_worldUnlocked[2] = 1;
		XGlobal.SaveProgress();

		// Let go early: nothing is lost
		string output = Host.Play(TO_MENU + SETTINGS + "tap 520 373\nwait 1\npress 440 361\nwait 3\nrelease\nwait 1\n");
		Assert.DoesNotContain("ResetComplete", output);
		Assert.Equal(4, XGlobal.m_rank);

		// A 5.5-second hold passes five seconds, clearing rank in memory and in PlayerPrefs, where
		// default -1 separates a missing key from 0.
		output = Host.Continue("press 440 361\nwait 5.5\nrelease\nwait 1\n");
		Assert.Contains("[sound] Sound/ResetComplete", output);
		Assert.Equal(0, XGlobal.m_rank);
		Assert.Equal(0, PlayerPrefs.GetInt("Rank", -1));
		Assert.Equal(0, PlayerPrefs.GetInt("WorldUnlocked[2]", -1));

		// The tap at 320 316 leads back to the settings screen.
		Host.Continue("tap 320 316\nwait 1\n");
		Assert.Equal(XTitleOverlayManager.STATE.SETTINGS, Overlay().State);
	}

	[Fact]
	public void AboutShowsTheVersionAndOpensTheThreeLinks()
	{
		// The three taps at row 301 open the website, more games and Facebook links, each logged
		// as a url line.
		string output = Host.Play(TO_MENU + ABOUT + "tap 120 301\ntap 320 301\ntap 520 301\n");
		JTextDisplay[] texts = Host.Field<JTextDisplay[]>(Overlay(), "m_textDispGeneric");
		Assert.Equal("VERSION 1.1.0", Host.Text(texts[0]));
		Assert.Contains("[url] " + XGlobal.URL_WEBSITE, output);
		Assert.Contains("[url] " + XGlobal.URL_MOREGAMES_ANDROID, output);
		Assert.Contains("[url] " + XGlobal.URL_FACEBOOK, output);
		Host.Continue(ESCAPE);
		Assert.Equal(XTitleOverlayManager.STATE.MAIN_MENU, Overlay().State);
	}

	[Fact]
	public void RankingAsksToSignInThenShowsTheLeaderboards()
	{
		// The first ranking request signs in yet still ends in the leaderboard error state; after
		// Back a second try shows the total and the three world boards.
		string output = Host.Play(TO_MENU + RANKING + "tap 320 493\nwait 2\n");
		Assert.Equal(XTitleOverlayManager.STATE.LEADERBOARD_ERROR, Overlay().State);
		Assert.Contains("[playgames] signed in", output);

		output = Host.Continue(BACK + "tap 320 493\nwait 1.5\ntap 120 300\nwait 1.5\ntap 320 300\nwait 1.5\ntap 520 300\nwait 1.5\n");
		Assert.Contains("leaderboard LEADERBOARD_ID_TOTAL", output);
		Assert.Contains("leaderboard LEADERBOARD_ID_WORLD_1", output);
		Assert.Contains("leaderboard LEADERBOARD_ID_WORLD_2", output);
		Assert.Contains("leaderboard LEADERBOARD_ID_WORLD_3", output);
	}

	[Fact]
	public void EscapeOnTheMainMenuQuits()
	{
		// Escape on the main menu quits, so the output ends with the quit line and the host has
		// ended.
		string output = Host.Play(TO_MENU + ESCAPE + "wait 1\n");
		Assert.EndsWith("[quit]", output.Trim());
		Assert.True(EngineHost.Ended);
	}
}
