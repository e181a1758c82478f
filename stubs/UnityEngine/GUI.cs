// Plain stand-in for the Unity engine's immediate GUI and GUIText: each GUI call is recorded for the
// host to print, and the host's click, typing and slider answer the next frame's calls.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TextAnchor
	{
		MiddleCenter
	}

	public enum FontStyle
	{
		Normal, Bold
	}

	public class Font : Object
	{
	}

	public class GUIStyleState
	{
		public Color textColor;
		public Texture2D background;
	}

	public class GUIStyle
	{
		public int fontSize;
		public Font font;
		public FontStyle fontStyle;
		public TextAnchor alignment;
		public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState();
	}

	public class GUISkin
	{
		public GUIStyle label = new GUIStyle();
	}

	public class GUIText : Behaviour
	{
		public string text;
	}

	public static class GUI
	{
		public static int depth;
		public static GUISkin skin = new GUISkin();
		/// <summary>What the last frame's OnGUI calls showed, one line each.</summary>
		public static readonly List<string> shown = new List<string>();
		/// <summary>Set by the host: the button text or texture name that the next frame clicks, the text typed, the slider's value.</summary>
		public static string click, typed;
		public static float? slide;
		static Vector2 group;

		internal static void Begin()
		{
			shown.Clear();
			group = new Vector2(0, 0);
		}

		static void Show(string what, Rect r, string text)
		{
			shown.Add(what + " " + new Rect(r.x + group.x, r.y + group.y, r.width, r.height) + " " + text);
		}

		static string NameOf(Texture t)
		{
			return t == null ? "(none)" : t.name;
		}

		public static void DrawTexture(Rect position, Texture image)
		{
			Show("texture", position, NameOf(image));
		}

		public static void Label(Rect position, string text, GUIStyle style)
		{
			Show("label", position, text);
		}

		public static void Box(Rect position, string text, GUIStyle style)
		{
			Show("box", position, text);
		}

		static bool Clicked(string name)
		{
			if (click == null || click != name)
				return false;
			click = null;
			return true;
		}

		public static bool Button(Rect position, Texture image, GUIStyle style)
		{
			Show("button", position, NameOf(image));
			return Clicked(NameOf(image));
		}

		public static bool Button(Rect position, string text)
		{
			Show("button", position, text);
			return Clicked(text);
		}

		public static string TextField(Rect position, string text)
		{
			if (typed != null) {
				text += typed;
				typed = null;
			}
			Show("textfield", position, text);
			return text;
		}

		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
		{
			if (slide.HasValue) {
				value = System.Math.Clamp(slide.Value, leftValue, rightValue);
				slide = null;
			}
			Show("slider", position, value.ToString("f2"));
			return value;
		}

		public static void BeginGroup(Rect position)
		{
			group = new Vector2(position.x, position.y);
		}

		public static void EndGroup()
		{
			group = new Vector2(0, 0);
		}
	}
}
