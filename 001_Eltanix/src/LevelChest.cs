using System.Collections.Generic;
using ElvaLia;
using UnityEngine;

namespace Eltanix {
	// Class LevelChest component. Used for defining the available chests for a level
	public class LevelChest : MonoBehaviour, ISerializableComponent<LevelChestData> {
		// Attributes
		public string LevelId;			
		/// <summary>
		/// Chest ids available for the level.
		/// </summary>
		public List<string> Chests;
	
		// Converts the object into its related data class
		public LevelChestData ToData() {
			LevelChestData levelChestData = CreateDataInstance();
			levelChestData.LevelId = LevelId;
			// The list is shared by reference, not copied, so later edits change both objects.
			levelChestData.Chests = Chests;
			return levelChestData;
		}

		// Initializes the object from the related data class
		public void FromData(LevelChestData data) {
			if(data != null) {
				LevelId = data.LevelId;				
				// Data with a missing chests list sets Chests to null.
				Chests = data.Chests;
			}
		}

		// Creates an instance of the data object.
		public LevelChestData CreateDataInstance() {
			return new LevelChestData();
		}
	}
}
