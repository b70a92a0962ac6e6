// Stand-in for the FingerGestures touch library: the gesture payloads and components InputManager uses (no touch screen here; keys drive the game).
using UnityEngine;

/// <summary>
/// Recognition state of a gesture: a continuous gesture (drag) is InProgress between Ready and Ended.
/// </summary>
public enum GestureRecognitionState
{
	Ready,
	InProgress,
	Ended,
	Failed
}

/// <summary>
/// Library-wide types.
/// </summary>
public static class FingerGestures
{
	public enum SwipeDirection
	{
		Right,
		Left,
		Up,
		Down,
		UpperLeftDiagonal,
		UpperRightDiagonal,
		LowerLeftDiagonal,
		LowerRightDiagonal
	}
}

/// <summary>
/// Data of a recognized gesture, sent to the recognizer's GameObject as the message argument.
/// </summary>
public class Gesture
{
	/// <summary>
	/// Screen position of the gesture, in pixels.
	/// </summary>
	public Vector2 Position { get; set; }

	public GestureRecognitionState State { get; set; }
}

public class TapGesture : Gesture
{
}

public class DragGesture : Gesture
{
	/// <summary>
	/// Screen-space move from the start of the drag.
	/// </summary>
	public Vector2 TotalMove { get; set; }
}

public class SwipeGesture : Gesture
{
	public FingerGestures.SwipeDirection Direction { get; set; }

	/// <summary>
	/// Screen-space move of the swipe.
	/// </summary>
	public Vector2 Move { get; set; }
}

/// <summary>
/// The tap recognizer component; with no touch screen it recognizes nothing (the tap is a key here).
/// </summary>
public class TapRecognizer : MonoBehaviour
{
}

/// <summary>
/// Holds the cameras through which screen gestures are raycast into the scene.
/// </summary>
public class ScreenRaycaster : MonoBehaviour
{
	public Camera[] Cameras;
}
