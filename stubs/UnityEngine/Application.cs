// Stand-in for Unity's Application, Time, PlayerPrefs, QualitySettings, Screen, RenderSettings,
// Debug, Resources and TextAsset: plain data, with PlayerPrefs saved to a small text file.
// Not Unity's code.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		/// <summary>Set by the host: true when run as the editor.</summary>
		public static bool isEditor;

		public static int loadedLevel { get; internal set; }

		/// <summary>Loads the level at the end of the frame.</summary>
		public static void LoadLevel(int index) { Host.pendingLevel = index; }

		public static void Quit() { Host.quit = true; }
	}

	public static class Time
	{
		public static float timeScale = 1f;

		public static float deltaTime { get; private set; }
		public static float time { get; private set; }
		public static float timeSinceLevelLoad { get; internal set; }
		public static float realtimeSinceStartup { get; private set; }
		internal static float unscaledDeltaTime { get; private set; }

		internal static void Advance()
		{
			unscaledDeltaTime = Host.Step;
			deltaTime = Host.Step * timeScale;
			time += deltaTime;
			timeSinceLevelLoad += deltaTime;
			realtimeSinceStartup += Host.Step;
		}

		internal static void Reset()
		{
			deltaTime = unscaledDeltaTime = time = timeSinceLevelLoad = realtimeSinceStartup = 0f;
		}
	}

	public static class PlayerPrefs
	{
		static string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
		static Dictionary<string, string> values;

		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, string>();
					if (file != null && File.Exists(file))
						foreach (string line in File.ReadAllLines(file))
						{
							int tab = line.IndexOf('\t');
							if (tab > 0)
								values[line.Substring(0, tab)] = line.Substring(tab + 1);
						}
				}
				return values;
			}
		}

		internal static void Reset()
		{
			file = null;
			values = new Dictionary<string, string>();
		}

		static string Get(string key)
		{
			string v;
			return Values.TryGetValue(key, out v) ? v : null;
		}

		public static void SetInt(string key, int value) { Values[key] = value.ToString(CultureInfo.InvariantCulture); }

		public static int GetInt(string key, int defaultValue = 0)
		{
			string v = Get(key);
			return v == null ? defaultValue : int.Parse(v, CultureInfo.InvariantCulture);
		}

		public static void SetFloat(string key, float value) { Values[key] = value.ToString("R", CultureInfo.InvariantCulture); }

		public static float GetFloat(string key, float defaultValue = 0f)
		{
			string v = Get(key);
			return v == null ? defaultValue : float.Parse(v, CultureInfo.InvariantCulture);
		}

		public static void SetString(string key, string value) { Values[key] = value; }

		public static string GetString(string key, string defaultValue = "") { return Get(key) ?? defaultValue; }

		public static void Save()
		{
			if (file == null)
				return;
			var lines = new List<string>();
			foreach (var pair in Values)
				lines.Add(pair.Key + "\t" + pair.Value);
			File.WriteAllLines(file, lines);
		}
	}

	public static class QualitySettings
	{
		static int level;

		public static void SetQualityLevel(int index) { level = index; }

		public static int GetQualityLevel() { return level; }
	}

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
		public static bool fullScreen;

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
			fullScreen = fullscreen;
		}
	}

	public static class RenderSettings
	{
		public static Material skybox;
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public class UnityException : Exception
	{
		public UnityException(string message) : base(message) { }
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public static class Resources
	{
		/// <summary>Reads a file of that name from the Resources folder beside the program.</summary>
		public static T Load<T>(string path) where T : TextAsset, new()
		{
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources");
			foreach (string ext in new[] { ".txt", ".csv", ".bytes" })
				if (File.Exists(Path.Combine(dir, path + ext)))
					return new T { name = path, text = File.ReadAllText(Path.Combine(dir, path + ext)) };
			return null;
		}
	}
}
