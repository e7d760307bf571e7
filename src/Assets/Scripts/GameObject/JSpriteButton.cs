/*
 * Extends JSprite into a touch button that is driven from Update. _ProcessInput records whether a
 * touch began on the sprite and holds the button down only while that touch stays on it.
 * SetButtonDown keeps the previous state so IsPressed, IsReleased and IsClicked report edges for a
 * single update. Each state picks a UV frame, an eased scale offset and a color. After a click,
 * input is ignored for a set duration.
 */
using UnityEngine;

public class JSpriteButton : JSprite
{
	private bool	m_bEnabled		= true;
	private bool	m_bButtonDown	= false;
	private bool	m_bButtonDownPrev = false;
	private float	m_buttonDownDuration = 0;
	/// <summary>
	/// True only when the current touch began inside the sprite, so sliding onto the button does
	/// not press it.
	/// </summary>
	private bool	m_bButtonInitialPush = false;
	/// <summary>
	/// Counts down in _ProcessInput; while it is positive the button is forced up.
	/// </summary>
	private float	m_inputDisableTimer	= 0;

	protected bool	m_bEnableFrameChange		= true;

    protected int   m_frameIndexUp              = 0;
    protected int   m_frameIndexDown            = 0;
    protected int   m_frameIndexDisabled        = 0;

	protected float m_scaleOffsetUp				= 1;
	protected float m_scaleOffsetDown			= 1;
	protected float m_scaleOffsetDisabled		= 1;

	protected Color m_disabledColor				= new Color(0.4f, 0.4f, 0.4f);

	/// <summary>
	/// -1 until SetAudioUp or SetAudioDown is called; the value is passed to Play unchanged.
	/// </summary>
	protected int	m_audioIndexUp				= -1;
	protected int	m_audioIndexDown			= -1;

	protected float m_inputDisableDurationAfterClick = 0.5f;

	public JSpriteButton(JSceneManager sceneManager)
	: base(sceneManager)
	{
	}

	/// <summary>
	/// The hold duration uses the previous update's state, and the scale offset eases toward the
	/// target for the current state. Input is processed before the click check so a release in this
	/// update starts the cooldown at once.
	/// </summary>
	public override void Update(float deltaTime)
	{
		base.Update(deltaTime);

		if (IsShown())
		{
			if (IsButtonDown())
				m_buttonDownDuration += deltaTime;
			else
				m_buttonDownDuration = 0;

			float scaleOffsetTo = 1.0f;
			if (!m_bEnabled)
			{
				scaleOffsetTo = m_scaleOffsetDisabled;
			}
			else if (m_bButtonDown)
			{
				scaleOffsetTo = m_scaleOffsetDown;
			}
			else
			{
				scaleOffsetTo = m_scaleOffsetUp;
			}

			float scaleOffsetNew = JTools.TranslateSmooth(GetScaleOffset().x, scaleOffsetTo, 32.0f, 0.01f, deltaTime);
			SetScaleOffset(scaleOffsetNew);

			_ProcessInput(deltaTime);

			if (IsClicked())
			{
				m_inputDisableTimer = m_inputDisableDurationAfterClick;
			}
		}
	}

	/// <summary>
	/// Overwrites any color set earlier with white or the disabled tint.
	/// </summary>
	public void SetEnabled(bool bEnabled)
	{
		m_bEnabled = bEnabled;
		if (m_bEnabled)
			SetColor(1, 1, 1);
		else
			SetColor(m_disabledColor);

		_UpdateFrameIndex();
	}

	/// <summary>
	/// The previous state is recorded on every call, so calling it twice in one update erases a
	/// press or release edge.
	/// </summary>
	public void SetButtonDown(bool bButtonDown)
	{
		m_bButtonDownPrev = m_bButtonDown;
		m_bButtonDown = bButtonDown;

		_UpdateFrameIndex();
	}

	public bool IsEnabled()
	{
		return m_bEnabled;
	}

	public bool IsButtonDown()
	{
		return m_bButtonDown;
	}

	public bool IsPressed()
	{
		return (m_bEnabled && m_bButtonDown && !m_bButtonDownPrev);
	}

	public bool IsReleased()
	{
		return (m_bEnabled && !m_bButtonDown && m_bButtonDownPrev);
	}

	public bool IsClicked()
	{
		// A release counts as a click only once the touch has ended and its end point lies on the
		// sprite.
		return (IsReleased() && !m_sceneManagerRef.Input.Touched && CheckCollision(m_sceneManagerRef.Input.TouchEndPos));
	}

	public float GetButtonDownDuration()
	{
		return m_buttonDownDuration;
	}

	public void SetupScaleOffset(float scaleOffsetUp, float scaleOffsetDown, float scaleOffsetDisabled)
	{
		m_scaleOffsetUp = scaleOffsetUp;
		m_scaleOffsetDown = scaleOffsetDown;
		m_scaleOffsetDisabled = scaleOffsetDisabled;
	}

	public void SetupFrameIndex(int frameIndexUp, int frameIndexDown, int frameIndexDisabled)
	{
		m_frameIndexUp = frameIndexUp;
		m_frameIndexDown = frameIndexDown;
		m_frameIndexDisabled = frameIndexDisabled;
	}
	
	public void SetEnableFrameChange(bool bEnableFrameChange)
	{
		m_bEnableFrameChange = bEnableFrameChange;
	}

	public void SetDisabledColor(float R, float G, float B)
	{
		m_disabledColor = new Color(R, G, B);
	}

	public void SetAudioUp(string audioFile)
	{
		m_audioIndexUp = m_sceneManagerRef.AudioManager.FindAudioIndex(audioFile);
	}

	public void SetAudioDown(string audioFile)
	{
		m_audioIndexDown = m_sceneManagerRef.AudioManager.FindAudioIndex(audioFile);
	}

	public void SetInputDisableDurationAfterClick(float duration)
	{
		m_inputDisableDurationAfterClick = duration;
	}

	/// <summary>
	/// Priority is disabled, then down, then up; each index must exist among the UV frames.
	/// </summary>
	private void _UpdateFrameIndex()
	{
		if (m_bEnableFrameChange)
		{
			if (!m_bEnabled)
			{
				SetUVFrameIndex(m_frameIndexDisabled);
			}
			else if (m_bButtonDown)
			{
				SetUVFrameIndex(m_frameIndexDown);
			}
			else
			{
				SetUVFrameIndex(m_frameIndexUp);
			}
		}		
	}

	private void _ProcessInput(float deltaTime)
	{
		// Clamping at 0 keeps the timer from running negative between clicks.
		m_inputDisableTimer -= deltaTime;
		if (m_inputDisableTimer <= 0)
			m_inputDisableTimer = 0;

		if (IsEnabled() && (m_inputDisableTimer <= 0))
		{
			if (m_sceneManagerRef.Input.TouchStarted)
			{
				// Decided once per touch, at its start.
				m_bButtonInitialPush = CheckCollision(m_sceneManagerRef.Input.TouchStartPos);
			}

			bool bButtonDown = false;
			if (m_sceneManagerRef.Input.Touched)
			{
				bButtonDown = m_bButtonInitialPush && CheckCollision(m_sceneManagerRef.Input.TouchPos);
			}
			else
				m_bButtonInitialPush = false;

			SetButtonDown(bButtonDown);

			if (IsPressed())
			{
				m_sceneManagerRef.AudioManager.Play(m_audioIndexDown);
			}
			else if (IsReleased())
			{
				m_sceneManagerRef.AudioManager.Play(m_audioIndexUp);
			}
		}
		else
		{
			// Disabled or cooling down: the button is forced up so no press edge can occur.
			SetButtonDown(false);
		}
	}
}
