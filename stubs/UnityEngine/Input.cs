// Plain stand-in for the Unity engine's Input and Screen: the host presses keys and buttons and
// moves the mouse; the screen is 1280x720.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		None, Return, Escape, Space, LeftShift, Mouse0, Mouse1
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), once = new HashSet<KeyCode>();
		public static Vector3 mousePosition;

		/// <summary>Held until Release; down for the first frame only.</summary>
		public static void Hold(KeyCode key)
		{
			if (held.Add(key))
				down.Add(key);
		}

		public static void Release(KeyCode key)
		{
			held.Remove(key);
		}

		/// <summary>Pressed for the next frame only.</summary>
		public static void Press(KeyCode key)
		{
			once.Add(key);
			down.Add(key);
		}

		internal static void EndFrame()
		{
			down.Clear();
			once.Clear();
		}

		internal static void Reset()
		{
			held.Clear();
			EndFrame();
			mousePosition = Vector3.zero;
		}

		public static bool anyKey {
			get { return held.Count > 0 || once.Count > 0; }
		}

		public static bool GetKey(KeyCode key)
		{
			return held.Contains(key) || once.Contains(key);
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return down.Contains(key);
		}

		public static bool GetMouseButtonDown(int button)
		{
			return GetKeyDown(KeyCode.Mouse0 + button);
		}
	}

	public static class Screen
	{
		public static bool showCursor = true;
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
		public static float dpi = 96f;
	}
}
