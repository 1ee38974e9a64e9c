// Stand-ins for the Unity engine's values, components and services that the scripts use: plain,
// with no rendering, sound or platform behind them. PlayerPrefs are kept in a file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public static readonly Quaternion identity = new Quaternion(0, 0, 0, 1);

		public Quaternion(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			double half = angle * Math.PI / 360, s = Math.Sin(half) / Math.Sqrt(axis.x * axis.x + axis.y * axis.y + axis.z * axis.z);
			return new Quaternion((float)(axis.x * s), (float)(axis.y * s), (float)(axis.z * s), (float)Math.Cos(half));
		}

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}
	}

	public class Animator : Behaviour
	{
		// Made on first use, so that copies of a prefab do not share it.
		Dictionary<string, float> parameters;

		public void SetBool(string name, bool value)
		{
			// A bool and a float of one name are a single value here, and any name is accepted.
			// Unity keeps typed parameters and warns about names its controller lacks.
			SetFloat(name, value ? 1 : 0);
		}

		public bool GetBool(string name)
		{
			return GetFloat(name) != 0;
		}

		public void SetFloat(string name, float value)
		{
			(parameters ??= new Dictionary<string, float>())[name] = value;
		}

		public float GetFloat(string name)
		{
			float value;
			return parameters != null && parameters.TryGetValue(name, out value) ? value : 0;
		}
	}

	public class Camera : Behaviour {}
	public class CharacterController : Behaviour {}
	public class AudioSource : Behaviour {}

	public class AudioListener : Behaviour
	{
		public static float volume = 1;
	}

	public class Sprite : Object {}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) {}
	}

	public static class Mathf
	{
		public static int Clamp(int value, int min, int max)
		{
			// Throws when min exceeds max, as System.Math.Clamp does; Unity's Mathf.Clamp does not
			// throw.
			return Math.Clamp(value, min, max);
		}

		public static int Max(int a, int b)
		{
			return Math.Max(a, b);
		}
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float timeScale = 1;
	}

	public static class Random
	{
		static System.Random random = new System.Random();

		/// <summary>The upper bound is excluded.</summary>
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

		public static void LogWarning(object message)
		{
			Console.WriteLine("warning: " + message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine("error: " + message);
		}
	}

	/// <summary>Kept in PlayerPrefs.txt beside the program, so the next start reads what this one saved.</summary>
	public static class PlayerPrefs
	{
		public static string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");

		static Dictionary<string, int> Read()
		{
			Dictionary<string, int> saved = new Dictionary<string, int>();
			if (File.Exists(file))
				foreach (string line in File.ReadAllLines(file))
					saved[line.Split('=')[0]] = int.Parse(line.Split('=')[1]);
			return saved;
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			int value;
			return Read().TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Dictionary<string, int> saved = Read();
			// Each SetInt writes the file at once, while Unity writes PlayerPrefs to disk on Save
			// or on quit.
			saved[key] = value;
			File.WriteAllLines(file, saved.Select(p => p.Key + "=" + p.Value));
		}
	}

	public static class Application
	{
		/// <summary>Set by Quit; the process itself goes on.</summary>
		public static bool quitRequested;

		public static void Quit()
		{
			quitRequested = true;
		}

		/// <summary>Prints the address; nothing is opened.</summary>
		public static void OpenURL(string url)
		{
			Console.WriteLine("open " + url);
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text = "";
	}

	public class Image : Component
	{
		public Sprite sprite;
	}
}
