// Stand-in for the AdMob plug-in (AdMobAndroid, AdMobAndroidManager and their types), an ad service: a banner is
// only printed, and always arrives.
using System;

public enum AdMobAndroidAd
{
	BANNER,
}

public enum AdMobAdPlacement
{
	BOTTOM_CENTER,
}

public static class AdMobAndroidManager
{
#pragma warning disable 0067
	public static event Action<string> failedToReceiveAdEvent;
#pragma warning restore 0067
}

public static class AdMobAndroid
{
	public static void createBanner(string adUnitId, AdMobAndroidAd type, AdMobAdPlacement placement)
	{
		// Only prints a line, unlike the AdMob plug-in, which shows a banner.
		Console.WriteLine("[ads] banner " + type + " at " + placement);
	}

	public static void destroyBanner()
	{
		Console.WriteLine("[ads] banner removed");
	}
}
