// Stand-in for the Unity engine: only what the game's scripts call, plus the least a host
// needs to drive them (AddComponent runs Awake, SendMessage runs Start or Update) and read back.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		public static T FindObjectOfType<T> () where T : Object
		{
			foreach (GameObject go in GameObject.live)
			{
				T found = go.GetComponent<T> ();
				if (found != null) return found;
			}
			return null;
		}
	}

	public class GameObject : Object
	{
		// the objects of the active scene; SceneManager.LoadScene starts a new list
		internal static List<GameObject> live = new List<GameObject> ();
		readonly List<Component> components = new List<Component> ();

		public bool activeSelf { get; private set; } = true;

		public GameObject (string name = "GameObject")
		{
			this.name = name;
			live.Add (this);
		}

		public T AddComponent<T> () where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add (component);
			component.Call ("Awake");
			return component;
		}

		public void SetActive (bool value)
		{
			activeSelf = value;
		}

		public void SendMessage (string methodName)
		{
			foreach (Component component in components.ToArray ()) component.Call (methodName);
		}

		public T GetComponent<T> () where T : Object
		{
			foreach (Component component in components)
			{
				if (component is T found) return found;
			}
			return null;
		}

		// no hierarchy here: the object itself is searched, as Unity does first
		public T GetComponentInChildren<T> () where T : Object
		{
			return GetComponent<T> ();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public T GetComponent<T> () where T : Object
		{
			return gameObject.GetComponent<T> ();
		}

		internal void Call (string methodName)
		{
			BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			GetType ().GetMethod (methodName, flags, Type.EmptyTypes)?.Invoke (this, null);
		}
	}

	public class MonoBehaviour : Component
	{
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Console.WriteLine (message);
		}

		public static void LogWarning (object message)
		{
			Console.WriteLine ("Warning: " + message);
		}
	}

	public static class Application
	{
		// Unity gives no way to read it back: set once Quit is asked
		public static bool quitRequested;

		public static void Quit ()
		{
			quitRequested = true;
		}
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> ints = new Dictionary<string, int> ();

		public static bool HasKey (string key)
		{
			return ints.ContainsKey (key);
		}

		public static int GetInt (string key)
		{
			return ints.TryGetValue (key, out int value) ? value : 0;
		}

		public static void SetInt (string key, int value)
		{
			ints[key] = value;
		}

		public static void DeleteAll ()
		{
			ints.Clear ();
		}
	}

	public class AudioClip : Object
	{
	}

	public class Sprite : Object
	{
	}

	public class AudioSource : Component
	{
		public float pitch = 1f;
		// Unity gives no way to read it back: the clip that PlayOneShot played last
		public AudioClip playedOneShot;

		public void PlayOneShot (AudioClip clip)
		{
			playedOneShot = clip;
		}
	}

	public static class AudioListener
	{
		public static float volume = 1f;
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public float sqrMagnitude
		{
			get { return x * x + y * y + z * z; }
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text;
	}

	public class Image : Component
	{
		public Sprite sprite;
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public int buildIndex;
	}

	public static class SceneManager
	{
		static Scene active;

		public static void LoadScene (int sceneBuildIndex)
		{
			active.buildIndex = sceneBuildIndex;
			GameObject.live = new List<GameObject> ();
		}

		public static Scene GetActiveScene ()
		{
			return active;
		}
	}
}
