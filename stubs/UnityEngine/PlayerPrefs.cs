// Stand-in for UnityEngine's PlayerPrefs: ints and strings by key, written to a JSON file at every change (PLAYERPREFS_PATH, else ~/.playerprefs.json).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine {
	public static class PlayerPrefs {
		static Dictionary<string, string> _data;
		static string _path;

		static string FilePath() {
			string p = Environment.GetEnvironmentVariable("PLAYERPREFS_PATH");
			if (!string.IsNullOrEmpty(p)) return p;
			string home = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
			return Path.Combine(string.IsNullOrEmpty(home) ? Directory.GetCurrentDirectory() : home, ".playerprefs.json");
		}

		// Values are kept as "i:123" or "s:text", so an int key does not read as a string.
		static Dictionary<string, string> Data() {
			string p = FilePath();
			if (_data == null || p != _path) {
				_path = p;
				_data = File.Exists(p) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(p)) : new Dictionary<string, string>();
			}
			return _data;
		}

		static string Get(string key, string prefix) {
			string v;
			return Data().TryGetValue(key, out v) && v.StartsWith(prefix) ? v.Substring(2) : null;
		}

		static void Set(string key, string value) {
			Data()[key] = value;
			Save();
		}

		public static int GetInt(string key, int defaultValue = 0) { string v = Get(key, "i:"); return v == null ? defaultValue : int.Parse(v); }
		public static void SetInt(string key, int value) { Set(key, "i:" + value); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, "s:") ?? defaultValue; }
		public static void SetString(string key, string value) { Set(key, "s:" + value); }
		public static void Save() { string json = JsonSerializer.Serialize(Data()); File.WriteAllText(_path, json); }
	}
}
