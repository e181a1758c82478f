// The host's part: registers the scenes, loads the start scene and runs the frames that the commands
// read from standard input ask for, one command a line (see README.md).
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Host
{
	public static void Main(string[] args)
	{
		if (args.Length > 0)
			PlayerPrefs.path = args[0];
		Begin();
		string line;
		while ((line = Console.ReadLine()) != null && Run(line)) {
		}
		Engine.Quit();
	}

	/// <summary>The scenes registered and the start scene loaded, as when the player starts.</summary>
	public static void Begin()
	{
		Scenes.Register();
		Engine.Build("Start");
	}

	static float Number(string text)
	{
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	/// <summary>Carries out one command; false for quit.</summary>
	public static bool Run(string line)
	{
		string[] words = line.Trim().Split(' ', 2);
		string rest = words.Length > 1 ? words[1] : "";
		switch (words[0]) {
		case "wait":
			for (int i = (int)Math.Round(Number(rest) * Engine.FrameRate); i > 0; i--)
				Engine.Frame();
			break;
		case "key":
			Input.Press(Enum.Parse<KeyCode>(rest));
			Engine.Frame();
			break;
		case "hold":
			Input.Hold(Enum.Parse<KeyCode>(rest));
			break;
		case "release":
			Input.Release(Enum.Parse<KeyCode>(rest));
			break;
		case "mouse":
			string[] xy = rest.Split(' ');
			Input.mousePosition = new Vector3(Number(xy[0]), Number(xy[1]));
			break;
		case "left":
		case "right":
			Input.Press(words[0] == "left" ? KeyCode.Mouse0 : KeyCode.Mouse1);
			Engine.Frame();
			break;
		case "click":
			if (!Engine.Click(rest))
				GUI.click = rest;
			Engine.Frame();
			if (GUI.click != null)
				Console.WriteLine("nothing named " + rest + " to click");
			GUI.click = null;
			break;
		case "type":
			GUI.typed = rest;
			Engine.Frame();
			break;
		case "slide":
			GUI.slide = Number(rest);
			Engine.Frame();
			break;
		case "screen":
			Console.Write(Screen());
			break;
		case "quit":
			return false;
		case "":
			break;
		default:
			Console.WriteLine("unknown command: " + line);
			break;
		}
		return true;
	}

	/// <summary>What the last frame showed: GUI calls, enabled GUITexts, active sprites on screen.</summary>
	public static string Screen()
	{
		string shown = string.Format("scene {0}, time {1:F1}s, cursor {2}, volume {3:F2}\n", Application.loadedLevelName, UnityEngine.Time.time,
			UnityEngine.Screen.showCursor ? "shown" : "hidden", AudioListener.volume);
		foreach (string call in GUI.shown)
			shown += "gui " + call + "\n";
		Camera camera = Camera.main;
		foreach (GameObject go in Engine.Objects.Where(go => go.activeInHierarchy)) {
			GUIText text = go.GetComponent<GUIText>();
			if (text != null && text.enabled)
				shown += "text " + go.transform.position + " " + text.text + "\n";
			SpriteRenderer sprite = go.GetComponent<SpriteRenderer>();
			if (sprite != null && sprite.enabled && sprite.sprite != null && camera != null)
				shown += "sprite " + sprite.sprite.name + " at " + camera.WorldToScreenPoint(go.transform.position) + " (" + go.name + ")\n";
		}
		return shown;
	}
}
