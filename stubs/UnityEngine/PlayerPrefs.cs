// Stand-in for Unity's PlayerPrefs: int, float and string values kept in a file. The file is named by
// the environment variable PLAYERPREFS_FILE (by default PlayerPrefs.prefs in the working folder); it is
// read at the first use and written by Save() and on quit.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;

		static string Path { get { return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "PlayerPrefs.prefs"; } }

		static Dictionary<string, object> Values { get { return values ?? Reload(); } }

		/// <summary>Drops what is held and reads the file again (a new run of the game).</summary>
		public static Dictionary<string, object> Reload()
		{
			values = new Dictionary<string, object>();
			if (File.Exists(Path))
				foreach (string line in File.ReadAllLines(Path))
				{
					string[] part = line.Split('\t');
					string value = Unescape(part[2]);
					values[Unescape(part[1])] = part[0] == "i" ? int.Parse(value, CultureInfo.InvariantCulture)
						: part[0] == "f" ? (object)float.Parse(value, CultureInfo.InvariantCulture) : value;
				}
			return values;
		}

		public static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> kv in Values)
			{
				string type = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
				string text = kv.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
				lines.Add(type + "\t" + Escape(kv.Key) + "\t" + Escape(text));
			}
			File.WriteAllLines(Path, lines);
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n"); }

		static string Unescape(string s)
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] == '\\' && i + 1 < s.Length)
				{
					char c = s[++i];
					sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c);
				}
				else
					sb.Append(s[i]);
			}
			return sb.ToString();
		}

		static T Get<T>(string key, T defaultValue) { return Values.TryGetValue(key, out object v) && v is T t ? t : defaultValue; }

		public static void SetInt(string key, int value) { Values[key] = value; }
		public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
		public static void SetFloat(string key, float value) { Values[key] = value; }
		public static float GetFloat(string key, float defaultValue = 0) { return Get(key, defaultValue); }
		public static void SetString(string key, string value) { Values[key] = value; }
		public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { Values.Remove(key); }
	}
}
