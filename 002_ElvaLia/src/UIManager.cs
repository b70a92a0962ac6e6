using UnityEngine;

namespace ElvaLia
{
	/// <summary>
	/// Root component of a pop-up window. The PopUpManager stamps it with the id it was shown
	/// with, keeps it on its stack and passes it to the shown and dismissed events.
	/// </summary>
	public class UIManager : MonoBehaviour
	{
		#region POP-UP IDS

		// The framework cannot see the game's pop-up enum, so these hold the numbers of the
		// Eltanix.Ben10PopUpType members they mean.

		/// <summary>
		/// Ben10PopUpType.ImproveAlien (11).
		/// </summary>
		public const int UI_ALIEN_DETAILS = 11;

		/// <summary>
		/// Ben10PopUpType.BenSkin (12).
		/// </summary>
		public const int UI_BEN_SKIN_DETAILS = 12;

		/// <summary>
		/// Ben10PopUpType.StoreItemBuyFailed (31).
		/// </summary>
		public const int UI_STORE_ITEM_BUY_FAILED_WINDOW = 31;

		#endregion

		/// <summary>
		/// The id this window was shown with.
		/// </summary>
		public int PopUpType;
	}
}
