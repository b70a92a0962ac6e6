/*
 * Holds one module filter entry (a module setting, a repetition count, a list of fixed module
 * paths with two flags, and a list of alternative filters of the same type) and converts it to and
 * from JSON. Deserialize(string) parses text with MiniJSON and passes the dictionary to
 * Deserialize(dictionary). That overload accepts the fields either bare or wrapped under the
 * "module_filter" key, and recurses into each alternative path. Serialize builds the JSON text by
 * string concatenation, calling ModuleSetting.Serialize and each alternative's Serialize for
 * nested objects. It never writes the wrapper key, so its output reads back through the bare
 * branch.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using MiniJSON;

namespace ElvaLia
{
	/// <summary>
	/// The Serializable attribute only matters to Unity or .NET serialization; the JSON methods
	/// below go by the tag names instead.
	/// </summary>
	[Serializable()]
	public class ModuleFilterData : ISerializableObject<ModuleFilterData>
	{
		// -----------------------------------
		// 	TAGS CONSTANTS SERIALIZATION
		// -----------------------------------
		protected const string TAG_THIS                    = "module_filter";
		/// <summary>
		/// Serialize and Deserialize share these key names, so renaming one stops JSON already
		/// written with the old name from being read.
		/// </summary>
		protected const string TAG_MODULE_SETTING          = "module_setting";
		protected const string TAG_REPETITIONS             = "reps";
		protected const string TAG_FIXED_MODULES           = "fixed_modules";
		protected const string TAG_ALT_PATHS               = "alt_paths";
		protected const string TAG_ONLY_ONE_FIXED_MODULE   = "only_one";
		protected const string TAG_RANDOM_FIXED_MODULES    = "random_fixed";

		// -----------------------------------
		// 	INSTANCE VARIABLES 
		// -----------------------------------
		public ModuleSettingData 		ModuleSetting;
		public ModuleData 				ModuleConfig;
		/// <summary>
		/// Written to JSON as a quoted string, e.g. 3 becomes "reps":"3", and read back with
		/// int.Parse.
		/// </summary>
		public int 						Repetitions;

		/// <summary>
		/// Names are written as quoted strings in list order; on reading, entries that are not
		/// strings are dropped.
		/// </summary>
		public List<string>				FixedModulesList;
		public bool						OnlyOneFixedModule = true;
		public bool						RandomFixedModules = true;

		/// <summary>
		/// Each alternative is a full ModuleFilterData, so filters form a tree that Serialize and
		/// Deserialize walk recursively.
		/// </summary>
		public List<ModuleFilterData> 	AlternativePaths {
			get { return alternativePaths; }
			set { alternativePaths = value; }
		}

		/// <summary>
		/// The three expansion flags are neither written by Serialize nor read by Deserialize; they
		/// start false and are lost on a JSON round trip.
		/// </summary>
		public bool IsAlternativePathsExpanded {
			get { return isAlternativePathsExpanded; }
			set { isAlternativePathsExpanded = value; }
		}	
		
		public bool IsSelfExpanded {
			get { return isSelfExpanded; }
			set { isSelfExpanded = value; }
		}

		public bool IsFixedModulesListExpanded {
			get { return isFixedModulesListExpanded; }
			set { isFixedModulesListExpanded = value; }
		}


		// -----------------------------------
		//	PROTECTED VARIABLES INACCESSIBLE FOR DEVS
		// -----------------------------------
		[NonSerialized()]
		protected List<ModuleFilterData> alternativePaths;
		protected bool isAlternativePathsExpanded;
		protected bool isSelfExpanded;
		protected bool isFixedModulesListExpanded;

		// -----------------------------------
		//	CONSTRUCTOR
		// -----------------------------------
		public ModuleFilterData()
		{
			ModuleSetting		= new ModuleSettingData(); 
			ModuleConfig 		= new ModuleData();

			Repetitions 		= 0;
			// Starts as an empty list, not null, so alternatives can be added straight away.
			alternativePaths	= new List<ModuleFilterData>();

			FixedModulesList	= new List<string>();
			OnlyOneFixedModule	= true;
			RandomFixedModules	= true;

			isAlternativePathsExpanded 	= false;
			isSelfExpanded 				= false;
			isFixedModulesListExpanded	= false;
		}

		// -----------------------------------
		//	SERIALIZATION IMPLEMENTATION
		// -----------------------------------
		// JSON deserialization that uses predefined JSON tags
		public virtual ModuleFilterData Deserialize(string serializedObject)
		{
			// Null or empty text returns null without calling the parser.
			ModuleFilterData o = null;

			if(!string.IsNullOrEmpty(serializedObject))
			{
				// Text that parses to something other than a JSON object casts to null, and the
				// dictionary overload then returns null.
				var objectDict = Json.Deserialize(serializedObject) 
									as Dictionary<string, object>;
				o = Deserialize(objectDict);
			}

			return o;
		}

		// --------------------------------------------------------
		// JSON deserialization that uses predefined JSON tags from TAGS_CONSTANTS CONSTANTS
		public virtual ModuleFilterData Deserialize(Dictionary<string, object> objectDict)
		{
            ModuleFilterData o = null;
			// A null or empty dictionary gives null, which the alternative-path loop relies on to
			// skip bad entries.
			if( (objectDict != null) && (objectDict.Count > 0))
			{
				// if we are holding the parent dictionary
				if(objectDict.ContainsKey(TAG_THIS))
				{
					// get our working dictionary
					objectDict = objectDict[TAG_THIS] as Dictionary<string, object>;
				}
				
				// Checked again because the value under the wrapper key may not be an object, or
				// may be empty.
				if ((objectDict != null) &&
				    (objectDict.Count > 0))
				{
					o = new ModuleFilterData();
					if(objectDict.ContainsKey(TAG_MODULE_SETTING))
					{
						o.ModuleSetting = new ModuleSettingData().Deserialize(objectDict[TAG_MODULE_SETTING] as Dictionary<string, object>);
					}
					if(objectDict.ContainsKey(TAG_REPETITIONS))
					{
						try
						{
							// A numeric JSON value is not a string, so the cast gives null and
							// int.Parse throws; the catch logs it and stores 0. Unparsable text
							// such as "abc" ends the same way.
							o.Repetitions = int.Parse(objectDict[TAG_REPETITIONS] as string);
						}
						catch(Exception ex)
						{
							Debug.LogException(ex);
							o.Repetitions = 0;
						}
					}

					if(objectDict.ContainsKey(TAG_FIXED_MODULES))
					{
						var modulesArray = objectDict[TAG_FIXED_MODULES] as List<object>;

						// A missing or empty array leaves the constructor's empty list in place.
						if( (modulesArray != null) &&
						    (modulesArray.Count > 0) )
						{
							o.FixedModulesList = new List<string>();
							foreach( var fixedModuleObj in modulesArray )
							{
								var unityObjectPath = fixedModuleObj as string;
								if(unityObjectPath != null)
								{
									o.FixedModulesList.Add(unityObjectPath);
								}
							}
						}
					}

					// The third argument is false here, while the constructor sets both flags to
					// true.
					o.OnlyOneFixedModule = JsonUtils.DeserializeBoolParam(TAG_ONLY_ONE_FIXED_MODULE, objectDict, false);
					o.RandomFixedModules = JsonUtils.DeserializeBoolParam(TAG_RANDOM_FIXED_MODULES, objectDict, false);
 
					if(objectDict.ContainsKey(TAG_ALT_PATHS))
					{
						var altPathsArray = objectDict[TAG_ALT_PATHS] as List<object>;

						if( (altPathsArray != null) &&
							(altPathsArray.Count > 0) )
						{
							o.AlternativePaths = new List<ModuleFilterData>();
							foreach( var altPathObj in altPathsArray )
							{
								var altPathDict = altPathObj as Dictionary<string, object>;
								// An entry that is not an object casts to null, Deserialize
								// returns null for it, and it is skipped.
								var newModuleFilterData = new ModuleFilterData().Deserialize(altPathDict);
								if(newModuleFilterData != null)
								{
									o.AlternativePaths.Add(newModuleFilterData);
								}
							}
						}
					}
				}
			}

			return o;
		}
		
		// --------------------------------------------------------
		// JSON serialization that uses predefined JSON tags from TAGS_CONSTANTS CONSTANTS
		public virtual string Serialize()
		{
			return Serialize(this);
		}
		
		// --------------------------------------------------------
		// JSON serialization that uses predefined JSON tags from TAGS_CONSTANTS CONSTANTS
		public virtual string Serialize(ModuleFilterData objectToSerialize)
		{
			string s = null;
			
			if(objectToSerialize != null)
			{
				// Each section ends with a comma so the next can follow; the check near the end
				// removes a final one.
				string innerValues = string.Empty;
				if(objectToSerialize.ModuleSetting != null)
				{
					innerValues += "\"" + TAG_MODULE_SETTING + "\":" + 
								   objectToSerialize.ModuleSetting.Serialize() + ",";
				}
				// Repetitions is always written, even when 0.
				innerValues += "\"" + TAG_REPETITIONS + "\":\"" + 
							   objectToSerialize.Repetitions.ToString() + "\",";
				
				if( (objectToSerialize.FixedModulesList != null) && 
				   (objectToSerialize.FixedModulesList.Count > 0) )
				{
					innerValues += "\"" + TAG_FIXED_MODULES + "\":[";
					
					// The first name is written before the loop so the loop can prefix each later
					// one with a comma, e.g. ["a","b","c"].
					innerValues += "\"" +  objectToSerialize.FixedModulesList[0] + "\"";
					
					for(int i = 1, iMax = objectToSerialize.FixedModulesList.Count; i < iMax; i++)
					{
						var fixedModuleName = objectToSerialize.FixedModulesList[i];
						innerValues += ",\"" + fixedModuleName + "\"";
					}
					innerValues += "],";
				}

				innerValues += JsonUtils.SerializeBoolParam(TAG_ONLY_ONE_FIXED_MODULE, objectToSerialize.OnlyOneFixedModule, true);
				innerValues += JsonUtils.SerializeBoolParam(TAG_RANDOM_FIXED_MODULES, objectToSerialize.RandomFixedModules, true);

				if( (objectToSerialize.AlternativePaths != null) && 
				   (objectToSerialize.AlternativePaths.Count > 0) )
				{
					innerValues += "\"" + TAG_ALT_PATHS + "\":[";
					// Each alternative goes through its own Serialize, so nesting of any depth is
					// written.
					innerValues += objectToSerialize.AlternativePaths[0].Serialize();
					
					for(int i = 1, iMax = objectToSerialize.AlternativePaths.Count; i < iMax; i++)
					{
						var altPath = objectToSerialize.AlternativePaths[i];
						innerValues += "," + altPath.Serialize();
					}
					// No comma follows this bracket, so when alternatives come last there is
					// nothing for the trailing-comma check to remove.
					innerValues += "]";
				}

				if(innerValues.Length > 0)
				{
					// If the last section left a comma as the final character, it is cut so the
					// closing brace follows a value.
					if(innerValues.LastIndexOf(",").Equals(innerValues.Length - 1))
					{
						innerValues = innerValues.Remove(innerValues.Length - 1, 1);
					}
				}
				
				s = "{" + innerValues + "}";
			}
			
			return s;
		}
		
		// --------------------------------------------------------
		// Validate
		public virtual bool Validate(string key = "")
		{
			// Returns true for any key; no field is checked.
			bool ret = true;
			
			return ret;
		}
		
	}
}
