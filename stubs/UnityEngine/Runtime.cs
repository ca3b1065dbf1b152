// Stand-in for Unity's runtime services (Screen, Time, Input, Random, Debug, PlayerPrefs, Application):
// plain values that the host in Engine.cs sets and reads; PlayerPrefs keeps its values in memory and, where
// the host names a file, in that file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
	}

	public static class Time
	{
		public static float timeScale = 1;
		/// <summary>A frame of 1/60 s times timeScale.</summary>
		public static float deltaTime { get; internal set; }
	}

	public static class Input
	{
		/// <summary>The keys the host holds, by Unity's key names ("w", "escape").</summary>
		public static readonly HashSet<string> Held = new HashSet<string>();
		public static bool GetKey(string name) => Held.Contains(name);
		public static bool GetKey(KeyCode key) => Held.Contains(key.ToString().ToLowerInvariant());
	}

	public static class Random
	{
		static System.Random rng = new System.Random();
		public static void InitState(int seed) => rng = new System.Random(seed);
		/// <summary>max is exclusive, as Unity's int Range.</summary>
		public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);
	}

	public static class Debug
	{
		public static readonly List<string> Lines = new List<string>();
		/// <summary>Exceptions thrown by scripts, logged as Unity does and kept so tests can assert none.</summary>
		public static readonly List<Exception> Exceptions = new List<Exception>();
		public static event Action<string> Logged;
		public static void Log(object message)
		{
			string s = message?.ToString() ?? "Null";
			Lines.Add(s);
			Logged?.Invoke(s);
		}
		internal static void LogException(Exception e)
		{
			Exceptions.Add(e);
			Log(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		static string file;

		/// <summary>Set by the host: values are read from this file now and written to it on every change.</summary>
		public static string File
		{
			get => file;
			set
			{
				file = value;
				values.Clear();
				if (value == null || !System.IO.File.Exists(value)) return;
				foreach (var line in System.IO.File.ReadAllLines(value))
				{
					var p = line.Split('\t');
					if (p.Length < 3) continue;
					values[p[1]] = p[0] == "i" ? int.Parse(p[2], CultureInfo.InvariantCulture)
						: p[0] == "f" ? float.Parse(p[2], CultureInfo.InvariantCulture) : (object)Uri.UnescapeDataString(p[2]);
				}
			}
		}

		static void Set(string key, object value)
		{
			values[key] = value;
			if (file == null) return;
			System.IO.File.WriteAllLines(file, values.Select(kv =>
				(kv.Value is int ? "i" : kv.Value is float ? "f" : "s") + "\t" + kv.Key + "\t"
				+ (kv.Value is string s ? Uri.EscapeDataString(s) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture))));
		}

		public static void SetInt(string key, int value) => Set(key, value);
		public static void SetFloat(string key, float value) => Set(key, value);
		public static void SetString(string key, string value) => Set(key, value);
		public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
		public static float GetFloat(string key, float defaultValue = 0) => values.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
		public static string GetString(string key) => values.TryGetValue(key, out var v) && v is string s ? s : "";
		internal static void DeleteAll()
		{
			values.Clear();
			if (file != null) System.IO.File.Delete(file);
		}
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; } = "";
		/// <summary>Recorded for the host.</summary>
		public static bool QuitRequested { get; internal set; }
		/// <summary>Done at the end of the frame: the current scene is destroyed and the host builds the named one.</summary>
		public static void LoadLevel(string name) => Engine.PendingLevel = name;
		public static void Quit() => QuitRequested = true;
	}
}
