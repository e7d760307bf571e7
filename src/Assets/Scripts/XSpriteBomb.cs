/*
 * Runs one dropped bomb through DELAY, DROP, WAIT and FINISHED, and keeps the grid indices it hit.
 * Create picks the atlas cell and the footprint in cells for the bomb type, then starts DELAY
 * invisible at 4.5x scale. SetRelativeSize multiplies by that footprint, so call it after Create.
 * Update plays the sound once the delay ends, then shrinks and fades the bomb in over a per-type
 * duration. It then hides the bomb, spawns a scaled water ripple and waits 0.5 s. SUPER, MEGA and
 * GIGA bombs also shake the camera before Finished turns true.
 */
using UnityEngine;
using System.Collections.Generic;

public class XSpriteBomb : JSprite
{
	private enum STATE
	{
		NONE = 0,
		DELAY,
		DROP,
		WAIT,
		FINISHED
	};
	
	private const float DROP_SCALE_START = 4.5f;
	private const float DROP_SCALE_END = 0.4f;
	private const float WAIT_DURATION = 0.5f;
	
	private XBOMB_TYPE m_bombType = XBOMB_TYPE.NONE;
	/// <summary>
	/// Footprint as (width, height) in grid cells; stays zero for types Create does not match.
	/// </summary>
	private Vector2 m_unitSize;
	
	private STATE m_state;
	private float m_delay;
	/// <summary>
	/// Passed to AudioManager.Play when DELAY ends.
	/// </summary>
	private int m_audioIndex = -1;
	
	private List<int> m_bombGridList = new List<int>(); // Record bombed grids
	
	public XSpriteBomb(JSceneManager sceneManager, XBOMB_TYPE bombType, float delay, int audioIndex) : base(sceneManager)
	{
		this.m_bombType = bombType;
		this.m_delay = delay;
		this.m_audioIndex = audioIndex;
		
		m_spriteManagerName = "SpriteManager_Bomb";
		m_bPixelPerfect = false;
	}
	
	public bool Finished
	{
		get { return (m_state == STATE.FINISHED); }
	}
	
	public override void Create()
	{
		base.Create();
		
		if (m_bombType == XBOMB_TYPE.NORMAL)
		{
			SetUVPos(0, 0); // Normal bomb
			SetUVSize(64, 64);
			m_unitSize = new Vector2(1.0f, 1.0f);
		}
		else if (m_bombType == XBOMB_TYPE.BIG)
		{
			SetUVPos(64, 0); // Big bomb
			SetUVSize(64, 128);
			m_unitSize = new Vector2(1.0f, 2.0f);
		}
		else if (m_bombType == XBOMB_TYPE.SUPER)
		{
			SetUVPos(0, 128); // Super bomb
			SetUVSize(64, 128);
			m_unitSize = new Vector2(1.0f, 2.0f);
		}
		else if (m_bombType == XBOMB_TYPE.MEGA)
		{
			SetUVPos(0, 256); // Mega bomb
			SetUVSize(128, 128);
			m_unitSize = new Vector2(2.0f, 2.0f);
		}
		else if (m_bombType == XBOMB_TYPE.GIGA)
		{
			SetUVPos(0, 384); // Giga bomb
			SetUVSize(128, 128);
			m_unitSize = new Vector2(2.0f, 2.0f);
		}
		else if (m_bombType == XBOMB_TYPE.LINE)
		{
			SetUVPos(64, 128); // Line bomb
			SetUVSize(64, 128);
			m_unitSize = new Vector2(1.0f, 2.0f);
		}
		else if (m_bombType == XBOMB_TYPE.SCATTER)
		{
			SetUVPos(0, 64); // Scatter bomb
			SetUVSize(64, 64);
			m_unitSize = new Vector2(1.0f, 1.0f);
		}
		
		SetScale(DROP_SCALE_START);
		SetAlpha(0.0f);
		// Resetting local time makes the delay count from creation.
		m_state = STATE.DELAY;
		m_localTime = 0.0f;
	}
	
	public override void Destroy()
	{
		base.Destroy();
		
		// Discard the list
		m_bombGridList.Clear();
	}
	
	public void SetRelativeSize(float gridSize)
	{
		SetSize(gridSize * m_unitSize.x, gridSize * m_unitSize.y);
	}
	
	public override void Update(float deltaTime)
	{
		base.Update (deltaTime);
		
		if (m_state == STATE.DELAY)
		{
			if (m_localTime >= m_delay)
			{
				m_sceneManagerRef.AudioManager.Play(m_audioIndex);
				
				// Local time restarts here, so each later state measures its own time from zero.
				m_state = STATE.DROP;
				m_localTime = 0.0f;
			}
		}
		else if (m_state == STATE.DROP)
		{
			float dropDuration = FindDropDuration();
			// Reaches 1 after the type's drop duration; e.g. NORMAL at 0.35 s gives 0.5.
			float t0 = (m_localTime - 0.0f) / dropDuration;
			// Shrinks from 4.5x toward 0.4x with an exponent-2 curve as t0 goes from 0 to 1.
			float scale = JTools.InterpolatePowerInv(DROP_SCALE_START, DROP_SCALE_END, 2, t0);
			
			SetScale(scale);
			
			// Small bomb rotates -10 and 10 degrees for 0.8 sec
			float t1 = JTools.NormalizeF(m_localTime, 0.0f, 0.8f);
			float sin = Mathf.Sin(t1 / 0.8f * (2.0f * Mathf.PI));
			float rotationOffset = -10.0f * sin;
			SetRotationOffset(rotationOffset);
			
			// Alpha rises from 0 to full over the first 0.2 s of the drop.
			float t2 = m_localTime / 0.2f;
			float alpha = JTools.InterpolateLinear(0.0f, 1.0f, t2);
			SetAlpha(alpha);
			
			// The ripple is spawned at the bomb's position and sized by FindRippleScale, from 1.0
			// up to 1.8.
			if (t0 >= 1.0f)
			{
				Show(false);
				// Spawn ripple
				(m_sceneManagerRef as XGameManager).ParticleManager.CreateWaterRipple(GetPos(), FindRippleScale());
				
				m_state = STATE.WAIT;
				m_localTime = 0.0f;
			}
		}
		else if (m_state == STATE.WAIT)
		{
			if (m_localTime >= WAIT_DURATION)
			{
				// Shake camera
				if (m_sceneManagerRef is XGameManager)
				{
					// Only SUPER, MEGA and GIGA bombs shake the camera; other types go straight to
					// FINISHED.
					if ((m_bombType == XBOMB_TYPE.SUPER) || (m_bombType == XBOMB_TYPE.MEGA))
					{
						(m_sceneManagerRef as XGameManager).StartCameraShakeSmall();
					}
					else if (m_bombType == XBOMB_TYPE.GIGA)
					{
						(m_sceneManagerRef as XGameManager).StartCameraShakeBig();
					}
				}
				
				m_state = STATE.FINISHED;
				m_localTime = 0.0f;
			}
		}
	}
	
	public void AddBombGridIndex(int index)
	{
		m_bombGridList.Add(index);
	}
	
	public int GetBombGridCount()
	{
		return m_bombGridList.Count;
	}
	
	public int GetBombGridIndexAt(int index)
	{
		// Valid indices run from 0 to GetBombGridCount() - 1; the List indexer throws outside that
		// range.
		return m_bombGridList[index];
	}
	
	/// <summary>
	/// Ripple scale by type: NORMAL, LINE, SCATTER and any other type get 1.0.
	/// </summary>
	private float FindRippleScale()
	{
		if (m_bombType == XBOMB_TYPE.BIG)
		{
			return 1.2f;
		}
		else if (m_bombType == XBOMB_TYPE.SUPER)
		{
			return 1.4f;
		}
		else if (m_bombType == XBOMB_TYPE.MEGA)
		{
			return 1.6f;
		}
		else if (m_bombType == XBOMB_TYPE.GIGA)
		{
			return 1.8f;
		}
		else
		{
			return 1.0f;
		}
	}
	
	/// <summary>
	/// DROP length in seconds by type; MEGA and GIGA share 1.6 s, and unmatched types use 1.0 s.
	/// </summary>
	private float FindDropDuration()
	{
		if (m_bombType == XBOMB_TYPE.NORMAL)
		{
			return 0.7f;
		}
		else if (m_bombType == XBOMB_TYPE.BIG)
		{
			return 1.0f;
		}
		else if (m_bombType == XBOMB_TYPE.SUPER)
		{
			return 1.3f;
		}
		else if (m_bombType == XBOMB_TYPE.MEGA)
		{
			return 1.6f;
		}
		else if (m_bombType == XBOMB_TYPE.GIGA)
		{
			return 1.6f;
		}
		else if (m_bombType == XBOMB_TYPE.LINE)
		{
			return 1.2f;
		}
		else if (m_bombType == XBOMB_TYPE.SCATTER)
		{
			return 1.2f;
		}
		else
		{
			return 1.0f;
		}
	}
}
