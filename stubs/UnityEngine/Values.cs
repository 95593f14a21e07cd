// Stand-in for Unity's value types, saved preferences, logging and the few components the scripts
// touch (sound, physics, animation, triggers): no device, renderer or physics engine behind them.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color (float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public class Sprite : Object
	{
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Kept in memory for this run only; Unity's PlayerPrefs are saved on the device.
		/// </summary>
		static readonly Dictionary<string, object> values = new Dictionary<string, object> ();

		public static void SetInt (string key, int value)
		{
			values [key] = value;
		}

		public static int GetInt (string key, int default_value = 0)
		{
			return values.TryGetValue (key, out object value) && value is int number ? number : default_value;
		}

		public static void SetString (string key, string value)
		{
			values [key] = value;
		}

		public static string GetString (string key)
		{
			return values.TryGetValue (key, out object value) ? value as string : "";
		}

		public static void DeleteAll ()
		{
			values.Clear ();
		}
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random ();

		public static int Range (int min, int max)
		{
			return random.Next (min, max);
		}
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			System.Console.WriteLine (message);
		}
	}

	public static class Handheld
	{
		/// <summary>
		/// No vibration happens here, and AudioSource.Play below plays nothing, unlike on a device.
		/// </summary>
		public static void Vibrate ()
		{
		}
	}

	public class AudioSource : Behaviour
	{
		public void Play ()
		{
		}
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
	}

	public class Animator : Behaviour
	{
		public void SetBool (string name, bool value)
		{
		}
	}

	public class Collider : Component
	{
	}
}
