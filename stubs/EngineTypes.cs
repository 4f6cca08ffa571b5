// Stand-in for the Unity engine's value types, settings, input, sound and text assets (UnityEngine):
// only what the game's scripts call, plus what the start sets. Sound is printed, not played.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero
		{
			get
			{
				return new Vector3(0, 0, 0);
			}
		}

		public static Vector3 one
		{
			get
			{
				return new Vector3(1, 1, 1);
			}
		}

		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}
	}

	public struct Quaternion
	{
		public float x;
		public float y;
		public float z;
		public float w;

		public static Quaternion identity
		{
			get
			{
				return new Quaternion { w = 1 };
			}
		}
	}

	public static class Mathf
	{
		public static float Floor(float f)
		{
			return (float)Math.Floor(f);
		}

		public static float Abs(float f)
		{
			return Math.Abs(f);
		}
	}

	public static class Time
	{
		public static float deltaTime;
		public static float time;
		public static int frameCount;
	}

	public static class Random
	{
		private static System.Random random = new System.Random();

		public static int Range(int min, int max)
		{
			return random.Next(min, max);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine("Error: " + message);
		}
	}

	/// <summary>
	/// Kept in memory while the program runs.
	/// </summary>
	public static class PlayerPrefs
	{
		internal static Dictionary<string, float> values = new Dictionary<string, float>();

		public static float GetFloat(string key)
		{
			float value;
			return values.TryGetValue(key, out value) ? value : 0;
		}

		public static void SetFloat(string key, float value)
		{
			values[key] = value;
		}
	}

	public enum KeyCode
	{
		Escape
	}

	/// <summary>
	/// The start sets a frame's keys and buttons; Engine.Step clears them after that frame.
	/// </summary>
	public static class Input
	{
		public static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		public static HashSet<string> buttons = new HashSet<string>();

		public static bool GetKeyDown(KeyCode key)
		{
			return keysDown.Contains(key);
		}

		public static bool GetButton(string buttonName)
		{
			return buttons.Contains(buttonName);
		}
	}

	public enum SystemLanguage
	{
		Dutch,
		English
	}

	public static class Application
	{
		public static int targetFrameRate;
		public static bool hasQuit;

		public static bool isPlaying
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Read from the LANG setting: nl gives Dutch.
		/// </summary>
		public static SystemLanguage systemLanguage
		{
			get
			{
				string language = Environment.GetEnvironmentVariable("LANG");
				return language != null && language.StartsWith("nl") ? SystemLanguage.Dutch : SystemLanguage.English;
			}
		}

		public static void Quit()
		{
			hasQuit = true;
		}
	}

	public class AudioClip : Object
	{
		public AudioClip(string name)
		{
			this.name = name;
		}
	}

	public class AudioSource : Behaviour
	{
		public float pitch = 1;
		public float volume = 1;
		public AudioClip clip;

		public void Play()
		{
			Console.WriteLine(FormattableString.Invariant($"Sound: {clip.name} (pitch {pitch}, volume {volume})"));
		}

		public void Stop()
		{
			if (clip)
				Console.WriteLine("Sound stopped: " + clip.name);
		}
	}

	public class AudioListener : Behaviour
	{
	}

	public class TextAsset : Object
	{
		public string text;

		public TextAsset(string text)
		{
			this.text = text;
		}
	}

	public class ExecuteInEditMode : Attribute
	{
	}

	public class HideInInspector : Attribute
	{
	}

	public class SerializeField : Attribute
	{
	}
}
