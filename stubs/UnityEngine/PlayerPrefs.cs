// Plain stand-in for the Unity engine's PlayerPrefs (kept in a file, written by Save), Debug and
// SystemInfo.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static string _path = "PlayerPrefs.txt";
		static Dictionary<string, object> data;

		/// <summary>Set by the host: the file that holds the prefs, read again from it.</summary>
		public static string path {
			get { return _path; }
			set { _path = value; data = null; }
		}

		static Dictionary<string, object> Data {
			get {
				if (data == null) {
					data = new Dictionary<string, object>();
					if (File.Exists(_path))
						foreach (string[] line in File.ReadAllLines(_path).Select(l => l.Split('\t')))
							data[line[0]] = line[1] == "int" ? (object)int.Parse(line[2]) : line[2];
				}
				return data;
			}
		}

		public static void Save()
		{
			File.WriteAllLines(_path, Data.Select(kv => kv.Key + "\t" + (kv.Value is int ? "int" : "string") + "\t" + kv.Value));
		}

		public static int GetInt(string key, int defaultValue)
		{
			object value;
			return Data.TryGetValue(key, out value) && value is int ? (int)value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Data[key] = value;
		}

		public static string GetString(string key, string defaultValue)
		{
			object value;
			return Data.TryGetValue(key, out value) && value is string ? (string)value : defaultValue;
		}

		public static void SetString(string key, string value)
		{
			Data[key] = value;
		}

		public static bool HasKey(string key)
		{
			return Data.ContainsKey(key);
		}

		public static void DeleteKey(string key)
		{
			Data.Remove(key);
		}

		public static void DeleteAll()
		{
			Data.Clear();
		}
	}

	public static class Debug
	{
		public static void LogWarning(object message)
		{
			Console.Error.WriteLine("Warning: " + message);
		}
	}

	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier {
			// This gives the machine name; Unity gives a device identifier instead.
			get { return Environment.MachineName; }
		}
	}
}
