/*
 * Reads XBossGrid only through its public calls: each boss type, in each of the four turns, is
 * read cell by cell into part counts or into rows of characters. One test checks the turned sizes,
 * the part counts (with the two road kinds swapped on quarter turns) and that every MAIN has
 * exactly its eight INVISIBLE neighbours. One test draws CAMPAIGN2A upright and turned once. One
 * test sets each fortress's size against the bombs its levels supply.
 */
using System.Collections.Generic;
using Xunit;

public class BossGridTests
{
	/// <summary>
	/// Same character order as XBossGrid's PARTS, so an XBOSS_PART cast to int picks its character
	/// here and its slot in Count.
	/// </summary>
	const string PARTS = ".#M01|-";

	static IEnumerable<XBOSS_TYPE> Bosses()
	{
		// Steps the enum with ++, so every value from CAMPAIGN1 to CAMPAIGN3C inclusive is visited
		// in order.
		for (XBOSS_TYPE type = XBOSS_TYPE.CAMPAIGN1; type <= XBOSS_TYPE.CAMPAIGN3C; type++)
			yield return type;
	}

	// Count of each part, indexed by XBOSS_PART
	static int[] Count(XBOSS_TYPE type, XBOSS_ROT rot)
	{
		// Slot 0 counts open water.
		int[] count = new int[PARTS.Length];
		for (int y = 0; y < XBossGrid.GetSizeY(type, rot); y++)
			for (int x = 0; x < XBossGrid.GetSizeX(type, rot); x++)
				count[(int)XBossGrid.GetPart(type, rot, x, y)]++;
		return count;
	}

	// Rows from the top (highest y) down, as on screen
	static string[] Picture(XBOSS_TYPE type, XBOSS_ROT rot)
	{
		int sizeX = XBossGrid.GetSizeX(type, rot);
		int sizeY = XBossGrid.GetSizeY(type, rot);
		string[] rows = new string[sizeY];
		for (int y = 0; y < sizeY; y++)
			for (int x = 0; x < sizeX; x++)
				rows[sizeY - 1 - y] += PARTS[(int)XBossGrid.GetPart(type, rot, x, y)];
		return rows;
	}

	[Fact]
	public void EveryLayoutFitsTheBossGridAndKeepsItsPartsInEveryTurn()
	{
		foreach (XBOSS_TYPE type in Bosses())
		{
			int[] upright = Count(type, XBOSS_ROT.ROT0);
			int uprightX = XBossGrid.GetSizeX(type, XBOSS_ROT.ROT0);
			int uprightY = XBossGrid.GetSizeY(type, XBOSS_ROT.ROT0);
			for (XBOSS_ROT rot = XBOSS_ROT.ROT0; rot <= XBOSS_ROT.ROT270; rot++)
			{
				int sizeX = XBossGrid.GetSizeX(type, rot);
				int sizeY = XBossGrid.GetSizeY(type, rot);
				Assert.True(sizeX <= 10 && sizeY <= 10, type + " " + rot);
				bool turned = (rot == XBOSS_ROT.ROT90 || rot == XBOSS_ROT.ROT270);
				Assert.Equal(turned ? uprightY : uprightX, sizeX);
				Assert.Equal(turned ? uprightX : uprightY, sizeY);

				int[] count = Count(type, rot);
				// GetPart turns ROADV into ROADH and back on a quarter turn, so the two counts are
				// swapped back before comparing with the upright ones.
				if (turned)
				{
					int roadV = count[(int)XBOSS_PART.ROADV];
					count[(int)XBOSS_PART.ROADV] = count[(int)XBOSS_PART.ROADH];
					count[(int)XBOSS_PART.ROADH] = roadV;
				}
				Assert.Equal(upright, count);

				// Each MAIN sits inside, over its eight INVISIBLE neighbours, and only those are INVISIBLE
				Assert.True(count[(int)XBOSS_PART.MAIN] > 0);
				// The loop below checks the 3x3 block around each MAIN: i % 3 and i / 3 give
				// offsets -1..1, i = 0 is (x-1, y-1), i = 8 is (x+1, y+1), and i = 4 is the MAIN
				// itself.
				Assert.Equal(8 * count[(int)XBOSS_PART.MAIN], count[(int)XBOSS_PART.INVISIBLE]);
				for (int y = 0; y < sizeY; y++)
					for (int x = 0; x < sizeX; x++)
						if (XBossGrid.GetPart(type, rot, x, y) == XBOSS_PART.MAIN)
							for (int i = 0; i < 9; i++)
								if (i != 4)
									Assert.Equal(XBOSS_PART.INVISIBLE, XBossGrid.GetPart(type, rot, x - 1 + i % 3, y - 1 + i / 3));
			}
		}
	}

	[Fact]
	public void QuarterTurnCounterClockwiseLaysVerticalRoadsAcross()
	{
		Assert.Equal(new string[] { "..1....", "..|....", "1-0-###", "....#M#", "....###" }, Picture(XBOSS_TYPE.CAMPAIGN2A, XBOSS_ROT.ROT0));
		Assert.Equal(new string[] { "..###", "..#M#", "..###", "..|..", "1-0..", "..|..", "..1.." }, Picture(XBOSS_TYPE.CAMPAIGN2A, XBOSS_ROT.ROT90));
		Assert.Equal(XBOSS_PART.ROADV, XBossGrid.GetPart(XBOSS_TYPE.CAMPAIGN2A, XBOSS_ROT.ROT0, 2, 3));
		// At ROT90 the layout is 5 wide and 7 tall; (1, 2) maps to stored (2, 5-1-1 = 3), drawn
		// row 1, column 2, a '|', which the quarter turn reports as ROADH.
		Assert.Equal(XBOSS_PART.ROADH, XBossGrid.GetPart(XBOSS_TYPE.CAMPAIGN2A, XBOSS_ROT.ROT90, 1, 2));
	}

	[Fact]
	public void FortressesGrowWithTheCampaignAndTakeAtMostTwoThirdsOfTheirBombsReach()
	{
		int[] reach = { 1, 4, 9 };	// cells hit by a NORMAL, BIG, SUPER bomb
		int last = 0;
		foreach (XBOSS_TYPE type in Bosses())
		{
			int[] count = Count(type, XBOSS_ROT.ROT0);
			int cells = 0;
			// From 1 on, so open water is not counted as fortress.
			for (int i = 1; i < count.Length; i++)
				cells += count[i];
			Assert.True(cells > last, type.ToString());
			last = cells;

			int bombs = 0;
			for (int world = 0; world < 3; world++)
			{
				XWorldInfo worldInfo = new XWorldInfo(world);
				for (int level = 0; level < worldInfo.GetNumLevel(); level++)
				{
					XLevelInfo levelInfo = worldInfo.GetLevelInfo(level);
					if (levelInfo.m_bossType == type)
						for (int i = 0; i < reach.Length; i++)
							bombs += reach[i] * levelInfo.m_bombSupplyCount[i];
				}
			}
			// Cells may be at most two thirds of the reach: CAMPAIGN1's 13 cells give 39 <= 2 *
			// bombs, so its levels must reach at least 20 cells.
			Assert.True(cells * 3 <= bombs * 2, type + ": " + cells + " cells, bombs reach " + bombs);
		}
	}
}
