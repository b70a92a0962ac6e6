/*
 * Describes the conditions a module fits: velocity, level and difficulty ranges, lane counts at
 * its start and end, length, transition and respawn flags, and environment names. The same type
 * serves both as a module's own setting and as a filter: ModulesManager calls the filter's
 * MatchWith with each module's setting and keeps the modules that return true. MatchWith reads -1
 * as an unset value on either side. Serialize and Deserialize map the fields to short JSON keys,
 * and Validate checks that a module's setting is complete.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ElvaLia
{
	/// <summary>
	/// This class represents the settings of a Module on the ModuleList
	/// </summary>
	[System.Serializable]
	public class ModuleSettingData : ISerializableObject<ModuleSettingData>, IMatchableObject<ModuleSettingData>
	{
		#region constants
		protected const string TAG_THIS = "module_setting";
		protected const string TAG_MAX_VEL = "max_vel";
		protected const string TAG_MIN_VEL = "min_vel";
		protected const string TAG_MAX_LEVEL = "max_lvl";
		protected const string TAG_MIN_LEVEL = "min_lvl";
		protected const string TAG_MAX_DIFFICULTY = "max_dif";
		protected const string TAG_MIN_DIFFICULTY = "min_dif";
		protected const string TAG_INITIAL_LANE_COUNT = "lane_init";
		protected const string TAG_FINAL_LANE_COUNT = "lane_final";
		protected const string TAG_MODULE_LENGTH = "mod_length";
		protected const string TAG_IS_TRANSITION = "is_transition";
		protected const string TAG_ENVIRONMENTS = "envs";
		protected const string TAG_IS_RESPAWN = "respawn";
	
		#endregion
	
		#region fields and properties
		public float MaxVelocity;
		public float MinVelocity;
		public int MaxLevel;
		public int MinLevel;
		public int MaxDifficulty;
		public int MinDifficulty;
		public int InitialLaneCount;
		public int FinalLaneCount;
		public float ModuleLength;
		public bool IsTransition;
		public bool IsRespawnModule;
		public List<string> Environments;

		/// <summary>
		/// Inspector-only state; Serialize does not write it and Deserialize does not read it.
		/// </summary>
		[HideInInspector]
		public bool IsEnvironmentExpanded;
		#endregion

		#region init
		/// <summary>
		/// Numeric fields start at -1, which MatchWith reads as no constraint, and Environments
		/// starts empty, which in a filter matches any environment. Validate rejects these starting
		/// values for lane counts, length and environments.
		/// </summary>
		public ModuleSettingData()
		{	
			this.MaxVelocity = -1;
			this.MinVelocity = -1;
			this.MaxLevel = -1;
			this.MinLevel = -1;
			this.MaxDifficulty = -1;
			this.MinDifficulty = -1;
			InitialLaneCount = -1;
			FinalLaneCount = -1;
			ModuleLength = -1;
			
			this.IsTransition = false;
			this.IsRespawnModule = false;
			this.Environments = new List<string> ();
		}

		#endregion

		#region methods

		/// <summary>
		/// Lane counts are crossed: this object's InitialLaneCount is compared with the other's
		/// FinalLaneCount, and its FinalLaneCount with the other's InitialLaneCount, each needing
		/// to be at least as large. With this 3 to 2 and the other 2 to 3, 3 &gt;= 3 and 2 &gt;= 2
		/// match; with this 2 to 2 and the other 3 to 3, 2 &gt;= 3 fails. A null setting returns
		/// false.
		/// </summary>
		public virtual bool MatchWith(ModuleSettingData setting)
		{			
			bool match = true;
	
			if(setting != null)
			{
				// Each range test passes when either side is -1; otherwise the two ranges must
				// overlap, with this maximum at least the other's minimum and this minimum at most
				// the other's maximum. For a filter velocity of 5 to 10 and a module of 8 to -1,
				// 10 >= 8 holds and the second test is skipped because the module maximum is -1,
				// so velocity matches. ModuleLength must be equal unless either is -1,
				// IsTransition must be equal, and IsRespawnModule is not compared.
				match = 
					// MaxVelocity is greater than settings Minimum Velocity?        
					((MaxVelocity == -1 || setting.MinVelocity == -1) ||
					 (MaxVelocity >= setting.MinVelocity)) &&

					// MinVelocity is less than settings Maximum Velocity?
					((MinVelocity == -1 || setting.MaxVelocity == -1) ||
					 (MinVelocity <= setting.MaxVelocity)) &&
				
					// MaxLevel is greater than settings MinLevel?        
					((MaxLevel == -1 || setting.MinLevel == -1) ||
					 (MaxLevel >= setting.MinLevel)) &&
				
					// MinLevel is less than settings MaxLevel?
					((MinLevel == -1 || setting.MaxLevel == -1) ||
					 (MinLevel <= setting.MaxLevel)) &&
				
					// MaxDifficulty is greater than settings MinDifficulty?        
					((MaxDifficulty == -1 || setting.MinDifficulty == -1) ||
					 (MaxDifficulty >= setting.MinDifficulty)) &&
				
					// MinDifficulty is less than settings MaxDifficulty?
					((MinDifficulty == -1 || setting.MaxDifficulty == -1) ||
					 (MinDifficulty <= setting.MaxDifficulty)) &&
					
					// InitialLaneCount is not less than settings FinalLaneCount?
					((InitialLaneCount == -1 || setting.FinalLaneCount == -1) ||
					 (InitialLaneCount >= setting.FinalLaneCount)) &&

						
					// FinalLaneCount is not less than settings InitialLaneCount?
					((FinalLaneCount == -1 || setting.InitialLaneCount == -1) ||
					 (FinalLaneCount >= setting.InitialLaneCount))&&
						
					// ModuleLength is same?
					((ModuleLength == -1 || setting.ModuleLength == -1) ||
					 (ModuleLength == setting.ModuleLength)) &&
				
					// IsTransition module are same?
					((IsTransition == setting.IsTransition) &&
					 (IsTransition == setting.IsTransition));
	
				// Check environment only if other params are match
				if(match)
				{
					// Environments are tested only after every other condition matched. A null or
					// empty list on this object matches anything; otherwise at least one name must
					// be in both lists, compared with case-sensitive string Equals, and a null or
					// empty list on the other side fails. The loops stop at the first shared name.
					bool environmentMatch = false;

					if(Environments != null && Environments.Count > 0)
					{
						if(setting.Environments != null && setting.Environments.Count > 0)
						{
							for(int i = 0, maxI = Environments.Count; i < maxI && !environmentMatch; i++)
							{
								string filterEnv = Environments[i];
								for(int j = 0, maxJ = setting.Environments.Count; j < maxJ && !environmentMatch; j++)
								{
									string moduleEnv = setting.Environments[j];
									if(filterEnv.Equals(moduleEnv))
									{
										environmentMatch = true;
									}
								}
							}
						}				
					}
					else
					{
						environmentMatch = true;
					}
					match = environmentMatch;
				}
			}
			else
			{
				match = false;
			}				

			return match;
		}

		#region de / serialization
		
		public virtual ModuleSettingData Deserialize(string serializedObject)
		{
			ModuleSettingData deserializedObject = null;
			
			if(!string.IsNullOrEmpty(serializedObject))
			{
				// A JSON root that is not an object becomes null through the as cast, so the
				// result is null.
				Dictionary<string, object> deserializedDict = MiniJSON.Json.Deserialize(serializedObject) as Dictionary<string, object>;
				
				deserializedObject = Deserialize(deserializedDict);
			}
			
			return deserializedObject;
		}
		
		
		public virtual ModuleSettingData Deserialize(Dictionary<string, object> objectDict)
		{
			ModuleSettingData deserializedData = null;
			
			if(objectDict != null && objectDict.Count > 0)
			{
				// get 'this' data if present (used when the dict is the generic container)
				if(objectDict.ContainsKey(TAG_THIS))
				{
					// Unwraps a module_setting entry when present; otherwise the dictionary itself
					// holds the keys.
					objectDict = objectDict[TAG_THIS] as Dictionary<string, object>;						
				}
				
				if(objectDict != null && objectDict.Count > 0 )
				{
					deserializedData = new ModuleSettingData ();
										
					
					// The fallback given for every numeric key is 0, not the constructor's -1, and
					// MatchWith treats 0 as a real bound rather than an unset one.
					deserializedData.MaxVelocity = JsonUtils.DeserializeFloatParam (TAG_MAX_VEL, objectDict,0);	
					deserializedData.MinVelocity = JsonUtils.DeserializeFloatParam (TAG_MIN_VEL, objectDict,0);	
					deserializedData.MaxLevel = JsonUtils.DeserializeIntParam (TAG_MAX_LEVEL, objectDict,0);	
					deserializedData.MinLevel = JsonUtils.DeserializeIntParam (TAG_MIN_LEVEL, objectDict,0);	
					deserializedData.MaxDifficulty = JsonUtils.DeserializeIntParam (TAG_MAX_DIFFICULTY, objectDict,0);	
					deserializedData.MinDifficulty = JsonUtils.DeserializeIntParam (TAG_MIN_DIFFICULTY, objectDict,0);	
					deserializedData.InitialLaneCount = JsonUtils.DeserializeIntParam (TAG_INITIAL_LANE_COUNT, objectDict,0);	
					deserializedData.FinalLaneCount = JsonUtils.DeserializeIntParam (TAG_FINAL_LANE_COUNT, objectDict,0);
					deserializedData.ModuleLength = JsonUtils.DeserializeFloatParam (TAG_MODULE_LENGTH, objectDict,0);
				
					deserializedData.IsTransition = JsonUtils.DeserializeBoolParam (TAG_IS_TRANSITION, objectDict, false);	
					deserializedData.IsRespawnModule = JsonUtils.DeserializeBoolParam (TAG_IS_RESPAWN, objectDict, false);	
					// Environments falls back to null; MatchWith treats a null list like an empty
					// one, and Validate rejects both.
					deserializedData.Environments = JsonUtils.DeserializeStringListParam (TAG_ENVIRONMENTS, objectDict, null);
				}
				

			}
			
			return deserializedData;
		}	
		
		public virtual string Serialize()
		{
			return Serialize (this);
		}
		
		public virtual string Serialize (ModuleSettingData objectToSerialize)
		{
			string serializedData = null;
			
			if(objectToSerialize != null)
			{
				string serializedParams = string.Empty;

				
				// Every field is written, -1 values included, in the same order as the keys above;
				// the module_setting wrapper is not added.
				serializedParams += JsonUtils.SerializeFloatParam (TAG_MAX_VEL, objectToSerialize.MaxVelocity, true);
				serializedParams += JsonUtils.SerializeFloatParam (TAG_MIN_VEL, objectToSerialize.MinVelocity, true);
				serializedParams += JsonUtils.SerializeIntParam (TAG_MAX_LEVEL, objectToSerialize.MaxLevel, true);
				serializedParams += JsonUtils.SerializeIntParam (TAG_MIN_LEVEL, objectToSerialize.MinLevel, true);
				serializedParams += JsonUtils.SerializeIntParam (TAG_MAX_DIFFICULTY, objectToSerialize.MaxDifficulty, true);
				serializedParams += JsonUtils.SerializeIntParam (TAG_MIN_DIFFICULTY, objectToSerialize.MinDifficulty, true);
				serializedParams += JsonUtils.SerializeIntParam (TAG_INITIAL_LANE_COUNT, objectToSerialize.InitialLaneCount, true);
				serializedParams += JsonUtils.SerializeIntParam (TAG_FINAL_LANE_COUNT, objectToSerialize.FinalLaneCount, true);
				serializedParams += JsonUtils.SerializeFloatParam (TAG_MODULE_LENGTH, objectToSerialize.ModuleLength, true);
				
				serializedParams += JsonUtils.SerializeBoolParam (TAG_IS_TRANSITION, objectToSerialize.IsTransition, true);
				serializedParams += JsonUtils.SerializeBoolParam (TAG_IS_RESPAWN, objectToSerialize.IsRespawnModule, true);
				serializedParams += JsonUtils.SerializeStringListParam (TAG_ENVIRONMENTS, objectToSerialize.Environments, true);
				
				
				
				// A trailing comma left by the last parameter is removed before the braces close
				// the object.
				if(serializedParams.Length > 0)
				{
					if(serializedParams.LastIndexOf (",").Equals (serializedParams.Length - 1))
					{
						serializedParams = serializedParams.Remove (serializedParams.Length - 1, 1);
					}
				}
				
				serializedData = "{" + serializedParams + "}";
			}

			return serializedData;
		}
		
		
		#endregion
		/// <summary>
		/// Each check runs and logs its own warning with moduleId, so one call can report several
		/// problems; the result is true only if all of them pass.
		/// </summary>
		public virtual bool Validate(string moduleId = "")
		{
			bool valid = true;
			
			// Checked only when MaxVelocity is set: MaxVelocity 5 with MinVelocity 8 fails, while
			// a MinVelocity of -1 passes with any non-negative maximum. Level follows the same
			// rule.
			if(MaxVelocity != -1 && MaxVelocity < MinVelocity)
			{
				Debug.LogWarning("[ModuleSettingData] Module " + moduleId + ": Velocity is not correct");
				valid = false;		
			}
			
			if(MaxLevel != -1 && MaxLevel < MinLevel)
			{
				Debug.LogWarning("[ModuleSettingData] Module " + moduleId + ": Level is not correct");
				valid = false;		
			}
			// Lane counts and ModuleLength must be greater than 1: 2 passes, while 1, 0 and the
			// default -1 fail.
			if(InitialLaneCount <= 1)
			{
				Debug.LogWarning("[ModuleSettingData] Module " + moduleId + ": Initial Lane Count must be > 0");
				valid = false;
			}
			if(FinalLaneCount <= 1)
			{
				Debug.LogWarning("[ModuleSettingData] Module " + moduleId + ": Final Lane Count must be > 0");
				valid = false;
			}
			if(ModuleLength <= 1)
			{
				Debug.LogWarning("[ModuleSettingData] Module " + moduleId + ": Module Length must be > 0");
				valid = false;
			}
			// At least one environment name is required, so the empty list from the constructor
			// fails.
			if(Environments == null || Environments.Count <= 0)
			{
				Debug.LogWarning("[ModuleSettingData] Module " + moduleId + ": Environments list is null or empty.");
				valid = false;
			}
			return valid;
		}
		#endregion
	}
}
