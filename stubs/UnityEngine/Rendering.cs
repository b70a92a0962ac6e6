// Stand-in for the Unity engine: renderers, materials, textures, sprites, fonts, camera and render settings (values kept, nothing drawn).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum FogMode { Linear = 1, Exponential = 2, ExponentialSquared = 3 }
	[Flags] public enum DepthTextureMode { None = 0, Depth = 1, DepthNormals = 2 }

	public class Shader : Object
	{
		public Shader() { }
		internal Shader(string n) { m_Name = n; }
		/// <summary>
		/// Always gives a new shader with that name; Unity returns null when no shader of that name
		/// exists.
		/// </summary>
		public static Shader Find(string name) { return new Shader(name); }
	}

	/// <summary>Keeps every property value that is set and gives it back.</summary>
	public class Material : Object
	{
		Dictionary<string, object> m_Values = new Dictionary<string, object>();
		public Shader shader;
		public Material() { shader = new Shader("Standard"); }
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source) { shader = source.shader; m_Name = source.m_Name; m_Values = new Dictionary<string, object>(source.m_Values); }
		internal override Object CloneAsset() { return new Material(this); }
		T Get<T>(string n, T def) { object v; return m_Values.TryGetValue(n, out v) && v is T ? (T)v : def; }
		public void SetFloat(string name, float value) { m_Values[name] = value; }
		public float GetFloat(string name) { return Get(name, 0f); }
		public void SetColor(string name, Color value) { m_Values[name] = value; }
		public Color GetColor(string name) { return Get(name, name == "_Color" ? Color.white : new Color(0, 0, 0, 0)); }
		public void SetTexture(string name, Texture value) { m_Values[name] = value; }
		public Texture GetTexture(string name) { return Get<Texture>(name, null); }
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
	}

	public class Texture : Object { public int width = 1, height = 1; }
	public sealed class Sprite : Object { public Rect rect = new Rect(0, 0, 1, 1); }
	public class Font : Object
	{
		public Font() { }
		public Font(string name) { m_Name = name; }
	}

	public class Renderer : Component
	{
		internal Material[] m_Materials = { new Material() };
		internal bool m_Enabled = true, m_Owned;
		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
		public Material sharedMaterial { get { return m_Materials.Length > 0 ? m_Materials[0] : null; } set { m_Materials = m_Materials.Length == 0 ? new Material[1] : (Material[])m_Materials.Clone(); m_Materials[0] = value; } }
		public Material[] sharedMaterials { get { return (Material[])m_Materials.Clone(); } set { m_Materials = (Material[])(value ?? new Material[0]).Clone(); } }
		/// <summary>As in the engine, reading material(s) gives this renderer its own copies.</summary>
		public Material material { get { Own(); return m_Materials.Length > 0 ? m_Materials[0] : null; } set { sharedMaterial = value; } }
		public Material[] materials { get { Own(); return (Material[])m_Materials.Clone(); } set { sharedMaterials = value; } }
		void Own()
		{
			if (m_Owned) return;
			m_Owned = true;
			m_Materials = m_Materials.Select(m => m == null ? null : new Material(m) { m_Name = m.name + " (Instance)" }).ToArray();
		}
	}
	public class SkinnedMeshRenderer : Renderer { }
	public class TrailRenderer : Renderer
	{
		public float time = 5f;
		/// <summary>
		/// Empty here; Unity removes every point of the trail.
		/// </summary>
		public void Clear() { }
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public DepthTextureMode depthTextureMode;
		/// <summary>The first enabled camera tagged MainCamera (else the first enabled camera).</summary>
		public static Camera main
		{
			// Falls back to any enabled camera when none is tagged MainCamera; Unity returns null
			// then.
			get
			{
				Camera[] all = FindObjectsOfType<Camera>().Where(c => c.enabled).ToArray();
				return all.FirstOrDefault(c => c.CompareTag("MainCamera")) ?? all.FirstOrDefault();
			}
		}
	}

	public static class RenderSettings
	{
		public static bool fog;
		public static Color fogColor = Color.gray;
		public static float fogDensity = 0.01f;
		public static FogMode fogMode = FogMode.ExponentialSquared;
		public static Material skybox;
	}
}
