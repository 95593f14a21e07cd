// Stand-in for the Unity player: the scene, the frame loop with Update and coroutines, scene loading,
// time and key input. Player is this stand-in's own: scene builders by name, a frame step, a key press.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Player
	{
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action> ();
		public static readonly List<GameObject> objects = new List<GameObject> ();
		internal const BindingFlags any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		internal static string next_level;
		internal static KeyCode key_down;
		static KeyCode key_pressed;
		static readonly List<Routine> routines = new List<Routine> ();

		internal class Routine
		{
			public IEnumerator steps;
			public float wait;
		}

		public static List<MonoBehaviour> Scripts ()
		{
			return objects.Where (o => o.activeInHierarchy).SelectMany (o => o.components.OfType<MonoBehaviour> ()).ToList ();
		}

		public static void Press (KeyCode key)
		{
			key_pressed = key;
		}

		public static void Step (float seconds)
		{
			key_down = key_pressed;
			key_pressed = KeyCode.None;
			foreach (MonoBehaviour script in Scripts ())
			{
				start (script);
				Call (script, "Update");
			}
			// Routines run on after their script's object is hidden or destroyed and stop only
			// when a scene loads; Unity stops a coroutine along with its object.
			foreach (Routine routine in routines.ToList ())
			{
				routine.wait -= seconds * Time.timeScale;
				if (routine.wait <= 0)
				{
					routines.Remove (routine);
					Run (routine);
				}
			}
			key_down = KeyCode.None;
			if (next_level != null)
			{
				Load ();
			}
		}

		static void Load ()
		{
			string name = next_level;
			next_level = null;
			if (!scenes.ContainsKey (name))
			{
				Debug.Log ("Scene " + name + " couldn't be loaded");
				return;
			}
			objects.Clear ();
			routines.Clear ();
			Application.loadedLevelName = name;
			scenes [name] ();
			List<MonoBehaviour> scripts = Scripts ();
			// Awake reaches only the scripts active at load; Unity also calls it when an inactive
			// object is first activated, which this stub never does.
			scripts.ForEach (script => Call (script, "Awake"));
			scripts.ForEach (start);
		}

		static void start (MonoBehaviour script)
		{
			if (!script.started)
			{
				script.started = true;
				Call (script, "Start");
			}
		}

		internal static void Run (Routine routine)
		{
			if (routine.steps.MoveNext ())
			{
				routine.wait = (routine.steps.Current as WaitForSeconds)?.seconds ?? 0;
				routines.Add (routine);
			}
		}

		internal static bool Call (object target, string method_name, params object[] args)
		{
			MethodInfo method = target.GetType ().GetMethod (method_name, any);
			method?.Invoke (target, BindingFlags.DoNotWrapExceptions, null, args, null);
			return method != null;
		}
	}

	public static class Application
	{
		public static string loadedLevelName;

		public static void LoadLevel (string name)
		{
			Player.next_level = name;
		}
	}

	public static class Time
	{
		public static float timeScale = 1;
	}

	public enum KeyCode
	{
		None,
		Escape
	}

	public static class Input
	{
		public static bool GetKeyDown (KeyCode key)
		{
			return key == Player.key_down;
		}
	}

	public class WaitForSeconds
	{
		public readonly float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}
}
