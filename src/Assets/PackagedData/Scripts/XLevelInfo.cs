/*
 * Per-level data: grid size, ship and bomb count arrays, and a boss type that IsBossLevel compares
 * against NONE.
 */
using UnityEngine;

public class XLevelInfo
{
	public JIntVector2 m_levelGridNum = JIntVector2.zero;
	public int[] m_levelShipCount;
	public int[] m_bombSupplyCount;
	public int[] m_bombHiddenCount;
	public XBOSS_TYPE m_bossType = XBOSS_TYPE.NONE;
	
	public bool IsBossLevel()
	{
		return (m_bossType != XBOSS_TYPE.NONE)? true: false;
	}
}
