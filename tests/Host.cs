// Runs the game as the console player does, with its scenes, and hands back what it printed.
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Host
{
	static Host()
	{
		Program.RegisterScenes();
	}

	// A new install: no saved progress or settings.
	public static void NewInstall()
	{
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
		for (Type type = obj.GetType(); type != null; type = type.BaseType)
		{
			FieldInfo field = type.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
			if (field != null)
				return (T)field.GetValue(obj);
		}
		throw new MissingFieldException(obj.GetType().Name, name);
	}
}
