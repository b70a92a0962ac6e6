// Stand-in for the Unity engine: Resources (text files from the Resources folder, registered prefabs, placeholders) and TextAsset.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		readonly byte[] m_Bytes;
		public TextAsset() : this("") { }
		public TextAsset(string text) { m_Bytes = Encoding.UTF8.GetBytes(text ?? ""); }
		internal TextAsset(byte[] bytes, string name) { m_Bytes = bytes; m_Name = name; }
		public string text
		{
			get
			{
				int skip = m_Bytes.Length >= 3 && m_Bytes[0] == 0xEF && m_Bytes[1] == 0xBB && m_Bytes[2] == 0xBF ? 3 : 0;
				return Encoding.UTF8.GetString(m_Bytes, skip, m_Bytes.Length - skip);
			}
		}
		public byte[] bytes { get { return m_Bytes; } }
		public override string ToString() { return text; }
	}

	public static class Resources
	{
		static readonly Dictionary<string, Func<GameObject>> s_PrefabBuilders = new Dictionary<string, Func<GameObject>>(StringComparer.OrdinalIgnoreCase);
		static readonly Dictionary<string, Object> s_Loaded = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);
		static readonly string[] s_TextExtensions = { ".json", ".txt", ".bytes", ".xml", ".csv", ".html", ".htm", ".yaml", "" };

		internal static void Clear() { s_PrefabBuilders.Clear(); s_Loaded.Clear(); }
		static string Norm(string path) { return (path ?? "").Replace('\\', '/').Trim('/'); }
		internal static void RegisterPrefab(string path, Func<GameObject> build) { path = Norm(path); s_PrefabBuilders[path] = build; s_Loaded.Remove("go:" + path); }
		internal static IEnumerable<Object> LoadedAssets(Type type) { return s_Loaded.Values.Where(o => !Object.IsNull(o) && !(o is GameObject) && type.IsInstanceOfType(o)); }

		static GameObject Prefab(string path)
		{
			Func<GameObject> build;
			if (!s_PrefabBuilders.TryGetValue(path, out build)) return null;
			Object o;
			if (s_Loaded.TryGetValue("go:" + path, out o) && !Object.IsNull(o)) return (GameObject)o;
			GameObject g = EngineHost.BuildAsset(build);
			if (g != null && string.IsNullOrEmpty(g.m_Name)) g.m_Name = Path.GetFileName(path);
			s_Loaded["go:" + path] = g;
			return g;
		}
		static TextAsset Text(string path)
		{
			Object o;
			if (s_Loaded.TryGetValue("text:" + path, out o) && !Object.IsNull(o)) return (TextAsset)o;
			foreach (string ext in s_TextExtensions)
			{
				string f = Path.Combine(EngineHost.ResourcesFolder, path + ext);
				if (File.Exists(f))
				{
					TextAsset t = new TextAsset(File.ReadAllBytes(f), Path.GetFileName(path));
					s_Loaded["text:" + path] = t;
					return t;
				}
			}
			return null;
		}
		/// <summary>What the path gives for the type: registered prefab, text file, else a placeholder.</summary>
		static Object Find(string path, Type type, bool placeholder)
		{
			if (type == typeof(GameObject) || type == typeof(Object) || typeof(Component).IsAssignableFrom(type) || type.IsInterface)
			{
				GameObject g = Prefab(path);
				if (g != null) return type.IsInstanceOfType(g) ? (Object)g : g.GetComponent(type);
			}
			if (type == typeof(TextAsset) || type == typeof(Object))
			{
				TextAsset t = Text(path);
				if (t != null || type == typeof(TextAsset)) return t;
			}
			return placeholder ? Placeholder(path, type) : null;
		}
		static Object Placeholder(string path, Type type)
		{
			string key = "blank:" + type.FullName + ":" + path;
			Object o;
			if (s_Loaded.TryGetValue(key, out o) && !Object.IsNull(o)) return o;
			string name = Path.GetFileName(path);
			if (type == typeof(GameObject) || type == typeof(Object) || typeof(Component).IsAssignableFrom(type))
			{
				if (type.IsAbstract && type != typeof(Object)) return null;
				GameObject g = EngineHost.BuildAsset(() => new GameObject(name));
				if (typeof(Component).IsAssignableFrom(type) && !typeof(Transform).IsAssignableFrom(type)) g.AddComponent(type);
				o = type == typeof(GameObject) || type == typeof(Object) ? (Object)g : g.GetComponent(type);
			}
			else if (typeof(ScriptableObject).IsAssignableFrom(type) && !type.IsAbstract) o = ScriptableObject.CreateInstance(type);
			else if (!type.IsAbstract && type.GetConstructor(Type.EmptyTypes) != null) o = (Object)Activator.CreateInstance(type);
			else return null;
			o.m_Name = name;
			s_Loaded[key] = o;
			return o;
		}

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
		/// <summary>
		/// A path that matches nothing yields a cached placeholder object where the type allows
		/// one, whereas Unity's Resources.Load returns null.
		/// </summary>
		public static Object Load(string path, Type systemTypeInstance) { return Find(Norm(path), systemTypeInstance, true); }
		public static ResourceRequest LoadAsync(string path) { return LoadAsync(path, typeof(Object)); }
		public static ResourceRequest LoadAsync<T>(string path) where T : Object { return LoadAsync(path, typeof(T)); }
		public static ResourceRequest LoadAsync(string path, Type type)
		{
			ResourceRequest r = new ResourceRequest();
			return AsyncOperation.NextFrame(r, () => r.m_Asset = Load(path, type));
		}

		/// <summary>Everything under the folder (subfolders included) that is of the type; empty when nothing is there.</summary>
		public static Object[] LoadAll(string path) { return LoadAll(path, typeof(Object)); }
		public static T[] LoadAll<T>(string path) where T : Object { return LoadAll(path, typeof(T)).Cast<T>().ToArray(); }
		public static Object[] LoadAll(string path, Type type)
		{
			string dir = Norm(path);
			Func<string, bool> under = p => dir.Length == 0 || p.StartsWith(dir + "/", StringComparison.OrdinalIgnoreCase) || p.Equals(dir, StringComparison.OrdinalIgnoreCase);
			List<Object> r = new List<Object>();
			if (type == typeof(GameObject) || type == typeof(Object) || typeof(Component).IsAssignableFrom(type) || type.IsInterface)
				foreach (string p in s_PrefabBuilders.Keys.Where(under).OrderBy(p => p, StringComparer.Ordinal).ToArray())
				{
					GameObject g = Prefab(p);
					Object o = g == null ? null : type.IsInstanceOfType(g) ? (Object)g : g.GetComponent(type);
					if (o != null) r.Add(o);
				}
			if (type == typeof(TextAsset) || type == typeof(Object))
			{
				string full = Path.Combine(EngineHost.ResourcesFolder, dir);
				if (Directory.Exists(full))
					foreach (string f in Directory.GetFiles(full, "*", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal))
					{
						if (f.EndsWith(".meta")) continue;
						string rel = Path.GetRelativePath(EngineHost.ResourcesFolder, f).Replace('\\', '/');
						string noExt = Path.ChangeExtension(rel, null);
						TextAsset t = Text(noExt);
						if (t != null && !r.Contains(t)) r.Add(t);
					}
			}
			return r.ToArray();
		}
		public static T[] FindObjectsOfTypeAll<T>() where T : Object { return FindObjectsOfTypeAll(typeof(T)).Cast<T>().ToArray(); }
		public static Object[] FindObjectsOfTypeAll(Type type) { return EngineHost.FindAll(type).Distinct().ToArray(); }
		/// <summary>
		/// Empty here; Unity unloads the asset from memory.
		/// </summary>
		public static void UnloadAsset(Object assetToUnload) { }
		public static AsyncOperation UnloadUnusedAssets() { return AsyncOperation.NextFrame(new AsyncOperation()); }
	}
}
