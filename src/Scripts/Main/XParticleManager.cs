/*
 * Spawns and owns short-lived visual effects: ripples, splashes, explosions, flashes, sonar pings
 * and clouds. Each effect is built from one or more JSprite subclasses that animate themselves.
 * The Create methods play any sound looked up in the constructor, size each sprite from
 * FindGridSize and hand it to AddParticle. Update steps every live sprite and destroys any that
 * have hidden themselves, leaving a null slot that AddParticle fills next. Each sprite subclass
 * drives its own scale, alpha or frame from m_localTime and calls Show(false) when its life ends,
 * which is the signal the manager uses to reclaim it.
 */
using UnityEngine;
using System.Collections.Generic;

public class XParticleManager
{
	// ------------------------------------------------
	// Public functions
	// ------------------------------------------------

	public XParticleManager(JSceneManager sceneManager)
	{
		// The scene manager is kept for building sprites, finding the grid size and playing audio.
		m_sceneManager = sceneManager;
		
		// Audio indices are resolved once here, so each effect only passes a stored index to Play;
		// until this runs the fields hold -1.
		m_audioSplash0 = m_sceneManager.AudioManager.FindAudioIndex("Sound/Splash0");
		m_audioSplash1 = m_sceneManager.AudioManager.FindAudioIndex("Sound/Splash1");
		m_audioExplosion = m_sceneManager.AudioManager.FindAudioIndex("Sound/Explosion0");
		m_audioSonarRing = m_sceneManager.AudioManager.FindAudioIndex("Sound/SonarRing");
	}

	public void ClearAll()
	{
		// Destroys every remaining sprite before emptying the list, so effects vanish at once
		// instead of finishing their animations.
		for( int i = 0; i < m_particleList.Count; i++ )
		{
			if( m_particleList[i] != null )
			{
				m_particleList[i].Destroy();
				m_particleList[i] = null;
			}
		}
		
		 m_particleList.Clear();
	}
	
	public void Update(float deltaTime)
	{
		// Slots are nulled rather than removed, so indices stay stable during the loop and
		// AddParticle can reuse them.
		for( int i = 0; i < m_particleList.Count; i++ )
		{
			if( m_particleList[i] != null )
			{
				// Sprites advance by Unity's frame time, Time.deltaTime.
				m_particleList[i].Update(Time.deltaTime);
				// A sprite reports itself hidden once its own Update calls Show(false), at the end
				// of its duration or, for clouds, after leaving the screen; only then is it
				// destroyed.
				if( !m_particleList[i].IsShown() )
				{
					m_particleList[i].Destroy();
					m_particleList[i] = null;
				}
			}
		}
	}

	/// <summary>
	/// A ripple plus three splashes share one position, and scale multiplies the grid size: grid 64
	/// and scale 1.5 give a 96 ripple and 57.6 splashes.
	/// </summary>
	public void CreateWaterRipple(Vector2 pos, float scale)
	{
		m_sceneManager.AudioManager.Play(m_audioSplash0);
		
		float size = FindGridSize() * scale;
		
		XSpriteWaterRipple ripple = new XSpriteWaterRipple(m_sceneManager);
		ripple.Create();
		ripple.SetSize(size, size);
		ripple.SetPos(pos);
		AddParticle(ripple);
		
		for( int i = 0; i < 3; i++ )
		{
			XSpriteWaterSplash splash = new XSpriteWaterSplash(m_sceneManager);
			splash.Create();
			splash.SetSize(size*0.6f, size*0.6f);
			splash.SetPos(pos);
			// Staggers the final size so the three splashes spread apart, with multipliers 1.0,
			// 1.25 and 1.5.
			splash.m_extraScaleEnd = 1.0f + i*0.25f;
			AddParticle(splash);
		}
	}

	public void CreateWaterSplash(Vector2 pos)
	{
		m_sceneManager.AudioManager.Play(m_audioSplash1);
		
		float size = FindGridSize();
		
		// Four full-grid splashes; m_extraScaleEnd values of 1.0, 1.25, 1.5 and 1.75 make them end
		// at scale 1.1, 1.375, 1.65 and 1.925.
		for( int i = 0; i < 4; i++ )
		{
			XSpriteWaterSplash splash = new XSpriteWaterSplash(m_sceneManager);
			splash.Create();
			splash.SetSize(size, size);
			splash.SetPos(pos);
			splash.m_extraScaleEnd = 1.0f + i*0.25f;
			AddParticle(splash);
		}
	}

	/// <summary>
	/// Plays no sound and stays half transparent; CreateBigExplosion uses the same sprite at 0.8
	/// alpha with a sound and a ring.
	/// </summary>
	public void CreateExplosion(Vector2 pos)
	{
		float size = FindGridSize();
		
		XSpriteExplosion explosion = new XSpriteExplosion(m_sceneManager);
		explosion.Create();
		explosion.SetSize(size, size);
		explosion.SetPos(pos);
		explosion.SetScale(1.6f);
		explosion.SetAlpha(0.5f);
		AddParticle(explosion);
	}
	
	public void CreateRingExplosion(Vector2 pos)
	{
		float size = FindGridSize();
		
		XSpriteRingExplosion ring = new XSpriteRingExplosion(m_sceneManager);
		ring.Create();
		ring.SetSize(size, size);
		ring.SetPos(pos);
		ring.SetScale(1.8f);
		ring.SetAlpha(0.8f);
		AddParticle(ring);
	}
	
	/// <summary>
	/// Layers an explosion and a ring at one spot; the ring's 2.2 scale is larger than the 1.8 used
	/// by CreateRingExplosion.
	/// </summary>
	public void CreateBigExplosion(Vector2 pos)
	{
		m_sceneManager.AudioManager.Play(m_audioExplosion);
		
		float size = FindGridSize();
		
		XSpriteExplosion explosion = new XSpriteExplosion(m_sceneManager);
		explosion.Create();
		explosion.SetSize(size, size);
		explosion.SetPos(pos);
		explosion.SetScale(1.6f);
		explosion.SetAlpha(0.8f);
		AddParticle(explosion);
		
		XSpriteRingExplosion ring = new XSpriteRingExplosion(m_sceneManager);
		ring.Create();
		ring.SetSize(size, size);
		ring.SetPos(pos);
		ring.SetScale(2.2f);
		ring.SetAlpha(0.8f);
		AddParticle(ring);
	}
	
	public void CreateFlash(Vector2 pos)
	{
		float size = FindGridSize();
		
		XSpriteFlash flash = new XSpriteFlash(m_sceneManager);
		flash.Create();
		flash.SetSize(size, size);
		flash.SetPos(pos);
		AddParticle(flash);
	}

	/// <summary>
	/// The ring expands and fades over 1.0 s, while the dot only fades, over 2.6 s.
	/// </summary>
	public void CreateSonarRing(Vector2 pos)
	{
		m_sceneManager.AudioManager.Play(m_audioSonarRing);
		
		float size = FindGridSize();
		
		XSpriteSonarRing ring = new XSpriteSonarRing(m_sceneManager);
		ring.Create();
		ring.SetSize(size, size);
		ring.SetPos(pos);
		AddParticle(ring);
		
		XSpriteSonarDot dot = new XSpriteSonarDot(m_sceneManager);
		dot.Create();
		dot.SetSize(size, size);
		dot.SetPos(pos);
		AddParticle(dot);
	}

	/// <summary>
	/// Clouds size and place themselves in XSpriteCloud.Create, so no position or grid size is
	/// passed.
	/// </summary>
	public void CreateCloud()
	{
		XSpriteCloud cloud = new XSpriteCloud(m_sceneManager);
		cloud.Create();
		AddParticle(cloud);
	}


	// ------------------------------------------------
	// Private functions
	// ------------------------------------------------
	
	private void AddParticle(JSprite particle)
	{
		// First-fit reuse of a null slot left by Update; the list only grows when every slot is
		// occupied, so its length tracks the peak number of live effects.
		for( int i = 0; i < m_particleList.Count; i++ )
		{
			if( m_particleList[i] == null )
			{
				m_particleList[i] = particle;
				return;
			}
		}
		
		m_particleList.Add(particle);
	}
	
	/// <summary>
	/// Uses the live grid's size when the scene is an XGameManager, and XGlobal.SIZE_GRID in any
	/// other scene.
	/// </summary>
	private float FindGridSize()
	{
		if( m_sceneManager is XGameManager )
		{
			return (m_sceneManager as XGameManager).GridManager.GridSize;
		}
		
		return XGlobal.SIZE_GRID;
	}

	
	// ------------------------------------------------
	// Private
	// ------------------------------------------------
	
	private JSceneManager		m_sceneManager;
	
	/// <summary>
	/// Holds live sprites and null holes; a null entry means a free slot.
	/// </summary>
	private List<JSprite>		m_particleList = new List<JSprite>();
	
	private int					m_audioSplash0 = -1;
	private int					m_audioSplash1 = -1;
	private int					m_audioExplosion = -1;
	private int					m_audioSonarRing = -1;
}


// ----------------------------------------------------------------------
// Particle classes
// ----------------------------------------------------------------------

public class XSpriteWaterRipple : JSprite
{
	/// <summary>
	/// Each effect sprite sets its sprite manager name and pixel-perfect flag in the constructor,
	/// before the manager calls Create.
	/// </summary>
	public XSpriteWaterRipple(JSceneManager sceneManager) : base(sceneManager)
	{
		m_spriteManagerName = "SpriteManager_Particle1";
		m_bPixelPerfect = false;
	}

	public override void Create()
	{
		base.Create();
		
		// Uses one fixed 64x64 region; the animation changes only scale and alpha, never the UV.
		SetUVSize(64, 64);
		SetUVPos(0, 0);
		SetScale(SCALE_START);
		SetAlpha(1.0f);
	}

	public override void Update(float deltaTime)
	{
		base.Update(deltaTime);
		
		if( IsShown() )
		{
			// normT runs from 0 at spawn to 1 at DURATION; for example, 0.325 s into the 0.65 s
			// life gives 0.5.
			float normT = m_localTime / DURATION;
			
			// Scale goes from 0.4 to 1.6 of the set size with exponent 2, while alpha goes from 1
			// to 0 with the same exponent.
			float scale = JTools.InterpolatePowerInv(SCALE_START, SCALE_END, 2, normT);
			SetScale(scale);
			
			float alpha = JTools.InterpolatePower(1.0f, 0.0f, 2, normT);
			SetAlpha(alpha);
			
			// Hiding at normT >= 1 is what lets XParticleManager.Update destroy the sprite;
			// without it the ripple would stay in the list.
			if( normT >= 1.0f )
			{
				Show(false);
			}
		}
	}

	private const	float		DURATION = 0.65f;
	private const	float		SCALE_START = 0.4f;
	private const	float		SCALE_END = 1.6f;
}

public class XSpriteWaterSplash : JSprite
{
	public XSpriteWaterSplash(JSceneManager sceneManager) : base(sceneManager)
	{
		m_spriteManagerName = "SpriteManager_Particle1";
		m_bPixelPerfect = false;
	}

	public override void Create()
	{
		base.Create();
		
		SetUVSize(128, 128);
		SetUVPos(384, 0);
		// A random rotation keeps stacked splashes from looking identical.
		SetRotation(JTools.RandomF(0f, 360f));
		SetScale(SCALE_START);
	}

	public override void Update(float deltaTime)
	{
		base.Update(deltaTime);
		
		if( IsShown() )
		{
			float normT = m_localTime / DURATION;
			
			// The end scale is SCALE_END times m_extraScaleEnd, so the manager can fan out several
			// splashes; alpha uses exponent 3 here against the ripple's 2.
			float scale = JTools.InterpolatePowerInv(SCALE_START, SCALE_END*m_extraScaleEnd, 2, normT);
			SetScale(scale);
			
			float alpha = JTools.InterpolatePower(1.0f, 0.0f, 3, normT);
			SetAlpha(alpha);
			
			if( normT >= 1.0f )
			{
				Show(false);
			}
		}
	}

	/// <summary>
	/// Set by the caller after Create and read on every Update; 1.0 keeps the base end scale of
	/// 1.1.
	/// </summary>
	public float m_extraScaleEnd = 1.0f;
	
	private const float DURATION = 1.0f;
	private const float SCALE_START = 0.5f;
	private const float SCALE_END = 1.1f;
}

public class XSpriteCloud : JSprite
{
	public XSpriteCloud(JSceneManager sceneManager) : base(sceneManager)
	{
		m_spriteManagerName = "SpriteManager_Particle0";
		m_bPixelPerfect = false;
	}

	public override void Create()
	{
		base.Create();

		// Cloud size is fixed at 128, not tied to the grid as the other effects are.
		SetSize(128f, 128f);
		
		SetUVSize(126, 126);
		SetUVPos(129, 1);
		SetRotation(JTools.RandomF(0f, 360f));
		
		// One random draw drives both scale and speed, so larger clouds fall faster: rand 0.5
		// gives scale 7 and speed 600 per second.
		float rand = JTools.UnitRand();
		
		m_scale = JTools.InterpolateLinear(4.0f, 10.0f, rand);
		m_speed = JTools.InterpolateLinear(400f, 800f, rand);
		
		SetScale(m_scale);
		
		// Half the screen height plus half the scaled height puts the cloud just past the top
		// edge, with positions measured from the screen centre, as the X range of plus or minus
		// half the width also assumes.
		m_outsidePosY = m_sceneManagerRef.ScreenSize.y*0.5f + GetScaledSize().y*0.5f;
		{
			float randPosX = JTools.RandomF(-m_sceneManagerRef.ScreenSize.x*0.5f, m_sceneManagerRef.ScreenSize.x*0.5f);
			SetPos(randPosX, m_outsidePosY);
		}
	}

	public override void Update(float deltaTime)
	{
		base.Update(deltaTime);
		
		if( IsShown() )
		{
			// Moves down by speed times frame time; the cloud hides once it is wholly below the
			// bottom edge at -m_outsidePosY.
			ShiftPosY(deltaTime * m_speed * -1f);
			
			if( GetPos().y < -m_outsidePosY )
			{
				Show(false);
			}
		}
	}
	
	private float	m_speed;
	private float	m_outsidePosY;
	private	float	m_scale = 1f;
}

public class XSpriteExplosion : JSprite
{
	public XSpriteExplosion(JSceneManager sceneManager) : base(sceneManager)
	{
		m_spriteManagerName = "SpriteManager_Particle1";
		m_bPixelPerfect = false;
	}

	public override void Create()
	{
		base.Create();
		
		SetUVSize(64, 64);
		SetRotation(JTools.RandomF(0f, 360f));
		SetScale(1f);
		SetAlpha(1f);
		
		// Sixteen 64x64 frames in two rows of eight, at y 384 and 448.
		SetUVFrame(0, 0, 384);
		SetUVFrame(1, 64, 384);
		SetUVFrame(2, 128, 384);
		SetUVFrame(3, 192, 384);
		SetUVFrame(4, 256, 384);
		SetUVFrame(5, 320, 384);
		SetUVFrame(6, 384, 384);
		SetUVFrame(7, 448, 384);
		
		SetUVFrame(8, 0, 448);
		SetUVFrame(9, 64, 448);
		SetUVFrame(10, 128, 448);
		SetUVFrame(11, 192, 448);
		SetUVFrame(12, 256, 448);
		SetUVFrame(13, 320, 448);
		SetUVFrame(14, 384, 448);
		SetUVFrame(15, 448, 448);
		
		SetUVFrameIndex(0);
	}

	public override void Update(float deltaTime)
	{
		base.Update(deltaTime);
		
		if( IsShown() )
		{
			float normT = m_localTime / DURATION;
			
			// normT / (1/16) picks one of 16 evenly timed frames, clamped to GetNumUVFrames()-1,
			// which is 15 with the frames set in Create. For example, 0.75 s into 1.5 s gives
			// normT 0.5 and frame 8, and normT 1.0 gives 16, clamped to 15.
			int index = JTools.MinI((int)(normT / (1.0f/16.0f)), GetNumUVFrames()-1);
			SetUVFrameIndex(index);
			
			if( normT >= 1.0f )
			{
				Show(false);
			}
		}
	}

	private const	float	DURATION = 1.5f;
}

public class XSpriteRingExplosion : JSprite
{
	public XSpriteRingExplosion(JSceneManager sceneManager) : base(sceneManager)
	{
		m_spriteManagerName = "SpriteManager_Particle1";
		m_bPixelPerfect = false;
	}

	public override void Create()
	{
		base.Create();
		
		SetUVSize(64, 64);
		SetRotation(JTools.RandomF(0f, 360f));
		SetScale(1f);
		SetAlpha(1f);
		
		// Same 16-frame layout as XSpriteExplosion, read from rows at y 256 and 320.
		SetUVFrame(0, 0, 256);
		SetUVFrame(1, 64, 256);
		SetUVFrame(2, 128, 256);
		SetUVFrame(3, 192, 256);
		SetUVFrame(4, 256, 256);
		SetUVFrame(5, 320, 256);
		SetUVFrame(6, 384, 256);
		SetUVFrame(7, 448, 256);
		
		SetUVFrame(8, 0, 320);
		SetUVFrame(9, 64, 320);
		SetUVFrame(10, 128, 320);
		SetUVFrame(11, 192, 320);
		SetUVFrame(12, 256, 320);
		SetUVFrame(13, 320, 320);
		SetUVFrame(14, 384, 320);
		SetUVFrame(15, 448, 320);
		
		SetUVFrameIndex(0);
	}

	public override void Update(float deltaTime)
	{
		base.Update(deltaTime);
		
		if( IsShown() )
		{
			float normT = m_localTime / DURATION;
			
			// Plays the 16 frames over 1 second, so each frame shows for 1/16 s.
			int index = JTools.MinI((int)(normT / (1.0f/16.0f)), GetNumUVFrames()-1);
			SetUVFrameIndex(index);
			
			if( normT >= 1.0f )
			{
				Show(false);
			}
		}
	}

	private const	float	DURATION = 1f;
}

public class XSpriteFlash : JSprite
{
	public XSpriteFlash(JSceneManager sceneManager) : base(sceneManager)
	{
		m_spriteManagerName = "SpriteManager_Particle1";
		m_bPixelPerfect = false;
	}

	public override void Create()
	{
		base.Create();
		
		SetUVSize(128, 128);
		SetRotation(JTools.RandomF(0f, 360f));
		SetUVPos(256, 0);
		SetScale(SCALE_START);
		SetAlpha(1.0f);
	}

	public override void Update(float deltaTime)
	{
		base.Update(deltaTime);
		
		if( IsShown() )
		{
			// Grows from 0.4 to 2.2 and fades within 0.5 s, the shortest fixed life among these
			// effects.
			float normT = m_localTime / DURATION;

			{
				float scale = JTools.InterpolatePowerInv(SCALE_START, SCALE_END, 2, normT);
				SetScale(scale);
				
				float alpha = JTools.InterpolatePower(1.0f, 0.0f, 2, normT);
				SetAlpha(alpha);
			}
			
			if( normT >= 1.0f )
			{
				Show(false);
			}
		}
	}

	private const	float	DURATION = 0.5f;
	private const	float	SCALE_START = 0.4f;
	private const	float	SCALE_END = 2.2f;
}

public class XSpriteSonarRing : JSprite
{
	public XSpriteSonarRing(JSceneManager sceneManager) : base(sceneManager)
	{
		// Drawn through SpriteManager_OverlayParticle rather than the Particle0 or Particle1
		// managers the other effects use.
		m_spriteManagerName = "SpriteManager_OverlayParticle";
		m_bPixelPerfect = false;
	}

	public override void Create()
	{
		base.Create();
		
		SetUVSize(128, 128);
		SetUVPos(256, 128);
		SetScale(SCALE_START);
		SetAlpha(1.0f);
	}

	public override void Update(float deltaTime)
	{
		base.Update(deltaTime);
		
		if( IsShown() )
		{
			// Expands from 0.2 to 1.5 while fading over one second; the dot spawned with it lasts
			// longer.
			float normT = m_localTime / DURATION;

			{
				float scale = JTools.InterpolatePowerInv(SCALE_START, SCALE_END, 2, normT);
				SetScale(scale);
				
				float alpha = JTools.InterpolatePower(1.0f, 0.0f, 2, normT);
				SetAlpha(alpha);
			}
			
			if( normT >= 1.0f )
			{
				Show(false);
			}
		}
	}

	private const	float	DURATION = 1.0f;
	private const	float	SCALE_START = 0.2f;
	private const	float	SCALE_END = 1.5f;
}

public class XSpriteSonarDot : JSprite
{
	public XSpriteSonarDot(JSceneManager sceneManager) : base(sceneManager)
	{
		m_spriteManagerName = "SpriteManager_OverlayParticle";
		m_bPixelPerfect = false;
	}

	public override void Create()
	{
		base.Create();
		
		SetUVSize(64, 64);
		SetUVPos(64, 0);
		// Scale is left at its base value; only alpha animates.
		SetAlpha(1.0f);
	}

	public override void Update(float deltaTime)
	{
		base.Update(deltaTime);
		
		if( IsShown() )
		{
			float normT = m_localTime / DURATION;

			{
				// Alpha follows JTools.InterpolateSinInv from 1 to 0 over 2.6 seconds.
				float alpha = JTools.InterpolateSinInv(1.0f, 0.0f, normT);
				SetAlpha(alpha);
			}
			
			if( normT >= 1.0f )
			{
				Show(false);
			}
		}
	}

	private const	float	DURATION = 2.6f;
	private const	float	ALPHA_START = 1.0f;
}
