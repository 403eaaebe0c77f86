// Stand-in for UnityEngine's Resources: TextAssets from files under the project's src/Resources folder, prefabs, sprites and audio clips from EngineHost.
using System;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public static class Resources {
		public static T Load<T>(string path) where T : Object {
			if (typeof(T) == typeof(GameObject)) { GameObject g; return EngineHost.Prefabs.TryGetValue(path, out g) ? (T)(Object)g : null; }
			if (typeof(T) == typeof(Sprite)) { Sprite s; return EngineHost.Sprites.TryGetValue(path, out s) ? (T)(Object)s : null; }
			if (typeof(T) == typeof(AudioClip)) { AudioClip c; return EngineHost.Clips.TryGetValue(path, out c) ? (T)(Object)c : null; }
			if (typeof(T) != typeof(TextAsset)) return null;
			string root = Root();
			if (root == null) return null;
			string full = Path.Combine(root, path), dir = Path.GetDirectoryName(full);
			if (!Directory.Exists(dir)) return null;
			// Any extension, as Unity's asset names leave it out.
			string file = Directory.GetFiles(dir, Path.GetFileName(full) + ".*").FirstOrDefault();
			return file == null ? null : (T)(Object)new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileName(full) };
		}

		// src/Resources, found by walking up from the program's folder or the current folder.
		static string Root() {
			foreach (string start in new[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory() })
				for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent) {
					string p = Path.Combine(d.FullName, "src", "Resources");
					if (Directory.Exists(p)) return p;
				}
			return null;
		}
	}
}
