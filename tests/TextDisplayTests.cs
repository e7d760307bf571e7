/*
 * Checks how the text display turns a string into character sprites: which frame of the sheet each
 * character takes, where it is placed for each alignment, and how spacing, a per-character width
 * scale and characters absent from the map change the layout. The sprite list is read by
 * reflection from a private field.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

public class TextDisplayTests
{
	/// <summary>
	/// A character's index here is its frame number; the asserts show 'b' taking frame 1 and 'z'
	/// frame 25.
	/// </summary>
	const string MAP = "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789.,:-+/*%()!?";
	JTextDisplay m_text;

	public TextDisplayTests()
	{
		Host.NewInstall();
		Host.Play("wait 0.1");
		m_text = new JTextDisplay(Host.Find<XLogoManager>("XLogoManager"));
		// 3x16 characters in 72x512: each 24 wide
		m_text.Create("SpriteManager_Misc", MAP, new JIntVector2(288, 0), new JIntVector2(72, 512), new JIntVector2(3, 16));
		// Eight characters' worth of sprites exist, so those past the text stay hidden.
		m_text.SetMaxTextLength(8);
		m_text.SetPos(100, 50);
	}

	List<JSpriteChar> Sprites()
	{
		FieldInfo field = typeof(JTextDisplay).GetField("m_spriteList", BindingFlags.NonPublic | BindingFlags.Instance);
		return (List<JSpriteChar>)field.GetValue(m_text);
	}

	[Fact]
	public void CharactersTakeTheirFramesSideBySideFromTheLeftEdge()
	{
		m_text.SetAlign(JTextDisplay.ALIGN.LEFT);
		m_text.SetText("bz");
		m_text.DoUpdateDisplay();

		List<JSpriteChar> sprites = Sprites();
		Assert.Equal(1, sprites[0].GetUVFrameIndex());
		Assert.Equal(25, sprites[1].GetUVFrameIndex());
		// Positions are centres: the first sprite sits half a 24-wide character right of 100.
		Assert.Equal(new Vector2(112, 50), sprites[0].GetPos());
		Assert.Equal(new Vector2(136, 50), sprites[1].GetPos());
		Assert.True(sprites[1].IsShown());
		Assert.False(sprites[2].IsShown());
		Assert.Equal(48, m_text.GetDisplayWidth());
	}

	[Fact]
	public void AlignmentPlacesTheTextAboutItsPosition()
	{
		m_text.SetText("ABCD");
		m_text.SetAlign(JTextDisplay.ALIGN.LEFT);
		// Four characters make 96; left gives 100+96, centre 100+48, and right with offset -10
		// gives 90.
		Assert.Equal(196, m_text.GetDisplayPosX1());
		m_text.SetAlign(JTextDisplay.ALIGN.CENTER);
		Assert.Equal(148, m_text.GetDisplayPosX1());
		m_text.SetAlign(JTextDisplay.ALIGN.RIGHT);
		m_text.SetPosOffsetX(-10);
		Assert.Equal(90, m_text.GetDisplayPosX1());
		m_text.DoUpdateDisplay();
		// The first centre is 90-96+12.
		Assert.Equal(new Vector2(6, 50), Sprites()[0].GetPos());
	}

	[Fact]
	public void SpacingAndWidthScaleChangeTheAdvance()
	{
		m_text.SetText("A.B");
		m_text.SetSpacing(-0.25f);
		m_text.SetWidthScaleOfCharacter('.', 0.5f);
		// 24 + 12 + 24, less two gaps of 6
		Assert.Equal(48, m_text.GetDisplayWidth());
		m_text.SetAlign(JTextDisplay.ALIGN.LEFT);
		m_text.DoUpdateDisplay();
		// B's left edge is 100+24-6+12-6, plus half its 24 width.
		Assert.Equal(100 + 24 - 6 + 12 - 6 + 12, Sprites()[2].GetPos().x);
	}

	[Fact]
	public void CharacterMissingFromTheMapTakesWidthButNoSprite()
	{
		m_text.SetText("A B");
		m_text.SetWidthScaleOfCharacter(' ', 0.5f);
		m_text.SetAlign(JTextDisplay.ALIGN.LEFT);
		// Update lays the sprites out without an explicit DoUpdateDisplay.
		m_text.Update(1.0f / 60.0f);

		List<JSpriteChar> sprites = Sprites();
		Assert.True(sprites[0].IsShown());
		Assert.False(sprites[1].IsShown());
		Assert.True(sprites[2].IsShown());
		Assert.Equal(60, m_text.GetDisplayWidth());
		// The space takes 12, so the width is 24+12+24 and B's centre is 100+24+12+12.
		Assert.Equal(100 + 24 + 12 + 12, sprites[2].GetPos().x);
	}
}
