using UnityEngine;

namespace ElvaLia
{
	/// <summary>
	/// Core -> Script implemeneted -> Map game mode.
	/// </summary>
	public class MapGameMode : GameMode 
	{
		/// <summary>
		/// Starts the game mode.
		/// </summary>
		public override void StartGameMode()
		{
			// Only finds and inits the data manager, and raises no started event.
			base.StartGameMode();
		}

		/// <summary>
		/// Finishs the game mode.
		/// </summary>
		public override void FinishGameMode()
		{
			// Raises the finished event through the base class.
			base.FinishGameMode();
		}
	}
}
