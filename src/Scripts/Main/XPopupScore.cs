/*
 * Drives a floating score popup through a timed state machine. After a delay it may show a combo
 * or perfect-hit caption, then pops in a '+' score number, adds it to XGlobal.Score, holds it and
 * fades it out. Create must run before any Start call, since it builds the displays and sprites
 * the states use, and Destroy releases them. The owner calls Update each frame, which advances
 * both clocks and dispatches to the handler for the current state. SetState runs the old state's
 * exit, which hides its sprites, resets the clocks, then runs the new state's enter, which places
 * sprites at m_pos and starts a fade-in sub-state.
 */
using UnityEngine;

public class XPopupScore
{
	// ------------------------------------------------
	// Public
	// ------------------------------------------------

	public enum STATE
	{
		/// <summary>
		/// NONE is only the value before Create. HIDDEN is the idle state after Create and after
		/// each popup ends. DELAY holds until m_delay passes, then switches to m_stateAfterDelay.
		/// </summary>
		NONE,
	
		HIDDEN,
		DELAY,
	
		SCORE,
		COMBO_HIT,
		PERFECT_HIT,
	}
	
	public STATE State { get { return m_state; } }

	public XPopupScore(XGameManager gameManager)
	{
		m_gameManager = gameManager;
	}

	public void Create()
	{
		// Both number displays use the same atlas region and a character set of digits plus '*'
		// and '+'; they differ only in digit count and prefix character.
		m_numDispScore = new JNumberDisplay(m_gameManager);
		m_numDispScore.Create("SpriteManager_HUDNumber", "0123456789*+", new JIntVector2(160, 0), new JIntVector2(20, 348), new JIntVector2(1, 12));
		m_numDispScore.SetNumDigits(4);
		m_numDispScore.SetPrefixChar('+');
		m_numDispScore.SetAlign(JTextDisplay.ALIGN.CENTER);
		m_numDispScore.SetSpacing(-0.22f);
		m_numDispScore.SetShowZero(false);
		// Starts hidden and is redrawn at once, so nothing appears until a state shows it.
		m_numDispScore.Show(false);
		m_numDispScore.DoUpdateDisplay();
		
		m_numDispCombo = new JNumberDisplay(m_gameManager);
		m_numDispCombo.Create("SpriteManager_HUDNumber", "0123456789*+", new JIntVector2(160, 0), new JIntVector2(20, 348), new JIntVector2(1, 12));
		m_numDispCombo.SetNumDigits(2);
		m_numDispCombo.SetPrefixChar('*');
		m_numDispCombo.SetAlign(JTextDisplay.ALIGN.CENTER);
		m_numDispCombo.SetSpacing(-0.22f);
		m_numDispCombo.SetShowZero(false);
		m_numDispCombo.Show(false);
		m_numDispCombo.DoUpdateDisplay();
		
		m_spriteTextCombo = new JSprite(m_gameManager);
		m_spriteTextCombo.Create("SpriteManager_HUDNumber");
		m_spriteTextCombo.SetPixelPerfect(false);
		m_spriteTextCombo.SetUVPos(128, 448);
		m_spriteTextCombo.SetUVSize(96, 32);
		m_spriteTextCombo.SetSize(96f, 32f);
		m_spriteTextCombo.Show(false);
		
		m_spriteTextPerfect = new JSprite(m_gameManager);
		m_spriteTextPerfect.Create("SpriteManager_HUDNumber");
		m_spriteTextPerfect.SetPixelPerfect(false);
		m_spriteTextPerfect.SetUVPos(128, 480);
		m_spriteTextPerfect.SetUVSize(128, 32);
		m_spriteTextPerfect.SetSize(128f, 32f);
		m_spriteTextPerfect.Show(false);
		
		// One swoosh sound is played on entering each visible state, and again when a perfect hit
		// moves from caption to score.
		m_audioIndex = m_gameManager.AudioManager.FindAudioIndex("Sound/SwooshSmall");
		
		// Leaves the default NONE state, whose exit does nothing, for HIDDEN.
		SetState(STATE.HIDDEN);
	}

	/// <summary>
	/// Each part is null-checked and then nulled, so a second call skips it.
	/// </summary>
	public void Destroy()
	{
		if( m_numDispScore != null )
		{
			m_numDispScore.Destroy();
			m_numDispScore = null;
		}
	
		if( m_numDispCombo != null )
		{
			m_numDispCombo.Destroy();
			m_numDispCombo = null;
		}
	
		if( m_spriteTextCombo != null )
		{
			m_spriteTextCombo.Destroy();
			m_spriteTextCombo = null;
		}
		
		if( m_spriteTextPerfect != null )
		{
			m_spriteTextPerfect.Destroy();
			m_spriteTextPerfect = null;
		}
	}

	public void Update(float deltaTime)
	{
		// Both clocks advance before the state update, so transitions compare against time that
		// includes this frame.
		m_stateTime += deltaTime;
		m_subStateTime += deltaTime;

		StateUpdate(deltaTime);
	}
	
	public void SetPos(Vector2 pos)
	{
		m_pos = pos;
	}
	
	public void SetScale(float scale)
	{
		m_scale = scale;
	}
	
	/// <summary>
	/// m_score comes from XGlobal.ComboBonus(comboHitCount). A count of 0 goes straight to the
	/// score after the delay; any other count shows the combo caption first.
	/// </summary>
	public void StartNormal(int comboHitCount, float delay)
	{
		m_score = XGlobal.ComboBonus(comboHitCount);
		m_comboCount = comboHitCount;
		m_delay = delay;
		
		if( m_comboCount == 0 )
		{
			m_stateAfterDelay = STATE.SCORE;
		}
		else
		{
			m_stateAfterDelay = STATE.COMBO_HIT;
		}
		
		// Entering DELAY restarts the clocks, so calling this while a popup runs replaces it. If
		// that happens before its score fade-in ends, its points are never added.
		SetState(STATE.DELAY);
	}
	
	/// <summary>
	/// The bonus is used as given, with no combo lookup, and the perfect-hit sequence runs after
	/// the delay.
	/// </summary>
	public void StartPerfectHit(int perfectHitBonus, float delay)
	{
		m_score = perfectHitBonus;
		m_delay = delay;
		m_stateAfterDelay = STATE.PERFECT_HIT;
		
		SetState(STATE.DELAY);
	}
	

	// ------------------------------------------------
	// Private
	// ------------------------------------------------
	
	private enum SUBSTATE
	{
		NONE,
		
		TEXT_FADEIN,
		TEXT_WAIT,
		TEXT_FADEOUT,
		
		SCORE_FADEIN,
		SCORE_WAIT,
		SCORE_FADEOUT,
	}


	/// <summary>
	/// Exit runs while m_state still names the old state, so the old sprites are hidden. The
	/// sub-state is reset before StateEnter, so the fade-in sub-state set there is kept.
	/// </summary>
	private void SetState(STATE newState)
	{
		StateExit();
		
		m_state = newState;
		m_stateTime = 0f;
		
		SetSubState(SUBSTATE.NONE);
		
		StateEnter();
	}
	
	private void SetSubState(SUBSTATE newSubState)
	{
		m_subState = newSubState;
		m_subStateTime = 0f;
	}
	
	private void StateEnter()
	{
		if( State == STATE.HIDDEN )				StateEnter_Hidden();
		else if( State == STATE.DELAY )			StateEnter_Delay();
		else if( State == STATE.SCORE )			StateEnter_Score();
		else if( State == STATE.COMBO_HIT )		StateEnter_ComboHit();
		else if( State == STATE.PERFECT_HIT )	StateEnter_PerfectHit();
	}
	
	private void StateExit()
	{
		if( State == STATE.HIDDEN )				StateExit_Hidden();
		else if( State == STATE.DELAY )			StateExit_Delay();
		else if( State == STATE.SCORE )			StateExit_Score();
		else if( State == STATE.COMBO_HIT )		StateExit_ComboHit();
		else if( State == STATE.PERFECT_HIT )	StateExit_PerfectHit();
	}
	
	private void StateUpdate(float deltaTime)
	{
		if( State == STATE.HIDDEN )				StateUpdate_Hidden(deltaTime);
		else if( State == STATE.DELAY )			StateUpdate_Delay(deltaTime);
		else if( State == STATE.SCORE )			StateUpdate_Score(deltaTime);
		else if( State == STATE.COMBO_HIT )		StateUpdate_ComboHit(deltaTime);
		else if( State == STATE.PERFECT_HIT )	StateUpdate_PerfectHit(deltaTime);
	}

	private void StateEnter_Hidden()
	{
	}
	
	private void StateExit_Hidden()
	{
	}
	
	private void StateUpdate_Hidden(float deltaTime)
	{
	}
	
	private void StateEnter_Delay()
	{
	}
	
	private void StateExit_Delay()
	{
	}
	
	private void StateUpdate_Delay(float deltaTime)
	{
		// A delay of 0 or less switches on the first Update after the start call.
		if( m_stateTime >= m_delay )
		{
			SetState(m_stateAfterDelay);
		}
	}
	
	private void StateEnter_Score()
	{
		// Position is read once on entry, so SetPos only affects a popup that has not yet left
		// DELAY.
		m_numDispScore.SetPos(m_pos);
		m_numDispScore.SetNumber(m_score);
		m_numDispScore.SetColor(XGlobal.COLOR_YELLOW);
		m_numDispScore.SetAlpha(0f);
		
		SetSubState(SUBSTATE.SCORE_FADEIN);
		
		m_gameManager.AudioManager.Play(m_audioIndex);
	}

	private void StateExit_Score()
	{
		m_numDispScore.Show(false);
		m_numDispScore.DoUpdateDisplay();
	}
	
	private void StateUpdate_Score(float deltaTime)
	{
		// normT stays 0 in SCORE_WAIT, where only m_subStateTime is checked, and alpha stays at
		// its final fade-in value.
		float normT = 0.0f;
	
		if( m_subState == SUBSTATE.SCORE_FADEIN )
		{
		
			normT = m_subStateTime / FADEIN_DURATION;
			
			{
				float alpha = JTools.InterpolatePowerInv(0f, 1f, 3, normT);
				m_numDispScore.SetAlpha(alpha);
			}
			
			{
				// Scale shrinks from SCALE_START times m_scale to m_scale over the 0.25 s fade-in;
				// at m_scale 1 that is 5 down to 1.
				float scale = JTools.InterpolatePowerInv(SCALE_START*m_scale, m_scale, 3, normT);
				m_numDispScore.SetScale(scale);
			}
		}
		else if( m_subState == SUBSTATE.SCORE_FADEOUT )
		{
			normT = m_subStateTime / FADEOUT_DURATION;
			
			{
				float alpha = JTools.InterpolateSinInv(1f, 0f, normT);
				m_numDispScore.SetAlpha(alpha);
			}
		}
		
		// Shown and redrawn every frame; during fades it is hidden by alpha rather than by
		// visibility.
		m_numDispScore.Show(true);
		m_numDispScore.DoUpdateDisplay();
		
		// Transitions are checked after drawing, so the frame that finishes a phase still renders
		// it.
		if( m_subState == SUBSTATE.SCORE_FADEIN )
		{
			if( normT >= 1.0f )
			{
				// Points are credited exactly once, when the pop-in completes. The normal score
				// path runs 0.25 s in, a 0.3 s hold and a 0.4 s fade after the delay.
				XGlobal.Score += m_score;
				SetSubState(SUBSTATE.SCORE_WAIT);
			}
		}
		else if( m_subState == SUBSTATE.SCORE_WAIT )
		{
			if( m_subStateTime >= WAIT_DURATION )
			{
				SetSubState(SUBSTATE.SCORE_FADEOUT);
			}
		}
		else if( m_subState == SUBSTATE.SCORE_FADEOUT )
		{
			if( normT >= 1.0f )
			{
				SetState(STATE.HIDDEN);
			}
		}
	}

	private void StateEnter_ComboHit()
	{
		m_spriteTextCombo.SetPos(m_pos);
		// The caption sits 13 units above m_pos and the combo count 13 below it.
		m_spriteTextCombo.SetPosOffsetY(13f);
		m_spriteTextCombo.SetColor(XGlobal.COLOR_ORANGE);
		m_spriteTextCombo.SetAlpha(0f);
		
		m_numDispCombo.SetPos(m_pos);
		m_numDispCombo.SetPosOffsetY(-13f);
		// Shows one more than the count passed in, so StartNormal(2, ...) displays *3.
		m_numDispCombo.SetNumber(m_comboCount + 1);
		m_numDispCombo.SetColor(XGlobal.COLOR_ORANGE);
		m_numDispCombo.SetAlpha(0f);
		
		SetSubState(SUBSTATE.TEXT_FADEIN);
		
		m_gameManager.AudioManager.Play(m_audioIndex);
	}
	
	private void StateExit_ComboHit()
	{
		m_spriteTextCombo.Show(false);
		
		m_numDispCombo.Show(false);
		m_numDispCombo.DoUpdateDisplay();
	}
	
	private void StateUpdate_ComboHit(float deltaTime)
	{
		float normT = 0.0f;
	
		if( m_subState == SUBSTATE.TEXT_FADEIN )
		{
		
			normT = m_subStateTime / FADEIN_DURATION;
			
			{
				float alpha = JTools.InterpolatePowerInv(0f, 1f, 3, normT);
				m_spriteTextCombo.SetAlpha(alpha);
				m_numDispCombo.SetAlpha(alpha);
			}

			{
				float scale = JTools.InterpolatePowerInv(SCALE_START*m_scale, m_scale, 3, normT);
				m_spriteTextCombo.SetScale(scale);
				m_numDispCombo.SetScale(scale);
			}
		}
		
		m_spriteTextCombo.Show(true);
		m_numDispCombo.Show(true);
		m_numDispCombo.DoUpdateDisplay();
		
		if( m_subState == SUBSTATE.TEXT_FADEIN )
		{
			if( normT >= 1.0f )
			{
				SetSubState(SUBSTATE.TEXT_WAIT);
			}
		}
		else if( m_subState == SUBSTATE.TEXT_WAIT )
		{
			// The caption has no fade-out: alpha is zeroed, and SetState(SCORE) then hides both
			// through StateExit_ComboHit.
			if( m_subStateTime >= WAIT_DURATION )
			{
				m_spriteTextCombo.SetAlpha(0f);
				m_numDispCombo.SetAlpha(0f);
			
				SetState(STATE.SCORE);
			}
		}
	}
	
	/// <summary>
	/// Sets up both the caption and the score number on entry, but the number stays at alpha 0
	/// until the sub-state reaches SCORE_FADEIN.
	/// </summary>
	private void StateEnter_PerfectHit()
	{
		m_spriteTextPerfect.SetPos(m_pos);
		m_spriteTextPerfect.SetColor(XGlobal.COLOR_ORANGE);
		m_spriteTextPerfect.SetAlpha(0f);
		
		m_numDispScore.SetPos(m_pos);
		m_numDispScore.SetNumber(m_score);
		m_numDispScore.SetColor(XGlobal.COLOR_YELLOW);
		m_numDispScore.SetAlpha(0f);
		
		SetSubState(SUBSTATE.TEXT_FADEIN);
		
		m_gameManager.AudioManager.Play(m_audioIndex);
	}
	
	private void StateExit_PerfectHit()
	{
		m_spriteTextPerfect.Show(false);
	
		m_numDispScore.Show(false);
		m_numDispScore.DoUpdateDisplay();
	}
	
	private void StateUpdate_PerfectHit(float deltaTime)
	{
		float normT = 0.0f;
	
		if( m_subState == SUBSTATE.TEXT_FADEIN )
		{
			// The perfect path has its own timings: 0.3 s fade-ins and a 0.36 s caption hold, then
			// the shared 0.3 s score hold and a 0.48 s fade-out.
			normT = m_subStateTime / PERFECT_FADEIN_DURATION;
			
			{
				float alpha = JTools.InterpolatePowerInv(0f, 1f, 3, normT);
				m_spriteTextPerfect.SetAlpha(alpha);
			}

			{
				// Starts larger than the normal popup, at 6.5 times m_scale.
				float scale = JTools.InterpolatePowerInv(PERFECT_SCALE_START*m_scale, m_scale, 3, normT);
				m_spriteTextPerfect.SetScale(scale);
			}
		}
		else if( m_subState == SUBSTATE.SCORE_FADEIN )
		{
			normT = m_subStateTime / PERFECT_FADEIN_DURATION;
			
			{
				float alpha = JTools.InterpolatePowerInv(0f, 1f, 3, normT);
				m_numDispScore.SetAlpha(alpha);
			}
			
			{
				float scale = JTools.InterpolatePowerInv(PERFECT_SCALE_START*m_scale, m_scale, 3, normT);
				m_numDispScore.SetScale(scale);
			}
		}
		else if( m_subState == SUBSTATE.SCORE_FADEOUT )
		{
			normT = m_subStateTime / PERFECT_FADEOUT_DURATION;
			
			{
				float alpha = JTools.InterpolateSinInv(1f, 0f, normT);
				m_numDispScore.SetAlpha(alpha);
			}
		}
		
		// Both are shown every frame; before SCORE_FADEIN the number is invisible through the
		// alpha of 0 set in StateEnter_PerfectHit.
		m_spriteTextPerfect.Show(true);
		m_numDispScore.Show(true);
		m_numDispScore.DoUpdateDisplay();
		
		if( m_subState == SUBSTATE.TEXT_FADEIN )
		{
			if( normT >= 1.0f )
			{
				SetSubState(SUBSTATE.TEXT_WAIT);
			}
		}
		else if( m_subState == SUBSTATE.TEXT_WAIT )
		{
			if( m_subStateTime >= PERFECT_WAIT_DURATION )
			{
				// A second swoosh marks the switch from caption to number. The caption stays shown
				// until state exit, so zero alpha is what hides it.
				m_gameManager.AudioManager.Play(m_audioIndex);
				
				m_spriteTextPerfect.SetAlpha(0f);
				
				SetSubState(SUBSTATE.SCORE_FADEIN);
			}
		}
		else if( m_subState == SUBSTATE.SCORE_FADEIN )
		{
			if( normT >= 1.0f )
			{
				XGlobal.Score += m_score;
				SetSubState(SUBSTATE.SCORE_WAIT);
			}
		}
		else if( m_subState == SUBSTATE.SCORE_WAIT )
		{
			if( m_subStateTime >= WAIT_DURATION )
			{
				SetSubState(SUBSTATE.SCORE_FADEOUT);
			}
		}
		else if( m_subState == SUBSTATE.SCORE_FADEOUT )
		{
			if( normT >= 1.0f )
			{
				SetState(STATE.HIDDEN);
			}
		}
	}


	private const	float		FADEIN_DURATION = 0.25f;
	private const	float		FADEOUT_DURATION = 0.4f;
	
	private const	float		WAIT_DURATION = 0.3f;
	
	private const	float		SCALE_START = 5f;
	
	
	private const	float		PERFECT_FADEIN_DURATION = 0.3f;
	/// <summary>
	/// Evaluates to 0.48 seconds.
	/// </summary>
	private const	float		PERFECT_FADEOUT_DURATION = FADEOUT_DURATION * 1.2f;
	
	private const	float		PERFECT_WAIT_DURATION = 0.36f;

	private const	float		PERFECT_SCALE_START = 6.5f;

	private STATE				m_state;
	private float				m_stateTime;
	
	private SUBSTATE			m_subState;
	private float				m_subStateTime;
	
	private XGameManager		m_gameManager;
	
	private JNumberDisplay		m_numDispScore;
	private JNumberDisplay		m_numDispCombo;
	
	private JSprite 			m_spriteTextCombo;
	private JSprite 			m_spriteTextPerfect;
	
	private int					m_score;
	private int					m_comboCount;
	
	private float				m_delay;
	
	private STATE				m_stateAfterDelay;
	
	private int					m_audioIndex = -1;

	/// <summary>
	/// Position is read on state entry and scale during fade-ins, so both should be set before the
	/// delay ends.
	/// </summary>
	private Vector2				m_pos = Vector2.zero;
	private float				m_scale = 1f;
}
