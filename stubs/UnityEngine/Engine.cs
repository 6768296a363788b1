// Stand-in for the Unity engine (no registry serves it): the engine's static services.
// PlayerPrefs are kept in the file PlayerPrefs.txt in the working directory, so a later run
// reads back what an earlier one stored. Loading a scene, opening a URL, quitting and drawing a
// gizmo line each print one line on standard output; nothing is rendered or loaded.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		const string FileName = "PlayerPrefs.txt";
		static readonly SortedDictionary<string, object> values = Load();

		// One key a line: key, type (int or float) and value, split by tabs.
		static SortedDictionary<string, object> Load()
		{
			SortedDictionary<string, object> loaded = new SortedDictionary<string, object>();
			if (File.Exists(FileName))
			{
				foreach (string line in File.ReadAllLines(FileName))
				{
					string[] part = line.Split('\t');
					loaded[part[0]] = part[1] == "int" ? (object)int.Parse(part[2], CultureInfo.InvariantCulture) : float.Parse(part[2], CultureInfo.InvariantCulture);
				}
			}
			return loaded;
		}

		static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> pair in values)
			{
				lines.Add(pair.Key + "\t" + (pair.Value is int ? "int" : "float") + "\t" + Convert.ToString(pair.Value, CultureInfo.InvariantCulture));
			}
			File.WriteAllLines(FileName, lines);
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			return values.TryGetValue(key, out object value) && value is int stored ? stored : defaultValue;
		}

		public static float GetFloat(string key, float defaultValue = 0f)
		{
			return values.TryGetValue(key, out object value) && value is float stored ? stored : defaultValue;
		}

		public static bool HasKey(string key)
		{
			return values.ContainsKey(key);
		}

		public static void SetInt(string key, int value)
		{
			values[key] = value;
			Save();
		}

		public static void SetFloat(string key, float value)
		{
			values[key] = value;
			Save();
		}

		public static void DeleteAll()
		{
			values.Clear();
			Save();
		}
	}

	/// <summary>
	/// The host sets both before each frame.
	/// </summary>
	public static class Time
	{
		public static float time { get; set; }
		public static float deltaTime { get; set; }
	}

	public static class Application
	{
		/// <summary>
		/// The last scene asked for, by name or by index.
		/// </summary>
		public static string loadedLevelName { get; private set; } = "";

		public static void LoadLevel(string name)
		{
			loadedLevelName = name;
			Console.WriteLine("LoadLevel " + name);
		}

		public static void LoadLevel(int index)
		{
			LoadLevel(index.ToString(CultureInfo.InvariantCulture));
		}

		public static void OpenURL(string url)
		{
			Console.WriteLine("OpenURL " + url);
		}

		public static void Quit()
		{
			Console.WriteLine("Quit");
		}
	}

	public static class QualitySettings
	{
		static int level;

		public static void SetQualityLevel(int index, bool applyExpensiveChanges)
		{
			level = index;
		}

		public static int GetQualityLevel()
		{
			return level;
		}
	}

	public static class AudioListener
	{
		public static float volume { get; set; } = 1f;
	}

	public static class Gizmos
	{
		public static Color color { get; set; } = Color.white;

		public static void DrawLine(Vector3 from, Vector3 to)
		{
			Console.WriteLine("DrawLine " + from + " " + to + " " + color);
		}
	}
}
