/// <summary>
/// Four values numbered 0 to 3 in order; a default XBOSS_ROT is ROT0.
/// </summary>
public enum XBOSS_ROT
{
	ROT0,
	ROT90,
	ROT180,
	ROT270,
}
