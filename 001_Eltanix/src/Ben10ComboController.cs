using UnityEngine;
using ElvaLia;

namespace Eltanix {
	// Class Ben10ComboController, handles the justices combos for dodging and killing
	public class Ben10ComboController : MonoBehaviour {
		/// <summary>
		/// Seconds without a new move before the combo resets.
		/// </summary>
		public const float TIME_TO_RESTORE_COMBOS = 3f;
		/// <summary>
		/// Every third move opens combo time: moves 3, 6, 9 and so on.
		/// </summary>
		public const int COMBO_MOVE_INDEX = 3;
		
		// Attributes
		public int ActualComboIndex;
		protected float ComboTimeCounter;
		public bool IsComboTime;

		// Initializes the controller
		public virtual void Init (bool forceInit = false) {
			if(forceInit) {
				RestoreComboController();
			}
		}

		// Subscribes to the event
		void OnEnable() {
			// Subscribes to events for adding points for each kill or dodging
			DestructibleObject.OnDied += AddComboMove;
			// Kills and dodges both count as one move.
			DestructibleObject.OnAvoided += AddComboMove;
		}

		// Release the event
		void OnDisable() {
			// Unsubscribes to events for adding points for each kill or dodging
			DestructibleObject.OnDied -= AddComboMove;
			// Unsubscribing avoids calls on a disabled or destroyed controller from the static
			// events.
			DestructibleObject.OnAvoided -= AddComboMove;
		}

		// Update this instance
		void Update () {
			// The timer runs only while a combo is under way.
			if(ActualComboIndex >= 1) {
				ComboTimeCounter += Time.deltaTime;
				if(ComboTimeCounter >= TIME_TO_RESTORE_COMBOS) {
					RestoreComboController();
				}
			}
		}

		// Adds a combo move
		public virtual void AddComboMove(DestructibleObject _object) {	
			ActualComboIndex++;
			// Each move restarts the 3 second window.
			ComboTimeCounter = 0;
			
			// Example: at 4 moves, 4 % 3 = 1, so combo time is off again.
			if(ActualComboIndex % COMBO_MOVE_INDEX == 0) {
				IsComboTime = true;	
			} 
			else {
				IsComboTime = false;
			}
		}

		// Restores the combo controller
		public virtual void RestoreComboController() {
			ActualComboIndex = 0;
			ComboTimeCounter = 0;
			IsComboTime = false;
		}
	}
}
