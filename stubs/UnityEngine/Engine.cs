// Stand-in for the Unity engine's runtime (Application, Time, Screen, Input, PlayerPrefs, Resources, Debug) and,
// in EngineHost, for the engine loop a host drives: scenes, frames, mouse and keys. Nothing is drawn; what one would
// hear or see happen is printed: [scene], [sound], [url], [log], [quit].
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXPlayer = 1,
		WindowsPlayer = 2,
		IPhonePlayer = 8,
		Android = 11,
	}

	public enum KeyCode
	{
		None = 0,
		Escape = 27,
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled,
	}

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Application
	{
		public static int targetFrameRate = -1;

		// A desktop player: JInput reads the mouse.
		public static RuntimePlatform platform { get { return RuntimePlatform.WindowsPlayer; } }

		// Takes effect at the end of the frame.
		public static void LoadLevel(string name)
		{
			EngineHost.s_pendingLevel = name;
		}

		public static void OpenURL(string url)
		{
			Console.WriteLine("[url] " + url);
		}

		public static void Quit()
		{
			Console.WriteLine("[quit]");
			EngineHost.Ended = true;
		}
	}

	public static class Time
	{
		public static float deltaTime { get { return 1.0f / 60.0f; } }
		public static float timeScale = 1.0f;
		public static float maximumDeltaTime = 0.3333333f;
	}

	public static class Screen
	{
		public static int width { get { return 640; } }
		public static int height { get { return 960; } }
	}

	public static class Input
	{
		internal static bool s_mouseDown;
		internal static readonly HashSet<KeyCode> s_keysDown = new HashSet<KeyCode>();

		public static Vector3 mousePosition { get; internal set; }
		public static int touchCount { get { return 0; } }
		public static Touch[] touches { get { return new Touch[0]; } }

		public static bool GetMouseButton(int button)
		{
			return button == 0 && s_mouseDown;
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return s_keysDown.Contains(key);
		}
	}

	// Kept in a plain text file in the working directory, one "key=value" a line.
	public static class PlayerPrefs
	{
		public const string FILE = "PlayerPrefs.txt";

		static Dictionary<string, int> Read()
		{
			Dictionary<string, int> values = new Dictionary<string, int>();
			if (File.Exists(FILE))
			{
				foreach (string line in File.ReadAllLines(FILE))
				{
					int eq = line.LastIndexOf('=');
					int value;
					if (eq > 0 && int.TryParse(line.Substring(eq + 1), out value))
						values[line.Substring(0, eq)] = value;
				}
			}
			return values;
		}

		public static int GetInt(string key, int defaultValue)
		{
			int value;
			return Read().TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Dictionary<string, int> values = Read();
			values[key] = value;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, int> pair in values)
				lines.Add(pair.Key + "=" + pair.Value);
			File.WriteAllLines(FILE, lines);
		}
	}

	// All art and sound is a blank placeholder.
	public static class Resources
	{
		public static Object Load(string path)
		{
			return new AudioClip { name = path };
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine("[log] " + message);
		}
	}

	// The engine loop, driven by the host (the console player or a test).
	public static class EngineHost
	{
		internal static string s_pendingLevel;
		static readonly Dictionary<string, Action> s_scenes = new Dictionary<string, Action>();

		// True once the game quits or asks for a scene nobody registered.
		public static bool Ended { get; internal set; }

		public static void RegisterScene(string name, Action build)
		{
			s_scenes[name] = build;
		}

		// Destroys everything and starts over with the given scene.
		public static void Start(string name)
		{
			Ended = false;
			Input.s_mouseDown = false;
			Input.s_keysDown.Clear();
			s_pendingLevel = name;
			LoadPendingLevel();
		}

		public static void SetMouse(bool down, float x, float y)
		{
			Input.s_mouseDown = down;
			Input.mousePosition = new Vector3(x, y, 0);
		}

		public static void PressKey(KeyCode key)
		{
			Input.s_keysDown.Add(key);
		}

		// One frame: Start for new scripts, Update for all, then a requested scene change.
		public static void RunFrame()
		{
			foreach (MonoBehaviour mb in LiveBehaviours())
			{
				if (!mb.m_started && mb)
				{
					mb.m_started = true;
					MonoBehaviour.Call(mb, "Start");
				}
			}
			foreach (MonoBehaviour mb in LiveBehaviours())
			{
				if (mb.m_started && mb.enabled && mb && !Ended)
					MonoBehaviour.Call(mb, "Update");
			}
			Input.s_keysDown.Clear();
			if (s_pendingLevel != null && !Ended)
				LoadPendingLevel();
		}

		public static void RunSeconds(float seconds)
		{
			for (int frame = (int)Math.Round(seconds / Time.deltaTime); frame > 0 && !Ended; frame--)
				RunFrame();
		}

		static List<MonoBehaviour> LiveBehaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in GameObject.s_live.ToArray())
				foreach (Component c in go.m_components)
					if (c is MonoBehaviour)
						list.Add((MonoBehaviour)c);
			return list;
		}

		static void LoadPendingLevel()
		{
			string name = s_pendingLevel;
			s_pendingLevel = null;
			foreach (GameObject go in GameObject.s_live.ToArray())
				go.DestroyNow();
			Action build;
			if (!s_scenes.TryGetValue(name, out build))
			{
				Console.WriteLine("[scene] " + name + " is not registered: the run ends");
				Ended = true;
				return;
			}
			Console.WriteLine("[scene] " + name);
			build();
		}
	}
}
