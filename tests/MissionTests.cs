/*
 * Plays missions through Host from a new install, driving the game with taps and Escape presses
 * and reading HUD, overlay and grid state from private fields. Helpers pick cells by ship type and
 * state, select bombs by tapping their HUD icons, spend bombs on misses, and run frames until an
 * overlay screen waits for Next. The grid test rebuilds every mission's layout directly, and the
 * rank and unlock rules are called by reflection on an uninitialized game manager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// Radar, the hidden submarine, mission and world complete and the boss fortress, played from the title.
public class MissionTests
{
	/// <summary>
	/// World position to pixel is +320 and +480; e.g. a sprite at (-100, 200) is tapped at pixel
	/// 220 680. The half second lets the tap take effect before the caller checks.
	/// </summary>
	static string Tap(JSprite sprite)
	{
		return Host.Continue("tap " + (int)(sprite.GetPos().x + 320) + " " + (int)(sprite.GetPos().y + 480) + "\nwait 0.5\n");
	}

	static void Select(XBOMB_TYPE type)
	{
		// Icons are indexed by the bomb type's value; the assert fails if the HUD did not take the
		// selection.
		Tap(Host.Field<XSpriteBombIcon[]>(Host.Game.HUDManager, "m_bombIconList")[(int)type]);
		Assert.Equal(type, Host.Game.HUDManager.GetSelectedBombType());
	}

	static List<XGridInfo> Cells(Func<XGridInfo, bool> which)
	{
		return Host.Grid().Where(which).ToList();
	}

	static bool Open(XGridInfo cell)
	{
		// State NONE is what the tests treat as not yet fired at; the radar test expects every
		// cell to stay in it.
		return cell.State == XGridInfo.STATE.NONE;
	}

	// Fires at open water until only `keep` bombs are left (radar not counted), the BIG bomb first, where its 2x2
	// (a double tap at a cell's centre takes the cell and those left of and below it) spares the `spare` ship's cells
	static void MissUntil(int keep, XSHIP_TYPE spare = XSHIP_TYPE.NONE)
	{
		XHUDManager hud = Host.Game.HUDManager;
		XGridManager grid = Host.Game.GridManager;
		// The BIG bomb is tried once, and only while more than keep bombs remain.
		if (hud.GetBombCount(XBOMB_TYPE.BIG) > 0 && hud.FindTotalBombCount() > keep)
		{
			Select(XBOMB_TYPE.BIG);
			// A candidate is an open, empty cell whose 2x2 block holds no spare cell; the block's
			// corner is the cell minus one on each axis, clamped onto the grid, e.g. x=0 on a
			// 6-wide grid gives clamp(-1, 0, 4) = 0, so columns 0 and 1. With spare NONE every
			// open, empty cell qualifies; the first in grid order is taken.
			Host.FireAt(Cells(c => Open(c) && c.ShipType == XSHIP_TYPE.NONE && Cells(other =>
				other.m_gridPos.x - JTools.ClampI(c.m_gridPos.x - 1, 0, grid.GridNum.x - 2) is 0 or 1 &&
				other.m_gridPos.y - JTools.ClampI(c.m_gridPos.y - 1, 0, grid.GridNum.y - 2) is 0 or 1 &&
				other.ShipType == spare && spare != XSHIP_TYPE.NONE).Count == 0)[0]);
		}
		// Each shot at an open, empty cell is a miss, and the loop relies on it spending one bomb,
		// so it stops at keep.
		while (hud.FindTotalBombCount() > keep)
			Host.FireAt(Cells(c => Open(c) && c.ShipType == XSHIP_TYPE.NONE)[0]);
	}

	static void FireAtAll(XSHIP_TYPE type)
	{
		// The list is taken once before firing, so cells already hit are skipped; each cell gets
		// one FireAt, which runs until firing is over.
		foreach (XGridInfo cell in Cells(c => c.ShipType == type && Open(c)))
			Host.FireAt(cell);
	}

	// Runs until the overlay waits on the given screen for Next
	static void WaitFor(XOverlayManager.STATE state)
	{
		// Waits up to 20 s; a screen takes Next only in WAIT_0 or WAIT_1, and a failure names the
		// awaited screen.
		Assert.True(Host.RunUntil(() => Host.GameOverlay.State == state &&
			(Host.GameOverlay.SubState == XOverlayManager.SUBSTATE.WAIT_0 || Host.GameOverlay.SubState == XOverlayManager.SUBSTATE.WAIT_1), 20), state.ToString());
	}

	static string Next()
	{
		// Escape advances a waiting overlay screen; the tenth of a second lets it move on before
		// the next check.
		return Host.Continue("key Escape\nwait 0.1\n");
	}

	static bool Shown(JTextDisplay text)
	{
		return Host.Field<bool>(text, "m_bShown");
	}

	static JNumberDisplay[] Numbers()
	{
		// The overlay screens share these generic displays, so an index means different things per
		// screen: on mission complete Numbers()[0] is the hit rate bonus and Texts()[3] the
		// submarine bonus label, on world complete Texts()[0] is the unused weapon bonus label.
		return Host.Field<JNumberDisplay[]>(Host.GameOverlay, "m_numDispGeneric");
	}

	static JTextDisplay[] Texts()
	{
		return Host.Field<JTextDisplay[]>(Host.GameOverlay, "m_textDispGeneric");
	}

	[Fact]
	public void RadarSweepPingsEveryShipCellTwiceThenReturnsToSelect()
	{
		// A medal brings a radar to each game
		Host.StartMission(0, 1, () => XGlobal.m_medalAwarded[0] = 1);
		XHUDManager hud = Host.Game.HUDManager;
		Assert.Equal(1, hud.GetBombCount(XBOMB_TYPE.RADAR));
		int normal = hud.GetBombCount(XBOMB_TYPE.NORMAL);

		Select(XBOMB_TYPE.RADAR);
		// The radar fires from the HUD fire button, not by a double tap on a cell.
		string output = Tap(hud.GetButtonFire());
		Assert.Equal(XGameManager.STATE.RADAR, Host.Game.State);
		Assert.Equal(XOverlayManager.STATE.RADAR, Host.GameOverlay.State);
		Assert.True(Host.Field<List<XSpriteRadarGrid>>(Host.Game.GridManager, "m_radarGridList").All(grid => grid.IsShown()));

		// Up and down the grid, 5 s each way
		output += Host.Continue("wait 11\n");
		Assert.Equal(XGameManager.STATE.SELECT, Host.Game.State);
		int pings = output.Split('\n').Count(line => line.Trim() == "[sound] Sound/SonarRing");
		Assert.Equal(2 * Cells(c => c.ShipType != XSHIP_TYPE.NONE).Count, pings);
		Assert.DoesNotContain(Host.Field<List<XSpriteRadarGrid>>(Host.Game.GridManager, "m_radarGridList"), grid => grid.IsShown());
		// The radar is used up and selection falls back to NORMAL without a normal bomb being
		// spent; no cell's state has changed.
		Assert.Equal(0, hud.GetBombCount(XBOMB_TYPE.RADAR));
		Assert.Equal(XBOMB_TYPE.NORMAL, hud.GetSelectedBombType());
		Assert.Equal(normal, hud.GetBombCount(XBOMB_TYPE.NORMAL));
		Assert.Empty(Cells(c => !Open(c)));
	}

	[Fact]
	public void SinkingTheHiddenSubmarineSeizesItsWeaponsAndPaysItsBonus()
	{
		Host.StartMission(0, 1);
		XHUDManager hud = Host.Game.HUDManager;
		XLevelInfo level = XGlobal.GetLevelInfo(0, 1);
		Assert.Equal(0, hud.GetBombCount(XBOMB_TYPE.SUPER));

		List<XGridInfo> submarine = Cells(c => c.ShipType == XSHIP_TYPE.SUBMARINE);
		// The first of the submarine's two cells leaves it afloat and play returns to SELECT; the
		// second sinks it.
		Host.FireAt(submarine[0]);
		Assert.Equal(XGameManager.STATE.SELECT, Host.Game.State);
		string output = Host.FireAt(submarine[1]);
		Assert.Contains("[sound] Sound/ExplosionSub", output);
		Assert.Equal(XGameManager.STATE.SUBMARINE, Host.Game.State);

		WaitFor(XOverlayManager.STATE.SUBMARINE_1);
		// By the time the first submarine screen waits, the level's hidden SUPER count has been
		// added to the HUD.
		Assert.Equal(level.m_bombHiddenCount[(int)XBOMB_TYPE.SUPER], hud.GetBombCount(XBOMB_TYPE.SUPER));
		JNumberDisplay seized = Host.Field<JNumberDisplay[]>(Host.GameOverlay, "m_numDispBombList")[(int)XBOMB_TYPE.SUPER];
		Assert.True(Shown(seized));
		Assert.Equal(1, seized.GetNumber());
		Next();
		Assert.True(Host.RunUntil(() => Host.Game.State == XGameManager.STATE.SELECT, 5));
		Assert.True(Host.Field<XSpriteBombIcon[]>(hud, "m_bombIconList")[(int)XBOMB_TYPE.SUPER].IsShown());

		// The mission's end pays the submarine bonus beside the hit rate bonus
		for (XSHIP_TYPE type = XSHIP_TYPE.SMALL; type <= XSHIP_TYPE.MOTHER; type++)
			FireAtAll(type);
		// Score is read on reaching the screen, before its wait; by the wait both bonuses are
		// added. No shot missed, so the hit rate is 100, and the submarine bonus is 6 * 50 = 300.
		Assert.True(Host.RunUntil(() => Host.GameOverlay.State == XOverlayManager.STATE.LEVEL_COMPLETE_1, 20));
		int score = XGlobal.Score;
		WaitFor(XOverlayManager.STATE.LEVEL_COMPLETE_1);
		Assert.Equal("SUBMARINE BONUS:", Host.Text(Texts()[3]));
		Assert.True(Shown(Texts()[3]));
		Assert.Equal(6 * 50, XGlobal.SubmarineBonus(0, 1));
		Assert.Equal(XGlobal.SubmarineBonus(0, 1), Numbers()[1].GetNumber());
		Assert.Equal(score + XGlobal.BombHitRateBonus(100) + XGlobal.SubmarineBonus(0, 1), XGlobal.Score);
	}

	[Fact]
	public void MissionCompleteAddsTheHitRateBonusAndTheNextMissionStarts()
	{
		Host.StartMission(0, 0);
		XHUDManager hud = Host.Game.HUDManager;
		int shipCells = Cells(c => c.ShipType != XSHIP_TYPE.NONE).Count;
		// The first empty cell is the one miss; sinking the SMALL and MEDIUM ships then completes
		// this mission.
		Host.FireAt(Cells(c => c.ShipType == XSHIP_TYPE.NONE)[0]);
		FireAtAll(XSHIP_TYPE.SMALL);
		FireAtAll(XSHIP_TYPE.MEDIUM);
		Assert.Equal(XGameManager.STATE.LEVEL_COMPLETE, Host.Game.State);
		Assert.Equal(XOverlayManager.STATE.LEVEL_COMPLETE_0, Host.GameOverlay.State);

		// One miss among the hits
		float hitRate = (int)(1000.0f * shipCells / (shipCells + 1)) / 10.0f;
		Assert.True(Host.RunUntil(() => Host.GameOverlay.State == XOverlayManager.STATE.LEVEL_COMPLETE_1, 20));
		int score = XGlobal.Score;
		WaitFor(XOverlayManager.STATE.LEVEL_COMPLETE_1);
		Assert.Equal(hitRate.ToString("F1") + "%", Host.Text(Texts()[1]));
		Assert.Equal(XGlobal.BombHitRateBonus(hitRate), Numbers()[0].GetNumber());
		Assert.Equal(score + (int)Numbers()[0].GetNumber(), XGlobal.Score);
		Assert.False(Shown(Texts()[3]));
		int normalLeft = hud.GetBombCount(XBOMB_TYPE.NORMAL);

		Next();
		WaitFor(XOverlayManager.STATE.LEVEL_START);
		// m_level is zero-based, the mission number shown is one-based.
		Assert.Equal(1, XGlobal.m_level);
		Assert.Equal(2, Host.Field<JNumberDisplay>(Host.GameOverlay, "m_numDispMission").GetNumber());
		Host.SkipToSelect();
		Assert.Equal(XGameManager.STATE.SELECT, Host.Game.State);
		Assert.Equal(36, Host.Grid().Count);
		Assert.True(Host.Grid().All(Open));
		// Unspent normal bombs carry over, and entry 0 of the next level's supply counts is added
		// to them.
		Assert.Equal(normalLeft + XGlobal.GetLevelInfo(0, 1).m_bombSupplyCount[0], hud.GetBombCount(XBOMB_TYPE.NORMAL));
	}

	[Fact]
	public void BossFortressIsPlacedHitsScoreAndSinkingItCompletesTheMission()
	{
		// World 2's first fortress (mission 7): the world goes on after it
		Host.StartMission(1, 6);
		XLevelInfo level = XGlobal.GetLevelInfo(1, 6);
		Assert.Equal(XBOSS_TYPE.CAMPAIGN2A, level.m_bossType);
		// A fortress mission holds the fortress as its one ship.
		XShip boss = Host.Field<List<XShip>>(Host.Game.GridManager, "m_shipList").Single();
		Assert.Equal(XSHIP_TYPE.BOSS, boss.ShipType);
		// Its 15 cells on the 10x10 grid (that they are the layout's parts is checked for every fortress and turn below)
		Assert.Equal(100, Host.Grid().Count);
		Assert.Equal(15, boss.GetOccupiedGridNum());
		Assert.Equal(15, Cells(c => c.ShipType == XSHIP_TYPE.BOSS).Count);
		JNumberDisplay bossCount = Host.Field<JNumberDisplay[]>(Host.Game.HUDManager, "m_numDispShipList")[(int)XSHIP_TYPE.BOSS];
		Assert.Equal(1, bossCount.GetNumber());

		// Each hit scores; the last one sinks it
		List<XGridInfo> cells = Cells(c => c.ShipType == XSHIP_TYPE.BOSS);
		Host.FireAt(cells[0]);
		Host.Continue("wait 1\n");
		// Score began at zero, so after the first hit and a second to settle it is exactly
		// ComboBonus(0).
		Assert.Equal(XGlobal.ComboBonus(0), XGlobal.Score);
		FireAtAll(XSHIP_TYPE.BOSS);
		Assert.Equal(XGameManager.STATE.LEVEL_COMPLETE, Host.Game.State);
		Assert.Equal(0, Host.Game.HUDManager.FindTotalShipCount());
		// Sinking the fortress counts as 10 ships in this game.
		Assert.Equal(10, XGlobal.m_numShipsSunkGame);

		WaitFor(XOverlayManager.STATE.LEVEL_COMPLETE_1);
		Next();
		WaitFor(XOverlayManager.STATE.LEVEL_START);
		// The world goes on with level index 7, on a 49-cell grid with no fortress.
		Assert.Equal(7, XGlobal.m_level);
		Host.SkipToSelect();
		Assert.Equal(49, Host.Grid().Count);
		Assert.Empty(Cells(c => c.ShipType == XSHIP_TYPE.BOSS));
	}

	[Fact]
	public void WorldCompleteCongratulatesRanksUpAwardsTheMedalUnlocksTheNextWorldAndTheTitleShowsThem()
	{
		// 25 ships sunk before: the fortress's 10 make rank 1 (30)
		Host.StartMission(0, 9, () => XGlobal.m_numShipsSunk[0] = 25);
		FireAtAll(XSHIP_TYPE.BOSS);
		XHUDManager hud = Host.Game.HUDManager;
		// Normal bombs are read after the fortress falls, and one BIG bomb is still unused; both
		// feed the unused weapon bonus.
		int normal = hud.GetBombCount(XBOMB_TYPE.NORMAL);
		Assert.Equal(1, hud.GetBombCount(XBOMB_TYPE.BIG));
		WaitFor(XOverlayManager.STATE.LEVEL_COMPLETE_1);
		int score = XGlobal.Score;
		Next();

		WaitFor(XOverlayManager.STATE.WORLD_COMPLETE);
		Assert.Equal(XGameManager.STATE.WORLD_COMPLETE, Host.Game.State);
		Assert.Equal("UNUSED WEAPON BONUS:", Host.Text(Texts()[0]));
		Assert.Equal("GRENADE *" + normal, Host.Text(Texts()[1]));
		Assert.Equal("BOMB *1", Host.Text(Texts()[2]));
		// Each unused bomb pays its type's bonus: the normal count times the NORMAL bonus, plus
		// one BIG bonus.
		int bonus = normal * XBombManager.GetBombBonus(XBOMB_TYPE.NORMAL) + XBombManager.GetBombBonus(XBOMB_TYPE.BIG);
		Assert.Equal(score + bonus, XGlobal.Score);
		Next();

		WaitFor(XOverlayManager.STATE.CONGRATURATIONS);
		Assert.Equal(XGlobal.Score, Numbers()[0].GetNumber());
		// Ships sunk in this game (the fortress's 10) and in all, 25 + 10 = 35.
		Assert.Equal(10, Numbers()[1].GetNumber());
		Assert.Equal(35, Numbers()[2].GetNumber());
		Next();

		WaitFor(XOverlayManager.STATE.RANK_UP);
		Assert.Equal(1, XGlobal.m_rank);
		Assert.Equal("LEADING SEAMAN", Host.Text(Texts()[2]));
		Next();

		WaitFor(XOverlayManager.STATE.AWARD);
		Assert.Equal(1, XGlobal.m_medalAwarded[0]);
		Next();

		WaitFor(XOverlayManager.STATE.UNLOCKED);
		Assert.Equal("CAMPAIGN2 IS NOW UNLOCKED.", Host.Text(Texts()[0]));
		string output = Next() + Host.Continue("wait 6\n");
		Assert.Contains("[scene] Title", output);

		// Saved, and shown on the title's world select
		Assert.Equal(1, PlayerPrefs.GetInt("Rank", -1));
		Assert.Equal(1, PlayerPrefs.GetInt("MedalAwarded[0]", -1));
		Assert.Equal(1, PlayerPrefs.GetInt("WorldUnlocked[1]", -1));
		Assert.Equal(1, PlayerPrefs.GetInt("NumGamesWon[0]", -1));
		Assert.Equal(XGlobal.Score, PlayerPrefs.GetInt("HighScore[0]", -1));
		// The same title tap StartMission uses opens the play menu, which then shows world 2's
		// button enabled, world 1's medal and the saved high score.
		Host.Continue("tap 320 520\nwait 1\n");
		XTitleOverlayManager title = Host.Field<XTitleOverlayManager>(Host.Find<XTitleManager>("XTitleManager"), "m_overlayManager");
		Assert.Equal(XTitleOverlayManager.STATE.PLAY_MENU, title.State);
		Assert.True(Host.Field<JSpriteButton[]>(title, "m_buttonWorldList")[1].IsEnabled());
		Assert.True(Host.Field<JSprite[]>(title, "m_spriteMedalList")[0].IsShown());
		Assert.Equal(XGlobal.Score, Host.Field<JNumberDisplay[]>(title, "m_numDispGeneric")[1].GetNumber());
	}

	// XGameManager.StateUpdate_Fire and StateUpdate_Submarine: after the last bomb
	[Fact]
	public void LastBombMissingIsGameOverButFindingTheSubmarineWithItPlaysOn()
	{
		Host.StartMission(0, 0);
		// Every bomb, BIG included, misses, so the last miss ends the game.
		MissUntil(0);
		Assert.Equal(XGameManager.STATE.GAME_OVER, Host.Game.State);

		Host.StartMission(0, 1);
		List<XGridInfo> submarine = Cells(c => c.ShipType == XSHIP_TYPE.SUBMARINE);
		// One submarine hit first; the misses leave one bomb and the BIG shot avoids the
		// submarine, so its second cell stays open for the last bomb.
		Host.FireAt(submarine[0]);
		MissUntil(1, XSHIP_TYPE.SUBMARINE);
		Host.FireAt(submarine[1]);
		Assert.Equal(XGameManager.STATE.SUBMARINE, Host.Game.State);
		Host.SkipToSelect();
		Assert.Equal(XGameManager.STATE.SELECT, Host.Game.State);
		// The last bomb in hand was just spent, so this one bomb comes from the submarine's seized
		// weapons.
		Assert.Equal(1, Host.Game.HUDManager.FindTotalBombCount());
	}

	// The last bomb sinks the last ship: complete, not game over; with no weapon left the world's end adds no
	// unused weapon bonus (it added the stale numbers of the mission complete screen)
	[Fact]
	public void LastBombSinkingTheFortressCompletesTheWorldWithNoUnusedWeaponBonus()
	{
		Host.StartMission(0, 9);
		// As many bombs are kept as the fortress has cells, the BIG shot sparing them, so each
		// cell takes one bomb and the last bomb sinks it.
		MissUntil(Cells(c => c.ShipType == XSHIP_TYPE.BOSS).Count, XSHIP_TYPE.BOSS);
		FireAtAll(XSHIP_TYPE.BOSS);
		Assert.Equal(0, Host.Game.HUDManager.FindTotalBombCount());
		Assert.Equal(XGameManager.STATE.LEVEL_COMPLETE, Host.Game.State);

		WaitFor(XOverlayManager.STATE.LEVEL_COMPLETE_1);
		int score = XGlobal.Score;
		Next();
		WaitFor(XOverlayManager.STATE.WORLD_COMPLETE);
		// Nothing is left, so the unused weapon label stays hidden and the score does not change.
		Assert.False(Shown(Texts()[0]));
		Assert.Equal(score, XGlobal.Score);
	}

	// XGridManager.BuildShipSprites for every mission: the ships fit, do not overlap, their counts match the level,
	// and their sprites cover their cells; each fortress in each turn lies on its layout's parts, MAIN's sprite over
	// its 3x3 cells, SUB0's 2x2 sprite centred on its cell, roads and SUB1 on one cell, none of them turned.
	[Fact]
	public void ShipsAndFortressesFitTheGridApartAndTheirSpritesCoverTheirCells()
	{
		// The mission is started only for a live grid manager; each round rebuilds the grid
		// straight from the level data.
		Host.StartMission(0, 0);
		XGridManager grid = Host.Game.GridManager;
		for (int world = 0; world < XGlobal.NUM_WORLDS; world++)
		{
			for (int mission = 0; mission < XGlobal.GetWorldInfo(world).GetNumLevel(); mission++)
			{
				XLevelInfo level = XGlobal.GetLevelInfo(world, mission);
				HashSet<XBOSS_ROT> turns = new HashSet<XBOSS_ROT>();
				// Each mission gets at least 3 layouts; a fortress mission keeps rebuilding, up to
				// 100 rounds, until all 4 turns have appeared.
				for (int round = 0; round < 100 && (round < 3 || (level.IsBossLevel() && turns.Count < 4)); round++)
				{
					grid.Destroy();
					grid.Create(level);
					string where = world + "/" + mission;
					List<XShip> ships = Host.Field<List<XShip>>(grid, "m_shipList");
					for (int type = 0; type < (int)XSHIP_TYPE.MAX; type++)
					{
						Assert.Equal(level.m_levelShipCount[type], ships.Count(ship => (int)ship.ShipType == type));
						Assert.Equal(level.m_levelShipCount[type], grid.GetShipCreatedCount((XSHIP_TYPE)type));
					}
					// Indices are shared across all ships, so a failed Add means two ships
					// overlap; a negative index means a cell off the grid.
					HashSet<int> taken = new HashSet<int>();
					foreach (XShip ship in ships)
					{
						HashSet<int> occupied = new HashSet<int>();
						for (int i = 0; i < ship.GetOccupiedGridNum(); i++)
						{
							int index = grid.ConvertGridPosToIndex(ship.GetOccupiedGridPos(i));
							Assert.True(index >= 0, where);
							Assert.True(taken.Add(index), where);
							occupied.Add(index);
							Assert.Equal(ship.ShipType, grid.GetGridInfoAt(index).ShipType);
						}
						// Ordinary ships have exactly one sprite, which must cover exactly their
						// cells.
						if (ship.ShipType == XSHIP_TYPE.BOSS)
							turns.Add(CheckFortress(grid, ship, level.m_bossType, occupied));
						else
							Assert.True(occupied.SetEquals(Covered(grid, Host.Field<List<JSprite>>(ship, "m_spriteList").Single())), where + " " + ship.ShipType);
					}
					Assert.Equal(taken.Count, Host.Grid().Count(cell => cell.ShipType != XSHIP_TYPE.NONE));
				}
				Assert.Equal(level.IsBossLevel() ? 4 : 0, turns.Count);
			}
		}
	}

	static XBOSS_ROT CheckFortress(XGridManager grid, XShip boss, XBOSS_TYPE type, HashSet<int> occupied)
	{
		XBOSS_ROT rot = Host.Field<XBOSS_ROT>(boss, "m_bossRot");
		HashSet<int> parts = new HashSet<int>();
		HashSet<int> drawn = new HashSet<int>();
		// The cells the layout marks for this type and turn, offset from the pivot, must be
		// exactly the cells the fortress occupies.
		for (int y = 0; y < XBossGrid.GetSizeY(type, rot); y++)
			for (int x = 0; x < XBossGrid.GetSizeX(type, rot); x++)
				if (XBossGrid.GetPart(type, rot, x, y) != XBOSS_PART.NONE)
					parts.Add(grid.ConvertGridPosToIndex(boss.PivotGridPos.x + x, boss.PivotGridPos.y + y));
		Assert.True(parts.SetEquals(occupied), type + " " + rot);
		foreach (JSprite sprite in Host.Field<List<JSprite>>(boss, "m_spriteList"))
		{
			Assert.Equal(0.0f, sprite.GetRotationFinal());
			// Each sprite is matched to a layout part by the cell under its box's centre; the part
			// fixes its width, 3 cells for MAIN, 2 for SUB0, 1 otherwise, and INVISIBLE parts must
			// have no sprite.
			XGridInfo centre = grid.GetGridInfoAt(grid.GetCollidedGridIndexAt((sprite.FindMinPos() + sprite.FindMaxPos()) * 0.5f));
			XBOSS_PART part = XBossGrid.GetPart(type, rot, centre.m_gridPos.x - boss.PivotGridPos.x, centre.m_gridPos.y - boss.PivotGridPos.y);
			int cells = (int)Math.Round((sprite.FindMaxPos().x - sprite.FindMinPos().x) / grid.GridSize);
			Assert.Equal(part == XBOSS_PART.MAIN ? 3 : (part == XBOSS_PART.SUB0 ? 2 : 1), cells);
			Assert.NotEqual(XBOSS_PART.INVISIBLE, part);
			// A SUB0 sprite is 2x2 but centred on its one cell, so it covers halves of neighbours
			// and only that cell is counted; all drawn cells together must match the occupied
			// ones.
			if (part != XBOSS_PART.SUB0)
				drawn.UnionWith(Covered(grid, sprite));
			else
				drawn.Add(grid.ConvertGridPosToIndex(centre.m_gridPos));
		}
		Assert.True(occupied.SetEquals(drawn), type + " " + rot);
		return rot;
	}

	// The cells a sprite's quad covers, whole cells only (to a pixel)
	static HashSet<int> Covered(XGridManager grid, JSprite sprite)
	{
		Vector2 min = sprite.FindMinPos();
		Vector2 max = sprite.FindMaxPos();
		HashSet<int> cells = new HashSet<int>();
		foreach (XGridInfo cell in Host.Grid())
		{
			// A cell counts when its centre is strictly inside the quad; it must then lie wholly
			// within the quad, to 1.5 px per side.
			bool inside = cell.m_worldPosCenter.x > min.x && cell.m_worldPosCenter.x < max.x &&
				cell.m_worldPosCenter.y > min.y && cell.m_worldPosCenter.y < max.y;
			if (inside)
			{
				Assert.True(cell.m_worldPos0.x >= min.x - 1.5f && cell.m_worldPos1.x <= max.x + 1.5f);
				Assert.True(cell.m_worldPos0.y >= min.y - 1.5f && cell.m_worldPos1.y <= max.y + 1.5f);
				cells.Add(grid.ConvertGridPosToIndex(cell.m_gridPos));
			}
		}
		// The quad's area may differ from its cells' area by under 4 * GridSize, a strip a few
		// pixels wide; e.g. with 60-pixel cells, a 7200-square-pixel 2x1 quad must match 2 cells
		// within 240.
		Assert.True(Math.Abs((max.x - min.x) * (max.y - min.y) - cells.Count * grid.GridSize * grid.GridSize) < 4 * grid.GridSize);
		return cells;
	}

	// XGameManager.FindRankForNumShipSunk and FindUnlockedWorld, which rank up and unlock after a world or a game
	[Fact]
	public void RankFollowsTheShipsSunkAndAWorldUnlocksByTheMedalBeforeOrByRank()
	{
		Host.NewInstall();
		XGlobal.Initialize();
		// An uninitialized manager lets the private methods run by reflection without a scene;
		// their results follow XGlobal.
		XGameManager game = (XGameManager)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(typeof(XGameManager));
		Func<string, object[], int> call = (name, args) =>
			(int)typeof(XGameManager).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(game, args);

		// 30 ships give rank 1, 70 rank 2, 1400 rank 12, and rank stops at 13 however many are
		// sunk.
		int[] sunk = { 0, 29, 30, 69, 70, 1399, 1400, 1700, XGlobal.MAX_STATS * 3 };
		int[] rank = { 0, 0, 1, 1, 2, 11, 12, 13, 13 };
		for (int i = 0; i < sunk.Length; i++)
			Assert.Equal(rank[i], call("FindRankForNumShipSunk", new object[] { sunk[i] }));

		// -1 means nothing to unlock. World index 1 opens at rank 2 or with world 0's medal, world
		// index 2 at rank 5 or with world 1's medal; a world already unlocked is not returned.
		Assert.Equal(-1, call("FindUnlockedWorld", null));
		XGlobal.m_rank = 1;
		Assert.Equal(-1, call("FindUnlockedWorld", null));
		XGlobal.m_rank = 2;
		Assert.Equal(1, call("FindUnlockedWorld", null));
		XGlobal.m_rank = 0;
		XGlobal.m_medalAwarded[0] = 1;
		Assert.Equal(1, call("FindUnlockedWorld", null));
		XGlobal.m_worldUnlocked[1] = 1;
		Assert.Equal(-1, call("FindUnlockedWorld", null));
		XGlobal.m_rank = 5;
		Assert.Equal(2, call("FindUnlockedWorld", null));
		XGlobal.m_rank = 4;
		XGlobal.m_medalAwarded[1] = 1;
		Assert.Equal(2, call("FindUnlockedWorld", null));
		XGlobal.m_worldUnlocked[2] = 1;
		Assert.Equal(-1, call("FindUnlockedWorld", null));
	}
}
