// Stand-in for UnityEngine.Resources and TextAsset (Unity engine): text files under Resources/, prefabs from the host's builders, blank art.
using System;
using System.IO;
using System.Linq;
using HeadlessUnity;

namespace UnityEngine {

	public class TextAsset : Object {
		readonly string content;
		public TextAsset(string text) { content = text; }
		public string text { get { return content; } }
	}

	public class ResourceRequest : AsyncOperation {
		public Object asset { get; internal set; }
	}

	public static class Resources {
		static string Folder { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

		/// <summary>A TextAsset for a file Resources/path.*, else the prefab a builder registered for the path, else null.</summary>
		public static Object Load(string path) {
			string dir = Path.GetDirectoryName(Path.Combine(Folder, path));
			string file = Path.GetFileName(path);
			if (Directory.Exists(dir)) {
				string found = Directory.GetFiles(dir, file + ".*").OrderBy(f => f).FirstOrDefault();
				if (found != null) return new TextAsset(File.ReadAllText(found)) { name = file };
			}
			return Host.LoadPrefab(path);
		}

		/// <summary>As Load; art is not shipped, so a sound, texture, sprite, mesh or material asked by its type is a blank one.</summary>
		public static Object Load(string path, Type type) {
			Object o = Load(path);
			if (o != null && type.IsInstanceOfType(o)) return o;
			if (o == null && !typeof(Component).IsAssignableFrom(type) && type != typeof(GameObject) && type != typeof(TextAsset) && !type.IsAbstract) {
				Object blank = (Object)Activator.CreateInstance(type, true);
				blank.name = Path.GetFileName(path);
				return blank;
			}
			GameObject go = o as GameObject;
			return go != null && typeof(Component).IsAssignableFrom(type) ? go.GetComponent(type) : null;
		}
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
		public static ResourceRequest LoadAsync(string path, Type type) { return new ResourceRequest { asset = Load(path, type) }; }
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
	}
}
