/*
 * Checks that player progress and settings come back unchanged after a save and load through
 * PlayerPrefs, and that one stored value out of its range makes loading discard all progress for
 * the defaults. xUnit builds a new instance per test, so each test starts from a new install with
 * initialized globals.
 */
using UnityEngine;
using Xunit;

public class ProgressTests
{
	public ProgressTests()
	{
		Host.NewInstall();
		XGlobal.Initialize();
	}

	[Fact]
	public void ProgressAndSettingsSavedAreLoadedBack()
	{
		XGlobal.m_rank = 3;
		XGlobal.m_highScore[1] = 4321;
		XGlobal.m_highestLevelReached[0] = 9;
		XGlobal.m_worldUnlocked[1] = 1;
		XGlobal.m_medalAwarded[0] = 1;
		XGlobal.m_bTutorial = 0;
		XGlobal.m_bSoundOn = false;
		XGlobal.SaveProgress();
		XGlobal.SaveSettings();
		// Progress is cleared and the sound flag flipped before loading, so the asserts can only
		// pass if the values came back from storage.
		XGlobal.ResetProgress();
		XGlobal.m_bSoundOn = true;

		XGlobal.LoadProgress();
		XGlobal.LoadSettings();
		Assert.Equal(3, XGlobal.m_rank);
		Assert.Equal(4321, XGlobal.m_highScore[1]);
		Assert.Equal(9, XGlobal.m_highestLevelReached[0]);
		Assert.Equal(1, XGlobal.m_worldUnlocked[1]);
		Assert.Equal(1, XGlobal.NumMedals());
		Assert.Equal(0, XGlobal.m_bTutorial);
		Assert.False(XGlobal.m_bSoundOn);
	}

	[Fact]
	public void SavedValueOutOfRangeResetsAllProgress()
	{
		XGlobal.m_rank = 5;
		XGlobal.m_numShipsSunk[0] = 200;
		XGlobal.SaveProgress();
		// Written straight to storage after saving, so only loading can meet this out-of-range
		// value.
		PlayerPrefs.SetInt("HighestLevelReached[2]", 99);

		XGlobal.LoadProgress();
		Assert.Equal(0, XGlobal.m_rank);
		Assert.Equal(0, XGlobal.m_numShipsSunk[0]);
		Assert.Equal(-1, XGlobal.m_highestLevelReached[2]);
		Assert.Equal(1, XGlobal.m_worldUnlocked[0]);
		Assert.Equal(1, XGlobal.m_bTutorial);
	}
}
