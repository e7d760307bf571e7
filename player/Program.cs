// The host's part of the Unity player: builds each scene, runs frames and feeds the mouse and keys from stdin.
//   wait S       run frames for S seconds
//   tap X Y      press the mouse at pixel X Y for 0.1 s, release, run 0.1 s
//   press X Y    press and keep pressing at X Y (move X Y: drag there)
//   release      let go
//   key NAME     KeyCode NAME down for one frame (Escape is the back key)
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Last pointer position given by tap, press or move. Release and the second half of tap reuse
	/// it, so the button always goes up where it last went down.
	/// </summary>
	static float s_mouseX;
	static float s_mouseY;

	public static void Main()
	{
		RegisterScenes();
		Run(Console.In);
	}

	// Each scene: the main camera, one object with a SpriteManager per layer its code looks up, and its manager.
	public static void RegisterScenes()
	{
		Register("Logo", typeof(XLogoManager), "SpriteManager_Logo", "SpriteManager_HourGlass", "SpriteManager_ScreenFade", "SpriteManager_Misc");
		Register("Title", typeof(XTitleManager), "SpriteManager_Background0", "SpriteManager_Background1", "SpriteManager_Title",
			"SpriteManager_TitleGlow", "SpriteManager_Particle0", "SpriteManager_Particle1", "SpriteManager_OverlayParticle",
			"SpriteManager_OverlayFade", "SpriteManager_OverlayHUD", "SpriteManager_OverlayAbout", "SpriteManager_StopSign",
			"SpriteManager_ProgressBar", "SpriteManager_HourGlass", "SpriteManager_ScreenFade", "SpriteManager_Misc");
		Register("Game", typeof(XGameManager), "SpriteManager_Background", "SpriteManager_WaterBase", "SpriteManager_WaterSurface",
			"SpriteManager_Static", "SpriteManager_Highlight", "SpriteManager_Bomb", "SpriteManager_Particle0", "SpriteManager_Particle1",
			"SpriteManager_HUD", "SpriteManager_HUDNumber", "SpriteManager_Ad", "SpriteManager_OverlayFade", "SpriteManager_OverlayHUD",
			"SpriteManager_OverlayIcon", "SpriteManager_OverlayNumber", "SpriteManager_OverlayParticle", "SpriteManager_OverlayPicComp",
			"SpriteManager_OverlayPicSub", "SpriteManager_OverlayTutorial", "SpriteManager_OverlayAd", "SpriteManager_HourGlass",
			"SpriteManager_ScreenFade", "SpriteManager_Misc");
	}

	/// <summary>
	/// The camera and every layer object are made before the manager's object, so each layer the
	/// manager finds by name already exists.
	/// </summary>
	static void Register(string scene, Type manager, params string[] layers)
	{
		EngineHost.RegisterScene(scene, () =>
		{
			GameObject camera = new GameObject("Main Camera", typeof(Camera));
			camera.tag = "MainCamera";
			camera.transform.position = new Vector3(0, 0, -10);
			foreach (string layer in layers)
				new GameObject(layer, typeof(Renderer), typeof(SpriteManager));
			new GameObject(manager.Name, manager);
		});
	}

	public static void Run(TextReader input)
	{
		EngineHost.Start("Logo");
		Feed(input);
	}

	// Runs the commands against the scene that is up.
	public static void Feed(TextReader input)
	{
		string line;
		// Reading stops at end of input or once the host has ended; any lines left are never read.
		while (!EngineHost.Ended && (line = input.ReadLine()) != null)
		{
			// A null separator splits on any whitespace, and dropping empty entries lets runs of
			// spaces count as one. A blank line gives no words and is skipped.
			string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
				continue;
			try
			{
				// The word count is part of the key, so "tap 5" becomes "tap/2" and is reported as
				// an unknown command.
				switch (words[0] + "/" + words.Length)
				{
				case "wait/2":
					EngineHost.RunSeconds(Number(words[1]));
					break;
				case "tap/3":
					Mouse(true, words);
					EngineHost.RunSeconds(0.1f);
					EngineHost.SetMouse(false, s_mouseX, s_mouseY);
					EngineHost.RunSeconds(0.1f);
					break;
				case "press/3":
				case "move/3":
					Mouse(true, words);
					EngineHost.RunFrame();
					break;
				case "release/1":
					EngineHost.SetMouse(false, s_mouseX, s_mouseY);
					EngineHost.RunFrame();
					break;
				case "key/2":
					KeyCode key;
					// Enum.TryParse is case-sensitive here, so the name must match the KeyCode
					// exactly ("Escape", not "escape").
					if (Enum.TryParse(words[1], out key))
					{
						EngineHost.PressKey(key);
						EngineHost.RunFrame();
					}
					else
						Console.WriteLine("[player] unknown key: " + words[1]);
					break;
				default:
					Console.WriteLine("[player] unknown command: " + line);
					break;
				}
			}
			catch (FormatException)
			{
				Console.WriteLine("[player] not a number: " + line);
			}
		}
	}

	static void Mouse(bool down, string[] words)
	{
		// If X parses and Y does not, s_mouseX is already changed while the mouse itself is left
		// as it was.
		s_mouseX = Number(words[1]);
		s_mouseY = Number(words[2]);
		EngineHost.SetMouse(down, s_mouseX, s_mouseY);
	}

	static float Number(string word)
	{
		// InvariantCulture makes "0.5" parse the same on every machine; a comma is not read as a
		// decimal point.
		return float.Parse(word, CultureInfo.InvariantCulture);
	}
}
