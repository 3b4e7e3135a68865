// A plain stand-in for the Unity engine, which cannot run here and is not rebuilt: only the members
// that src/, example/ and tests/ call, written from those callers. The host (example/) feeds Screen and
// Input, and drives the frames through MonoBehaviour.RunCoroutines and Application.EndFrame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	public class Object
	{
		public string name;
	}

	public class GameObject : Object
	{
		private readonly List<Component> components = new List<Component>();

		// Adds what the type's RequireComponent attributes ask for first, as the engine does.
		public Component AddComponent(Type type)
		{
			foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (GetComponent(required.type) == null)
				{
					AddComponent(required.type);
				}
			}
			Component component = (Component)Activator.CreateInstance(type);
			component.name = name;
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public Component GetComponent(Type type)
		{
			return components.Find(type.IsInstanceOfType);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public Type type;

		public RequireComponent(Type type)
		{
			this.type = type;
		}
	}

	public class WaitForSeconds
	{
		// The scaled time still to wait; the engine counts it down.
		public float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal static readonly List<IEnumerator> running = new List<IEnumerator>();
		public bool useGUILayout = true;

		public static void print(object message)
		{
			Console.WriteLine(message);
		}

		// Runs the routine to its first yield; the engine goes on with it frame by frame.
		public void StartCoroutine(IEnumerator routine)
		{
			if (routine.MoveNext())
			{
				running.Add(routine);
			}
		}

		// The engine's side, once a frame: each coroutine whose wait has run out on scaled time goes on
		// to its next yield. A time scale of 0 holds every WaitForSeconds.
		public static void RunCoroutines(float deltaTime)
		{
			foreach (IEnumerator routine in running.ToArray())
			{
				WaitForSeconds wait = routine.Current as WaitForSeconds;
				if (wait != null && (wait.seconds -= deltaTime * Time.timeScale) > 0.0001f)
				{
					continue;
				}
				if (!routine.MoveNext())
				{
					running.Remove(routine);
				}
			}
		}
	}

	public static class Time
	{
		// Kept across level loads.
		public static float timeScale = 1f;
	}

	public enum SystemLanguage
	{
		English,
		Spanish,
		Unknown
	}

	public static class Application
	{
		public static int loadedLevel;
		private static int levelToLoad = -1;

		public static SystemLanguage systemLanguage
		{
			get
			{
				// The machine's culture (LANG), e.g. "Spanish (Spain)" gives Spanish.
				SystemLanguage language;
				return Enum.TryParse(CultureInfo.CurrentUICulture.EnglishName.Split(' ')[0], out language) ? language : SystemLanguage.Unknown;
			}
		}

		public static void LoadLevel(int level)
		{
			levelToLoad = level;
		}

		// The engine's side, when a frame ends: loads the level asked for in it, dropping the old
		// scene's coroutines. True when a level was loaded; the host then builds its scene.
		public static bool EndFrame()
		{
			if (levelToLoad < 0)
			{
				return false;
			}
			loadedLevel = levelToLoad;
			levelToLoad = -1;
			MonoBehaviour.running.Clear();
			return true;
		}
	}

	public static class PlayerPrefs
	{
		private static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue)
		{
			int value;
			return ints.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			ints[key] = value;
		}
	}

	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}

	public struct Rect
	{
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public class Texture2D : Object
	{
	}

	public class Font : Object
	{
	}

	public class GUIText : Behaviour
	{
		public string text;
		public Font font;
		public Vector2 pixelOffset;
	}

	public class GUITexture : Behaviour
	{
		public Texture2D texture;
		public Rect pixelInset;

		public bool HitTest(Vector2 point)
		{
			return point.x >= pixelInset.x && point.x < pixelInset.x + pixelInset.width && point.y >= pixelInset.y && point.y < pixelInset.y + pixelInset.height;
		}
	}

	public enum ScreenOrientation
	{
		LandscapeLeft,
		LandscapeRight
	}

	public static class Screen
	{
		public static int width = 480;
		public static int height = 320;
		public static ScreenOrientation orientation;
	}

	public enum TouchPhase
	{
		Began
	}

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	public enum DeviceOrientation
	{
		Unknown,
		Portrait,
		LandscapeLeft,
		LandscapeRight,
		FaceUp
	}

	public static class Input
	{
		public static Touch[] touches = new Touch[0];
		public static DeviceOrientation deviceOrientation;

		public static int touchCount
		{
			get { return touches.Length; }
		}

		public static Touch GetTouch(int index)
		{
			return touches[index];
		}
	}

	public class AudioClip : Object
	{
	}

	public enum AudioRolloffMode
	{
		Linear
	}

	public class AudioSource : Behaviour
	{
		public bool loop;
		public bool playOnAwake = true;
		public AudioClip clip;
		public float volume = 1f;
		public AudioRolloffMode rolloffMode;
		// How many times it has played: there is no sound here.
		public int timesPlayed;

		public void Play()
		{
			timesPlayed++;
		}
	}

	public class ParticleSystem : Component
	{
		public bool enableEmission = true;
	}

	public class Material : Object
	{
		private readonly Dictionary<string, Texture2D> textures = new Dictionary<string, Texture2D>();

		public void SetTexture(string propertyName, Texture2D texture)
		{
			textures[propertyName] = texture;
		}

		public Texture2D GetTexture(string propertyName)
		{
			Texture2D texture;
			textures.TryGetValue(propertyName, out texture);
			return texture;
		}
	}

	public class Renderer : Component
	{
		public Material[] materials;
	}
}
