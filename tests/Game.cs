// Runs the game in-process as the example host joins it: a new run with its own prefs file, its web
// service pointed at this machine, and the host's commands.
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

public static class Game
{
	public static string FreeUrl()
	{
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		return "http://localhost:" + port + "/";
	}

	/// <summary>A new run from the start scene, with new prefs unless a file is given; the web service points at a free port unless a url is given.</summary>
	public static void Start(string serviceUrl = null, string prefs = null)
	{
		Engine.Reset();
		PlayerPrefs.path = prefs ?? Path.GetTempFileName();
		typeof(ProfileManager).GetField("selectedPlayer", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		KeepBread.state = KeepBreadState.Ready;
		Host.Begin();
		WebServiceManager.INSTANCE.serviceUrl = serviceUrl ?? FreeUrl();
	}

	public static void Run(params string[] commands)
	{
		foreach (string command in commands)
			Host.Run(command);
	}

	/// <summary>Started and past the loading screen and the splash: the main page is shown.</summary>
	public static void ToMenu(string serviceUrl = null, string prefs = null)
	{
		Start(serviceUrl, prefs);
		Run("wait 1", "key Space", "wait 3.5");
	}

	public static void AddPlayer(string name)
	{
		Run("click profile_btn", "type " + name, "click add_btn", "click back_btn");
	}

	/// <summary>From the main page into a round of the level chosen, past its loading screen.</summary>
	public static void StartRound(string levelButton = "iraq_btn")
	{
		Run("click start_btn", "click " + levelButton, "click selectWeapon", "click start_btn", "wait 0.5", "key Space", "wait 0.1");
	}

	public static bool Active(string name)
	{
		return Engine.Find(name) != null;
	}

	public static T Find<T>() where T : Object
	{
		return Object.FindObjectOfType<T>();
	}
}
