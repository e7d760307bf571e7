/*
 * Star-light glow that fades in and out while spinning. Create sets a random rotation, 2.8x scale
 * and zero alpha, then enters HIDDEN. StartFadeIn raises alpha to 0.8 over 1 s, then holds in
 * WAIT. StartFadeOut works only from FADEIN or WAIT; it waits the given delay, fades to 0 over 1 s
 * and returns to HIDDEN.
 */
using UnityEngine;

public class XSpriteSubmarineFlash : JSprite
{
	private enum STATE
	{
		NONE = -1,
		HIDDEN = 0,
		WAIT,
		FADEIN,
		FADEOUT
	}
	
	private STATE m_state = STATE.NONE;
	private const float ALPHA = 0.8f;
	private const float FADE_DURATION = 1.0f;
	
	private bool m_bCounterRotate;
	/// <summary>
	/// Seconds FADEOUT holds full alpha before fading starts.
	/// </summary>
	private float m_fadeOutDelay;
	
	public XSpriteSubmarineFlash(JSceneManager sceneManager) : base(sceneManager)
	{
		m_spriteManagerName = "SpriteManager_Particle1";
		m_bPixelPerfect = false;
	}
	
	public override void Create()
	{
		base.Create();
		
		SetUVSize(128, 128);
		SetRotation(JTools.RandomF(0.0f, 360.0f));
		SetUVPos(128, 128); // White star light
		SetScale(2.8f);
		SetAlpha(0.0f);
		m_state = STATE.HIDDEN;
	}
	
	public override void Update(float deltaTime)
	{
		base.Update(deltaTime);
		
		// A hidden flash returns early, so it does not rotate.
		if (m_state == STATE.HIDDEN)
		{
			return;
		}
		else if (m_state == STATE.FADEIN)
		{
			float t1 = (m_localTime - 0.0f) / FADE_DURATION;
			float alpha = JTools.InterpolateLinear(0.0f, ALPHA, t1);
			SetAlpha(alpha);
			
			if (t1 >= 1.0f)
			{
				m_state = STATE.WAIT;
				m_localTime = 0.0f;
			}
		}
		else if (m_state == STATE.FADEOUT)
		{
			if (m_localTime >= m_fadeOutDelay)
			{
				// Example: with a 0.5 s delay, local time 1.0 gives t0 0.5, so alpha is 0.4.
				float t0 = (m_localTime - m_fadeOutDelay) / FADE_DURATION;
				
				float alpha = JTools.InterpolateLinear(ALPHA, 0.0f, t0);
				SetAlpha(alpha);
				
				
				if (t0 >= 1.0f)
				{
					m_state = STATE.HIDDEN;
					m_localTime = 0.0f;
				}
			}
		}
		
		// Spins 20 degrees per second in FADEIN, WAIT and FADEOUT; SetCounterRotate picks the
		// direction.
		if (m_bCounterRotate)
		{
			ShiftRotation(deltaTime * 20.0f); // There's offset for rotation, so use delta
		}
		else
		{
			ShiftRotation(deltaTime * -20.0f);
		}
	}
	
	public void SetCounterRotate(bool bCounterRotate)
	{
		m_bCounterRotate = bCounterRotate;
	}
	
	public void StartFadeIn()
	{
		m_state = STATE.FADEIN;
		m_localTime = 0.0f;
	}
	
	public void StartFadeOut(float fadeOutDelay)
	{
		// Calls while HIDDEN or already fading out are ignored, so a running fade is not
		// restarted.
		if ((m_state == STATE.FADEIN) || (m_state == STATE.WAIT))
		{
			m_fadeOutDelay = fadeOutDelay;
			
			m_state = STATE.FADEOUT;
			m_localTime = 0.0f;
		}
	}
}
