// Stand-in for the Unity engine: SceneManager and Scene; scenes are built by what the start registered.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single = 0, Additive = 1 }

	public struct Scene
	{
		internal int m_Index;
		internal string m_Name;
		public int buildIndex { get { return m_Index; } }
		public string name { get { return m_Name; } }
		/// <summary>
		/// A fixed folder plus the name; Unity gives the scene asset's real path.
		/// </summary>
		public string path { get { return "Assets/Scenes/" + m_Name + ".unity"; } }
		public bool IsValid() { return m_Name != null; }
		/// <summary>
		/// Returns every root object that is not kept across loads, whichever Scene value it is
		/// called on; Unity returns only that scene's roots.
		/// </summary>
		public GameObject[] GetRootGameObjects() { return EngineHost.SceneObjects().Where(g => g.m_Transform.m_Parent == null && !g.m_DontDestroy).ToArray(); }
		public static bool operator ==(Scene a, Scene b) { return a.m_Index == b.m_Index && a.m_Name == b.m_Name; }
		public static bool operator !=(Scene a, Scene b) { return !(a == b); }
		public override bool Equals(object o) { return o is Scene && this == (Scene)o; }
		public override int GetHashCode() { return m_Index; }
	}

	public static class SceneManager
	{
		class Entry { public int Index; public string Name; public Action Build; }
		static readonly List<Entry> s_Scenes = new List<Entry>();
		static Scene s_Active = new Scene { m_Index = -1, m_Name = null };
		public static event Action<Scene, LoadSceneMode> sceneLoaded;
		public static event Action<Scene> sceneUnloaded;
		public static event Action<Scene, Scene> activeSceneChanged;

		internal static void Clear() { s_Loading = false; s_Scenes.Clear(); s_Active = new Scene { m_Index = -1 }; sceneLoaded = null; sceneUnloaded = null; activeSceneChanged = null; }
		internal static void Register(int index, string name, Action build)
		{
			s_Scenes.RemoveAll(e => e.Index == index);
			s_Scenes.Add(new Entry { Index = index, Name = name, Build = build });
		}
		public static Scene GetActiveScene() { return s_Active; }

		static Entry Lookup(int index) { return s_Scenes.FirstOrDefault(e => e.Index == index); }
		static Entry Lookup(string name) { return s_Scenes.FirstOrDefault(e => e.Name == name || (name != null && name.EndsWith("/" + e.Name + ".unity"))); }
		static bool Known(Entry e, object id)
		{
			if (e != null) return true;
			Console.Error.WriteLine("Scene '" + id + "' couldn't be loaded because it has not been added to the build settings.");
			return false;
		}

		public static void LoadScene(int sceneBuildIndex) { LoadScene(sceneBuildIndex, LoadSceneMode.Single); }
		public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }
		public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode) { Load(Lookup(sceneBuildIndex), sceneBuildIndex, mode); }
		public static void LoadScene(string sceneName, LoadSceneMode mode) { Load(Lookup(sceneName), sceneName, mode); }
		static void Load(Entry e, object id, LoadSceneMode mode)
		{
			if (!Known(e, id)) return;
			// The first scene loads at once; later ones at the end of the current (or next) frame, as in the engine,
			// so that a button handler that loads a scene finishes on the old one.
			if (!EngineHost.InFrame && !s_Loading && s_Active.m_Name == null) Activate(e, mode);
			else EngineHost.AddPendingOp(() => { Activate(e, mode); return true; });
		}
		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { return LoadSceneAsync(sceneBuildIndex, LoadSceneMode.Single); }
		public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(sceneName, LoadSceneMode.Single); }
		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode) { return LoadAsync(Lookup(sceneBuildIndex), sceneBuildIndex, mode); }
		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) { return LoadAsync(Lookup(sceneName), sceneName, mode); }
		/// <summary>Progress reaches 0.9 after a frame; the switch happens on a later frame once allowSceneActivation is true.</summary>
		static AsyncOperation LoadAsync(Entry e, object id, LoadSceneMode mode)
		{
			if (!Known(e, id)) return null;
			AsyncOperation op = new AsyncOperation();
			int frames = 0;
			EngineHost.AddPendingOp(() =>
			{
				frames++;
				op.m_Progress = Math.Min(0.9f, frames * 0.45f);
				if (frames < 2 || !op.allowSceneActivation) return false;
				Activate(e, mode);
				op.Complete();
				return true;
			});
			return op;
		}
		static bool s_Loading;
		static void Activate(Entry e, LoadSceneMode mode)
		{
			bool outer = !s_Loading;
			s_Loading = true;
			try { DoActivate(e, mode); }
			finally { if (outer) s_Loading = false; }
		}
		static void DoActivate(Entry e, LoadSceneMode mode)
		{
			Scene old = s_Active;
			if (mode == LoadSceneMode.Single)
			{
				foreach (GameObject g in EngineHost.SceneObjects().ToArray())
					if (!g.m_Destroyed && g.m_Transform.m_Parent == null && !g.m_DontDestroy) EngineHost.DestroyNow(g);
				if (old.m_Name != null && sceneUnloaded != null) sceneUnloaded(old);
			}
			s_Active = new Scene { m_Index = e.Index, m_Name = e.Name };
			EngineHost.BeginDefer();
			try { if (e.Build != null) e.Build(); }
			catch (Exception ex) { EngineHost.ReportException("Scene " + e.Name, "build", ex); }
			finally { EngineHost.EndDefer(); }
			if (activeSceneChanged != null && mode == LoadSceneMode.Single) activeSceneChanged(old, s_Active);
			if (sceneLoaded != null) sceneLoaded(s_Active, mode);
		}
	}
}
