/*
 * Trophy sprite that stays invisible after Create until StartFadeIn plays a 0.5 s pop-in. For the
 * first 60 percent, it grows from zero to 1.5 times the captured scale as alpha rises. It then
 * settles back to the captured scale at full alpha and parks in WAIT.
 */
using UnityEngine;

public class XSpriteHighScoreTrophy : JSprite
{
	private enum STATE
	{
		NONE = -1,
		FADEIN = 0,
		WAIT
	}
	
	private const float FADEIN_DURATION = 0.5f;
	
	private STATE m_state = STATE.NONE;
	/// <summary>
	/// Captured by StartFadeIn, so set the final scale before calling it; the pop-in returns to
	/// this value.
	/// </summary>
	private Vector2 m_originalScale = Vector2.zero;
	
	public XSpriteHighScoreTrophy(JSceneManager sceneManager) : base(sceneManager)
	{
		m_spriteManagerName = "SpriteManager_OverlayHUD";
		m_bPixelPerfect = true;
	}
	
	public override void Create()
	{
		base.Create();
		
		// Trophy
		SetUVPos(384, 384);
		SetUVSize(128, 96);
		SetSize(128.0f, 96.0f);
		
		SetAlpha(0.0f);
		
		m_state = STATE.NONE;
	}
	
	public override void Update(float deltaTime)
	{
		base.Update(deltaTime);
		
		if (m_state == STATE.FADEIN)
		{
			float t0 = (m_localTime - 0.0f) / FADEIN_DURATION;
			
			// Example: at 0.15 s, t0 is 0.3 and t1 is 0.5 in the grow phase.
			if (t0 < 0.6f)
			{
				float t1 = t0 / 0.6f;
				
				float scaleX = JTools.InterpolatePowerInv(0.0f, 1.5f * m_originalScale.x, 2, t1);
				float scaleY = JTools.InterpolatePowerInv(0.0f, 1.5f * m_originalScale.y, 2, t1);
				SetScale(new Vector2(scaleX, scaleY));
				
				float alpha = JTools.InterpolatePowerInv(0.0f, 1.0f, 3, t1);
				SetAlpha(alpha);
			}
			else
			{
				// Example: at 0.4 s, t0 is 0.8 and t1 is 0.5 in the settle phase.
				float t1 = (t0 - 0.6f) / (1.0f - 0.6f);
				
				float scaleX = JTools.InterpolatePower(1.5f * m_originalScale.x, m_originalScale.x, 2, t1);
				float scaleY = JTools.InterpolatePower(1.5f * m_originalScale.y, m_originalScale.y, 2, t1);
				SetScale(new Vector2(scaleX, scaleY));
				
				SetAlpha(1.0f);
			}
			
			if (t0 >= 1.0f)
			{
				m_state = STATE.WAIT;
				m_localTime = 0.0f;
			}
		}
	}
	
	/// <summary>
	/// Can be called again to restart the pop-in from the current scale.
	/// </summary>
	public void StartFadeIn()
	{
		m_originalScale = GetScale();
		m_state = STATE.FADEIN;
		m_localTime = 0.0f;
	}
}
