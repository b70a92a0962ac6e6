/*
 * Component mirror of PlayerData. ToData copies the scalar fields and converts each
 * child-component list into a data list through SerializableUtils. FromData does the reverse,
 * passing this transform to each list conversion. CreateDataInstance supplies the object that
 * ToData fills.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ElvaLia{
	public class Player : MonoBehaviour, ISerializableComponent<PlayerData>{

		public string Id;
		public string Name;
		public string ShortName;
		public float SoftCoins;
		public float HardCoins;
		public float Lives;
		public List<string> Team;
		public List<PlayerCharacterLevel> Characters;
		public List<PlayerAchievement> Achievements;
		public List<PlayerCollectibleItem> Inventory;
		public List<PlayerBooster> Boosters;
		public List<PlayerLevel> Levels;

		#region ISerializableComponent implementation

		/// <summary>
		/// Team is assigned by reference, so the returned data and this component share one list
		/// until either side replaces it.
		/// </summary>
		public virtual PlayerData ToData ()
		{
			var data = CreateDataInstance ();
			data.Id = Id;
			data.Name = Name;
			data.ShortName = ShortName;
			data.SoftCoins = SoftCoins;
			data.HardCoins = HardCoins;
			data.Lives = Lives;
			data.Team = Team;
			data.Characters = SerializableUtils.SerializeList<PlayerCharacterLevelData, PlayerCharacterLevel> (Characters);
			data.Achievements = SerializableUtils.SerializeList<PlayerAchievementData, PlayerAchievement> (Achievements);
			data.Inventory = SerializableUtils.SerializeList<PlayerCollectibleItemData, PlayerCollectibleItem> (Inventory);
			data.Boosters = SerializableUtils.SerializeList<PlayerBoosterData, PlayerBooster> (Boosters);
			data.Levels = SerializableUtils.SerializeList<PlayerLevelData, PlayerLevel> (Levels);

			return data;
		}

		/// <summary>
		/// A null data leaves the component unchanged. Each list call receives the current list,
		/// this transform and a name prefix, and its result replaces the field.
		/// </summary>
		public virtual void FromData (PlayerData data)
		{
			if (data != null) {
				Id = data.Id;
				Name = data.Name;
				ShortName = data.ShortName;
				SoftCoins = data.SoftCoins;
				HardCoins = data.HardCoins;
				Lives = data.Lives;
				Team = data.Team;
				Characters = SerializableUtils.DeserializeList<PlayerCharacterLevel, PlayerCharacterLevelData> (data.Characters, Characters, transform, "Character ");
				Achievements = SerializableUtils.DeserializeList<PlayerAchievement, PlayerAchievementData> (data.Achievements, Achievements, transform, "Achievement ");
				Inventory = SerializableUtils.DeserializeList<PlayerCollectibleItem, PlayerCollectibleItemData> (data.Inventory, Inventory, transform, "Inventory ");
				Boosters = SerializableUtils.DeserializeList<PlayerBooster, PlayerBoosterData> (data.Boosters, Boosters, transform, "Booster ");
				Levels = SerializableUtils.DeserializeList<PlayerLevel, PlayerLevelData> (data.Levels, Levels, transform, "Level ");
			}
		}

		/// <summary>
		/// Overriding this changes the concrete PlayerData type that ToData fills and returns.
		/// </summary>
		public virtual PlayerData CreateDataInstance () {
			return new PlayerData();
		}

		#endregion
	}
}
