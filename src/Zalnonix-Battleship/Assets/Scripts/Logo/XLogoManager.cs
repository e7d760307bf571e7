using UnityEngine;

public class XLogoManager : JSceneManager
{
	XFadeManager m_fadeManager = null;
	XSpriteLogo m_spriteLogo = null;

	// For debug purpose
	JNumberDisplay m_numDispFPS = null;

	// Unity methods
	protected void Start()
	{
		// Parent
		base.Start();
		
		// Singleton
		XGlobal.Initialize();
		// XGlobal.Initialize must run first because Leaderboard is reached through XGlobal.
		// OnDestroy sets the scene manager back to null.
		XGlobal.Leaderboard.SetSceneManager(this);
		
		// Load bgm option flag
		AudioManager.MuteSound(!XGlobal.m_bSoundOn);
		// Mute flags are applied before any sound is added or played, so the logo sounds follow
		// them from the first frame.
		AudioManager.MuteMusic(!XGlobal.m_bMusicOn);
		
		// Create sound object
		AudioManager.AddSound("Sound/ZalnonixLogoBase", false);
		// XSpriteLogo plays both clips by these exact names, so they must be added here.
		AudioManager.AddSound("Sound/ZalnonixLogoVoice", false);

		// Create fade manager
		m_fadeManager = new XFadeManager(this);
		m_fadeManager.Create();

		// Build sprites
		BuildSprites();
	}

	// JSceneManager methods
	protected override void DoUpdate(float deltaTime)
	{
		// Update for debug purpose
		if(XGlobal.DEBUG)
		{
			// Update FPS display
			m_numDispFPS.SetNumber(FPS);
			m_numDispFPS.DoUpdateDisplay();
		}

		// Update dynamic components
		m_fadeManager.Update(deltaTime);
		m_spriteLogo.Update(deltaTime);

		// Change scene
		if(m_spriteLogo.IsFinished())
		{
			// Sign-in is requested and the fade-out starts only after the logo has finished and no
			// fade is running. The scene changes once the fade reports done.
			if(m_fadeManager.IsNone())
			{
				// Fade out
				XGlobal.Leaderboard.SilentAuthenticate();
				m_fadeManager.StartFadeOut(0);
			}
			else if(m_fadeManager.IsDone())
			{
				// Change scene
				Application.LoadLevel("Title");
			}
		}
	}

	// Unity methods
	protected void OnDestroy()
	{
		// Destroy fade manager
		m_fadeManager.Destroy();
		m_fadeManager = null;

		// Destroy sprites
		m_spriteLogo.Destroy();
		m_spriteLogo = null;

		// The FPS display exists only when XGlobal.DEBUG is set, hence the null check.
		if(m_numDispFPS != null)
		{
			m_numDispFPS.Destroy();
			m_numDispFPS = null;
		}

		// Singleton
		XGlobal.Leaderboard.SetSceneManager(null);
	}

	// Build sprites
	void BuildSprites()
	{
		// Logo
		m_spriteLogo = new XSpriteLogo(this);
		m_spriteLogo.Create();
		m_spriteLogo.SetPos(0, 0);

		// For debug purpose
		if(XGlobal.DEBUG)
		{
			// Create FPS display
			m_numDispFPS = new JNumberDisplay(this);
			m_numDispFPS.Create("SpriteManager_Misc", "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789.,:-+/*%()!?", new JIntVector2(288, 0), new JIntVector2(72, 512), new JIntVector2(3, 16));
			m_numDispFPS.SetNumDigits(2);
			m_numDispFPS.SetShowZero(true);
			m_numDispFPS.SetSpacing(-0.2f);
			m_numDispFPS.SetAlign(JTextDisplay.ALIGN.LEFT);
			// x = -width/2, y = -height/2 + 20. On a 640x960 screen that is (-320, -460).
			m_numDispFPS.SetPos(ScreenSize.x * -0.5f, ScreenSize.y * -0.5f + 20.0f);
			m_numDispFPS.Show(true);
			m_numDispFPS.DoUpdateDisplay();
		}
	}
}
