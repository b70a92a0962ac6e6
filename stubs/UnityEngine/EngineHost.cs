// Stand-in for the Unity engine: the host's side (frame loop, object registry, lifecycle messages, cloning, scenes, keys).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	/// <summary>
	/// What the engine player does around the scripts: runs frames, keeps the objects, calls the scripts' messages,
	/// builds scenes and prefabs that the start registered. Used by Player/ and the tests only.
	/// </summary>
	public static class EngineHost
	{
		#region Settings
		static string s_PersistentDataPath;
		public static string ResourcesFolder { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");
		public static string PersistentDataPath
		{
			get
			{
				if (s_PersistentDataPath == null)
				{
					string env = Environment.GetEnvironmentVariable("ELTANIX_DATA_DIR");
					s_PersistentDataPath = string.IsNullOrEmpty(env) ? Path.Combine(Directory.GetCurrentDirectory(), "PlayerData") : env;
				}
				return s_PersistentDataPath;
			}
			set { s_PersistentDataPath = value; PlayerPrefs.ClearCache(); }
		}
		/// <summary>Length of one frame in seconds (Time.deltaTime before timeScale).</summary>
		public static float FrameTime { get; set; } = 1f / 30f;
		#endregion

		#region Registries
		static readonly List<GameObject> s_Objects = new List<GameObject>();
		static readonly List<GameObject> s_AssetObjects = new List<GameObject>();
		static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
		static readonly List<ScriptableObject> s_Scriptables = new List<ScriptableObject>();
		static readonly List<KeyValuePair<Object, float>> s_DestroyQueue = new List<KeyValuePair<Object, float>>();
		static readonly List<GameObject> s_Deferred = new List<GameObject>();
		static readonly List<Func<bool>> s_PendingOps = new List<Func<bool>>();
		static int s_DeferDepth, s_AssetDepth;
		static bool s_InFrame;
		public static readonly List<string> LastExceptions = new List<string>();
		public static int ExceptionCount { get; private set; }
		public static bool InFrame { get { return s_InFrame; } }

		internal static void Register(GameObject g) { s_Objects.Add(g); }
		internal static void TrackAsset(GameObject g) { s_AssetObjects.Add(g); }
		internal static void RegisterScriptable(ScriptableObject so) { s_Scriptables.Add(so); }
		internal static IEnumerable<GameObject> SceneObjects() { return s_Objects.ToArray().Where(g => !g.m_Destroyed); }
		public static IEnumerable<GameObject> AllSceneObjects() { return SceneObjects(); }
		internal static IEnumerable<MonoBehaviour> Behaviours() { return s_Behaviours.ToArray(); }
		internal static IEnumerable<Object> FindObjects(Type type, bool firstOnly)
		{
			if (type == typeof(GameObject)) return SceneObjects().Where(g => g.activeInHierarchy);
			IEnumerable<Object> comps = SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.m_Components.ToArray()).Where(c => !c.m_Destroyed && type.IsInstanceOfType(c));
			IEnumerable<Object> sos = s_Scriptables.ToArray().Where(s => !s.m_Destroyed && type.IsInstanceOfType(s));
			return comps.Concat(sos);
		}
		internal static IEnumerable<Object> FindAll(Type type)
		{
			IEnumerable<GameObject> gos = SceneObjects().Concat(s_AssetObjects.Where(g => !g.m_Destroyed));
			IEnumerable<Object> r = type.IsAssignableFrom(typeof(GameObject)) ? gos.Cast<Object>() : Enumerable.Empty<Object>();
			r = r.Concat(gos.SelectMany(g => g.m_Components.ToArray()).Where(c => !c.m_Destroyed && type.IsInstanceOfType(c)));
			return r.Concat(s_Scriptables.ToArray().Where(s => !s.m_Destroyed && type.IsInstanceOfType(s))).Concat(Resources.LoadedAssets(type));
		}
		#endregion

		#region Assets, scenes and keys (the start's part)
		/// <summary>Runs build so that every object it makes is an asset: outside the scene, no messages, not found by Find.</summary>
		public static GameObject BuildAsset(Func<GameObject> build)
		{
			s_AssetDepth++;
			try { return build(); }
			finally { s_AssetDepth--; }
		}
		public static bool BuildingAsset { get { return s_AssetDepth > 0; } }
		public static void RegisterPrefab(string resourcePath, Func<GameObject> build) { Resources.RegisterPrefab(resourcePath, build); }
		public static void RegisterScene(int buildIndex, string name, Action build) { SceneManager.Register(buildIndex, name, build); }
		public static void PressKey(KeyCode k) { Input.Press(k); }

		/// <summary>Destroys every object, forgets registrations, timers, pending work and the loaded PlayerPrefs.</summary>
		public static void Reset()
		{
			foreach (GameObject g in s_Objects.ToArray()) if (!g.m_Destroyed && g.m_Transform.m_Parent == null) DestroyNow(g);
			// What the scripts made while being destroyed, the assets and the scriptable objects go too (silently).
			foreach (GameObject g in s_Objects.Concat(s_AssetObjects).ToArray())
			{
				g.m_Destroyed = true;
				foreach (Component c in g.m_Components) c.m_Destroyed = true;
			}
			foreach (ScriptableObject so in s_Scriptables) so.m_Destroyed = true;
			foreach (Object o in Resources.LoadedAssets(typeof(Object))) o.m_Destroyed = true;
			s_Objects.Clear(); s_AssetObjects.Clear(); s_Behaviours.Clear(); s_Scriptables.Clear();
			s_DestroyQueue.Clear(); s_Deferred.Clear(); s_PendingOps.Clear();
			s_DeferDepth = s_AssetDepth = 0; s_InFrame = false;
			Coroutines.Clear(); Resources.Clear(); SceneManager.Clear(); Physics.Clear(); Input.Clear(); Time.Clear(); PlayerPrefs.ClearCache();
			LastExceptions.Clear(); ExceptionCount = 0;
		}
		#endregion

		#region Frames
		public static void RunFrames(int n) { for (int i = 0; i < n; i++) Step(); }
		public static void Run(float seconds)
		{
			// Every frame here lasts exactly FrameTime, unlike the player's varying frame times.
			// For example, 1 second at the default 1/30 gives ceil(30 - 1e-4) = 30 frames. The
			// small subtraction keeps float error in the division from adding a 31st frame.
			int n = Math.Max(1, (int)Math.Ceiling(seconds / FrameTime - 1e-4));
			RunFrames(n);
		}
		/// <summary>One frame: keys, Start, FixedUpdate, physics, Update, coroutines, LateUpdate, end of frame, destroys, scene loads, time.</summary>
		public static void Step()
		{
			if (s_InFrame) return;
			s_InFrame = true;
			try
			{
				WWW.Pace();
				Input.BeginFrame();
				foreach (MonoBehaviour mb in Behaviours())
					if (!mb.m_Started && mb.m_Awoken && mb.isActiveAndEnabled)
					{
						mb.m_Started = true;
						IEnumerator e = CallMessage(mb, "Start") as IEnumerator;
						if (e != null && mb.isActiveAndEnabled) mb.StartCoroutine(e);
					}
				// FixedUpdate runs exactly once per frame here. Unity runs it zero or several
				// times per frame, depending on how much fixed timestep has elapsed.
				Broadcast("FixedUpdate");
				Physics.Simulate();
				Broadcast("Update");
				Coroutines.Resume(Coroutines.Phase.Normal);
				Broadcast("LateUpdate");
				Coroutines.Resume(Coroutines.Phase.EndOfFrame);
				// Queued destroys are carried out after the end-of-frame coroutines. Unity carries
				// them out before rendering, so a WaitForEndOfFrame coroutine there already finds
				// those objects gone.
				ProcessDestroyQueue();
				foreach (Func<bool> op in s_PendingOps.ToArray())
					if (SafeTick(op)) s_PendingOps.Remove(op);
				s_Objects.RemoveAll(g => g.m_Destroyed);
				s_Behaviours.RemoveAll(b => b.m_Destroyed);
				s_Scriptables.RemoveAll(s => s.m_Destroyed);
			}
			finally
			{
				s_InFrame = false;
				Time.Advance();
			}
		}
		static bool SafeTick(Func<bool> op)
		{
			try { return op(); }
			catch (Exception e) { ReportException("AsyncOperation", "update", e); return true; }
		}
		internal static void AddPendingOp(Func<bool> op) { s_PendingOps.Add(op); }
		static void Broadcast(string message)
		{
			foreach (MonoBehaviour mb in Behaviours())
				if (mb.m_Started && mb.isActiveAndEnabled && FindMethod(mb.GetType(), message, 0) != null) CallMessage(mb, message);
		}
		/// <summary>OnApplicationQuit to every script, as the player does when the application ends.</summary>
		public static void Quit()
		{
			foreach (MonoBehaviour mb in Behaviours()) if (!mb.m_Destroyed && mb.m_Awoken) CallMessage(mb, "OnApplicationQuit");
		}
		#endregion

		#region Messages
		static readonly Dictionary<(Type, string, int), MethodInfo> s_Methods = new Dictionary<(Type, string, int), MethodInfo>();
		const BindingFlags kAll = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		internal static MethodInfo FindMethod(Type type, string name, int argc)
		{
			var key = (type, name, argc);
			MethodInfo found;
			if (s_Methods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && t.Assembly != typeof(Object).Assembly && t != typeof(object) && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(kAll))
					if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length == argc) { found = m; break; }
			return s_Methods[key] = found;
		}
		/// <summary>Calls an engine message (any access level, base classes included); exceptions are reported, not thrown.</summary>
		internal static object CallMessage(object target, string name, params object[] args)
		{
			MethodInfo m = FindMethod(target.GetType(), name, args.Length);
			if (m == null && args.Length == 1) { m = FindMethod(target.GetType(), name, 0); args = new object[0]; }
			if (m == null) return null;
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { ReportException(target.GetType().Name, name, e.InnerException ?? e); }
			catch (ArgumentException e) { ReportException(target.GetType().Name, name, e); }
			return null;
		}
		internal static object CallMethod(object target, string name, object[] args, bool report)
		{
			MethodInfo m = FindMethod(target.GetType(), name, args.Length);
			if (m == null) { Debug.LogError("Trying to Invoke method: " + target.GetType().Name + "." + name + " couldn't be called."); return null; }
			return CallMessage(target, name, args);
		}
		internal static bool SendToObject(GameObject go, string name, object arg)
		{
			bool any = false;
			foreach (Component c in go.m_Components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.m_Destroyed) continue;
				Type t = mb.GetType();
				if (FindMethod(t, name, 1) != null) { any = true; CallMessage(mb, name, arg); }
				else if (FindMethod(t, name, 0) != null) { any = true; CallMessage(mb, name); }
			}
			return any;
		}
		internal static void ReportException(string type, string message, Exception e)
		{
			string s = "Exception in " + type + "." + message + ": " + e;
			Console.Error.WriteLine(s);
			ExceptionCount++;
			LastExceptions.Add(s);
			if (LastExceptions.Count > 200) LastExceptions.RemoveAt(0);
		}
		#endregion

		#region Lifecycle
		internal static Component AddComponent(GameObject go, Type type)
		{
			if (go == null || go.m_Destroyed || type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract)
			{
				Debug.LogError("AddComponent: cannot add " + type);
				return null;
			}
			if (typeof(Transform).IsAssignableFrom(type))
			{
				if (type == typeof(RectTransform)) EnsureRectTransform(go);
				return go.m_Transform;
			}
			if (typeof(EventSystems.UIBehaviour).IsAssignableFrom(type) || typeof(Canvas).IsAssignableFrom(type)) EnsureRectTransform(go);
			foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type t in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
					if (t != null && go.GetComponent(t) == null) AddComponent(go, t);
			Component c = (Component)Activator.CreateInstance(type, true);
			go.Attach(c);
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && !go.m_IsAsset)
			{
				s_Behaviours.Add(mb);
				if (go.activeInHierarchy)
				{
					if (s_DeferDepth > 0) s_Deferred.Add(go);
					else ActivateBehaviour(mb);
				}
			}
			return c;
		}
		internal static void EnsureRectTransform(GameObject go)
		{
			Transform old = go.m_Transform;
			if (old is RectTransform) return;
			RectTransform rt = new RectTransform();
			rt.m_LocalPosition = old.m_LocalPosition; rt.m_LocalRotation = old.m_LocalRotation; rt.m_LocalScale = old.m_LocalScale;
			rt.m_Parent = old.m_Parent; rt.m_Children = old.m_Children;
			if (old.m_Parent != null) old.m_Parent.m_Children[old.m_Parent.m_Children.IndexOf(old)] = rt;
			foreach (Transform c in rt.m_Children) c.m_Parent = rt;
			rt.m_GameObject = go;
			go.m_Components[go.m_Components.IndexOf(old)] = rt;
			go.m_Transform = rt;
			old.m_Destroyed = true;
		}
		static void ActivateBehaviour(MonoBehaviour mb)
		{
			GameObject g = mb.m_GameObject;
			if (mb.m_Destroyed || !g.activeInHierarchy) return;
			if (!mb.m_Awoken)
			{
				mb.m_Awoken = true;
				CallMessage(mb, "Awake");
			}
			if (mb.m_Enabled && !mb.m_EnableCalled && !mb.m_Destroyed && g.activeInHierarchy)
			{
				mb.m_EnableCalled = true;
				CallMessage(mb, "OnEnable");
			}
		}
		static void ActivateComponents(GameObject g)
		{
			foreach (Component c in g.m_Components.ToArray())
			{
				if (c is MonoBehaviour) ActivateBehaviour((MonoBehaviour)c);
				else if (!c.m_Destroyed && g.activeInHierarchy) c.OnActivated();
			}
		}
		static void DeactivateBehaviour(MonoBehaviour mb)
		{
			if (mb.m_EnableCalled)
			{
				mb.m_EnableCalled = false;
				CallMessage(mb, "OnDisable");
			}
		}
		static List<GameObject> ActiveSubtree(GameObject g)
		{
			List<GameObject> l = new List<GameObject>();
			Collect(g, l, false);
			return l;
		}
		static void Collect(GameObject g, List<GameObject> l, bool all)
		{
			l.Add(g);
			foreach (Transform c in g.m_Transform.m_Children) if (all || c.m_GameObject.m_ActiveSelf) Collect(c.m_GameObject, l, all);
		}
		/// <summary>The object's activeInHierarchy changed: Awake/OnEnable or OnDisable down the hierarchy.</summary>
		internal static void ActivationChanged(GameObject go, bool nowActive)
		{
			if (go.m_IsAsset) return;
			foreach (GameObject g in ActiveSubtree(go))
			{
				if (nowActive)
				{
					if (s_DeferDepth > 0) { s_Deferred.Add(g); continue; }
					ActivateComponents(g);
				}
				else
				{
					foreach (Component c in g.m_Components.ToArray())
						if (c is MonoBehaviour) { DeactivateBehaviour((MonoBehaviour)c); Coroutines.StopAll((MonoBehaviour)c); }
				}
			}
		}
		internal static void EnabledChanged(MonoBehaviour mb)
		{
			GameObject g = mb.m_GameObject;
			if (g == null || g.m_IsAsset || mb.m_Destroyed || !mb.m_Awoken || !g.activeInHierarchy) return;
			if (mb.m_Enabled) ActivateBehaviour(mb);
			else DeactivateBehaviour(mb);
		}
		/// <summary>Inside a scene build, Awake/OnEnable wait until the whole scene exists (as when a scene loads).</summary>
		internal static void BeginDefer() { s_DeferDepth++; }
		internal static void EndDefer()
		{
			if (--s_DeferDepth > 0) return;
			while (s_Deferred.Count > 0)
			{
				GameObject[] list = s_Deferred.Distinct().ToArray();
				s_Deferred.Clear();
				foreach (GameObject g in list)
					if (!g.m_Destroyed && g.activeInHierarchy)
						ActivateComponents(g);
			}
		}
		#endregion

		#region Destroy
		internal static void QueueDestroy(Object obj, float t) { s_DestroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }
		static void ProcessDestroyQueue()
		{
			if (s_DestroyQueue.Count == 0) return;
			var due = s_DestroyQueue.Where(p => p.Value <= Time.time + 1e-6f).ToList();
			foreach (var p in due) s_DestroyQueue.Remove(p);
			foreach (var p in due) if (!p.Key.m_Destroyed) DestroyNow(p.Key);
		}
		internal static void DestroyNow(Object o)
		{
			if (o.m_Destroyed) return;
			GameObject g = o as GameObject;
			if (g != null)
			{
				List<GameObject> all = new List<GameObject>();
				Collect(g, all, true);
				if (!g.m_IsAsset)
				{
					foreach (GameObject x in all)
						if (x.activeInHierarchy)
							foreach (Component c in x.m_Components.ToArray()) if (c is MonoBehaviour) DeactivateBehaviour((MonoBehaviour)c);
					foreach (GameObject x in all)
						foreach (Component c in x.m_Components.ToArray())
						{
							MonoBehaviour mb = c as MonoBehaviour;
							if (mb != null && mb.m_Awoken && !mb.m_Destroyed) CallMessage(mb, "OnDestroy");
						}
				}
				if (g.m_Transform.m_Parent != null) g.m_Transform.m_Parent.m_Children.Remove(g.m_Transform);
				foreach (GameObject x in all)
				{
					x.m_Destroyed = true;
					foreach (Component c in x.m_Components)
					{
						c.m_Destroyed = true;
						if (c is MonoBehaviour) Coroutines.Forget((MonoBehaviour)c);
					}
				}
				return;
			}
			if (o is Transform) { Debug.LogError("Can't destroy Transform component of '" + o.name + "'."); return; }
			Component comp = o as Component;
			if (comp != null)
			{
				MonoBehaviour mb = comp as MonoBehaviour;
				if (mb != null && !comp.m_GameObject.m_IsAsset)
				{
					DeactivateBehaviour(mb);
					if (mb.m_Awoken) CallMessage(mb, "OnDestroy");
					Coroutines.Forget(mb);
				}
				comp.m_GameObject.m_Components.Remove(comp);
				comp.m_Destroyed = true;
				return;
			}
			if (o is ScriptableObject) CallMessage(o, "OnDestroy");
			o.m_Destroyed = true;
		}
		#endregion

		#region Instantiate
		internal static Object CloneObject(Object original, Transform parent, bool setPose, Vector3 pos, Quaternion rot, bool worldSpace)
		{
			if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			if (parent != null && parent.m_Destroyed) parent = null;
			GameObject src = original as GameObject ?? (original is Component ? ((Component)original).m_GameObject : null);
			if (src == null)
			{
				Object copy;
				if (original is ScriptableObject)
				{
					copy = (Object)Activator.CreateInstance(original.GetType(), true);
					CopyFields(original, copy, new Dictionary<object, object>(ReferenceEqualityComparer.Instance));
				}
				else copy = original.CloneAsset();
				copy.m_Name = original.name + "(Clone)";
				return copy;
			}
			bool asAsset = BuildingAsset || (parent != null && parent.m_GameObject.m_IsAsset);
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject root = CloneTree(src, map, asAsset);
			foreach (var p in map.ToArray())
			{
				Component from = p.Key as Component;
				if (from == null || from is Transform) continue;
				CopyFields(from, (Object)p.Value, map);
				((Component)p.Value).OnCloned();
			}
			root.m_Name = src.name + "(Clone)";
			Transform rt = root.m_Transform;
			if (parent != null) { rt.m_Parent = parent; parent.m_Children.Add(rt); }
			if (setPose) { rt.position = pos; rt.rotation = rot; }
			else if (parent == null || worldSpace) { rt.position = src.m_Transform.position; rt.rotation = src.m_Transform.rotation; }
			if (!asAsset)
			{
				List<GameObject> all = new List<GameObject>();
				Collect(root, all, true);
				foreach (GameObject g in all)
				{
					s_Objects.Add(g);
					foreach (Component c in g.m_Components) if (c is MonoBehaviour) s_Behaviours.Add((MonoBehaviour)c);
				}
				if (root.activeInHierarchy)
				{
					BeginDefer();
					try { ActivationChanged(root, true); }
					finally { EndDefer(); }
				}
			}
			return original is GameObject ? root : (Object)map[original];
		}
		static GameObject CloneTree(GameObject src, Dictionary<object, object> map, bool asAsset)
		{
			GameObject g = new GameObject(src.name, false);
			g.m_IsAsset = asAsset;
			if (asAsset) TrackAsset(g);
			g.m_ActiveSelf = src.m_ActiveSelf; g.tag = src.tag; g.layer = src.layer; g.isStatic = src.isStatic;
			map[src] = g;
			Transform st = src.m_Transform;
			if (st is RectTransform)
			{
				EnsureRectTransform(g);
				RectTransform a = (RectTransform)st, b = (RectTransform)g.m_Transform;
				b.anchorMin = a.anchorMin; b.anchorMax = a.anchorMax; b.sizeDelta = a.sizeDelta; b.pivot = a.pivot;
			}
			Transform t = g.m_Transform;
			t.m_LocalPosition = st.m_LocalPosition; t.m_LocalRotation = st.m_LocalRotation; t.m_LocalScale = st.m_LocalScale;
			map[st] = t;
			foreach (Component c in src.m_Components)
			{
				if (c is Transform || c.m_Destroyed) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				g.Attach(n);
				map[c] = n;
			}
			foreach (Transform child in st.m_Children)
			{
				GameObject cg = CloneTree(child.m_GameObject, map, asAsset);
				cg.m_Transform.m_Parent = t;
				t.m_Children.Add(cg.m_Transform);
			}
			return g;
		}
		static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();
		static FieldInfo[] CopyableFields(Type type)
		{
			FieldInfo[] r;
			if (s_Fields.TryGetValue(type, out r)) return r;
			List<FieldInfo> l = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(Object) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
			{
				if (t == typeof(MonoBehaviour) || t == typeof(ScriptableObject)) continue;
				foreach (FieldInfo f in t.GetFields(kAll))
					if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && !typeof(Delegate).IsAssignableFrom(f.FieldType)) l.Add(f);
			}
			return s_Fields[type] = l.ToArray();
		}
		/// <summary>Copies the fields of src into dst: references into the cloned hierarchy are remapped, lists, arrays and serializable objects copied.</summary>
		internal static void CopyFields(object src, object dst, Dictionary<object, object> map)
		{
			foreach (FieldInfo f in CopyableFields(src.GetType())) f.SetValue(dst, CloneValue(f.GetValue(src), map));
		}
		static object CloneValue(object v, Dictionary<object, object> map)
		{
			// A null field stays null in the clone. Unity's serializer instead gives a null field
			// of a serializable class type a new instance.
			if (v == null) return null;
			Object uo = v as Object;
			if (!ReferenceEquals(uo, null)) { object r; return map.TryGetValue(uo, out r) ? r : uo; }
			Type t = v.GetType();
			if (t.IsPrimitive || t.IsEnum || v is string || v is Delegate || v is Type) return v;
			if (t.IsValueType)
			{
				if (t.Assembly == typeof(object).Assembly || t.Assembly == typeof(Object).Assembly) return v;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) f.SetValue(v, CloneValue(f.GetValue(v), map));
				return v;
			}
			// Through the map, a list, array or serializable object that the source reaches twice
			// is also shared in the clone. Unity's serializer, without SerializeReference, gives
			// each field its own copy.
			if (map.ContainsKey(v)) return map[v];
			Array arr = v as Array;
			if (arr != null)
			{
				Array na = Array.CreateInstance(t.GetElementType(), arr.Length);
				map[v] = na;
				for (int i = 0; i < arr.Length; i++) na.SetValue(CloneValue(arr.GetValue(i), map), i);
				return na;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList nl = (IList)Activator.CreateInstance(t);
				map[v] = nl;
				foreach (object o in (IList)v) nl.Add(CloneValue(o, map));
				return nl;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Dictionary<,>))
			{
				// The dictionary is copied shallowly: its keys and values are not remapped into
				// the cloned hierarchy. Unity does not serialize dictionaries, so a clone there
				// gets the field's initial value.
				IDictionary nd = (IDictionary)Activator.CreateInstance(t, v);
				map[v] = nd;
				return nd;
			}
			if (v is UnityEventBase) { object e = ((UnityEventBase)v).Copy(); map[v] = e; return e; }
			if (t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly && !t.IsGenericType)
			{
				object n = RuntimeHelpers.GetUninitializedObject(t);
				map[v] = n;
				for (Type x = t; x != null && x != typeof(object); x = x.BaseType)
					foreach (FieldInfo f in x.GetFields(kAll)) f.SetValue(n, CloneValue(f.GetValue(v), map));
				return n;
			}
			return v;
		}
		#endregion
	}
}
