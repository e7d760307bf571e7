// Runs the game as the console player does, with its scenes, and hands back what it printed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Every test drives one shared engine, XGlobal's statics, the console and the prefs file, which is
/// why the assembly runs its tests one at a time.
/// </summary>
static class Host
{
	static Host()
	{
		// Runs once, before any member of Host is first used.
		Program.RegisterScenes();
	}

	// A new install: no saved progress or settings.
	public static void NewInstall()
	{
		// File.Delete does nothing when the file is missing. The sign-in flag is private and
		// static, so it is reset by reflection.
		File.Delete(PlayerPrefs.FILE);
		XGlobal.m_bInitialized = false;
		typeof(PlayGameServices).GetField("s_signedIn", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
	}

	// From the start: the logo scene, then the commands.
	public static string Play(string commands)
	{
		return Capture(() => Program.Run(new StringReader(commands)));
	}

	// More commands for the scene that is up.
	public static string Continue(string commands)
	{
		return Capture(() => Program.Feed(new StringReader(commands)));
	}

	static string Capture(Action run)
	{
		// Put back in finally, so a failing step does not leave the console redirected for later
		// tests.
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try
		{
			run();
		}
		finally
		{
			Console.SetOut(console);
		}
		return output.ToString();
	}

	public static T Find<T>(string name) where T : Component
	{
		return GameObject.Find(name).GetComponent<T>();
	}

	// A private field of the game's own objects, to see what the screen shows.
	public static T Field<T>(object obj, string name)
	{
		// GetField does not return a base class's private fields, so the walk climbs each base
		// type in turn.
		for (Type type = obj.GetType(); type != null; type = type.BaseType)
		{
			FieldInfo field = type.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
			if (field != null)
				return (T)field.GetValue(obj);
		}
		throw new MissingFieldException(obj.GetType().Name, name);
	}

	// Runs frames until the condition holds; false if it does not within the time.
	public static bool RunUntil(Func<bool> condition, float maxSeconds)
	{
		// 60 frames a second, so 30 s allows 1800 frames. The condition is tried once more after
		// the last frame, so a state reached on it still counts.
		for (int frame = (int)(maxSeconds * 60); frame > 0 && !EngineHost.Ended; frame--)
		{
			if (condition())
				return true;
			EngineHost.RunFrame();
		}
		return condition();
	}

	// From a new install through the title into the world's mission (the first, or the level given, set once the scene
	// has started as XGameManager.Start resets it), its start screens passed and the tutorial seen, ready to fire;
	// setup runs before the title.
	public static string StartMission(int world, int level = 0, Action setup = null)
	{
		NewInstall();
		XGlobal.Initialize();
		XGlobal.m_bTutorial = 0;
		XGlobal.m_worldUnlocked[world] = 1;
		if (setup != null)
			setup();
		// World buttons are 191 px apart: world 0 at y 700, world 1 at 509.
		string output = Play("wait 8.5\ntap 320 520\nwait 1\ntap 320 " + (700 - 191 * world) + "\nwait 2\n");
		// The mission must still be fading in, so the level set next is the one played.
		Assert.Equal(XGameManager.STATE.FADE_IN, Game.State);
		XGlobal.m_level = level;
		return output + SkipToSelect();
	}

	// Passes the overlays (Escape) until the player may select and fire.
	public static string SkipToSelect()
	{
		// Unlike PassStartScreens it does not stop at the tutorial; StartMission turns the
		// tutorial off.
		return Capture(() => RunUntil(() =>
		{
			if (Game.State == XGameManager.STATE.SELECT)
				return true;
			if (GameOverlay.SubState == XOverlayManager.SUBSTATE.WAIT_0 || GameOverlay.SubState == XOverlayManager.SUBSTATE.WAIT_1)
				EngineHost.PressKey(KeyCode.Escape);
			return false;
		}, 30));
	}

	public static XGameManager Game
	{
		get { return Find<XGameManager>("XGameManager"); }
	}

	public static XOverlayManager GameOverlay
	{
		get { return Field<XOverlayManager>(Game, "m_overlayManager"); }
	}

	public static List<XGridInfo> Grid()
	{
		return Field<List<XGridInfo>>(Game.GridManager, "m_gridInfoList");
	}

	// What a text display holds
	public static string Text(JTextDisplay display)
	{
		// NUL characters at either end are dropped.
		return new string(Field<List<char>>(display, "m_text").ToArray()).Trim('\0');
	}

	// The pixel at the cell's centre, as "X Y"
	public static string At(XGridInfo cell)
	{
		// World positions have their origin at the centre of the 640x960 screen. World (100, -100)
		// is pixel "420 380".
		return (int)(cell.m_worldPosCenter.x + 320) + " " + (int)(cell.m_worldPosCenter.y + 480);
	}

	// A double tap on the cell drops the selected bomb there; runs until the player may fire again or the mission ends.
	public static string FireAt(XGridInfo cell)
	{
		string output = Continue("tap " + At(cell) + "\ntap " + At(cell) + "\n");
		// Waits up to 10 s for the shot to play out.
		return output + Capture(() => RunUntil(() => Game.State != XGameManager.STATE.FIRE, 10));
	}
}
