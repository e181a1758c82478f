// Plain stand-in for the game's web server: it keeps the online users and their totals in memory
// while it runs and answers ping, addUser, removeUser, updateScore and getMyRank over HTTP.
// Start: dotnet run --project stubs/GameServer [-- http://localhost:5080/]
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;

public static class GameServer
{
	public static void Main(string[] args)
	{
		string url = args.Length > 0 ? args[0] : "http://localhost:5080/";
		Start(url);
		Console.WriteLine("Game server stand-in listening on " + url);
		Thread.Sleep(Timeout.Infinite);
	}

	/// <summary>Serves on the url until the listener is stopped.</summary>
	public static HttpListener Start(string url)
	{
		Dictionary<string, int> totals = new Dictionary<string, int>();
		HttpListener listener = new HttpListener();
		listener.Prefixes.Add(url);
		listener.Start();
		new Thread(() => {
			while (true) {
				HttpListenerContext context;
				try {
					context = listener.GetContext();
				} catch (Exception) {
					return;
				}
				string answer;
				lock (totals)
					answer = Answer(totals, context.Request.Url.AbsolutePath.Trim('/'), context.Request.QueryString);
				context.Response.StatusCode = answer == null ? 404 : 200;
				byte[] body = Encoding.UTF8.GetBytes(answer ?? "unknown");
				context.Response.OutputStream.Write(body, 0, body.Length);
				context.Response.Close();
			}
		}) { IsBackground = true }.Start();
		return listener;
	}

	/// <summary>The answer's text, or null for an unknown call or user.</summary>
	static string Answer(Dictionary<string, int> totals, string call, NameValueCollection query)
	{
		string user = query["name"] + "\n" + query["uniqeId"];
		int total;
		switch (call) {
		case "ping":
			return "ok";
		case "addUser":
		case "updateScore":
			totals[user] = int.Parse(query["score"]);
			return "ok";
		case "removeUser":
			return totals.Remove(user) ? "ok" : null;
		case "getMyRank":
			if (!totals.TryGetValue(user, out total))
				return null;
			return (1 + totals.Values.Count(other => other > total)).ToString();
		}
		return null;
	}
}
