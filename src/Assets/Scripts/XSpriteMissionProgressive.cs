/*
 * Draws a progress line with a row of child dot sprites spread evenly along it, and can make one
 * dot blink. Create(numDots) sizes the line from the dot spacing. It gives each dot its own draw
 * layer above the line, then re-sorts the sprite manager. Show and SetPos pass their values on to
 * every dot, so the dots move with the line. SetFlashIndex lights every dot up to the index, and
 * Update blinks the dot at that index.
 */
using UnityEngine;
using System.Collections.Generic;

public class XSpriteMissionProgressive : JSprite
{
	private int m_numDots;
	
	private List<JSprite> m_spriteDotList = new List<JSprite>();
	
	private int m_flashIndex = -1; // -1: By default
	
	public XSpriteMissionProgressive(JSceneManager sceneManager) : base(sceneManager)
	{
		m_spriteManagerName = "SpriteManager_OverlayNumber";
		m_bPixelPerfect = false;
	}
	
	/// <summary>
	/// Takes a dot count, so use this in place of the parameterless Create.
	/// </summary>
	public void Create(int numDots)
	{
		base.Create();
		
		this.m_numDots = numDots;
		
		float gap = 0.0f;
		
		if (numDots >= 2)
		{
			// Spacing is capped at 40 and shrinks so the row spans at most 580; e.g. 5 dots give
			// 40, and 20 dots give 580/19, about 30.5. With 0 or 1 dot the gap stays 0.
			gap = JTools.MinF(40.0f, 580.0f / (numDots - 1));
		}
		
		float progressiveSizeX = gap * (numDots - 1);

		SetUVPos(417, 480); // Progress line
		SetUVSize(30, 32);
		
		SetSize(progressiveSizeX, 32.0f);
		
		SetDrawLayer(0);

		// The first dot sits at the line's left end, measured from the sprite's centre.
		float posXOffsetStart = -progressiveSizeX * 0.5f;

		for (int i=0; i<m_numDots; i++)
		{
			JSprite spriteDot = new JSprite(m_sceneManagerRef);
			
			spriteDot.Create("SpriteManager_OverlayNumber");
			spriteDot.SetPixelPerfect(m_bPixelPerfect);
			
			spriteDot.SetUVSize(32, 32);
			spriteDot.SetSize(32.0f, 32.0f);
			
			spriteDot.SetUVFrame(0, 480, 480); // Red circle
			spriteDot.SetUVFrame(1, 448, 480); // Orange circle
			
			spriteDot.SetPosOffsetX(posXOffsetStart);
			// Layers from 1 upward keep the dots above the line on layer 0.
			spriteDot.SetDrawLayer(i + 1);

			m_spriteDotList.Add(spriteDot);
			
			posXOffsetStart += gap;
		}
		
		// Re-sorting is needed because new sprites were added to this manager with explicit
		// layers.
		JSprite.SortDrawingOrder("SpriteManager_OverlayNumber");
	}
	
	public override void Destroy()
	{
		base.Destroy();
		
		for (int i=0; i<m_spriteDotList.Count; i++)
		{
			m_spriteDotList[i].Destroy();
			m_spriteDotList[i] = null;
		}
		m_spriteDotList.Clear();
	}
	
	public override void Update(float deltaTime)
	{
		base.Update(deltaTime);
		
		if (IsShown() && (m_flashIndex >= 0 && m_flashIndex < m_spriteDotList.Count))
		{
			// The flashing dot shows frame 1 for the first 0.4 s, then switches to frame 0 and
			// back.
			int index = (int)(m_localTime / 0.4f);
			
			if ((index % 2) == 0)
			{
				m_spriteDotList[m_flashIndex].SetUVFrameIndex(1);
			}
			else
			{
				m_spriteDotList[m_flashIndex].SetUVFrameIndex(0);
			}
		}
	}
	
	public void Show(bool bShow)
	{
		base.Show(bShow);
		
		for (int i=0; i<m_spriteDotList.Count; i++)
		{
			m_spriteDotList[i].Show(bShow);
		}
	}
	
	/// <summary>
	/// Dots get the same position as the line; the X offsets set in Create keep them spread apart.
	/// </summary>
	public new void SetPos(float posX, float posY)
	{
		base.SetPos(posX, posY);
		
		for (int i=0; i<m_spriteDotList.Count; i++)
		{
			m_spriteDotList[i].SetPos(posX, posY);
		}
	}
	
	public new void SetPos(Vector2 pos)
	{
		SetPos(pos.x, pos.y);
	}
	
	/// Set dot index to flash
	/// <param name="index">(-1: Stop countdown | 0 ~ 4, if 3-stars)</param>
	public void SetFlashIndex(int index)
	{
		// Dots at or below the index get frame 1 and later dots frame 0, so -1 clears them all and
		// Update stops flashing.
		m_flashIndex = index;
		
		for (int i=0; i<m_spriteDotList.Count; i++)
		{
			if (i > m_flashIndex)
			{
				m_spriteDotList[i].SetUVFrameIndex(0);
			}
			else
			{
				m_spriteDotList[i].SetUVFrameIndex(1);
			}
		}
	}
}
