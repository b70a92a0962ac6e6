using UnityEngine;
using ElvaLia;

namespace Eltanix {
	// Class ChestElement component. Used for defining the elements in the chest
	public class ChestElement : MonoBehaviour, ISerializableComponent<ChestElementData> {
		// Attributes
		public string ElementId;
		/// <summary>
		/// Weight of this element when picking chest contents; it is copied as is, with no range
		/// check.
		/// </summary>
		public float Probability;

		// Converts the object into its related data class
		public virtual ChestElementData ToData() {
			// Subclasses can override CreateDataInstance to return a derived data type while
			// reusing this copy.
			ChestElementData chestElementData = CreateDataInstance();
			chestElementData.ElementId = ElementId;
			chestElementData.Probability = Probability;
			return chestElementData;
		}

		// Initializes the object from the related data class
		public virtual void FromData(ChestElementData data) {
			// A null data object leaves the current values unchanged.
			if(data != null) {
				ElementId = data.ElementId;
				Probability = data.Probability;
			}
		}

		// Creates an instance of the data object.
		public virtual ChestElementData CreateDataInstance() {
			return new ChestElementData();
		}
	}
}
