// Stand-in for the Unity engine: Time, Input, Debug, Application, Screen, device info and small helpers.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	#region Time
	public static class Time
	{
		static float s_Time, s_Unscaled, s_LevelStart, s_FixedDelta = -1f, s_TimeScale = 1f;
		static int s_Frame;
		internal static void Clear() { s_Time = s_Unscaled = s_LevelStart = 0f; s_Frame = 0; s_TimeScale = 1f; s_FixedDelta = -1f; }
		internal static void Advance() { s_Time += deltaTime; s_Unscaled += EngineHost.FrameTime; s_Frame++; }
		internal static void LevelLoaded() { s_LevelStart = s_Time; }
		public static float deltaTime { get { return EngineHost.FrameTime * s_TimeScale; } }
		public static float unscaledDeltaTime { get { return EngineHost.FrameTime; } }
		public static float smoothDeltaTime { get { return deltaTime; } }
		public static float fixedDeltaTime { get { return s_FixedDelta < 0 ? EngineHost.FrameTime : s_FixedDelta; } set { s_FixedDelta = value; } }
		public static float fixedUnscaledDeltaTime { get { return fixedDeltaTime; } }
		public static float maximumDeltaTime = 0.3333333f;
		public static float time { get { return s_Time; } }
		public static float fixedTime { get { return s_Time; } }
		public static float unscaledTime { get { return s_Unscaled; } }
		public static float realtimeSinceStartup { get { return s_Unscaled; } }
		public static float timeSinceLevelLoad { get { return s_Time - s_LevelStart; } }
		public static int frameCount { get { return s_Frame; } }
		public static float timeScale { get { return s_TimeScale; } set { s_TimeScale = Math.Max(0f, value); } }
		public static int captureFramerate;
	}
	#endregion

	#region Input
	public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }
	public struct Touch
	{
		public int fingerId;
		public Vector2 position, deltaPosition, rawPosition;
		public float deltaTime;
		public int tapCount;
		public TouchPhase phase;
	}
	public static class Input
	{
		static readonly HashSet<KeyCode> s_Pending = new HashSet<KeyCode>();
		static HashSet<KeyCode> s_Down = new HashSet<KeyCode>(), s_Up = new HashSet<KeyCode>();
		internal static void Press(KeyCode k) { s_Pending.Add(k); }
		internal static void Clear() { s_Pending.Clear(); s_Down.Clear(); s_Up.Clear(); }
		internal static void BeginFrame()
		{
			s_Up = s_Down;
			s_Down = new HashSet<KeyCode>(s_Pending);
			s_Pending.Clear();
		}
		public static bool GetKeyDown(KeyCode key) { return s_Down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return s_Up.Contains(key); }
		public static bool GetKey(KeyCode key) { return s_Down.Contains(key); }
		static KeyCode Parse(string name)
		{
			KeyCode k;
			string n = name.Replace(" ", "");
			if (n.Length == 1 && char.IsDigit(n[0])) n = "Alpha" + n;
			if (name == "up" || name == "down" || name == "left" || name == "right") n = name + "Arrow";
			return Enum.TryParse(n, true, out k) ? k : KeyCode.None;
		}
		public static bool GetKeyDown(string name) { return GetKeyDown(Parse(name)); }
		public static bool GetKeyUp(string name) { return GetKeyUp(Parse(name)); }
		public static bool GetKey(string name) { return GetKey(Parse(name)); }
		public static bool anyKey { get { return s_Down.Count > 0; } }
		public static bool anyKeyDown { get { return s_Down.Count > 0; } }
		public static bool GetMouseButton(int button) { return false; }
		public static bool GetMouseButtonDown(int button) { return false; }
		public static bool GetMouseButtonUp(int button) { return false; }
		public static bool GetButton(string name) { return false; }
		public static bool GetButtonDown(string name) { return false; }
		public static bool GetButtonUp(string name) { return false; }
		public static float GetAxis(string name) { return 0f; }
		public static float GetAxisRaw(string name) { return 0f; }
		public static Vector3 mousePosition { get { return Vector3.zero; } }
		public static Vector2 mouseScrollDelta { get { return Vector2.zero; } }
		public static int touchCount { get { return 0; } }
		public static Touch[] touches { get { return new Touch[0]; } }
		public static Touch GetTouch(int index) { throw new ArgumentException("Index out of bounds."); }
		public static bool multiTouchEnabled = true;
		public static bool touchSupported { get { return true; } }
		public static Vector3 acceleration { get { return Vector3.zero; } }
	}
	#endregion

	#region Debug
	public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }
	public interface ILogHandler
	{
		void LogFormat(LogType logType, Object context, string format, params object[] args);
		void LogException(Exception exception, Object context);
	}
	public interface ILogger : ILogHandler
	{
		ILogHandler logHandler { get; set; }
		bool logEnabled { get; set; }
		LogType filterLogType { get; set; }
		bool IsLogTypeAllowed(LogType logType);
		void Log(LogType logType, object message);
		void Log(object message);
		void Log(string tag, object message);
		void LogWarning(string tag, object message);
		void LogError(string tag, object message);
		void LogFormat(LogType logType, string format, params object[] args);
	}
	/// <summary>Writes to standard error only when the environment variable ENGINE_LOG is 1.</summary>
	public class Logger : ILogger
	{
		static readonly bool s_Print = Environment.GetEnvironmentVariable("ENGINE_LOG") == "1";
		public Logger(ILogHandler handler) { logHandler = handler; }
		public ILogHandler logHandler { get; set; }
		public bool logEnabled { get; set; } = true;
		public LogType filterLogType { get; set; } = LogType.Log;
		public bool IsLogTypeAllowed(LogType t) { return logEnabled && (t == LogType.Exception || t <= filterLogType); }
		internal void Write(LogType t, string s) { if (s_Print && IsLogTypeAllowed(t)) Console.Error.WriteLine("[" + t + "] " + s); }
		public void Log(LogType t, object message) { Write(t, message == null ? "Null" : message.ToString()); }
		public void Log(object message) { Log(LogType.Log, message); }
		public void Log(string tag, object message) { Log(LogType.Log, tag + ": " + message); }
		public void LogWarning(string tag, object message) { Log(LogType.Warning, tag + ": " + message); }
		public void LogError(string tag, object message) { Log(LogType.Error, tag + ": " + message); }
		public void LogFormat(LogType t, string format, params object[] args) { Write(t, args == null || args.Length == 0 ? format : string.Format(format, args)); }
		public void LogFormat(LogType t, Object context, string format, params object[] args) { LogFormat(t, format, args); }
		public void LogException(Exception e, Object context) { Write(LogType.Exception, e.ToString()); }
	}
	public static class Debug
	{
		static readonly Logger s_Logger = new Logger(null);
		public static ILogger logger { get { return s_Logger; } }
		public static ILogger unityLogger { get { return s_Logger; } }
		public static bool isDebugBuild { get { return true; } }
		public static bool developerConsoleVisible { get; set; }
		public static void Log(object message) { s_Logger.Log(LogType.Log, message); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogFormat(string format, params object[] args) { s_Logger.LogFormat(LogType.Log, format, args); }
		public static void LogWarning(object message) { s_Logger.Log(LogType.Warning, message); }
		public static void LogWarning(object message, Object context) { LogWarning(message); }
		public static void LogWarningFormat(string format, params object[] args) { s_Logger.LogFormat(LogType.Warning, format, args); }
		public static void LogError(object message) { s_Logger.Log(LogType.Error, message); }
		public static void LogError(object message, Object context) { LogError(message); }
		public static void LogErrorFormat(string format, params object[] args) { s_Logger.LogFormat(LogType.Error, format, args); }
		public static void LogException(Exception exception) { s_Logger.LogException(exception, null); }
		public static void LogException(Exception exception, Object context) { LogException(exception); }
		public static void LogAssertion(object message) { s_Logger.Log(LogType.Assert, message); }
		public static void Assert(bool condition) { if (!condition) s_Logger.Log(LogType.Assert, "Assertion failed"); }
		public static void Assert(bool condition, object message) { if (!condition) s_Logger.Log(LogType.Assert, message); }
		public static void Assert(bool condition, string format, params object[] args) { if (!condition) s_Logger.LogFormat(LogType.Assert, format, args); }
		public static void DrawLine(Vector3 start, Vector3 end, Color color = default(Color), float duration = 0f, bool depthTest = true) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color = default(Color), float duration = 0f, bool depthTest = true) { }
		public static void Break() { }
		public static void ClearDeveloperConsole() { }
	}
	#endregion

	#region Application
	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17 }
	public enum SystemLanguage { Afrikaans = 0, Arabic = 1, Basque = 2, Belarusian = 3, Bulgarian = 4, Catalan = 5, Chinese = 6, Czech = 7, Danish = 8, Dutch = 9, English = 10, Estonian = 11, Faroese = 12, Finnish = 13, French = 14, German = 15, Greek = 16, Hebrew = 17, Icelandic = 19, Indonesian = 20, Italian = 21, Japanese = 22, Korean = 23, Latvian = 24, Lithuanian = 25, Norwegian = 26, Polish = 27, Portuguese = 28, Romanian = 29, Russian = 30, SerboCroatian = 31, Slovak = 32, Slovenian = 33, Spanish = 34, Swedish = 35, Thai = 36, Turkish = 37, Ukrainian = 38, Vietnamese = 39, ChineseSimplified = 40, ChineseTraditional = 41, Unknown = 42, Hungarian = 18 }
	public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }
	public enum ApplicationInstallMode { Unknown = 0, Store = 1, DeveloperBuild = 2, Adhoc = 3, Enterprise = 4, Editor = 5 }
	public static class Application
	{
		public static string persistentDataPath
		{
			get
			{
				string p = EngineHost.PersistentDataPath;
				Directory.CreateDirectory(p);
				return p;
			}
		}
		public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); } }
		public static string streamingAssetsPath { get { return Path.Combine(dataPath, "StreamingAssets"); } }
		public static string temporaryCachePath { get { return Path.GetTempPath(); } }
		public static bool isPlaying { get { return true; } }
		public static bool isEditor { get { return false; } }
		public static bool isMobilePlatform { get { return true; } }
		public static bool isFocused { get { return true; } }
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static int targetFrameRate = -1;
		public static bool runInBackground;
		public static string version = "1.0";
		public static string productName = "Game";
		public static string companyName = "Company";
		public static string identifier = "com.company.game";
		public static string bundleIdentifier { get { return identifier; } }
		public static string unityVersion { get { return "2017.4.0f1"; } }
		public static SystemLanguage systemLanguage = SystemLanguage.English;
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static ApplicationInstallMode installMode { get { return ApplicationInstallMode.Store; } }
		public static bool quitRequested { get; private set; }
		public static void Quit() { quitRequested = true; Debug.Log("Application.Quit"); }
		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
		public static void CancelQuit() { quitRequested = false; }
	}
	#endregion

	#region Screen and device
	public enum ScreenOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5, Landscape = 3 }
	public enum DeviceOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, FaceUp = 5, FaceDown = 6 }
	public struct Resolution { public int width, height, refreshRate; }
	public sealed class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }
	public static class Screen
	{
		public static int width = 720, height = 1280;
		public static float dpi = 320f;
		public static ScreenOrientation orientation = ScreenOrientation.Portrait;
		public static int sleepTimeout = SleepTimeout.SystemSetting;
		public static bool fullScreen = true, autorotateToPortrait = true, autorotateToPortraitUpsideDown, autorotateToLandscapeLeft, autorotateToLandscapeRight;
		public static Resolution currentResolution { get { return new Resolution { width = width, height = height, refreshRate = 60 }; } }
		public static Rect safeArea { get { return new Rect(0, 0, width, height); } }
		public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
	}
	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier { get { return "standin-device-0001"; } }
		public static string deviceModel { get { return "StandIn"; } }
		public static string deviceName { get { return "StandIn"; } }
		public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
		public static int systemMemorySize { get { return 4096; } }
		public static int graphicsMemorySize { get { return 1024; } }
		public static int processorCount { get { return Environment.ProcessorCount; } }
		public static string graphicsDeviceName { get { return "None"; } }
		public static bool supportsShadows { get { return false; } }
	}
	public static class QualitySettings
	{
		public static int vSyncCount, antiAliasing;
		static int s_Level = 2;
		public static string[] names { get { return new[] { "Low", "Medium", "High" }; } }
		public static int GetQualityLevel() { return s_Level; }
		public static void SetQualityLevel(int index, bool applyExpensiveChanges = true) { s_Level = index; }
	}
	public enum FullScreenMovieControlMode { Full = 0, Minimal = 1, CancelOnInput = 2, Hidden = 3 }
	public enum FullScreenMovieScalingMode { None = 0, AspectFit = 1, AspectFill = 2, Fill = 3 }
	public static class Handheld
	{
		public static bool PlayFullScreenMovie(string path, Color bgColor = default(Color), FullScreenMovieControlMode controlMode = FullScreenMovieControlMode.Full, FullScreenMovieScalingMode scalingMode = FullScreenMovieScalingMode.AspectFit)
		{
			Debug.Log("PlayFullScreenMovie " + path);
			return true;
		}
		public static void Vibrate() { }
	}
	#endregion

	#region Immediate-mode GUI and gizmos (never drawn)
	public class GUIStyle { public int fontSize; public GUIStyle() { } public GUIStyle(GUIStyle other) { } }
	public class GUIContent { public string text; public GUIContent(string t) { text = t; } }
	public static class GUI
	{
		public static Color color = Color.white, backgroundColor = Color.white;
		public static bool enabled = true;
		public static bool Button(Rect position, string text) { return false; }
		public static bool Button(Rect position, string text, GUIStyle style) { return false; }
		public static void Label(Rect position, string text) { }
		public static void Label(Rect position, string text, GUIStyle style) { }
		public static void Box(Rect position, string text) { }
		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect) { return scrollPosition; }
		public static void EndScrollView() { }
	}
	public static class GUILayout
	{
		public static bool Button(string text, params object[] options) { return false; }
		public static void Label(string text, params object[] options) { }
	}
	public static class Gizmos
	{
		public static Color color;
		public static void DrawCube(Vector3 center, Vector3 size) { }
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
		public static void DrawSphere(Vector3 center, float radius) { }
		public static void DrawWireSphere(Vector3 center, float radius) { }
		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawRay(Vector3 from, Vector3 direction) { }
	}
	#endregion

	#region Attributes
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class PropertyAttribute : Attribute { }
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class HeaderAttribute : PropertyAttribute { public readonly string header; public HeaderAttribute(string header) { this.header = header; } }
	[AttributeUsage(AttributeTargets.Field)] public sealed class RangeAttribute : PropertyAttribute { public readonly float min, max; public RangeAttribute(float min, float max) { this.min = min; this.max = max; } }
	[AttributeUsage(AttributeTargets.Field)] public class TooltipAttribute : PropertyAttribute { public readonly string tooltip; public TooltipAttribute(string tooltip) { this.tooltip = tooltip; } }
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class SpaceAttribute : PropertyAttribute { public readonly float height; public SpaceAttribute() { height = 8; } public SpaceAttribute(float height) { this.height = height; } }
	[AttributeUsage(AttributeTargets.Field)] public class TextAreaAttribute : PropertyAttribute { public TextAreaAttribute() { } public TextAreaAttribute(int minLines, int maxLines) { } }
	[AttributeUsage(AttributeTargets.Field)] public class MultilineAttribute : PropertyAttribute { public MultilineAttribute() { } public MultilineAttribute(int lines) { } }
	[AttributeUsage(AttributeTargets.Field)] public class ContextMenuItemAttribute : PropertyAttribute { public ContextMenuItemAttribute(string name, string function) { } }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0, m_Type1, m_Type2;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
		public RequireComponent(Type requiredComponent, Type requiredComponent2) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; }
		public RequireComponent(Type requiredComponent, Type requiredComponent2, Type requiredComponent3) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; m_Type2 = requiredComponent3; }
	}
	[AttributeUsage(AttributeTargets.Class)] public sealed class SelectionBaseAttribute : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class DisallowMultipleComponent : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } public AddComponentMenu(string menuName, int order) { } }
	[AttributeUsage(AttributeTargets.Class)] public sealed class CreateAssetMenuAttribute : Attribute { public string menuName, fileName; public int order; }
	[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)] public sealed class ContextMenu : Attribute { public ContextMenu(string itemName) { } public ContextMenu(string itemName, bool isValidateFunction) { } }
	[AttributeUsage(AttributeTargets.Method)] public sealed class RuntimeInitializeOnLoadMethodAttribute : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class FormerlySerializedAsAttribute : Attribute { public FormerlySerializedAsAttribute(string oldName) { } }
	#endregion
}
