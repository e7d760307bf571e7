// Stand-in for the Play Games plug-in (PlayGameServices, GPGManager and their types), a sign-in service: a silent
// sign-in never signs in, authenticate() does; the best score of each leaderboard is kept for this run.
using System;
using System.Collections.Generic;

public enum GPGLeaderboardTimeScope
{
	Unknown = -1,
	Today = 1,
	ThisWeek = 2,
	AllTime = 3,
}

public class GPGPlayerInfo
{
}

public class GPGScore
{
}

public static class GPGManager
{
#pragma warning disable 0067
	public static event Action<string> authenticationSucceededEvent;
	public static event Action<string> authenticationFailedEvent;
	public static event Action userSignedOutEvent;
	public static event Action<string> reloadDataForKeyFailedEvent;
	public static event Action<string> reloadDataForKeySucceededEvent;
	public static event Action licenseCheckFailedEvent;
	public static event Action<string> profileImageLoadedAtPathEvent;
	public static event Action<string> finishedSharingEvent;
	public static event Action<GPGPlayerInfo, string> loadPlayerCompletedEvent;
	public static event Action<string, string> submitScoreFailedEvent;
	public static event Action<string, Dictionary<string, object>> submitScoreSucceededEvent;
	public static event Action<string, string> loadScoresFailedEvent;
	public static event Action<List<GPGScore>> loadScoresSucceededEvent;
#pragma warning restore 0067

	internal static void OnAuthenticationSucceeded(string param)
	{
		if (authenticationSucceededEvent != null)
			authenticationSucceededEvent(param);
	}

	internal static void OnSubmitScoreSucceeded(string leaderboardId, Dictionary<string, object> scoreReport)
	{
		if (submitScoreSucceededEvent != null)
			submitScoreSucceededEvent(leaderboardId, scoreReport);
	}
}

public static class PlayGameServices
{
	static bool s_signedIn;
	static Dictionary<string, long> s_bestScores = new Dictionary<string, long>();

	public static void enableDebugLog(bool enable)
	{
	}

	public static void attemptSilentAuthentication()
	{
		Console.WriteLine("[playgames] silent sign-in: not signed in");
	}

	/// <summary>
	/// Signs in at once and always raises the succeeded event with "player", unlike the real
	/// service, whose sign-in flow can fail or be cancelled.
	/// </summary>
	public static void authenticate()
	{
		s_signedIn = true;
		Console.WriteLine("[playgames] signed in");
		GPGManager.OnAuthenticationSucceeded("player");
	}

	public static bool isSignedIn()
	{
		return s_signedIn;
	}

	/// <summary>
	/// Always reports success right away, with only the best score kept in memory, and nothing is
	/// sent anywhere, unlike the real service.
	/// </summary>
	public static void submitScore(string leaderboardId, long score)
	{
		long best;
		if (!s_bestScores.TryGetValue(leaderboardId, out best) || score > best)
			s_bestScores[leaderboardId] = best = score;
		Console.WriteLine("[playgames] submit " + score + " to " + leaderboardId + ", best " + best);
		Dictionary<string, object> report = new Dictionary<string, object>();
		report["score"] = best;
		GPGManager.OnSubmitScoreSucceeded(leaderboardId, report);
	}

	public static void showLeaderboard(string leaderboardId, GPGLeaderboardTimeScope timeScope)
	{
		long best;
		s_bestScores.TryGetValue(leaderboardId, out best);
		Console.WriteLine("[playgames] leaderboard " + leaderboardId + " (" + timeScope + "): best " + best);
	}
}
