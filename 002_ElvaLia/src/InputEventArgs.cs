namespace ElvaLia
{
	/// <summary>
	/// Payload of the InputManager events: the recognized gesture (tap, drag or swipe), or null when
	/// the move did not come from a gesture.
	/// </summary>
	public class InputEventArgs
	{
		public Gesture gesture;

		public InputEventArgs(Gesture gesture)
		{
			this.gesture = gesture;
		}
	}
}
