// Boss fortress layouts, one per XBOSS_TYPE, and their turns.
// x grows rightward and y upward from the layout's lower left cell, as grid positions do.
public static class XBossGrid
{
	// One character per XBOSS_PART, in its order
	const string PARTS = ".#M01|-";

	// Rows from top to bottom as drawn. . open water, # the eight cells under MAIN's 3x3 sprite,
	// M MAIN, 0 SUB0, 1 SUB1, | ROADV, - ROADH.
	static readonly string[][] LAYOUTS =
	{
		// CAMPAIGN1: 13 cells, 26 bombs
		new string[]
		{
			"..###..",
			"1-#M#-1",
			"..###..",
		},
		// CAMPAIGN2A: 15 cells, 28 bombs
		new string[]
		{
			"..1....",
			"..|....",
			"1-0-###",
			"....#M#",
			"....###",
		},
		// CAMPAIGN2B: 21 cells, 40 bombs
		new string[]
		{
			"..1......",
			"..|......",
			"1-0-###..",
			"..|.#M#-1",
			"..1.###..",
			".....|...",
			".....1...",
		},
		// CAMPAIGN3A: 22 cells, 36 bombs
		new string[]
		{
			"..1......",
			"..|......",
			"1-0-###..",
			"....#M#..",
			"....###..",
			"......|..",
			"....1-0-1",
			"......1..",
		},
		// CAMPAIGN3B: 27 cells, 30 bombs and 2 super bombs (a core each)
		new string[]
		{
			"....1....",
			"....|....",
			"###.|.###",
			"#M#-0-#M#",
			"###.|.###",
			"....|....",
			"....1....",
		},
		// CAMPAIGN3C: 40 cells, 26 bombs, 5 big and 4 super bombs
		new string[]
		{
			"###...###",
			"#M#-0-#M#",
			"###.|.###",
			"....|....",
			"...###...",
			"1--#M#--1",
			"...###...",
			"....|....",
			"....1....",
		},
	};

	public static int GetSizeX(XBOSS_TYPE type, XBOSS_ROT rot)
	{
		// LAYOUTS must keep the order of XBOSS_TYPE, since the type's number picks the layout.
		string[] rows = LAYOUTS[(int)type];
		// A quarter turn swaps width and height: CAMPAIGN2A is 7 by 5 as stored and 5 by 7 at
		// ROT90.
		return IsTurned(rot) ? rows.Length : rows[0].Length;
	}

	public static int GetSizeY(XBOSS_TYPE type, XBOSS_ROT rot)
	{
		string[] rows = LAYOUTS[(int)type];
		return IsTurned(rot) ? rows[0].Length : rows.Length;
	}

	// Part at (x, y) of the layout turned counter-clockwise by rot
	public static XBOSS_PART GetPart(XBOSS_TYPE type, XBOSS_ROT rot, int x, int y)
	{
		string[] rows = LAYOUTS[(int)type];
		int sizeX = rows[0].Length;
		int sizeY = rows.Length;

		// The cell of the layout as stored that turns into (x, y)
		int srcX = x;
		int srcY = y;
		if (rot == XBOSS_ROT.ROT90)
		{
			srcX = y;
			// Example at ROT90 on a 7 by 5 layout: (0, 0) reads stored (0, 4), the upper left
			// cell, which a counter-clockwise turn brings to the lower left.
			srcY = sizeY - 1 - x;
		}
		else if (rot == XBOSS_ROT.ROT180)
		{
			srcX = sizeX - 1 - x;
			srcY = sizeY - 1 - y;
		}
		else if (rot == XBOSS_ROT.ROT270)
		{
			srcX = sizeX - 1 - y;
			srcY = x;
		}

		// Rows are stored top first, so y counts up from the last row. Every row must be as long
		// as rows[0], and every character must appear in PARTS, or IndexOf gives -1.
		XBOSS_PART part = (XBOSS_PART)PARTS.IndexOf(rows[sizeY - 1 - srcY][srcX]);

		// A quarter turn lays a vertical road across, and back
		if (IsTurned(rot))
		{
			if (part == XBOSS_PART.ROADV)
				return XBOSS_PART.ROADH;
			if (part == XBOSS_PART.ROADH)
				return XBOSS_PART.ROADV;
		}
		return part;
	}

	static bool IsTurned(XBOSS_ROT rot)
	{
		return rot == XBOSS_ROT.ROT90 || rot == XBOSS_ROT.ROT270;
	}
}
