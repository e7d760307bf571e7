/*
 * Drives a JInput made for a 640 by 960 screen with the engine's mouse, stepping it by hand one
 * 1/60 s frame per update, and checks when a release counts as a tap or a double tap and where a
 * tap lands. The constructor first runs the engine briefly from a new install.
 */
using UnityEngine;
using Xunit;

// JInput reads the engine's mouse, as it does on a desktop player.
public class InputTests
{
	JInput m_input;

	public InputTests()
	{
		Host.NewInstall();
		Host.Play("wait 0.1");
		m_input = new JInput(new Vector2(640, 960));
	}

	// Holds the mouse at a pixel for some frames, then lets go; true if the release was a tap (and a double tap).
	void Touch(float x, float y, int frames, out bool tap, out bool doubleTap)
	{
		EngineHost.SetMouse(true, x, y);
		for (int i = 0; i < frames; i++)
			m_input.Update(1.0f / 60.0f);
		EngineHost.SetMouse(false, x, y);
		m_input.Update(1.0f / 60.0f);
		tap = m_input.TapDetected;
		doubleTap = m_input.DoubleTapDetected;
	}

	void Idle(int frames)
	{
		for (int i = 0; i < frames; i++)
			m_input.Update(1.0f / 60.0f);
	}

	[Fact]
	public void ShortPressIsATapAtTheWorldPositionOfThePixel()
	{
		bool tap, doubleTap;
		Idle(60);
		Touch(420, 380, 6, out tap, out doubleTap);
		Assert.True(tap);
		Assert.False(doubleTap);
		// Pixel (420, 380) becomes (420 - 320, 380 - 480) = (100, -100), the mapping Host.At turns
		// back into pixels.
		Assert.Equal(100, m_input.LastTapPos.x, 3);
		Assert.Equal(-100, m_input.LastTapPos.y, 3);
	}

	[Fact]
	public void LongPressOrDragIsNoTap()
	{
		bool tap, doubleTap;
		Idle(60);
		Touch(320, 480, 30, out tap, out doubleTap);
		Assert.False(tap);

		EngineHost.SetMouse(true, 100, 480);
		m_input.Update(1.0f / 60.0f);
		EngineHost.SetMouse(true, 300, 480);
		m_input.Update(1.0f / 60.0f);
		EngineHost.SetMouse(false, 300, 480);
		m_input.Update(1.0f / 60.0f);
		Assert.False(m_input.TapDetected);
	}

	[Fact]
	public void SecondTapSoonAndCloseIsADoubleTap()
	{
		bool tap, doubleTap;
		Idle(60);
		Touch(320, 480, 6, out tap, out doubleTap);
		Idle(6);
		Touch(325, 478, 6, out tap, out doubleTap);
		Assert.True(tap);
		Assert.True(doubleTap);
	}

	[Fact]
	public void SecondTapLateOrFarIsNoDoubleTap()
	{
		bool tap, doubleTap;
		Idle(60);
		Touch(320, 480, 6, out tap, out doubleTap);
		// Between releases lie 6 idle frames plus 7 touch updates, about 0.22 s, for a double tap;
		// 30 idle frames make about 0.62 s, past the window.
		Idle(30);
		Touch(320, 480, 6, out tap, out doubleTap);
		Assert.True(tap);
		Assert.False(doubleTap);

		Idle(60);
		Touch(100, 480, 6, out tap, out doubleTap);
		Idle(6);
		Touch(500, 480, 6, out tap, out doubleTap);
		Assert.True(tap);
		Assert.False(doubleTap);
	}
}
