// Stand-in for the Unity engine's object model (Object, GameObject, components, MonoBehaviour):
// only the members the game's scripts call, doing the real bookkeeping, nothing drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal bool m_destroyed;

		public string name { get; set; }

		public static implicit operator bool(Object o)
		{
			return o != null && o.IsAlive();
		}

		internal virtual bool IsAlive()
		{
			return !m_destroyed;
		}

		/// <summary>
		/// Destroys a GameObject at once and does nothing for any other object. Unity waits until
		/// the end of the frame and can also destroy single components.
		/// </summary>
		public static void Destroy(Object o)
		{
			GameObject go = o as GameObject;
			if (go != null)
				go.DestroyNow();
		}

		public static Object Instantiate(Object original)
		{
			GameObject source = (GameObject)original;
			GameObject copy = new GameObject(source.name + "(Clone)");
			copy.tag = source.tag;
			copy.transform.position = source.transform.position;
			foreach (Component c in source.m_components)
			{
				if (c is Transform)
					continue;
				// A shallow copy: the clone's reference fields point at the source's objects,
				// whereas Unity remaps them to the copy's own parts. The copy also inherits
				// m_started, so a clone of a started behaviour never gets Start, as it would in
				// Unity.
				Component clone = (Component)c.MemberwiseCopy();
				copy.Attach(clone);
			}
			return copy;
		}

		/// <summary>
		/// The rotation is ignored here; Unity applies it.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = (GameObject)Instantiate(original);
			copy.transform.position = position;
			return copy;
		}

		internal object MemberwiseCopy()
		{
			return MemberwiseClone();
		}
	}

	public sealed class GameObject : Object
	{
		internal static readonly List<GameObject> s_live = new List<GameObject>();
		internal readonly List<Component> m_components = new List<Component>();

		public string tag = "Untagged";
		public Transform transform { get; private set; }

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			s_live.Add(this);
			transform = new Transform();
			Attach(transform);
			foreach (Type t in components)
				AddComponent(t);
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }

		public static GameObject Find(string name)
		{
			return s_live.Find(go => go.name == name);
		}

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			Attach(c);
			return c;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in m_components)
				if (c is T)
					return (T)c;
			return null;
		}

		internal void Attach(Component c)
		{
			c.gameObject = this;
			m_components.Add(c);
		}

		internal void DestroyNow()
		{
			if (m_destroyed)
				return;
			m_destroyed = true;
			s_live.Remove(this);
			foreach (Component c in m_components)
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && mb.m_started)
					MonoBehaviour.Call(mb, "OnDestroy");
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return gameObject.renderer; } }

		internal override bool IsAlive()
		{
			return gameObject != null && !gameObject.m_destroyed;
		}

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Transform : Component
	{
		private Vector3 m_eulerAngles;

		public Vector3 position { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;

		public Vector3 eulerAngles
		{
			get { return m_eulerAngles; }
			set { m_eulerAngles = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z)); }
		}

		static float Wrap(float angle)
		{
			angle %= 360.0f;
			return (angle < 0) ? angle + 360.0f : angle;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_started;

		// The engine calls Start, Update and OnDestroy by name, on the most derived class that has them.
		internal static void Call(MonoBehaviour mb, string method)
		{
			const System.Reflection.BindingFlags flags = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public
				| System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly;
			for (Type t = mb.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
			{
				System.Reflection.MethodInfo m = t.GetMethod(method, flags, null, Type.EmptyTypes, null);
				if (m != null)
				{
					try
					{
						m.Invoke(mb, null);
					}
					catch (System.Reflection.TargetInvocationException e)
					{
						System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
					}
					return;
				}
			}
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class GUIText : Behaviour
	{
		public string text = string.Empty;
	}

	public enum CameraClearFlags
	{
		Skybox = 1,
		SolidColor = 2,
		Depth = 3,
		Nothing = 4,
	}

	public class Camera : Behaviour
	{
		public float depth;
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public Color backgroundColor;
		public int cullingMask = -1;
		public Rect rect = new Rect(0, 0, 1, 1);
		public float orthographicSize = 5.0f;

		// The camera of the object tagged "MainCamera".
		public static Camera main
		{
			get
			{
				GameObject go = GameObject.s_live.Find(g => g.tag == "MainCamera" && g.camera != null);
				return (go != null) ? go.camera : null;
			}
		}

		public float aspect
		{
			get { return (Screen.width * rect.width) / (Screen.height * rect.height); }
		}

		// Orthographic projection of a pixel of the screen (origin bottom left) into the world.
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float viewX = (position.x / Screen.width - rect.x) / rect.width;
			float viewY = (position.y / Screen.height - rect.y) / rect.height;
			Vector3 pos = transform.position;
			return new Vector3(pos.x + (viewX * 2 - 1) * orthographicSize * aspect,
				pos.y + (viewY * 2 - 1) * orthographicSize, pos.z + position.z);
		}
	}

	public class AudioClip : Object
	{
	}

	// Blank clips have no length: a source only goes on playing when it loops.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		/// <summary>
		/// Nothing here reads this, so a source does not start playing on creation as Unity's does.
		/// </summary>
		public bool playOnAwake = true;
		public float volume = 1.0f;
		public bool isPlaying { get; private set; }

		public void Play()
		{
			Console.WriteLine("[sound] " + clip.name);
			isPlaying = loop;
		}

		public void Stop()
		{
			if (isPlaying)
				Console.WriteLine("[sound] stop " + clip.name);
			isPlaying = false;
		}
	}

	public class Texture : Object
	{
		public int width = 1024;
		public int height = 1024;
	}

	public class Material : Object
	{
		private readonly Texture m_mainTexture = new Texture();

		/// <summary>
		/// The property name is ignored and the same 1024 by 1024 texture always comes back,
		/// whereas Unity returns the texture set for that property.
		/// </summary>
		public Texture GetTexture(string propertyName)
		{
			return m_mainTexture;
		}
	}
}
