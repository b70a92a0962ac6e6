/*
 * Shadows Unity's debug API inside the ElvaLia namespace. The two properties forward to
 * UnityEngine.Debug, while every method keeps a UnityEngine-style signature with an empty body, so
 * call sites compile unchanged and their arguments are dropped.
 */
using System;
using UnityEngine;

namespace ElvaLia
{
	/// <summary>
	/// Shadows UnityEngine.Debug inside this namespace, so calls to Debug made from ElvaLia code do
	/// nothing.
	/// </summary>
	public class Debug {
		public static bool isDebugBuild {
			get {
				return UnityEngine.Debug.isDebugBuild;
			}
		}

		/// <summary>
		/// Returns Unity's real logger, so code that logs through this property still reaches
		/// Unity's log output, unlike the Log methods below.
		/// </summary>
		public static ILogger logger {
			get {
				return UnityEngine.Debug.logger;
			}
		}

		public static void Assert(bool condition)
		{
		}

		public static void Assert(bool condition, string message)
		{
		}

		public static void Assert(bool condition, string format, params object[] args)
		{
		}

		public static void Log(object message)
		{
		}

		public static void Log(object message, UnityEngine.Object context)
		{
		}

		public static void LogError(object message)
		{
		}

		public static void LogWarning(object message)
		{
		}

		public static void LogWarningFormat(string format, params object[] args)
		{
		}

		public static void LogException(Exception message)
		{
		}

		public static void LogError(object msg, object second)
		{

		}

		public static void LogWarning(object msg, object second)
		{

		}

		public static void DebugBreak()
		{
		}

		public static void Break()
		{
		}

		public static void DrawLine(Vector3 a, Vector3 b)
		{
		}

		public static void DrawRay(Vector3 origin, Vector3 direction)
		{
		}

		/// <summary>
		/// The optional parameters let calls that pass only a color, or a color and a duration,
		/// resolve to this single overload.
		/// </summary>
		public static void DrawLine(Vector3 a, Vector3 b, Color color, float duration = 0.0f, bool depthTest = true )
		{
		}

		public static void DrawRay(Vector3 origin, Vector3 direction, Color color, float duration = 0.0f, bool depthTest = true)
		{
		}
	}
}
