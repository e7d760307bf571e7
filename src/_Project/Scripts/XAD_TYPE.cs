/// <summary>
/// Two values with NONE first, so a default XAD_TYPE is NONE.
/// </summary>
public enum XAD_TYPE
{
	NONE,
	ADMOB,
}
