/*
 * Progress bar frame with two child sprites: a fill drawn by its own sprite manager, and a
 * blinking text label 32 units below. SetProgressRate clamps the target to 0..1. Update jumps the
 * shown rate up at once but eases it down. Each frame it copies the frame's position and scale to
 * the fill, then stretches and left-aligns the fill to that rate. Create must run before Update,
 * Show or Destroy, because they use the child sprites.
 */
using UnityEngine;

public class XSpriteProgressBar : JSprite
{
	private float m_progressRate;
	private float m_targetProgressRate;
	
	private JSprite m_spriteBar;
	private JSprite m_spriteText;
	
	public XSpriteProgressBar(JSceneManager sceneManager) : base(sceneManager)
	{
		m_spriteManagerName = "SpriteManager_OverlayHUD";
		m_bPixelPerfect = false;
	}
	
	public override void Create()
	{
		base.Create();
		
		SetUVPos(640, 544);
		SetUVSize(256, 32);
		SetSize(256.0f, 32.0f);
		
		// Progress bar part
		
		m_spriteBar = new JSprite(m_sceneManagerRef);
		
		m_spriteBar.Create("SpriteManager_ProgressBar");
		m_spriteBar.SetPixelPerfect(m_bPixelPerfect);
		
		m_spriteBar.SetSize(32.0f, 32.0f);
		
		m_spriteBar.SetAlpha(0.0f);
		
		// Text part
		
		m_spriteText = new JSprite(m_sceneManagerRef);
		
		m_spriteText.Create("SpriteManager_OverlayHUD");
		m_spriteText.SetPixelPerfect(true);
		
		m_spriteText.SetUVPos(512, 544);
		m_spriteText.SetUVSize(128, 32);
		m_spriteText.SetSize(128.0f, 32.0f);
		
		m_spriteText.SetAlpha(0.0f);
	}
	
	public override void Destroy()
	{
		base.Destroy();
		
		m_spriteBar.Destroy();
		m_spriteBar = null;
		
		m_spriteText.Destroy();
		m_spriteText = null;
	}
	
	public override void Update(float deltaTime)
	{
		base.Update(deltaTime);
		
		// Increases apply at once, while decreases move toward the target through TranslateSmooth.
		if (m_progressRate < m_targetProgressRate)
		{
			m_progressRate = m_targetProgressRate;
		}
		else
		{
			m_progressRate = JTools.TranslateSmooth(m_progressRate, m_targetProgressRate, 20.0f, 0.01f, deltaTime);
		}
		
		// Progress bar part
		
		if (m_progressRate <= 0.0f)
		{
			m_spriteBar.SetAlpha(0.0f);
		}
		else
		{
			// The fill spans 83 percent of the frame width; e.g. a 256-wide frame gives 212.48, so
			// rate 0.5 gives a fill 106.24 wide.
			float barSizeX = this.GetSizeX() * 0.830f;
			float sizeX = barSizeX * m_progressRate;
			
			m_spriteBar.SetPos(GetPos());
			m_spriteBar.SetPosOffset(GetPosOffset());
			m_spriteBar.SetScale(GetScale());
			m_spriteBar.SetScaleOffset(GetScaleOffset());
			
			m_spriteBar.SetSizeX(sizeX);
			// Moves the fill's centre so its left edge stays at the bar start; for that example
			// the shift is -106.24 + 53.12 = -53.12.
			m_spriteBar.ShiftPosX(-barSizeX * 0.5f + sizeX * 0.5f);
			
			m_spriteBar.SetAlpha(1.0f);
		}
		
		// Text part
		
		if (m_targetProgressRate <= 0.0f)
		{
			m_spriteText.SetAlpha(0.0f);
		}
		else
		{
			m_spriteText.SetPos(this.GetPos());
			m_spriteText.SetPosOffset(this.GetPosOffset());
			m_spriteText.ShiftPosY(-32.0f);
			m_spriteText.SetAlpha(1.0f);
			
			int index = (int)(m_localTime / 0.3f);
			
			if ((index % 2) == 0)
			{
				m_spriteText.SetColor(XGlobal.COLOR_YELLOW);
			}
			else
			{
				m_spriteText.SetColor(XGlobal.COLOR_YELLOW_DARK);
			}
		}
	}
	
	public void Show(bool bShow)
	{
		base.Show(bShow);
		
		m_spriteBar.Show(bShow);
		m_spriteText.Show(bShow);
	}
	
	public void SetProgressRate(float progressRate)
	{
		// Values outside 0..1 are clamped; e.g. 1.3 becomes 1.
		m_targetProgressRate = JTools.ClampF(progressRate, 0.0f, 1.0f);
	}
	
	/// <summary>
	/// Returns the shown rate, which can lag behind the target while easing down.
	/// </summary>
	public float GetProgressRate()
	{
		return m_progressRate;
	}
}
