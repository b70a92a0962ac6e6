using UnityEngine;

namespace ElvaLia
{
	/// <summary>
	/// Core -> Script implemeneted -> GameplayInfinite game mode.
	/// </summary>
	public class GameplayInfiniteGameMode : GameplayGameMode 
	{
		/// <summary>
		/// Starts the game mode.
		/// </summary>
		public override void StartGameMode()
		{
			// Behaves exactly like GameplayGameMode.
			base.StartGameMode();
		}

		/// <summary>
		/// Finishs the game mode.
		/// </summary>
		public override void FinishGameMode()
		{
			// Also stops the LOD process through the base class.
			base.FinishGameMode();
		}
	}
}
