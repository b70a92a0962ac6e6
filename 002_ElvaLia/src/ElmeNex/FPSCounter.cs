using UnityEngine;

namespace ElmeNex
{
	/// <summary>
	/// Measures the frame rate: FPS is the number of frames over the last UpdateInterval seconds of
	/// unscaled time, divided by that time.
	/// </summary>
	public class FPSCounter : MonoBehaviour
	{
		public float UpdateInterval = 0.5f;

		public float FPS { get; protected set; }

		protected int Frames;
		protected float TimeLeft;
		protected float ElapsedTime;

		protected virtual void Update()
		{
			float deltaTime = Time.unscaledDeltaTime;

			Frames++;
			ElapsedTime += deltaTime;
			TimeLeft -= deltaTime;

			if (TimeLeft <= 0f)
			{
				if (ElapsedTime > 0f)
				{
					FPS = Frames / ElapsedTime;
				}
				Frames = 0;
				ElapsedTime = 0f;
				TimeLeft = UpdateInterval;
			}
		}
	}
}
