// Stand-in for the Unity engine's objects (Object, GameObject, Component, MonoBehaviour, Transform):
// only the members that the scripts and the example call, over the scene that Player keeps.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		/// <summary>
		/// Removes the object and everything under it at once, and only for a GameObject; Unity's
		/// Destroy also takes components and waits until the end of the frame.
		/// </summary>
		public static void Destroy (Object obj)
		{
			if (obj is GameObject game_object)
			{
				Player.objects.RemoveAll (o => o.transform.IsChildOf (game_object.transform));
			}
		}
	}

	public class GameObject : Object
	{
		public string tag;
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component> ();
		bool active = true;

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			Player.objects.Add (this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		/// <summary>
		/// Only flips the flag; Unity also calls OnEnable or OnDisable here, which scripts in this
		/// stub never get.
		/// </summary>
		public void SetActive (bool value)
		{
			active = value;
		}

		public T AddComponent<T> () where T : Component, new()
		{
			T component = new T ();
			component.gameObject = this;
			components.Add (component);
			return component;
		}

		public T GetComponent<T> ()
		{
			return components.OfType<T> ().FirstOrDefault ();
		}

		public void SendMessage (string method_name, object value = null)
		{
			object[] args = value == null ? new object[0] : new[] { value };
			bool received = false;
			foreach (MonoBehaviour script in components.OfType<MonoBehaviour> ().ToList ())
			{
				received |= Player.Call (script, method_name, args);
			}
			if (!received)
			{
				Debug.Log ("SendMessage " + method_name + " has no receiver!");
			}
		}

		public static GameObject Find (string name)
		{
			return Player.objects.FirstOrDefault (o => o.name == name && o.activeInHierarchy);
		}

		public static GameObject FindGameObjectWithTag (string tag)
		{
			return Player.objects.FirstOrDefault (o => o.tag == tag && o.activeInHierarchy);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T> ()
		{
			return gameObject.GetComponent<T> ();
		}
	}

	public class Behaviour : Component
	{
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void StartCoroutine (IEnumerator routine)
		{
			Player.Run (new Player.Routine { steps = routine });
		}

		public void StartCoroutine (string method_name)
		{
			StartCoroutine ((IEnumerator)GetType ().GetMethod (method_name, Player.any).Invoke (this, null));
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Transform parent { get; private set; }
		readonly List<Transform> children = new List<Transform> ();

		public int childCount { get { return children.Count; } }

		public Transform GetChild (int index)
		{
			return children [index];
		}

		public void SetParent (Transform new_parent)
		{
			parent?.children.Remove (this);
			parent = new_parent;
			new_parent?.children.Add (this);
		}

		public bool IsChildOf (Transform other)
		{
			return this == other || (parent != null && parent.IsChildOf (other));
		}
	}
}
