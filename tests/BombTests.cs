using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

// The bombs of a mission: the HUD's bomb icons (along y=330 world, pixel y 810), the patterns they highlight on the grid,
// FIRE (world (-43,-421)) or a double tap to drop them, and what hits, misses, sunk ships and the score show.
public class BombTests
{
	/// <summary>
	/// Pixels are world plus (320, 480), so world (-43, -421) becomes pixel (277, 59).
	/// </summary>
	const string FIRE = "tap 277 59\n";

	static XHUDManager Hud
	{
		get { return Host.Game.HUDManager; }
	}

	static XGridInfo Cell(int x, int y)
	{
		// Cells are stored row by row from y = 0. For example, (3,3) on the 7-wide grid is index
		// 24.
		return Host.Grid()[y * Host.Game.GridManager.GridNum.x + x];
	}

	// The pixel at the cell's centre moved by (dx, dy), as "X Y"
	static string At(XGridInfo cell, int dx, int dy)
	{
		return (int)(cell.m_worldPosCenter.x + 320 + dx) + " " + (int)(cell.m_worldPosCenter.y + 480 + dy);
	}

	// The grid as rows from the top, '#' where the mark holds
	static string Art(Func<XGridInfo, bool> mark)
	{
		int n = Host.Game.GridManager.GridNum.x;
		List<string> rows = new List<string>();
		for (int y = n - 1; y >= 0; y--)
			rows.Add(new string(Enumerable.Range(0, n).Select(x => mark(Cell(x, y)) ? '#' : '.').ToArray()));
		return string.Join("/", rows);
	}

	static bool Bombed(XGridInfo cell)
	{
		return cell.State == XGridInfo.STATE.BOMBED;
	}

	// Bombs handed to the HUD as the game does when the submarine is found
	static void Give(XBOMB_TYPE kind, int count)
	{
		Hud.IncreaseBombCount(kind, count);
		Hud.RearrangeBombIcons();
		Host.Continue("wait 0.5\n");
	}

	// A tap on the kind's icon where it is drawn
	static string Select(XBOMB_TYPE kind)
	{
		XSpriteBombIcon icon = Host.Field<XSpriteBombIcon[]>(Hud, "m_bombIconList")[(int)kind];
		// The icon's centre in x; the y of the tap is fixed at 810, which is world 330 + 480.
		float x = icon.GetPos().x + icon.GetPosOffset().x * icon.GetScaleFinal().x;
		string output = Host.Continue("tap " + (int)(x + 320) + " 810\nwait 0.5\n");
		Assert.Equal(kind, Hud.GetSelectedBombType());
		return output;
	}

	// FIRE, or a double tap at the pixel; what was highlighted as the bomb went, and what the game printed till it fell
	static string Drop(string doubleTapAt, out string highlighted)
	{
		// null means press FIRE. Otherwise the two taps hit the same pixel, which makes a double
		// tap.
		string output = Host.Continue(doubleTapAt == null ? FIRE : "tap " + doubleTapAt + "\ntap " + doubleTapAt + "\n");
		Assert.Equal(XGameManager.STATE.FIRE, Host.Game.State);
		highlighted = Art(c => c.Highlighted);
		// Six seconds lets the bomb land and its sounds print.
		return output + Host.Continue("wait 6\n");
	}

	[Fact]
	public void EachBombKindHighlightsItsPatternAndFireOrADoubleTapDropsIt()
	{
		// The 7x7 grid of the third world, cell (3,3) touched a little up and right of its centre
		var kinds = new[] {
			(XBOMB_TYPE.NORMAL, false, "......./......./......./...#.../......./......./......."),
			(XBOMB_TYPE.BIG, true, "......./......./...##../...##../......./......./......."),
			(XBOMB_TYPE.SUPER, false, "......./......./..###../..###../..###../......./......."),
			(XBOMB_TYPE.MEGA, true, "......./...##../..####./..####./...##../......./......."),
			(XBOMB_TYPE.GIGA, false, "......./..###../.#####./.#####./.#####./..###../......."),
			(XBOMB_TYPE.LINE, false, "......./......./......./#######/......./......./......."),
			(XBOMB_TYPE.SCATTER, true, null),
		};
		// The button flag alternates between FIRE and the double tap, so each kind of drop is
		// covered by several bomb kinds.
		foreach (var (kind, button, pattern) in kinds)
		{
			Host.StartMission(2);
			Give(kind, 1);
			Select(kind);
			// The tap lands up and right of the cell centre, which is where the even-sized BIG and
			// MEGA patterns grow, as their expected art shows.
			string at = At(Cell(3, 3), 15, 15);
			if (kind == XBOMB_TYPE.LINE)
			{
				// A row at first; dragged up it turns to the column, dragged sideways back to the row
				Host.Continue("tap " + at + "\nwait 0.5\n");
				Assert.Equal(pattern, Art(c => c.Highlighted));
				Host.Continue("press " + at + "\nmove " + At(Cell(3, 3), 15, 115) + "\nrelease\nwait 0.5\n");
				Assert.Equal("...#.../...#.../...#.../...#.../...#.../...#.../...#...", Art(c => c.Highlighted));
				Host.Continue("press " + at + "\nmove " + At(Cell(3, 3), 115, 15) + "\nrelease\nwait 0.5\n");
			}
			else if (kind != XBOMB_TYPE.SCATTER)
				Host.Continue("tap " + at + "\nwait 0.3\n");
			if (pattern != null)
				Assert.Equal(pattern, Art(c => c.Highlighted));
			else
			{
				// Scattered by itself: up to 13 cells, none beside another
				List<XGridInfo> marked = Host.Grid().Where(c => c.Highlighted).ToList();
				Assert.InRange(marked.Count, 2, 13);
				// A Manhattan distance of 1 means the two cells share an edge; diagonal neighbours
				// are allowed.
				Assert.DoesNotContain(marked, a => marked.Any(b => Math.Abs(a.m_gridPos.x - b.m_gridPos.x) + Math.Abs(a.m_gridPos.y - b.m_gridPos.y) == 1));
			}
			Assert.True(Hud.GetButtonFire().IsEnabled());

			int count = Hud.GetBombCount(kind);
			string highlighted;
			string output = Drop(button ? null : at, out highlighted);
			Assert.Equal(highlighted, Art(Bombed));
			Assert.Equal(count - 1, Hud.GetBombCount(kind));
			// Misses splash, hits explode
			Assert.Equal(Host.Grid().Any(c => Bombed(c) && c.ShipType == XSHIP_TYPE.NONE), output.Contains("[sound] Sound/Splash1"));
			Assert.Equal(Host.Grid().Any(c => Bombed(c) && c.ShipType != XSHIP_TYPE.NONE), output.Contains("[sound] Sound/Explosion0"));
		}

		// The radar: no pattern, FIRE starts the sweep
		Host.StartMission(2);
		Give(XBOMB_TYPE.RADAR, 1);
		Select(XBOMB_TYPE.RADAR);
		Assert.True(Hud.GetButtonFire().IsEnabled());
		Assert.Contains("[sound] Sound/ButtonDown1", Host.Continue(FIRE));
		Assert.Equal(XGameManager.STATE.RADAR, Host.Game.State);
		Assert.Equal(XOverlayManager.STATE.RADAR, Host.GameOverlay.State);
		// Zero assumes the mission starts with no radar bombs besides the one given.
		Assert.Equal(0, Hud.GetBombCount(XBOMB_TYPE.RADAR));
	}

	[Fact]
	public void SunkShipsShowAndLeaveTheHudAndHitsScoreWithComboAndPerfectBonus()
	{
		Host.StartMission(2);
		// Grouping by the ship reference gives one list of four cells per cruiser.
		List<List<XGridInfo>> cruisers = Host.Grid().Where(c => c.ShipType == XSHIP_TYPE.MEDIUM).GroupBy(c => c.m_shipRef).Select(g => g.ToList()).ToList();
		XGridInfo water = Host.Grid().First(c => c.ShipType == XSHIP_TYPE.NONE);
		JNumberDisplay cruiserCount = Host.Field<JNumberDisplay[]>(Hud, "m_numDispShipList")[(int)XSHIP_TYPE.MEDIUM];
		JRollNumberDisplay score = Host.Field<JRollNumberDisplay>(Hud, "m_numDispScore");
		JSprite cruiser = Host.Field<List<JSprite>>(cruisers[0][0].m_shipRef, "m_spriteList")[0];
		Assert.Equal(2, cruiserCount.GetNumber());
		// Alpha is zero until the ship is sunk.
		Assert.Equal(0, cruiser.GetAlpha());

		// The first cruiser, a miss after its first hit: the miss ends the combo and loses the perfect-hit bonus
		Host.FireAt(cruisers[0][0]);
		Assert.Contains("[sound] Sound/Splash1", Host.FireAt(water));
		Assert.Equal(0, XGlobal.m_comboCount);
		Assert.DoesNotContain("ExplosionShip", Host.FireAt(cruisers[0][1]) + Host.FireAt(cruisers[0][2]));
		// The 4 s wait matches the ship's fade-in, after which the cruiser is fully shown.
		Assert.Contains("[sound] Sound/ExplosionShip", Host.FireAt(cruisers[0][3]) + Host.Continue("wait 4\n"));
		Assert.Equal(1, cruiserCount.GetNumber());
		Assert.True(cruiser.IsShown() && cruiser.GetAlpha() > 0.9f);
		// A hit scores 10; after n straight fires that hit, 10 + 5n + 5
		Assert.Equal(10 + 10 + 20 + 25, XGlobal.Score);
		Assert.Equal(XGlobal.Score, score.GetNumber());

		// The second: four straight hits, the combo going on, and 50 a cell + 50 for the perfect hit
		foreach (XGridInfo cell in cruisers[1])
			Host.FireAt(cell);
		Assert.True(Host.RunUntil(() => Host.Game.GridManager.AllPopupScoreHidden() && score.GetNumber() == XGlobal.Score, 10));
		// The combo carries over from the first cruiser, so n runs from 3 to 6 here: 30, 35, 40
		// and 45.
		Assert.Equal(65 + 30 + 35 + 40 + 45 + 250, XGlobal.Score);
		Assert.Equal(0, cruiserCount.GetNumber());
		Assert.Equal(1, Hud.FindTotalShipCount());
	}

	[Fact]
	public void PatternsAtTheCornersStayInTheGridCutWhereTheyOverhangAndOnlyTheirCellsAreBombed()
	{
		// The 5x5 grid of the first world; the rank gives a BIG bomb
		Host.StartMission(0);
		Give(XBOMB_TYPE.SUPER, 1);
		Give(XBOMB_TYPE.MEGA, 1);
		Give(XBOMB_TYPE.GIGA, 1);
		var kinds = new[] {
			(XBOMB_TYPE.BIG, "...../...../...../##.../##...", "...##/...##/...../...../....."),
			(XBOMB_TYPE.SUPER, "...../...../###../###../###..", "..###/..###/..###/...../....."),
			(XBOMB_TYPE.MEGA, "...../...../##.../###../###..", "..###/..###/...##/...../....."),
			(XBOMB_TYPE.GIGA, "...../###../####./####./####.", ".####/.####/.####/..###/....."),
		};
		foreach (var (kind, lowerLeft, upperRight) in kinds)
		{
			Select(kind);
			// Touching outside the corner cell pushes the pattern toward the corner, so it is cut
			// by the grid edge.
			Host.Continue("tap " + At(Cell(0, 0), -20, -20) + "\nwait 0.3\n");
			Assert.Equal(lowerLeft, Art(c => c.Highlighted));
			Host.Continue("tap " + At(Cell(4, 4), 20, 20) + "\nwait 0.3\n");
			Assert.Equal(upperRight, Art(c => c.Highlighted));
		}

		string highlighted;
		Drop(null, out highlighted);
		// GIGA was the last kind selected and was placed at the upper right, so that is what
		// drops.
		Assert.Equal(kinds[3].Item3, Art(Bombed));
	}

	[Fact]
	public void OnlyAPatternWithAFreshCellDropsAndADoubleTapThatMovesTheHighlightDoesNot()
	{
		Host.StartMission(0);
		Host.FireAt(Cell(0, 0));
		int normal = Hud.GetBombCount(XBOMB_TYPE.NORMAL);

		// Its only cell bombed already: FIRE is off, a double tap does nothing
		string at = At(Cell(0, 0), 0, 0);
		Host.Continue("tap " + at + "\nwait 0.3\n");
		Assert.True(Cell(0, 0).Highlighted);
		Assert.False(Hud.GetButtonFire().IsEnabled());
		Host.Continue(FIRE + "tap " + at + "\ntap " + at + "\nwait 0.5\n");
		// Two quick taps across a cell's border
		Host.Continue("tap " + At(Cell(1, 1), 30, 0) + "\ntap " + At(Cell(1, 1), 50, 0) + "\nwait 0.5\n");
		Assert.True(Cell(2, 1).Highlighted);
		Assert.Equal(XGameManager.STATE.SELECT, Host.Game.State);
		Assert.Equal(normal, Hud.GetBombCount(XBOMB_TYPE.NORMAL));

		// A pattern over the bombed cell and fresh ones drops on all its cells
		Select(XBOMB_TYPE.BIG);
		Host.Continue("tap " + At(Cell(0, 0), -20, -20) + "\nwait 0.3\n");
		string highlighted;
		Drop(null, out highlighted);
		Assert.Equal("...../...../...../##.../##...", Art(Bombed));
	}
}
