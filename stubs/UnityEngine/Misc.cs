// Stand-in for the Unity engine: Time, Input, Debug, Application, Screen, device info and small helpers.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	#region Time
	public static class Time
	{
		static float s_Time, s_Unscaled, s_FixedDelta = -1f, s_TimeScale = 1f;
		static int s_Frame;
		internal static void Clear() { s_Time = s_Unscaled = 0f; s_Frame = 0; s_TimeScale = 1f; s_FixedDelta = -1f; }
		internal static void Advance() { s_Time += deltaTime; s_Unscaled += EngineHost.FrameTime; s_Frame++; }
		/// <summary>
		/// Until a value is assigned, fixedDeltaTime follows the host frame time, unlike Unity,
		/// whose fixed step is a separate setting with its own default.
		/// </summary>
		public static float deltaTime { get { return EngineHost.FrameTime * s_TimeScale; } }
		public static float unscaledDeltaTime { get { return EngineHost.FrameTime; } }
		public static float fixedDeltaTime { get { return s_FixedDelta < 0 ? EngineHost.FrameTime : s_FixedDelta; } set { s_FixedDelta = value; } }
		public static float time { get { return s_Time; } }
		public static float unscaledTime { get { return s_Unscaled; } }
		public static int frameCount { get { return s_Frame; } }
		public static float timeScale { get { return s_TimeScale; } set { s_TimeScale = Math.Max(0f, value); } }
	}
	#endregion

	#region Input
	public static class Input
	{
		static readonly HashSet<KeyCode> s_Pending = new HashSet<KeyCode>();
		static HashSet<KeyCode> s_Down = new HashSet<KeyCode>(), s_Up = new HashSet<KeyCode>();
		internal static void Press(KeyCode k) { s_Pending.Add(k); }
		internal static void Clear() { s_Pending.Clear(); s_Down.Clear(); s_Up.Clear(); }
		/// <summary>
		/// A key passed to Press reads as down for exactly one frame and as up on the frame after,
		/// so GetKeyUp reports a release one frame after the press, unlike Unity, where it reports
		/// the frame the key is actually released.
		/// </summary>
		internal static void BeginFrame()
		{
			s_Up = s_Down;
			s_Down = new HashSet<KeyCode>(s_Pending);
			s_Pending.Clear();
		}
		public static bool GetKeyDown(KeyCode key) { return s_Down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return s_Up.Contains(key); }
	}
	#endregion

	#region Debug
	public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }
	public interface ILogger
	{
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
		public void LogException(Exception e) { Write(LogType.Exception, e.ToString()); }
	}
	public static class Debug
	{
		static readonly Logger s_Logger = new Logger();
		public static ILogger logger { get { return s_Logger; } }
		/// <summary>
		/// Always true here, whereas Unity reports whether the player is a development build.
		/// </summary>
		public static bool isDebugBuild { get { return true; } }
		public static void Log(object message) { s_Logger.Log(LogType.Log, message); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogFormat(string format, params object[] args) { s_Logger.LogFormat(LogType.Log, format, args); }
		public static void LogWarning(object message) { s_Logger.Log(LogType.Warning, message); }
		public static void LogWarning(object message, Object context) { LogWarning(message); }
		public static void LogWarningFormat(string format, params object[] args) { s_Logger.LogFormat(LogType.Warning, format, args); }
		public static void LogError(object message) { s_Logger.Log(LogType.Error, message); }
		public static void LogError(object message, Object context) { LogError(message); }
		public static void LogException(Exception exception) { s_Logger.LogException(exception); }
		public static void LogException(Exception exception, Object context) { LogException(exception); }
		public static void Assert(bool condition) { if (!condition) s_Logger.Log(LogType.Assert, "Assertion failed"); }
		public static void Assert(bool condition, object message) { if (!condition) s_Logger.Log(LogType.Assert, message); }
		public static void Assert(bool condition, string format, params object[] args) { if (!condition) s_Logger.LogFormat(LogType.Assert, format, args); }
		/// <summary>
		/// Both draw calls do nothing in this stub, while Unity draws the line or ray in the Scene
		/// view.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end, Color color = default(Color), float duration = 0f, bool depthTest = true) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color = default(Color), float duration = 0f, bool depthTest = true) { }
	}
	#endregion

	#region Application
	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17 }
	public static class Application
	{
		public static string persistentDataPath
		{
			get
			{
				string p = EngineHost.PersistentDataPath;
				// Reading the path creates the folder on disk in this stub.
				Directory.CreateDirectory(p);
				return p;
			}
		}
		public static bool isPlaying { get { return true; } }
		public static bool isEditor { get { return false; } }
		/// <summary>
		/// Fixed values: the platform always reads as Android and the code never runs in the
		/// editor.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static int targetFrameRate = -1;
		public static string version = "1.0";
		public static bool quitRequested { get; private set; }
		/// <summary>
		/// Quit only sets quitRequested and logs, and OpenURL only logs, unlike Unity, where Quit
		/// closes the player and OpenURL opens the address.
		/// </summary>
		public static void Quit() { quitRequested = true; Debug.Log("Application.Quit"); }
		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
	}
	#endregion

	#region Screen and device
	public static class Screen
	{
		/// <summary>
		/// These are writable fields fixed at a portrait 720 by 1280, whereas Unity's width and
		/// height are read-only properties of the real display.
		/// </summary>
		public static int width = 720, height = 1280;
	}
	public enum FullScreenMovieControlMode { Full = 0, Minimal = 1, CancelOnInput = 2, Hidden = 3 }
	public static class Handheld
	{
		/// <summary>
		/// No movie plays: the call only logs the path and reports success.
		/// </summary>
		public static bool PlayFullScreenMovie(string path, Color bgColor = default(Color), FullScreenMovieControlMode controlMode = FullScreenMovieControlMode.Full)
		{
			Debug.Log("PlayFullScreenMovie " + path);
			return true;
		}
	}
	#endregion

	#region Immediate-mode GUI and gizmos (never drawn)
	public static class GUI
	{
		public static bool Button(Rect position, string text) { return false; }
		public static void Label(Rect position, string text) { }
		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect) { return scrollPosition; }
		public static void EndScrollView() { }
	}
	public static class Gizmos
	{
		public static Color color;
		public static void DrawCube(Vector3 center, Vector3 size) { }
		public static void DrawSphere(Vector3 center, float radius) { }
	}
	#endregion

	#region Attributes
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class HeaderAttribute : Attribute { public readonly string header; public HeaderAttribute(string header) { this.header = header; } }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0, m_Type1, m_Type2;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
		public RequireComponent(Type requiredComponent, Type requiredComponent2) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; }
		public RequireComponent(Type requiredComponent, Type requiredComponent2, Type requiredComponent3) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; m_Type2 = requiredComponent3; }
	}
	[AttributeUsage(AttributeTargets.Class)] public sealed class SelectionBaseAttribute : Attribute { }
	#endregion
}
