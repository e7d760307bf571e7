/// <summary>
/// Integer x, y pair, used for UV rectangles and character grid sizes.
/// </summary>
public struct JIntVector2
{
	public int x;
	public int y;

	public static readonly JIntVector2 zero = new JIntVector2(0, 0);

	public JIntVector2(int x, int y)
	{
		this.x = x;
		this.y = y;
	}
}
