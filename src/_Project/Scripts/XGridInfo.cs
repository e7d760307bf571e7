// =====================================
// Grid information
// =====================================
using UnityEngine;

/// <summary>
/// Tracks one grid cell through a bombing. StartProcessBomb moves it from NONE to BOMB_CHECK and
/// stamps the fire count. Update then waits half a second before it either reveals a fully sunk
/// ship or fades in the cell's flag, and finally settles on BOMBED.
/// </summary>
public class XGridInfo
{
	// State
	public enum STATE
	{
		/// <summary>
		/// Not yet bombed; this is the only state in which IsAvailableForBomb returns true.
		/// </summary>
		NONE = -1,

		BOMB_CHECK,			// Just bombed
		BOMBED,				// Bomb check completed
	};

	// =================================
	// Variables
	// =================================
	XGameManager m_gameManager;
	/// <summary>
	/// Nothing in this class sets the state back to NONE, so the NONE to BOMB_CHECK to BOMBED
	/// sequence runs once per cell.
	/// </summary>
	XGridInfo.STATE m_state = XGridInfo.STATE.NONE;
	/// <summary>
	/// Seconds since the cell last changed state; it is reset when bombing starts and again when
	/// the check resolves.
	/// </summary>
	float m_localTime = 0.0f;
	bool m_bHighlighted = false;						// Highlighted flag
	XSHIP_TYPE m_shipType = XSHIP_TYPE.NONE;			// Ship on this grid


	// =================================
	// Public Variables
	// =================================
	public JIntVector2 m_gridPos;
	public Vector2 m_worldPosCenter;
	public Vector2 m_worldPos0;
	public Vector2 m_worldPos1;
	public XSpriteHighlight m_spriteHighlightRef;
	public XSpriteFlag m_spriteFlagRef;
	public XShip m_shipRef;							// Reference to the ship
	public XPopupScore m_popupScoreRef;				// Reference to score popup
	/// <summary>
	/// Copy of XGlobal.m_fireCount taken the first time this cell is bombed.
	/// </summary>
	public int m_fireCountIndex = 0;				// Fire count index


	// =================================
	// Properties
	// =================================
	public XSHIP_TYPE ShipType { get { return m_shipType; } set { m_shipType = value; } }
	public XGridInfo.STATE State { get { return m_state; } }
	public bool Highlighted { get { return m_bHighlighted; } set { m_bHighlighted = value; } }

	// =================================
	// XGridInfo: Constructor
	// =================================
	public XGridInfo(XGameManager gameManager)
	{
		m_gameManager = gameManager;
	}

	// =================================
	// Update: Update by delta time
	// =================================
	public void Update(float deltaTime)
	{
		m_localTime += deltaTime;

		if (m_state == XGridInfo.STATE.BOMB_CHECK)
		{
			// Delay between the hit and the sunk or flag check.
			float BOMB_CHECK_TIME = 0.5f;
			if (m_localTime >= BOMB_CHECK_TIME)
			{
				// Check game state
				if (m_shipType != XSHIP_TYPE.NONE && m_shipRef.IsCompletelyBombed())
				{
					// The ship completely bombed
					if (m_shipRef.IsHidden())
					{
						// Reached only while the ship is still hidden, so the fade-in and the HUD
						// count decrease are tied to that hidden state.
						m_shipRef.StartFadeIn();
						m_gameManager.HUDManager.DecreaseShipCount(m_shipType);
						if (m_shipRef.ShipType == XSHIP_TYPE.BOSS)
						{
							// Sunk ships are weighted by type: boss 10, mother 2, others 1. For
							// example, one boss plus two plain ships adds 12.
							XGlobal.m_numShipsSunkGame += 10;
						}
						else if (m_shipRef.ShipType == XSHIP_TYPE.MOTHER)
						{
							XGlobal.m_numShipsSunkGame += 2;
						}
						else {
							XGlobal.m_numShipsSunkGame += 1;
						}

						if (m_shipType == XSHIP_TYPE.SUBMARINE)
						{
							m_gameManager.BombManager.SubmarineFound = true;
						}
					}
				}
				else
				{
					// Flag fade in
					m_spriteFlagRef.StartFadeIn();
				}

				// Both outcomes end in BOMBED, so later Update calls only advance m_localTime.
				m_state = XGridInfo.STATE.BOMBED;
				m_localTime = 0.0f;
			}
		}
	}

	// =================================
	// IsAvailableForBomb: Check if the grid is available for bomb
	// =================================
	public bool IsAvailableForBomb()
	{
		return (m_state == XGridInfo.STATE.NONE);
	}

	// =================================
	// StartProcessBomb: Start process bomb
	// =================================
	public void StartProcessBomb()
	{
		// Empty water always splashes, whatever the state.
		if (m_shipType == XSHIP_TYPE.NONE)
		{
			m_gameManager.ParticleManager.CreateWaterSplash(m_worldPosCenter);
		}
		else
		{
			// A repeat hit on a ship cell only flashes. It sets no BombHit and shows no score
			// popup.
			if (m_state != XGridInfo.STATE.NONE) // Already hit
			{
				m_gameManager.ParticleManager.CreateFlash(m_worldPosCenter);
			}
			else
			{
				// Hit
				m_gameManager.BombManager.BombHit = true;
				m_gameManager.ParticleManager.CreateBigExplosion(m_worldPosCenter);
				m_popupScoreRef.StartNormal(XGlobal.m_comboCount, 0.4f);
				m_gameManager.HUDManager.FlashShipIcon(m_shipType);
			}
		}

		// Only the first bomb records the fire count and starts the check timer. Later bombs on
		// this cell leave both alone.
		if (m_state == XGridInfo.STATE.NONE)
		{
			m_fireCountIndex = XGlobal.m_fireCount;
			m_state = XGridInfo.STATE.BOMB_CHECK;
			m_localTime = 0.0f;
		}
	}


	// =================================
	// CheckCollision: Check collision with the grid
	// =================================
	public bool CheckCollision(Vector2 checkPos)
	{
		// Bounds are inclusive and assume m_worldPos0 is the lower-left corner and m_worldPos1 the
		// upper-right, so a point on an edge shared with a neighbour matches both cells.
		return (checkPos.x >= m_worldPos0.x && checkPos.x <= m_worldPos1.x && checkPos.y >= m_worldPos0.y && checkPos.y <= m_worldPos1.y);
	}

	// =================================
	// CheckCollisionSubIndex: Check collided sub-index
	// =================================
	public int CheckCollisionSubIndex(Vector2 checkPos)
	{
		// Quadrants are 0 lower-left, 1 lower-right, 2 upper-left and 3 upper-right. Points on the
		// centre lines count as lower or left, so the exact centre returns 0.
		if (checkPos.y <= m_worldPosCenter.y)
		{
			// Lower part
			if (checkPos.x <= m_worldPosCenter.x)
			{ 
				// Left side
				return 0;
			}
			else
			{
				// Right side
				return 1;
			}
		}
		else
		{
			// Upper part
			if (checkPos.x <= m_worldPosCenter.x)
			{ 
				// Left side
				return 2;
			}
			else
			{
				// Right side
				return 3;
			}
		}
	}

	// =================================
	// HideFlag: Hide flag
	// =================================
	public void HideFlag()
	{
		// The flag reference may be unset, in which case nothing happens.
		if (m_spriteFlagRef != null)
		{
			m_spriteFlagRef.StartFadeOut();
		}
	}
}
