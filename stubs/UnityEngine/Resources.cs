// Stand-in for UnityEngine's Resources: TextAssets from files under the project's Resources folder, prefabs and sprites from EngineHost.
using System;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public static class Resources {
		static readonly string[] EXTENSIONS = { ".bytes", ".txt", ".json" };

		public static T Load<T>(string path) where T : Object {
			if (typeof(T) == typeof(GameObject)) { GameObject g; return EngineHost.Prefabs.TryGetValue(path, out g) ? (T)(Object)g : null; }
			if (typeof(T) == typeof(Sprite)) { Sprite s; return EngineHost.Sprites.TryGetValue(path, out s) ? (T)(Object)s : null; }
			if (typeof(T) != typeof(TextAsset)) return null;
			string root = Root();
			if (root == null) return null;
			string full = Path.Combine(root, path), dir = Path.GetDirectoryName(full);
			if (!Directory.Exists(dir)) return null;
			// Any extension, .bytes first, then .txt and .json.
			string file = Directory.GetFiles(dir, Path.GetFileName(full) + ".*").Where(f => !f.EndsWith(".meta") && Path.GetFileNameWithoutExtension(f) == Path.GetFileName(full))
				.OrderBy(f => { int i = Array.IndexOf(EXTENSIONS, Path.GetExtension(f)); return i < 0 ? EXTENSIONS.Length : i; }).FirstOrDefault();
			return file == null ? null : (T)(Object)new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileName(full) };
		}

		// RESOURCES_PATH, else src/Resources found by walking up from the program's folder or the current folder.
		static string Root() {
			string env = Environment.GetEnvironmentVariable("RESOURCES_PATH");
			if (!string.IsNullOrEmpty(env)) return env;
			foreach (string start in new[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory() })
				for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent) {
					string p = Path.Combine(d.FullName, "src", "Resources");
					if (Directory.Exists(p)) return p;
				}
			return null;
		}
	}
}
