// Stand-in for the iAd plug-in's AdBinding (an ad service): it shows nothing.
public static class AdBinding
{
	public static void fireHideShowEvents(bool fire)
	{
	}
}
