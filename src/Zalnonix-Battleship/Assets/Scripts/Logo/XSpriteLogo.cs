/*
 * Plays a logo intro as a timed state machine. Each Update adds deltaTime to m_stateTime, and once
 * a state's duration passes it plays a sound or finishes an alpha and scale change, then moves to
 * the next state and resets the timer. The states run WAIT_0 for 0.25s, FADEIN for 0.25s, WAIT_1
 * for 2.5s, FADEOUT for 0.8s and WAIT_2 for 0.2s, about 4 seconds in all. The sequence ends in
 * NONE, which IsFinished reports.
 */
using UnityEngine;

public class XSpriteLogo : JSprite
{
	// Definition
	enum STATE
	{
		NONE,
		WAIT_0,
		FADEIN,
		WAIT_1,
		FADEOUT,
		WAIT_2,
	};

	// Internal variable
	STATE m_state;
	/// <summary>
	/// Seconds spent in the current state. It is reset to 0 on each change, so any time past a
	/// threshold is dropped rather than carried into the next state.
	/// </summary>
	float m_stateTime = 0;

	// Constructor
	public XSpriteLogo(JSceneManager sceneManager)
		: base(sceneManager)
	{
		m_spriteManagerName = "SpriteManager_Logo";
		m_bPixelPerfect = false;
	}

	// Create
	public override void Create()
	{
		// Parent
		base.Create();

		// Display
		SetUVPos(0, 0);
		SetUVSize(512, 256);
		SetSize(512, 256);

		// Not visible
		SetAlpha(0);

		// Internal variable
		m_state = STATE.WAIT_0;
		m_stateTime = 0;

		// Local variable
		m_localTime = 0;
	}

	// Destroy
	public override void Destroy()
	{
		// Parent
		base.Destroy();
	}

	// Update
	public override void Update(float deltaTime)
	{
		// Parent
		base.Update(deltaTime);

		// Internal variable
		m_stateTime += deltaTime;

		// Scale & Offset
		float percent = m_localTime / 3.8f;
		// Scale and rotation are driven by m_localTime over 3.8 seconds regardless of state, so
		// they keep changing through every phase.
		float scale = JTools.InterpolateLinear(0.95f, 1.05f, percent);
		SetScaleOffset(scale);

		// Rotation
		float rotation = JTools.InterpolateLinear(-3.0f, 3.0f, percent);
		SetRotation(rotation);

		// Update state
		if(m_state == STATE.WAIT_0)
		{
			if(m_stateTime >= 0.25f)
			{
				// Initial sound
				m_sceneManagerRef.AudioManager.Play("Sound/ZalnonixLogoBase");

				// Change state
				m_state = STATE.FADEIN;
				m_stateTime = 0;
			}
		}
		else if(m_state == STATE.FADEIN)
		{
			float percentFadein = m_stateTime / 0.25f;

			// Alpha : 0 -> 1
			float alpha = JTools.InterpolatePowerInv(0.0f, 1.0f, 2, percentFadein);
			SetAlpha(alpha);

			// ScaleX : 20 - > 1
			float scaleX = JTools.InterpolatePower(20.0f, 1.0f, 2, percentFadein);
			SetScaleX(scaleX);

			// ScaleY : 0.05 -> 1
			float scaleY = JTools.InterpolatePower(0.05f, 1.0f, 3, percentFadein);
			SetScaleY(scaleY);

			// Checked after alpha and scale are applied, so the last frame of the fade uses a
			// percent of 1 or more before the state moves on.
			if(percentFadein >= 1.0f)
			{
				// Voice
				m_sceneManagerRef.AudioManager.Play("Sound/ZalnonixLogoVoice");

				// Change state
				m_state = STATE.WAIT_1;
				m_stateTime = 0;
			}
		}
		else if(m_state == STATE.WAIT_1)
		{
			float percentVoice = m_stateTime / 2.5f;

			if(percentVoice >= 1.0f)
			{
				// Change state
				m_state = STATE.FADEOUT;
				m_stateTime = 0;
			}
		}
		else if(m_state == STATE.FADEOUT)
		{
			float percentFadeout = m_stateTime / 0.8f;

			// Alpha : 1 -> 0
			float alpha = JTools.InterpolatePower(1.0f, 0.0f, 2, percentFadeout);
			SetAlpha(alpha);

			if(percentFadeout >= 1.0f)
			{
				// Change state
				m_state = STATE.WAIT_2;
				m_stateTime = 0;
			}
		}
		else if(m_state == STATE.WAIT_2)
		{
			float percentWait2 = m_stateTime / 0.2f;

			if(percentWait2 >= 1.0f)
			{
				// Change state
				m_state = STATE.NONE;
				m_stateTime = 0;
			}
		}
	}

	// Is fade out done or not
	public bool IsFinished()
	{
		// NONE is set only at the end of WAIT_2, and Create starts the sprite at WAIT_0, so this
		// stays false until the whole sequence has run.
		return (m_state == STATE.NONE);
	}
}
