// Stand-in for the Unity engine: renderers, materials, textures, sprites, meshes, camera, lights and render settings (values kept, nothing drawn).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum FogMode { Linear = 1, Exponential = 2, ExponentialSquared = 3 }
	[Flags] public enum DepthTextureMode { None = 0, Depth = 1, DepthNormals = 2, MotionVectors = 4 }
	public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }
	public enum LightType { Spot = 0, Directional = 1, Point = 2, Area = 3 }
	public enum LightShadows { None = 0, Hard = 1, Soft = 2 }
	public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }
	public enum FilterMode { Point = 0, Bilinear = 1, Trilinear = 2 }
	public enum TextureWrapMode { Repeat = 0, Clamp = 1 }
	public enum SpriteMeshType { FullRect = 0, Tight = 1 }
	public enum FontStyle { Normal = 0, Bold = 1, Italic = 2, BoldAndItalic = 3 }
	public enum ShadowCastingMode { Off = 0, On = 1, TwoSided = 2, ShadowsOnly = 3 }

	public class Shader : Object
	{
		public Shader() { }
		internal Shader(string n) { m_Name = n; }
		public static Shader Find(string name) { return new Shader(name); }
		public static int PropertyToID(string name) { return Material.Id(name); }
		public int maximumLOD;
		public bool isSupported { get { return true; } }
	}

	/// <summary>Keeps every property value that is set and gives it back.</summary>
	public class Material : Object
	{
		static readonly Dictionary<string, int> s_Ids = new Dictionary<string, int>();
		static readonly List<string> s_IdNames = new List<string>();
		internal static int Id(string name) { int i; if (!s_Ids.TryGetValue(name, out i)) { i = s_Ids[name] = s_IdNames.Count; s_IdNames.Add(name); } return i; }
		static string N(int id) { return id >= 0 && id < s_IdNames.Count ? s_IdNames[id] : "#" + id; }
		Dictionary<string, object> m_Values = new Dictionary<string, object>();
		HashSet<string> m_Keywords = new HashSet<string>();
		public Shader shader;
		public int renderQueue = 2000;
		public Material() { shader = new Shader("Standard"); }
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source)
		{
			shader = source.shader; renderQueue = source.renderQueue; m_Name = source.m_Name;
			m_Values = new Dictionary<string, object>(source.m_Values); m_Keywords = new HashSet<string>(source.m_Keywords);
		}
		internal override Object CloneAsset() { Material m = new Material(this); return m; }
		T Get<T>(string n, T def) { object v; return m_Values.TryGetValue(n, out v) && v is T ? (T)v : def; }
		public bool HasProperty(string name) { return true; }
		public bool HasProperty(int id) { return true; }
		public void SetFloat(string name, float value) { m_Values[name] = value; }
		public void SetFloat(int id, float value) { SetFloat(N(id), value); }
		public float GetFloat(string name) { return Get(name, 0f); }
		public float GetFloat(int id) { return GetFloat(N(id)); }
		public void SetInt(string name, int value) { SetFloat(name, value); }
		public int GetInt(string name) { return (int)GetFloat(name); }
		public void SetColor(string name, Color value) { m_Values[name] = value; }
		public void SetColor(int id, Color value) { SetColor(N(id), value); }
		public Color GetColor(string name) { return Get(name, name == "_Color" ? Color.white : new Color(0, 0, 0, 0)); }
		public Color GetColor(int id) { return GetColor(N(id)); }
		public void SetVector(string name, Vector4 value) { m_Values[name] = value; }
		public void SetVector(int id, Vector4 value) { SetVector(N(id), value); }
		public Vector4 GetVector(string name) { return Get(name, Vector4.zero); }
		public Vector4 GetVector(int id) { return GetVector(N(id)); }
		public void SetTexture(string name, Texture value) { m_Values[name] = value; }
		public void SetTexture(int id, Texture value) { SetTexture(N(id), value); }
		public Texture GetTexture(string name) { return Get<Texture>(name, null); }
		public Texture GetTexture(int id) { return GetTexture(N(id)); }
		public void SetTextureOffset(string name, Vector2 v) { m_Values[name + "_ST_offset"] = v; }
		public Vector2 GetTextureOffset(string name) { return Get(name + "_ST_offset", Vector2.zero); }
		public void SetTextureScale(string name, Vector2 v) { m_Values[name + "_ST_scale"] = v; }
		public Vector2 GetTextureScale(string name) { return Get(name + "_ST_scale", Vector2.one); }
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
		public Vector2 mainTextureScale { get { return GetTextureScale("_MainTex"); } set { SetTextureScale("_MainTex", value); } }
		public void EnableKeyword(string k) { m_Keywords.Add(k); }
		public void DisableKeyword(string k) { m_Keywords.Remove(k); }
		public bool IsKeywordEnabled(string k) { return m_Keywords.Contains(k); }
		public string[] shaderKeywords { get { return m_Keywords.ToArray(); } set { m_Keywords = new HashSet<string>(value ?? new string[0]); } }
		public void CopyPropertiesFromMaterial(Material m) { foreach (var kv in m.m_Values) m_Values[kv.Key] = kv.Value; }
	}

	public class Texture : Object
	{
		public int width = 1, height = 1;
		public FilterMode filterMode;
		public TextureWrapMode wrapMode;
		public int anisoLevel;
	}
	public class Texture2D : Texture
	{
		public Texture2D() { }
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
		public static Texture2D whiteTexture { get { return new Texture2D(4, 4); } }
		public static Texture2D blackTexture { get { return new Texture2D(4, 4); } }
		public bool LoadImage(byte[] data) { return data != null && data.Length > 0; }
		public void SetPixel(int x, int y, Color c) { }
		public Color GetPixel(int x, int y) { return Color.white; }
		public void Apply() { }
		public byte[] EncodeToPNG() { return new byte[0]; }
	}
	public class RenderTexture : Texture
	{
		public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
		public void Release() { }
	}
	public class Cubemap : Texture { }

	public sealed class Sprite : Object
	{
		internal Texture2D m_Texture;
		internal Rect m_Rect = new Rect(0, 0, 1, 1);
		internal Vector2 m_Pivot = new Vector2(0.5f, 0.5f);
		internal float m_PixelsPerUnit = 100f;
		public Texture2D texture { get { return m_Texture; } }
		public Rect rect { get { return m_Rect; } }
		public Rect textureRect { get { return m_Rect; } }
		public Vector2 pivot { get { return m_Pivot; } }
		public float pixelsPerUnit { get { return m_PixelsPerUnit; } }
		public Bounds bounds { get { return new Bounds(Vector3.zero, new Vector3(m_Rect.width / m_PixelsPerUnit, m_Rect.height / m_PixelsPerUnit, 0)); } }
		public Vector4 border { get { return Vector4.zero; } }
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
		{
			return new Sprite { m_Texture = texture, m_Rect = rect, m_Pivot = pivot, m_PixelsPerUnit = pixelsPerUnit, m_Name = texture != null ? texture.name : "" };
		}
	}

	public class Font : Object
	{
		public Font() { }
		public Font(string name) { m_Name = name; }
		public Material material;
		public int fontSize { get { return 14; } }
		public bool dynamic { get { return true; } }
		public static Font CreateDynamicFontFromOSFont(string fontname, int size) { return new Font(fontname); }
	}

	public sealed class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0], normals = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
		public int[] triangles = new int[0];
		public Color[] colors = new Color[0];
		Bounds m_Bounds = new Bounds(Vector3.zero, Vector3.one);
		public Bounds bounds { get { return m_Bounds; } set { m_Bounds = value; } }
		public int vertexCount { get { return vertices.Length; } }
		public void RecalculateBounds()
		{
			if (vertices.Length == 0) return;
			Bounds b = new Bounds(vertices[0], Vector3.zero);
			foreach (Vector3 v in vertices) b.Encapsulate(v);
			m_Bounds = b;
		}
		public void RecalculateNormals() { }
		public void Clear() { vertices = new Vector3[0]; triangles = new int[0]; uv = new Vector2[0]; }
	}
	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
		public Mesh mesh { get { return sharedMesh ?? (sharedMesh = new Mesh()); } set { sharedMesh = value; } }
	}

	public class Renderer : Component
	{
		internal Material[] m_Materials = { new Material() };
		internal bool m_Enabled = true;
		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
		public bool isVisible { get { return m_Enabled && m_GameObject != null && m_GameObject.activeInHierarchy; } }
		public bool receiveShadows = true;
		public ShadowCastingMode shadowCastingMode = ShadowCastingMode.On;
		public int sortingOrder, sortingLayerID, lightmapIndex = -1;
		public string sortingLayerName = "Default";
		public Material sharedMaterial { get { return m_Materials.Length > 0 ? m_Materials[0] : null; } set { if (m_Materials.Length == 0) m_Materials = new Material[1]; else m_Materials = (Material[])m_Materials.Clone(); m_Materials[0] = value; } }
		public Material[] sharedMaterials { get { return (Material[])m_Materials.Clone(); } set { m_Materials = (Material[])(value ?? new Material[0]).Clone(); } }
		/// <summary>As in the engine, reading material(s) gives this renderer its own copies.</summary>
		public Material material
		{
			get { Own(); return m_Materials.Length > 0 ? m_Materials[0] : null; }
			set { sharedMaterial = value; }
		}
		public Material[] materials { get { Own(); return (Material[])m_Materials.Clone(); } set { sharedMaterials = value; } }
		bool m_Owned;
		void Own()
		{
			if (m_Owned) return;
			m_Owned = true;
			m_Materials = m_Materials.Select(m => m == null ? null : new Material(m) { m_Name = m.name + " (Instance)" }).ToArray();
		}
		public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer
	{
		public Mesh sharedMesh;
		public Transform rootBone;
		public Transform[] bones = new Transform[0];
		public bool updateWhenOffscreen;
		public Bounds localBounds;
		public float GetBlendShapeWeight(int index) { return 0f; }
		public void SetBlendShapeWeight(int index, float value) { }
		public void BakeMesh(Mesh mesh) { }
	}
	public class TrailRenderer : Renderer
	{
		public float time = 5f, startWidth = 1f, endWidth = 1f, minVertexDistance = 0.1f, widthMultiplier = 1f;
		public Color startColor = Color.white, endColor = Color.white;
		public bool autodestruct, emitting = true;
		public void Clear() { }
	}
	public class LineRenderer : Renderer
	{
		List<Vector3> m_Points = new List<Vector3>();
		public float startWidth = 1f, endWidth = 1f, widthMultiplier = 1f;
		public Color startColor = Color.white, endColor = Color.white;
		public bool useWorldSpace = true;
		public int positionCount { get { return m_Points.Count; } set { while (m_Points.Count < value) m_Points.Add(Vector3.zero); if (m_Points.Count > value) m_Points.RemoveRange(value, m_Points.Count - value); } }
		public void SetPosition(int index, Vector3 p) { if (index >= m_Points.Count) positionCount = index + 1; m_Points[index] = p; }
		public Vector3 GetPosition(int index) { return m_Points[index]; }
		public void SetPositions(Vector3[] ps) { m_Points = new List<Vector3>(ps); }
		public void SetVertexCount(int count) { positionCount = count; }
		public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
	}
	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
		public bool flipX, flipY;
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f, nearClipPlane = 0.3f, farClipPlane = 1000f, orthographicSize = 5f, depth, aspect = Screen.width / (float)Screen.height;
		public bool orthographic;
		public DepthTextureMode depthTextureMode;
		public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public int cullingMask = -1;
		public Rect rect = new Rect(0, 0, 1, 1);
		public RenderTexture targetTexture;
		public bool useOcclusionCulling = true, allowHDR;
		public int pixelWidth { get { return Screen.width; } }
		public int pixelHeight { get { return Screen.height; } }
		/// <summary>The first enabled camera tagged MainCamera (else the first enabled camera).</summary>
		public static Camera main
		{
			get
			{
				Camera[] all = allCameras;
				return all.FirstOrDefault(c => c.CompareTag("MainCamera")) ?? all.FirstOrDefault();
			}
		}
		public static Camera current { get { return main; } }
		public static Camera[] allCameras { get { return FindObjectsOfType<Camera>().Where(c => c.enabled).ToArray(); } }
		public static int allCamerasCount { get { return allCameras.Length; } }
		float Scale(float z) { return orthographic ? Screen.height / (2f * orthographicSize) : Screen.height / (2f * Math.Max(z, 0.001f) * (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f)); }
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 l = transform.InverseTransformPoint(p);
			float s = Scale(l.z);
			return new Vector3(Screen.width / 2f + l.x * s, Screen.height / 2f + l.y * s, l.z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float s = Scale(p.z);
			return transform.TransformPoint(new Vector3((p.x - Screen.width / 2f) / s, (p.y - Screen.height / 2f) / s, p.z));
		}
		public Vector3 WorldToViewportPoint(Vector3 p) { Vector3 v = WorldToScreenPoint(p); return new Vector3(v.x / Screen.width, v.y / Screen.height, v.z); }
		public Vector3 ViewportToWorldPoint(Vector3 p) { return ScreenToWorldPoint(new Vector3(p.x * Screen.width, p.y * Screen.height, p.z)); }
		public Ray ScreenPointToRay(Vector3 p) { Vector3 w = ScreenToWorldPoint(new Vector3(p.x, p.y, 1f)); return new Ray(transform.position, w - transform.position); }
		public Ray ViewportPointToRay(Vector3 p) { return ScreenPointToRay(new Vector3(p.x * Screen.width, p.y * Screen.height, p.z)); }
		public void Render() { }
		public void ResetAspect() { }
	}

	public class Light : Behaviour
	{
		public LightType type = LightType.Directional;
		public Color color = Color.white;
		public float intensity = 1f, range = 10f, spotAngle = 30f, shadowStrength = 1f;
		public LightShadows shadows;
		public int cullingMask = -1;
	}
	public class Skybox : Behaviour { public Material material; }
	public class LODGroup : Component { public bool enabled = true; }

	public static class RenderSettings
	{
		public static bool fog;
		public static Color fogColor = Color.gray, ambientLight = Color.gray, ambientSkyColor = Color.gray;
		public static float fogDensity = 0.01f, fogStartDistance, fogEndDistance = 300f, ambientIntensity = 1f;
		public static FogMode fogMode = FogMode.ExponentialSquared;
		public static Material skybox;
	}
}
