using System;
using UnityEngine;

//
// Summary:
//     Replacement for UnityEngine.Debug whose logging and drawing calls do nothing.
public class Debug
{
    //
    // Summary:
    //     In the Build settings dialog there is a check box called "Development Build".
    //
    // Property value:
    //     Is the Unity runtime currently in a development build?
    public static bool isDebugBuild
    {
        // Queries pass through to the real UnityEngine.Debug; only the logging and drawing calls
        // are emptied.
        get { return UnityEngine.Debug.isDebugBuild; }
    }
    //
    // Summary:
    //     Returns the default logger.
    public static ILogger logger
    {
        // The real logger is returned, so logging through it still reaches the console.
        get { return UnityEngine.Debug.logger; }
    }

    //
    // Summary:
    //     Assert a condition and logs an error message to the Unity console on failure.
    //
    // Parameters:
    //   condition:
    //     Condition you expect to be true.
    public static void Assert(bool condition)
    {
    }
    //
    // Summary:
    //     Assert a condition or logs an error message to the Unity console on failure..
    //
    // Parameters:
    //   condition:
    //     Condition you expect to be true.
    //
    //   message:
    //     String to print if condition is false.
    public static void Assert(bool condition, string message)
    {
    }
    //
    // Summary:
    //     Assert a condition and logs a formatted error message to the Unity console on
    //     failure.
    //
    // Parameters:
    //   condition:
    //     Condition you expect to be true.
    //
    //   format:
    //     A composite format string.
    //
    //   args:
    //     Format arguments.
    public static void Assert(bool condition, string format, params object[] args)
    {
    }
    //
    // Summary:
    //     Logs message to the Unity Console.
    //
    // Parameters:
    //   message:
    //     String or object to be converted to string representation for display.
    public static void Log(object message)
    {
    }
    //
    // Summary:
    //     Logs message to the Unity Console.
    //
    // Parameters:
    //   message:
    //     String or object to be converted to string representation for display.
    //
    //   context:
    //     Object to which the message applies.
    public static void Log(object message, UnityEngine.Object context)
    {
    }

    //
    // Summary:
    //     A variant of Debug.Log that logs an error message to the console.
    //
    // Parameters:
    //   message:
    //     String or object to be converted to string representation for display.
    public static void LogError(object message)
    {
    }
    //
    // Summary:
    //     A variant of Debug.Log that logs a warning message to the console.
    //
    // Parameters:
    //   message:
    //     String or object to be converted to string representation for display.
    public static void LogWarning(object message)
    {
    }
    //
    // Summary:
    //     Logs a formatted warning message.
    //
    // Parameters:
    //   format:
    //     A composite format string.
    //
    //   args:
    //     Format arguments.
    public static void LogWarningFormat(string format, params object[] args)
    {
    }
    //
    // Summary:
    //     A variant of Debug.Log that logs an error message with a second object.
    public static void LogError(object msg, object second)
    {
    }

    /// <summary>
    /// Logs an Exception.
    /// </summary>
    /// <param name="message"></param>
    public static void LogException(Exception message)
    {
    }
    
    /// <summary>
    /// Takes a second object the way LogError does and, like it, does nothing.
    /// </summary>
    public static void LogWarning( object msg, object second )
    {
       
    }
    /// <summary>
    /// Has no UnityEngine.Debug counterpart; the empty body means calling it never breaks.
    /// </summary>
    public static void DebugBreak()
    {
    }

    //
    // Summary:
    //     Pauses the editor.
    public static void Break()
    {
    }
    //
    // Summary:
    //     Draws a line between specified start and end points.
    //
    // Parameters:
    //   start:
    //     Point in world space where the line should start.
    //
    //   end:
    //     Point in world space where the line should end.
    public static void DrawLine(Vector3 a, Vector3 b)
    {
    }
    //
    // Summary:
    //     Draws a line from start to start + dir in world coordinates.
    //
    // Parameters:
    //   origin:
    //     Point in world space where the ray should start.
    //
    //   direction:
    //     Direction of the ray: ray will pass through origin + dir.
    public static void DrawRay(Vector3 origin, Vector3 direction)
    {
    }
    //
    // Summary:
    //     Draws a line from start to end.
    //
    // Parameters:
    //   start:
    //     Point in world space where the line should start.
    //
    //   end:
    //     Point in world space where the line should end.
    //
    //   color:
    //     Color of the line.
    //
    //   duration:
    //     How long the line should be visible for.
    //
    //   depthTest:
    //     Should the line be obscured by objects closer to the camera?
    public static void DrawLine(Vector3 a, Vector3 b, Color color, float duration = 0.0f, bool depthTest = true)
    {
    }
    //
    // Summary:
    //     Draws a line from start to start + dir in world coordinates.
    //
    // Parameters:
    //   origin:
    //     Point in world space where the ray should start.
    //
    //   direction:
    //     Direction of the ray: ray will pass through origin + dir.
    //
    //   color:
    //     Color of the drawn line.
    //
    //   duration:
    //     How long the line will be visible for (in seconds).
    //
    //   depthTest:
    //     Should the line be obscured by other objects closer to the camera?
    public static void DrawRay(Vector3 origin, Vector3 direction, Color color, float duration = 0.0f, bool depthTest = true)
    {
    }

}
