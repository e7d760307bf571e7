/*
 * Holds the hard-coded level table for one campaign world, chosen by a zero-based world index
 * passed to the constructor. The constructor fills a list of XLevelInfo records in play order and
 * sets the rank needed to unlock the world. Each record has a square grid size, a six-entry
 * ship-count array and two eight-entry bomb arrays. Callers then read the list through
 * GetNumLevel, IsHighestLevel and GetLevelInfo using zero-based level indices, and read the rank
 * through GetUnlockRank. Nothing here changes the list after construction, so an instance can be
 * read repeatedly without a reset.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class XWorldInfo
{
	/// <summary>
	/// Rank value reported by GetUnlockRank. It is set to 0, 2 or 5 for worlds 0, 1 and 2, and left
	/// at the int default of 0 for any other world index.
	/// </summary>
	private int m_unlockRank;
	/// <summary>
	/// Levels in play order; the list index is the level index callers pass in. Only the
	/// constructor fills it: 10 entries for world 0, 15 for world 1, 20 for world 2, and none for
	/// any other index.
	/// </summary>
	private List<XLevelInfo> m_levelInfoList = new List<XLevelInfo>();

	/// <summary>
	/// Builds the table for one world. Each level sits in its own brace block so the local name
	/// levelInfo can be reused. Each block creates a fresh XLevelInfo, assigns newly built arrays
	/// and appends it, so no array is shared between levels. An index other than 0, 1 or 2 matches
	/// no branch and leaves the list empty, after which GetLevelInfo throws for every index.
	/// </summary>
	public XWorldInfo(int world)
	{
		if(world == 0)
		{
			// World 1
			m_unlockRank = 0;
			{
				// Level 0 of world 0 and the smallest board in the table: 5 by 5, with nonzero
				// ship counts only in slots 1 and 2 and a bomb supply only in slot 0.
				XLevelInfo levelInfo = new XLevelInfo();
				// Grid sizes in every world are square, given as equal x and y counts from 5 to
				// 10.
				levelInfo.m_levelGridNum = new JIntVector2(5, 5);
				// Ship counts are six slots read by position. Reordering or shortening an array
				// changes which entries the level gets, so keep every ship array at six entries.
				levelInfo.m_levelShipCount = new int[]{0, 1, 1, 0, 0, 0};
				// Bomb supply and hidden counts are eight slots each. Within world 0 the first
				// supply slot rises by 4 twice (12, 16, 20) and then by 2 per level up to 32,
				// while every other supply slot stays 0.
				levelInfo.m_bombSupplyCount = new int[]{12, 0, 0, 0, 0, 0, 0, 0};
				levelInfo.m_bombHiddenCount = new int[]{0, 0, 0, 0, 0, 0, 0, 0};
				m_levelInfoList.Add(levelInfo);
			}
			{
				XLevelInfo levelInfo = new XLevelInfo();
				levelInfo.m_levelGridNum = new JIntVector2(6, 6);
				levelInfo.m_levelShipCount = new int[]{1, 0, 1, 0, 1, 0};
				levelInfo.m_bombSupplyCount = new int[]{16, 0, 0, 0, 0, 0, 0, 0};
				levelInfo.m_bombHiddenCount = new int[]{0, 0, 1, 0, 0, 0, 0, 0};
				m_levelInfoList.Add(levelInfo);
			}
			{
				XLevelInfo levelInfo = new XLevelInfo();
				levelInfo.m_levelGridNum = new JIntVector2(7, 7);
				levelInfo.m_levelShipCount = new int[]{1, 0, 2, 1, 0, 0};
				levelInfo.m_bombSupplyCount = new int[]{20, 0, 0, 0, 0, 0, 0, 0};
				levelInfo.m_bombHiddenCount = new int[]{0, 0, 0, 1, 0, 0, 0, 0};
				m_levelInfoList.Add(levelInfo);
			}
			{
				XLevelInfo levelInfo = new XLevelInfo();
				levelInfo.m_levelGridNum = new JIntVector2(7, 7);
				levelInfo.m_levelShipCount = new int[]{1, 1, 1, 1, 0, 0};
				levelInfo.m_bombSupplyCount = new int[]{22, 0, 0, 0, 0, 0, 0, 0};
				levelInfo.m_bombHiddenCount = new int[]{0, 0, 0, 1, 0, 0, 0, 0};
				m_levelInfoList.Add(levelInfo);
			}
			{
				XLevelInfo levelInfo = new XLevelInfo();
				levelInfo.m_levelGridNum = new JIntVector2(8, 8);
				levelInfo.m_levelShipCount = new int[]{1, 0, 1, 0, 2, 0};
				levelInfo.m_bombSupplyCount = new int[]{24, 0, 0, 0, 0, 0, 0, 0};
				levelInfo.m_bombHiddenCount = new int[]{0, 0, 0, 0, 0, 1, 0, 0};
				m_levelInfoList.Add(levelInfo);
			}
			{
				XLevelInfo levelInfo = new XLevelInfo();
				levelInfo.m_levelGridNum = new JIntVector2(8, 8);
				levelInfo.m_levelShipCount = new int[]{1, 0, 4, 0, 0, 0};
				levelInfo.m_bombSupplyCount = new int[]{26, 0, 0, 0, 0, 0, 0, 0};
				levelInfo.m_bombHiddenCount = new int[]{0, 0, 0, 1, 0, 0, 0, 0};
				m_levelInfoList.Add(levelInfo);
			}
			{
				XLevelInfo levelInfo = new XLevelInfo();
				levelInfo.m_levelGridNum = new JIntVector2(9, 9);
				levelInfo.m_levelShipCount = new int[]{1, 0, 1, 2, 1, 0};
				levelInfo.m_bombSupplyCount = new int[]{28, 0, 0, 0, 0, 0, 0, 0};
				levelInfo.m_bombHiddenCount = new int[]{0, 1, 0, 0, 0, 1, 0, 0};
				m_levelInfoList.Add(levelInfo);
			}
			{
				XLevelInfo levelInfo = new XLevelInfo();
				levelInfo.m_levelGridNum = new JIntVector2(9, 9);
				levelInfo.m_levelShipCount = new int[]{1, 1, 0, 1, 2, 0};
				levelInfo.m_bombSupplyCount = new int[]{30, 0, 0, 0, 0, 0, 0, 0};
				levelInfo.m_bombHiddenCount = new int[]{0, 0, 0, 0, 0, 0, 1, 0};
				m_levelInfoList.Add(levelInfo);
			}
			{
				XLevelInfo levelInfo = new XLevelInfo();
				levelInfo.m_levelGridNum = new JIntVector2(10, 10);
				levelInfo.m_levelShipCount = new int[]{1, 1, 1, 2, 1, 0};
				levelInfo.m_bombSupplyCount = new int[]{32, 0, 0, 0, 0, 0, 0, 0};
				levelInfo.m_bombHiddenCount = new int[]{0, 0, 0, 0, 0, 2, 0, 0};
				m_levelInfoList.Add(levelInfo);
			}
			{
				// Last level of world 0 (index 9) and the only one in this world with a boss type.
				// Its ship array has a count only in the final slot and its hidden array is all
				// zero, a pattern every boss level in this table follows.
				XLevelInfo levelInfo = new XLevelInfo();
				levelInfo.m_levelGridNum = new JIntVector2(10, 10);
				levelInfo.m_levelShipCount = new int[]{0, 0, 0, 0, 0, 1};
				levelInfo.m_bombSupplyCount = new int[]{26, 0, 0, 0, 0, 0, 0, 0};
				levelInfo.m_bombHiddenCount = new int[]{0, 0, 0, 0, 0, 0, 0, 0};
				// Levels that skip this assignment keep XLevelInfo's default boss type.
				levelInfo.m_bossType = XBOSS_TYPE.CAMPAIGN1;
				m_levelInfoList.Add(levelInfo);
			}
		}
		else if(world == 1)
		{
			// World 2
			m_unlockRank = 2;
			{
				// Every non-boss level in world 1 has 1, 2 or 3 in the second bomb supply slot,
				// which world 0 never uses.
				XLevelInfo levelInfo = new XLevelInfo();
				levelInfo.m_levelGridNum = new JIntVector2(6, 6);
				levelInfo.m_levelShipCount = new int[]{1, 0, 1, 1, 0, 0};
				levelInfo.m_bombSupplyCount = new int[]{14, 1, 0, 0, 0, 0, 0, 0};
				levelInfo.m_bombHiddenCount = new int[]{0, 0, 1, 0, 0, 0, 0, 0};
				m_levelInfoList.Add(levelInfo);
			}
			{
				XLevelInfo levelInfo = new XLevelInfo();
				levelInfo.m_levelGridNum = new JIntVector2(7, 7);
				levelInfo.m_levelShipCount = new int[]{1, 0, 0, 0, 2, 0};
				levelInfo.m_bombSupplyCount = new int[]{16, 1, 0, 0, 0, 0, 0, 0};
				levelInfo.m_bombHiddenCount = new int[]{0, 0, 0, 1, 0, 0, 0, 0};
				m_levelInfoList.Add(levelInfo);
			}
			{
				XLevelInfo levelInfo = new XLevelInfo();
				levelInfo.m_levelGridNum = new JIntVector2(7, 7);
				levelInfo.m_levelShipCount = new int[]{1, 1, 0, 2, 0, 0};
				levelInfo.m_bombSupplyCount = new int[]{18, 1, 0, 0, 0, 0, 0, 0};
				levelInfo.m_bombHiddenCount = new int[]{0, 0, 0, 1, 0, 0, 0, 0};
				m_levelInfoList.Add(levelInfo);
			}
			{
				XLevelInfo levelInfo = new XLevelInfo();
				levelInfo.m_levelGridNum = new JIntVector2(8, 8);
				levelInfo.m_levelShipCount = new int[]{1, 0, 1, 1, 1, 0};
				levelInfo.m_bombSupplyCount = new int[]{20, 1, 0, 0, 0, 0, 0, 0};
				levelInfo.m_bombHiddenCount = new int[]{0, 0, 0, 0, 0, 1, 0, 0};
				m_levelInfoList.Add(levelInfo);
			}
			{
				XLevelInfo levelInfo = new XLevelInfo();
				levelInfo.m_levelGridNum = new JIntVector2(8, 8);
				levelInfo.m_levelShipCount = new int[]{1, 1, 2, 1, 0, 0};
				levelInfo.m_bombSupplyCount = new int[]{22, 1, 0, 0, 0, 0, 0, 0};
				levelInfo.m_bombHiddenCount = new int[]{0, 0, 0, 0, 0, 0, 1, 0};
				m_levelInfoList.Add(levelInfo);
			}
			{
				XLevelInfo levelInfo = new XLevelInfo();
				levelInfo.m_levelGridNum = new JIntVector2(9, 9);
				levelInfo.m_levelShipCount = new int[]{1, 1, 0, 1, 2, 0};
				levelInfo.m_bombSupplyCount = new int[]{24, 1, 0, 0, 0, 0, 0, 0};
				levelInfo.m_bombHiddenCount = new int[]{0, 0, 0, 0, 0, 1, 0, 0};
				m_levelInfoList.Add(levelInfo);
			}
			{
				// Boss level in the middle of world 1, at index 6. Levels continue after it, so a
				// boss type alone does not mark the end of a world's list.
				XLevelInfo levelInfo = new XLevelInfo();
				levelInfo.m_levelGridNum = new JIntVector2(10, 10);
				levelInfo.m_levelShipCount = new int[]{0, 0, 0, 0, 0, 1};
				levelInfo.m_bombSupplyCount = new int[]{28, 0, 0, 0, 0, 0, 0, 0};
				levelInfo.m_bombHiddenCount = new int[]{0, 0, 0, 0, 0, 0, 0, 0};
				levelInfo.m_bossType = XBOSS_TYPE.CAMPAIGN2A;
				m_levelInfoList.Add(levelInfo);
			}
			{
				// After the mid-world boss, the grid drops back to 7 by 7 and the first supply
				// slot restarts lower at 14, while the second slot rises from 1 to 2.
				XLevelInfo levelInfo = new XLevelInfo();
				levelInfo.m_levelGridNum = new JIntVector2(7, 7);
				levelInfo.m_levelShipCount = new int[]{1, 1, 1, 1, 0, 0};
				levelInfo.m_bombSupplyCount = new int[]{14, 2, 0, 0, 0, 0, 0, 0};
				levelInfo.m_bombHiddenCount = new int[]{0, 0, 0, 1, 0, 0, 0, 0};
				m_levelInfoList.Add(levelInfo);
			}
			{
				XLevelInfo levelInfo = new XLevelInfo();
				levelInfo.m_levelGridNum = new JIntVector2(8, 8);
				levelInfo.m_levelShipCount = new int[]{1, 2, 1, 0, 1, 0};
				levelInfo.m_bombSupplyCount = new int[]{16, 2, 0, 0, 0, 0, 0, 0};
				levelInfo.m_bombHiddenCount = new int[]{0, 0, 0, 1, 0, 0, 0, 0};
				m_levelInfoList.Add(levelInfo);
			}
			{
				XLevelInfo levelInfo = new XLevelInfo();
				levelInfo.m_levelGridNum = new JIntVector2(8, 8);
				levelInfo.m_levelShipCount = new int[]{1, 0, 1, 1, 1, 0};
				levelInfo.m_bombSupplyCount = new int[]{18, 2, 0, 0, 0, 0, 0, 0};
				levelInfo.m_bombHiddenCount = new int[]{0, 0, 0, 0, 0, 1, 0, 0};
				m_levelInfoList.Add(levelInfo);
			}
			{
				XLevelInfo levelInfo = new XLevelInfo();
				levelInfo.m_levelGridNum = new JIntVector2(9, 9);
				levelInfo.m_levelShipCount = new int[]{1, 1, 3, 1, 0, 0};
				levelInfo.m_bombSupplyCount = new int[]{20, 2, 0, 0, 0, 0, 0, 0};
				levelInfo.m_bombHiddenCount = new int[]{0, 0, 0, 0, 0, 0, 1, 0};
				m_levelInfoList.Add(levelInfo);
			}
			{
				XLevelInfo levelInfo = new XLevelInfo();
				levelInfo.m_levelGridNum = new JIntVector2(9, 9);
				levelInfo.m_levelShipCount = new int[]{1, 1, 0, 2, 1, 0};
				levelInfo.m_bombSupplyCount = new int[]{22, 2, 0, 0, 0, 0, 0, 0};
				levelInfo.m_bombHiddenCount = new int[]{0, 1, 0, 0, 0, 1, 0, 0};
				m_levelInfoList.Add(levelInfo);
			}
			{
				XLevelInfo levelInfo = new XLevelInfo();
				levelInfo.m_levelGridNum = new JIntVector2(10, 10);
				levelInfo.m_levelShipCount = new int[]{1, 1, 2, 0, 2, 0};
				levelInfo.m_bombSupplyCount = new int[]{24, 3, 0, 0, 0, 0, 0, 0};
				levelInfo.m_bombHiddenCount = new int[]{0, 0, 0, 0, 0, 0, 1, 0};
				m_levelInfoList.Add(levelInfo);
			}
			{
				XLevelInfo levelInfo = new XLevelInfo();
				levelInfo.m_levelGridNum = new JIntVector2(10, 10);
				levelInfo.m_levelShipCount = new int[]{1, 2, 0, 1, 2, 0};
				levelInfo.m_bombSupplyCount = new int[]{26, 3, 0, 0, 0, 0, 0, 0};
				levelInfo.m_bombHiddenCount = new int[]{0, 0, 0, 0, 0, 2, 0, 0};
				m_levelInfoList.Add(levelInfo);
			}
			{
				// Final level of world 1 (index 14). Its first supply slot of 40 is the largest
				// single bomb count in the table.
				XLevelInfo levelInfo = new XLevelInfo();
				levelInfo.m_levelGridNum = new JIntVector2(10, 10);
				levelInfo.m_levelShipCount = new int[]{0, 0, 0, 0, 0, 1};
				levelInfo.m_bombSupplyCount = new int[]{40, 0, 0, 0, 0, 0, 0, 0};
				levelInfo.m_bombHiddenCount = new int[]{0, 0, 0, 0, 0, 0, 0, 0};
				levelInfo.m_bossType = XBOSS_TYPE.CAMPAIGN2B;
				m_levelInfoList.Add(levelInfo);
			}
		}
		else if(world == 2)
		{
			// World 3
			m_unlockRank = 5;
			{
				// Every non-boss level in world 2 has 3 in the second supply slot. From index 13
				// on, non-boss levels also have 1 in the third slot.
				XLevelInfo levelInfo = new XLevelInfo();
				levelInfo.m_levelGridNum = new JIntVector2(7, 7);
				levelInfo.m_levelShipCount = new int[]{1, 0, 2, 1, 0, 0};
				levelInfo.m_bombSupplyCount = new int[]{12, 3, 0, 0, 0, 0, 0, 0};
				levelInfo.m_bombHiddenCount = new int[]{0, 0, 1, 0, 0, 0, 0, 0};
				m_levelInfoList.Add(levelInfo);
			}
			{
				XLevelInfo levelInfo = new XLevelInfo();
				levelInfo.m_levelGridNum = new JIntVector2(7, 7);
				levelInfo.m_levelShipCount = new int[]{1, 1, 1, 0, 1, 0};
				levelInfo.m_bombSupplyCount = new int[]{12, 3, 0, 0, 0, 0, 0, 0};
				levelInfo.m_bombHiddenCount = new int[]{0, 0, 0, 1, 0, 0, 0, 0};
				m_levelInfoList.Add(levelInfo);
			}
			{
				XLevelInfo levelInfo = new XLevelInfo();
				levelInfo.m_levelGridNum = new JIntVector2(8, 8);
				levelInfo.m_levelShipCount = new int[]{1, 0, 4, 0, 0, 0};
				levelInfo.m_bombSupplyCount = new int[]{14, 3, 0, 0, 0, 0, 0, 0};
				levelInfo.m_bombHiddenCount = new int[]{0, 0, 0, 0, 0, 1, 0, 0};
				m_levelInfoList.Add(levelInfo);
			}
			{
				XLevelInfo levelInfo = new XLevelInfo();
				levelInfo.m_levelGridNum = new JIntVector2(8, 8);
				levelInfo.m_levelShipCount = new int[]{1, 1, 2, 1, 0, 0};
				levelInfo.m_bombSupplyCount = new int[]{16, 3, 0, 0, 0, 0, 0, 0};
				levelInfo.m_bombHiddenCount = new int[]{0, 0, 0, 1, 0, 0, 0, 0};
				m_levelInfoList.Add(levelInfo);
			}
			{
				XLevelInfo levelInfo = new XLevelInfo();
				levelInfo.m_levelGridNum = new JIntVector2(9, 9);
				levelInfo.m_levelShipCount = new int[]{1, 0, 2, 1, 1, 0};
				levelInfo.m_bombSupplyCount = new int[]{18, 3, 0, 0, 0, 0, 0, 0};
				levelInfo.m_bombHiddenCount = new int[]{0, 1, 0, 0, 0, 1, 0, 0};
				m_levelInfoList.Add(levelInfo);
			}
			{
				XLevelInfo levelInfo = new XLevelInfo();
				levelInfo.m_levelGridNum = new JIntVector2(9, 9);
				levelInfo.m_levelShipCount = new int[]{1, 1, 1, 0, 2, 0};
				levelInfo.m_bombSupplyCount = new int[]{20, 3, 0, 0, 0, 0, 0, 0};
				levelInfo.m_bombHiddenCount = new int[]{0, 0, 0, 0, 0, 0, 1, 0};
				m_levelInfoList.Add(levelInfo);
			}
			{
				XLevelInfo levelInfo = new XLevelInfo();
				levelInfo.m_levelGridNum = new JIntVector2(10, 10);
				levelInfo.m_levelShipCount = new int[]{1, 0, 3, 1, 1, 0};
				levelInfo.m_bombSupplyCount = new int[]{22, 3, 0, 0, 0, 0, 0, 0};
				levelInfo.m_bombHiddenCount = new int[]{0, 0, 0, 0, 0, 2, 0, 0};
				m_levelInfoList.Add(levelInfo);
			}
			{
				XLevelInfo levelInfo = new XLevelInfo();
				levelInfo.m_levelGridNum = new JIntVector2(10, 10);
				levelInfo.m_levelShipCount = new int[]{1, 2, 0, 1, 2, 0};
				levelInfo.m_bombSupplyCount = new int[]{24, 3, 0, 0, 0, 0, 0, 0};
				levelInfo.m_bombHiddenCount = new int[]{0, 0, 0, 0, 0, 0, 1, 0};
				m_levelInfoList.Add(levelInfo);
			}
			{
				// First of three boss levels in world 2, at index 8; the other two are at indices
				// 17 and 19.
				XLevelInfo levelInfo = new XLevelInfo();
				levelInfo.m_levelGridNum = new JIntVector2(10, 10);
				levelInfo.m_levelShipCount = new int[]{0, 0, 0, 0, 0, 1};
				levelInfo.m_bombSupplyCount = new int[]{36, 0, 0, 0, 0, 0, 0, 0};
				levelInfo.m_bombHiddenCount = new int[]{0, 0, 0, 0, 0, 0, 0, 0};
				levelInfo.m_bossType = XBOSS_TYPE.CAMPAIGN3A;
				m_levelInfoList.Add(levelInfo);
			}
			{
				XLevelInfo levelInfo = new XLevelInfo();
				levelInfo.m_levelGridNum = new JIntVector2(7, 7);
				levelInfo.m_levelShipCount = new int[]{1, 2, 0, 0, 1, 0};
				levelInfo.m_bombSupplyCount = new int[]{10, 3, 0, 0, 0, 0, 0, 0};
				levelInfo.m_bombHiddenCount = new int[]{0, 0, 0, 1, 0, 0, 0, 0};
				m_levelInfoList.Add(levelInfo);
			}
			{
				XLevelInfo levelInfo = new XLevelInfo();
				levelInfo.m_levelGridNum = new JIntVector2(7, 7);
				levelInfo.m_levelShipCount = new int[]{1, 1, 1, 1, 0, 0};
				levelInfo.m_bombSupplyCount = new int[]{12, 3, 0, 0, 0, 0, 0, 0};
				levelInfo.m_bombHiddenCount = new int[]{0, 0, 0, 1, 0, 0, 0, 0};
				m_levelInfoList.Add(levelInfo);
			}
			{
				XLevelInfo levelInfo = new XLevelInfo();
				levelInfo.m_levelGridNum = new JIntVector2(8, 8);
				levelInfo.m_levelShipCount = new int[]{1, 0, 1, 1, 1, 0};
				levelInfo.m_bombSupplyCount = new int[]{14, 3, 0, 0, 0, 0, 0, 0};
				levelInfo.m_bombHiddenCount = new int[]{0, 0, 0, 0, 0, 1, 0, 0};
				m_levelInfoList.Add(levelInfo);
			}
			{
				XLevelInfo levelInfo = new XLevelInfo();
				levelInfo.m_levelGridNum = new JIntVector2(8, 8);
				levelInfo.m_levelShipCount = new int[]{1, 2, 1, 0, 1, 0};
				levelInfo.m_bombSupplyCount = new int[]{16, 3, 0, 0, 0, 0, 0, 0};
				levelInfo.m_bombHiddenCount = new int[]{0, 0, 0, 1, 0, 0, 0, 0};
				m_levelInfoList.Add(levelInfo);
			}
			{
				XLevelInfo levelInfo = new XLevelInfo();
				levelInfo.m_levelGridNum = new JIntVector2(9, 9);
				levelInfo.m_levelShipCount = new int[]{1, 0, 2, 1, 1, 0};
				levelInfo.m_bombSupplyCount = new int[]{12, 3, 1, 0, 0, 0, 0, 0};
				levelInfo.m_bombHiddenCount = new int[]{0, 1, 0, 0, 0, 1, 0, 0};
				m_levelInfoList.Add(levelInfo);
			}
			{
				XLevelInfo levelInfo = new XLevelInfo();
				levelInfo.m_levelGridNum = new JIntVector2(9, 9);
				levelInfo.m_levelShipCount = new int[]{1, 2, 1, 2, 0, 0};
				levelInfo.m_bombSupplyCount = new int[]{14, 3, 1, 0, 0, 0, 0, 0};
				levelInfo.m_bombHiddenCount = new int[]{0, 0, 0, 0, 0, 0, 1, 0};
				m_levelInfoList.Add(levelInfo);
			}
			{
				XLevelInfo levelInfo = new XLevelInfo();
				levelInfo.m_levelGridNum = new JIntVector2(10, 10);
				levelInfo.m_levelShipCount = new int[]{1, 1, 0, 4, 0, 0};
				levelInfo.m_bombSupplyCount = new int[]{14, 3, 1, 0, 0, 0, 0, 0};
				levelInfo.m_bombHiddenCount = new int[]{0, 0, 0, 0, 0, 2, 0, 0};
				m_levelInfoList.Add(levelInfo);
			}
			{
				XLevelInfo levelInfo = new XLevelInfo();
				levelInfo.m_levelGridNum = new JIntVector2(10, 10);
				levelInfo.m_levelShipCount = new int[]{1, 3, 2, 0, 1, 0};
				levelInfo.m_bombSupplyCount = new int[]{16, 3, 1, 0, 0, 0, 0, 0};
				levelInfo.m_bombHiddenCount = new int[]{0, 0, 0, 0, 0, 0, 1, 0};
				m_levelInfoList.Add(levelInfo);
			}
			{
				// Boss at index 17 is the first boss level with bombs outside slot 0: two in the
				// third supply slot.
				XLevelInfo levelInfo = new XLevelInfo();
				levelInfo.m_levelGridNum = new JIntVector2(10, 10);
				levelInfo.m_levelShipCount = new int[]{0, 0, 0, 0, 0, 1};
				levelInfo.m_bombSupplyCount = new int[]{30, 0, 2, 0, 0, 0, 0, 0};
				levelInfo.m_bombHiddenCount = new int[]{0, 0, 0, 0, 0, 0, 0, 0};
				levelInfo.m_bossType = XBOSS_TYPE.CAMPAIGN3B;
				m_levelInfoList.Add(levelInfo);
			}
			{
				// The only regular level between the two closing bosses of world 2.
				XLevelInfo levelInfo = new XLevelInfo();
				levelInfo.m_levelGridNum = new JIntVector2(10, 10);
				levelInfo.m_levelShipCount = new int[]{1, 4, 3, 0, 0, 0};
				levelInfo.m_bombSupplyCount = new int[]{16, 3, 1, 0, 0, 0, 0, 0};
				levelInfo.m_bombHiddenCount = new int[]{0, 0, 0, 0, 0, 2, 0, 0};
				m_levelInfoList.Add(levelInfo);
			}
			{
				// Last level of the last world (index 19), with supply in three slots: 26, 5 and
				// 4.
				XLevelInfo levelInfo = new XLevelInfo();
				levelInfo.m_levelGridNum = new JIntVector2(10, 10);
				levelInfo.m_levelShipCount = new int[]{0, 0, 0, 0, 0, 1};
				levelInfo.m_bombSupplyCount = new int[]{26, 5, 4, 0, 0, 0, 0, 0};
				levelInfo.m_bombHiddenCount = new int[]{0, 0, 0, 0, 0, 0, 0, 0};
				levelInfo.m_bossType = XBOSS_TYPE.CAMPAIGN3C;
				m_levelInfoList.Add(levelInfo);
			}
		}
	}

	/// <summary>
	/// Counts the levels actually built, so it is 0 for a world index outside 0 to 2.
	/// </summary>
	public int GetNumLevel()
	{
		return (m_levelInfoList.Count);
	}

	/// <summary>
	/// Treats the given index as the last level when it is at or beyond Count - 1. For example,
	/// world 0 has 10 levels, so level 9 returns true, any level of 10 or more also returns true,
	/// and level 8 returns false. For an empty list Count - 1 is -1, so any index from -1 upward
	/// returns true.
	/// </summary>
	public bool IsHighestLevel(int level)
	{
		return (level >= (GetNumLevel() - 1));
	}

	/// <summary>
	/// Indexes the list directly with no range check. A level below 0, or at or above GetNumLevel,
	/// makes List&lt;T&gt; throw ArgumentOutOfRangeException.
	/// </summary>
	public XLevelInfo GetLevelInfo(int level)
	{
		return (m_levelInfoList[level]);
	}

	/// <summary>
	/// Returns the value fixed in the constructor; this class does not compare it with any player
	/// rank.
	/// </summary>
	public int GetUnlockRank()
	{
		return (m_unlockRank);
	}
}
