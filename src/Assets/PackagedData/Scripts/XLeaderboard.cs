/*
 * Wraps the Play Games Services calls for signing in, submitting scores to one total leaderboard
 * and to one per world, and opening those leaderboards. Initialize fills the leaderboard IDs and
 * subscribes logging handlers to GPGManager events, at most once per instance. Score submissions
 * check sign-in and the score range first. The event handlers only write to the log, through the
 * scene manager when one has been set.
 */
using UnityEngine;
using System.Collections.Generic;

public class XLeaderboard
{
	/// <summary>
	/// Guards Initialize so handlers are subscribed at most once; a second subscription would log
	/// every event twice.
	/// </summary>
	private bool m_bInitialized = false;
	private JSceneManager m_sceneManagerRef;
	private string m_leaderboardId_Total;
	/// <summary>
	/// Indexed by zero-based world number, sized by XGlobal.NUM_WORLDS and filled by
	/// InitLeaderboardIds.
	/// </summary>
	private string[] m_leaderboardId_World = new string[XGlobal.NUM_WORLDS];
	
	//--------------------------------------------
	// Main
	//--------------------------------------------
	public XLeaderboard()
	{
	}
	
	public void Initialize()
	{
		if(m_bInitialized == false)
		{
			InitLeaderboardIds();
			InitEvents();
			m_bInitialized = true;
		}
	}
	
	public void SetSceneManager(JSceneManager sceneManager)
	{
		m_sceneManagerRef = sceneManager;
	}

	public void SilentAuthenticate()
	{
		PlayGameServices.attemptSilentAuthentication();
	}
	
	public void ManualAuthenticate()
	{
		PlayGameServices.authenticate();
	}
	
	//--------------------------------------------
	// Accessors
	//--------------------------------------------
	public bool IsAuthenticated()
	{
		return PlayGameServices.isSignedIn();
	}
	
	public void DoSubmitScore_Total(int scoreTotal)
	{
		Log("DoSubmitScore_Total: " + scoreTotal.ToString());
		// A score is dropped, apart from the log line, when the player is not signed in or the
		// score is outside 0..XGlobal.MAX_SCORE; the caller is not told.
		if(IsAuthenticated() && scoreTotal >= 0 && scoreTotal <= XGlobal.MAX_SCORE)
		{
			PlayGameServices.submitScore(m_leaderboardId_Total, scoreTotal);
		}
	}
	
	public void DoSubmitScore_World(int world, int score)
	{
		Log("DoSubmitScore_World: " + world.ToString() + ", " + score.ToString());
		if(IsAuthenticated() && score >= 0 && score <= XGlobal.MAX_SCORE)
		{
			// world is used without a check, so a value outside 0..NUM_WORLDS-1 throws
			// IndexOutOfRangeException.
			PlayGameServices.submitScore(m_leaderboardId_World[world], score);
		}
	}

	/// <summary>
	/// Unlike submission, showing a leaderboard does not check sign-in first.
	/// </summary>
	public void DoShowLeaderboard_Total()
	{
		PlayGameServices.showLeaderboard(m_leaderboardId_Total, GPGLeaderboardTimeScope.AllTime);
	}

	public void DoShowLeaderboard_World(int world)
	{
		PlayGameServices.showLeaderboard(m_leaderboardId_World[world], GPGLeaderboardTimeScope.AllTime);
	}

	//--------------------------------------------
	// Privates
	//--------------------------------------------
	private void Log(string text)
	{
		// Checked on every call, so logging works before SetSceneManager and switches to the scene
		// manager once it is set.
		if(m_sceneManagerRef != null)
		{
			m_sceneManagerRef.DebugOutput(text);
		}
		else
		{
			JTools.Log(text);
		}
	}

	private void InitLeaderboardIds()
	{
		// Leaderboard ID for the game submit and load from developers.google.com/play/games
		m_leaderboardId_Total = "LEADERBOARD_ID_TOTAL";
		// Index 0 holds world 1, matching the zero-based world argument of the submit and show
		// methods.
		m_leaderboardId_World[0] = "LEADERBOARD_ID_WORLD_1";
		m_leaderboardId_World[1] = "LEADERBOARD_ID_WORLD_2";
		m_leaderboardId_World[2] = "LEADERBOARD_ID_WORLD_3";
	}
	
	private void InitEvents()
	{
		// disable debug logs
		PlayGameServices.enableDebugLog(false);
		
		// subscribe to events
		GPGManager.authenticationSucceededEvent += authenticationSucceededEvent;
		GPGManager.authenticationFailedEvent += authenticationFailedEvent;
		GPGManager.userSignedOutEvent += userSignedOutEvent;
		GPGManager.reloadDataForKeyFailedEvent += reloadDataForKeyFailedEvent;
		GPGManager.reloadDataForKeySucceededEvent += reloadDataForKeySucceededEvent;
		GPGManager.licenseCheckFailedEvent += licenseCheckFailedEvent;
		GPGManager.profileImageLoadedAtPathEvent += profileImageLoadedAtPathEvent;
		GPGManager.finishedSharingEvent += finishedSharingEvent;
		GPGManager.loadPlayerCompletedEvent += loadPlayerCompletedEvent;
		GPGManager.submitScoreFailedEvent += submitScoreFailedEvent;
		GPGManager.submitScoreSucceededEvent += submitScoreSucceededEvent;
		GPGManager.loadScoresFailedEvent += loadScoresFailedEvent;
		GPGManager.loadScoresSucceededEvent += loadScoresSucceededEvent;
	}
	
	//--------------------------------------------
	// Event Handlers
	//--------------------------------------------
	void authenticationSucceededEvent(string param)
	{
		Log("authenticationSucceededEvent: " + param);
	}
	
	void authenticationFailedEvent(string error)
	{
		Log("authenticationFailedEvent: " + error);
	}
	
	void userSignedOutEvent()
	{
		Log("userSignedOutEvent");
	}
	
	void reloadDataForKeyFailedEvent(string error)
	{
		Log("reloadDataForKeyFailedEvent: " + error);
	}
	
	void reloadDataForKeySucceededEvent(string param)
	{
		Log("reloadDataForKeySucceededEvent: " + param);
	}
	
	void licenseCheckFailedEvent()
	{
		Log("licenseCheckFailedEvent");
	}
	
	void profileImageLoadedAtPathEvent(string path)
	{
		Log("profileImageLoadedAtPathEvent: " + path);
	}
	
	void finishedSharingEvent(string errorOrNull)
	{
		Log("finishedSharingEvent. errorOrNull param: " + errorOrNull);
	}
	
	void loadPlayerCompletedEvent(GPGPlayerInfo playerInfo, string error)
	{
		// Only the error text is logged; playerInfo is ignored.
		Log("loadPlayerCompletedEvent: " + error);
	}
	
	void submitScoreFailedEvent(string leaderboardId, string error)
	{
		Log("submitScoreFailedEvent: leaderboardId=" + leaderboardId + ", error=" + error);
	}
	
	void submitScoreSucceededEvent(string leaderboardId, Dictionary<string,object> scoreReport)
	{
		// The score report is ignored; only the leaderboard ID is logged.
		Log("submitScoreSucceededEvent: leaderboardId=" + leaderboardId);
	}
	
	void loadScoresFailedEvent(string leaderboardId, string error)
	{
		Log("loadScoresFailedEvent: leaderboardId=" + leaderboardId + ", error=" + error);
	}
	
	void loadScoresSucceededEvent(List<GPGScore> scores)
	{
		Log("loadScoresSucceededEvent");
	}
}
