// Stand-in for Unity's UI components: a text, an image and a button whose onClick the example wires.
using System;

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text;
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
		public Color color;
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
		public Action onClick;
	}
}
