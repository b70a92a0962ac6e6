/*
 * Describes a level's rules: an environment name plus lists of win conditions, lose conditions and
 * regions. The LevelSetting component converts to a LevelSettingData record by calling ToData on
 * each listed component, and back by updating or creating child components through
 * DeserializeList. LevelSettingData handles the JSON form through JsonUtils and can check that
 * every part is present.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ElvaLia
{
	public class LevelSetting : MonoBehaviour, ISerializableComponent<LevelSettingData>
	{
		public string 					Environment;
		public List<WinCondition> 		WinConditions;
		public List<LoseCondition> 		LoseConditions;
		public List<ModuleFilter>   	Regions;
		
		#region ISerializableComponent implementation
		public virtual LevelSettingData ToData ()
		{
			LevelSettingData data = CreateDataInstance ();
			
			data.Environment	= this.Environment;
			
			// Each list is rebuilt from scratch and null slots in the component lists are dropped,
			// so the data can hold fewer entries than the Inspector list.
			data.WinConditions = new List<WinConditionData>();
			if (WinConditions != null && WinConditions.Count > 0) {
				foreach (WinCondition winCondition in WinConditions)
				{
					if (winCondition != null)
					{
						WinConditionData winConditionData = winCondition.ToData();
						data.WinConditions.Add(winConditionData);
					}
				}
			}

			data.LoseConditions = new List<LoseConditionData>();
			if (LoseConditions != null && LoseConditions.Count > 0) {
				foreach( LoseCondition loseCondition in LoseConditions ) {
					if (loseCondition != null) {
						LoseConditionData loseConditionData = loseCondition.ToData();
						data.LoseConditions.Add( loseConditionData );
					}
				}
			}

			data.Regions = new List<ModuleFilterData>();
			if (Regions != null && Regions.Count > 0) {
				foreach (ModuleFilter region in Regions)
				{
					if (region != null) {
						ModuleFilterData regionData = region.ToData();
						data.Regions.Add(regionData);
					}
				}
			}
			
			return data;
		}
		
		public virtual void FromData (LevelSettingData data)
		{
			if ( data != null ) {
				this.Environment = data.Environment;

				// The returned list replaces the field, which matters when the field was null or
				// the data was empty and a new list was made.
				WinConditions = DeserializeList<WinCondition,WinConditionData>(data.WinConditions,this.WinConditions, "Win Condition ");
		
				LoseConditions = DeserializeList<LoseCondition,LoseConditionData>(data.LoseConditions, this.LoseConditions, "Lose Condition ");

				Regions = DeserializeList<ModuleFilter,ModuleFilterData>(data.Regions, this.Regions, "Region ");
			}
		}
		#endregion
		
		#region ISerializableComponent implementation
		public virtual LevelSettingData CreateDataInstance ()
		{
			return new LevelSettingData();
		}
		#endregion


		/// <summary>
		/// Reuses existing components by index and makes child objects for any extra data entries.
		/// Surplus old components are kept when the data is shorter, and empty data gives an empty
		/// list. A null elementsList is replaced by a new list.
		/// </summary>
		protected List<T> DeserializeList<T,K>( List<K> dataList, List<T> elementsList, string elementName = "" ) where T : Component, ISerializableComponent<K> where K : ISerializableObject<K>
		{
			if (dataList != null && dataList.Count > 0) {
				
				if (elementsList == null) {
					elementsList = new List<T>();
				}
				int currentCount = elementsList.Count;
				int newCount = dataList.Count;
				
				// Example: with two existing components and three data entries, entries 0 and 1
				// update the existing components through FromData, and entry 2 creates a child
				// named "Win Condition 2".
				for ( int i = 0, l = newCount; i < l; i++ ) // Iterates for each element data available
				{
					K element = dataList[ i ];
					
					if ( i < currentCount ) // while has more element objects available
					{
						if ( elementsList[ i ] != null ) // update the element with new element data
						{
							elementsList[ i ].FromData( element );
						}
						else // if the current element is null, make an instance
						{
							// A null slot is filled with a new child; if the data entry is also
							// null, InstantiateElement returns null and the slot stays null.
							T newElement = this.InstantiateElement<T,K>( element, elementName + i  );
							elementsList[ i ] = newElement;
						}
					}
					else // If there aren't more element objects instantiate one from the data
					{
						T newElement = this.InstantiateElement<T,K>( element, elementName + i  );
						
						// A null data entry past the old count adds nothing, so later entries land
						// one index lower in the list than in the data.
						if (newElement != null)
						{
							elementsList.Add(newElement);
						}
					}
				}
			} else {
				// Old components are not destroyed here; they stay as children but are no longer
				// listed.
				elementsList = new List<T>();
			}

			return elementsList;
		}
		
		protected T InstantiateElement<T,K>( K data, string elementName = "Instantiated Element" ) where T : Component , ISerializableComponent<K> where K : ISerializableObject<K>
		{
			T element = null;
			if (data != null) {
				// The new GameObject is parented to this setting's transform so it sits as a child
				// in the hierarchy before being filled from the data; null data creates no object
				// at all.
				GameObject newElement = new GameObject();
				newElement.transform.parent = this.transform;
				newElement.name = elementName;
				
				element = newElement.AddComponent<T>();
				element.FromData( data );
			}
			
			return element;
		}
	}
	
	[System.Serializable]
	public class LevelSettingData : ISerializableObject<LevelSettingData>
	{
		#region Serialization Keys
		
		protected const string TAG_THIS						= "lvl_setting";
		protected const string TAG_ENV						= "env";
		protected const string TAG_WIN_CONDS				= "win_conds";
		protected const string TAG_LOSE_CONDS				= "lose_conds";
		protected const string TAG_REGIONS					= "regions";
		
		#endregion
		#region Data attributes
		public string 					Environment;
		public List<WinConditionData> 	WinConditions;
		public List<LoseConditionData> 	LoseConditions;
		public List<ModuleFilterData>  	Regions;
		#endregion
		#region Constructors
		public LevelSettingData ()
		{
			this.Environment = string.Empty;
			this.WinConditions = new List<WinConditionData>();
			this.LoseConditions = new List<LoseConditionData>();
			this.Regions = new List<ModuleFilterData>();
		}
		#endregion
		#region Serialization methods
		public virtual LevelSettingData Deserialize(string serializedObject)
		{
			LevelSettingData data = null;
			if (!string.IsNullOrEmpty (serializedObject)) {
				Dictionary<string, object> objectDict = MiniJSON.Json.Deserialize (serializedObject) as Dictionary<string, object>;
				data = Deserialize (objectDict);
			}
			return data;
		}
		public virtual LevelSettingData Deserialize(Dictionary<string, object> objectDict)
		{
			LevelSettingData data = null;
			if (objectDict != null && objectDict.Count > 0) {
				// Accepts the record wrapped under "lvl_setting" or bare.
				if (objectDict.ContainsKey (TAG_THIS)) {
					objectDict = objectDict [TAG_THIS] as Dictionary<string, object>;
				}
				if (objectDict != null && objectDict.Count > 0) {
					// Parse data
					data = CreateDeserializeInstance();

					// A missing env key gives an empty Environment; each list is parsed by
					// JsonUtils under its own key, with a fresh instance of the element type
					// passed alongside.
					data.Environment = JsonUtils.DeserializeStringParam (TAG_ENV, objectDict, string.Empty);
					data.WinConditions = DeserializeWinConditions( objectDict );
					data.LoseConditions = JsonUtils.DeserializeListParam<LoseConditionData>( TAG_LOSE_CONDS, objectDict, new LoseConditionData(), null);
					data.Regions = JsonUtils.DeserializeListParam<ModuleFilterData>( TAG_REGIONS, objectDict, new ModuleFilterData(), null);
				}
			}
			return data;
		}
        public virtual string Serialize ()
        {
            return Serialize(this);
        }
        public virtual string Serialize(LevelSettingData objectToSerialize)
		{
			string serializedObject = null;
			
			if (objectToSerialize != null) {
				// The first fragment starts the string by assignment; win, lose and region entries
				// follow in that order before the final comma is trimmed.
				serializedObject = JsonUtils.SerializeStringParam (TAG_ENV, objectToSerialize.Environment, true);
				serializedObject += SerializeWinConditions( objectToSerialize );
				serializedObject += JsonUtils.SerializeListParam<LoseConditionData>( TAG_LOSE_CONDS, objectToSerialize.LoseConditions, true);
				serializedObject += JsonUtils.SerializeListParam<ModuleFilterData>( TAG_REGIONS, objectToSerialize.Regions, true);

                if (serializedObject.Length > 0)
                {
                    if (serializedObject.LastIndexOf(",").Equals(serializedObject.Length - 1))
                    {
                        serializedObject = serializedObject.Remove(serializedObject.Length - 1, 1);
                    }
                }
				
				serializedObject = "{" + serializedObject + "}";
			}

			return serializedObject;
		}
		#endregion
		#region Serialization sub-methods
		protected virtual LevelSettingData CreateDeserializeInstance()
		{
			return new LevelSettingData();
		}

		/// <summary>
		/// Win conditions go through overridable helpers, so a subclass can change how they are
		/// read and written while the lose and region lists are handled inline.
		/// </summary>
		protected virtual List<WinConditionData> DeserializeWinConditions( Dictionary<string, object> objectDict )
        {
            return JsonUtils.DeserializeListParam<WinConditionData>(TAG_WIN_CONDS, objectDict, new WinConditionData(), null);
        }

		protected virtual string SerializeWinConditions( LevelSettingData objectToSerialize )
        {
			return JsonUtils.SerializeListParam<WinConditionData>( TAG_WIN_CONDS, objectToSerialize.WinConditions, true );
        }

		#endregion
		#region Validation methods
		public virtual bool Validate (string levelId = "")
		{
			bool status = true;

			// Every check runs and logs its own warning naming levelId; an empty Environment plus
			// an empty Regions list gives two warnings and false.
			if (string.IsNullOrEmpty (this.Environment)) {
				Debug.LogWarning ("[LevelSetting] Level " + levelId + ": Environment or its Id is null");
				status = false;
			}

			if (WinConditions == null || WinConditions.Count <= 0) {
				Debug.LogWarning ("[LevelSetting] Level " + levelId + ": WinConditions list is null or empty");
				status = false;
			}

			if (LoseConditions == null || LoseConditions.Count <= 0) {
				Debug.LogWarning ("[LevelSetting] Level " + levelId + ": LoseConditions list is null or empty");
				status = false;
			}

			if (Regions == null || Regions.Count <= 0) {
				Debug.LogWarning ("[LevelSetting] Level " + levelId + ": Regions list is null or empty");
				status = false;
			}

			return status;
		}
		#endregion
		#region ISerializableObject implementation
		public virtual LevelSettingData CreateSerializer ()
		{
			return new LevelSettingData();
		}
		#endregion
	}
}
