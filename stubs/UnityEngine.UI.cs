// Stand-in for Unity's UI components, with only the members that the game's scripts call. Nothing is drawn.
using System;

namespace UnityEngine.UI
{
	public class Slider : Component
	{
	}

	public class Text : Component
	{
		public string text;
	}

	public class Image : Component
	{
		float fill;
		public float fillAmount { get { return fill; } set { fill = Math.Clamp (value, 0f, 1f); } }
	}
}
