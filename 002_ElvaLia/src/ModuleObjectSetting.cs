/*
 * Describes the conditions under which a module object can be used: type, environment, velocity,
 * level and difficulty ranges, minimum dimensions, and wall-run and blocking flags. It round-trips
 * them through a flat JSON object whose values are all strings. MatchWith compares a query setting
 * against an object's setting, treating -1 bounds and the ALL type as wildcards, and
 * ModuleObjectProvider uses it to filter its catalogue. Validate only reports inconsistent ranges
 * and a missing environment.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using MiniJSON;

namespace ElvaLia{
	[Serializable]
	public class ModuleObjectSetting : ISerializableObject<ModuleObjectSetting>{
		/// <summary>
		/// Optional wrapper key: Deserialize also accepts the fields nested one level under it.
		/// </summary>
		protected const string TAG_THIS = "mod_obj_setting";
		protected const string TAG_ENVIRONMENT = "env";
		protected const string TAG_TYPE = "type";
		protected const string TAG_MAX_VEL = "max_vel";
		protected const string TAG_MIN_VEL = "min_vel";
		protected const string TAG_MAX_LEVEL = "max_lvl";
		protected const string TAG_MIN_LEVEL = "min_lvl";
		protected const string TAG_MAX_DIFFICULTY = "max_dif";
		protected const string TAG_MIN_DIFFICULTY = "min_dif";
		protected const string TAG_MIN_HEIGHT = "min_height";
		protected const string TAG_MIN_WIDTH = "min_width";
		protected const string TAG_MIN_LENGTH = "min_length";
		protected const string TAG_WALL_RUN_ENABLED = "wall_run";
		protected const string TAG_WALL_RUN_HEIGHT = "wall_run_height";
		protected const string TAG_IS_BLOCKING = "blocking";

		/// <summary>
		/// ModuleObjectType.ALL on either side acts as a wildcard in MatchWith.
		/// </summary>
		[EnumType(typeof(ModuleObjectType))]
		public int ObjectType;
		public EnvironmentData
		Environment;
		public int MinHeight;
		public int MinWidth;
		public int MinLength;
		public float MinVelocity;
		public float MaxVelocity;
		public int MinLevel;
		public int MaxLevel;
		public int MinDifficulty;
		public int MaxDifficulty;
		public bool IsWallRunEnabled;
		public float WallRunHeigth;
		public bool IsBlockingModuleObject;

		[HideInInspector]
		public bool IsExpanded;

		/// <summary>
		/// -1 marks a bound or dimension as unset. MatchWith and Validate skip any check involving
		/// a -1 value, so a default setting places no limits on ranges, dimensions or type.
		/// </summary>
		public ModuleObjectSetting(){
			Environment = new EnvironmentData ();
			ObjectType = (int)ElvaLia.ModuleObjectType.ALL;
			MinHeight = -1;
			MinWidth = -1;
			MinLength = -1;
			MinLevel = -1;
			MaxLevel = -1;
			MinDifficulty = -1;
			MaxDifficulty = -1;
			MinVelocity = -1;
			MaxVelocity = -1;
			IsWallRunEnabled = false;
			IsBlockingModuleObject = false;
			WallRunHeigth = 3;
		}

		#region ISerializableContainer implementation

		public virtual ModuleObjectSetting Deserialize (string serializedObject)
		{
			ModuleObjectSetting instance = null;

			if (!string.IsNullOrEmpty (serializedObject)) {
				var obj = MiniJSON.Json.Deserialize (serializedObject) as Dictionary<string, object>;
				instance = Deserialize (obj);
			}

			return instance;
		}

		/// <summary>
		/// Keys that are absent keep the constructor defaults. Every value is read as a string; a
		/// non-string value becomes null and fails to parse, so it is handled like malformed text.
		/// </summary>
		public virtual ModuleObjectSetting Deserialize (Dictionary<string, object> objectDict)
		{
			ModuleObjectSetting instance = null;

			if (objectDict != null && objectDict.Count > 0) {
				// If the wrapper key holds something other than an object, the dictionary becomes
				// null and null is returned.
				if (objectDict.ContainsKey (TAG_THIS)) {
					objectDict = objectDict [TAG_THIS] as Dictionary<string, object>;
				}

				if (objectDict != null && objectDict.Count > 0) {
					instance = new ModuleObjectSetting ();

					if (objectDict.ContainsKey (TAG_ENVIRONMENT)) {
						instance.Environment = new EnvironmentData ().Deserialize (objectDict [TAG_ENVIRONMENT] as Dictionary<string, object>);
					}

					if (objectDict.ContainsKey (TAG_TYPE)) {
						try{
							instance.ObjectType = int.Parse(objectDict [TAG_TYPE] as string);
						}catch(Exception e){
							Debug.LogException (e);
							instance.ObjectType = 0;
						}
					}

					if (objectDict.ContainsKey (TAG_MAX_VEL)) {
						try{
							// float.Parse uses the current culture, as does the float text that
							// Serialize writes.
							instance.MaxVelocity = float.Parse(objectDict [TAG_MAX_VEL] as string);
						}catch(Exception e){
							Debug.LogException (e);
							// As for every numeric bound, a value that fails to parse is logged
							// and replaced by 0 instead of the -1 default. A malformed bound
							// therefore becomes an active limit of 0 in MatchWith.
							instance.MaxVelocity = 0;
						}
					}

					if (objectDict.ContainsKey (TAG_MIN_VEL)) {
						try{
							instance.MinVelocity = float.Parse(objectDict [TAG_MIN_VEL] as string);
						}catch(Exception e){
							Debug.LogException (e);
							instance.MinVelocity = 0;
						}
					}

					if (objectDict.ContainsKey (TAG_MAX_LEVEL)) {
						try{
							instance.MaxLevel = int.Parse(objectDict [TAG_MAX_LEVEL] as string);
						}catch(Exception e){
							Debug.LogException (e);
							instance.MaxLevel = 0;
						}
					}

					if (objectDict.ContainsKey (TAG_MIN_LEVEL)) {
						try{
							instance.MinLevel = int.Parse(objectDict [TAG_MIN_LEVEL] as string);
						}catch(Exception e){
							Debug.LogException (e);
							instance.MinLevel = 0;
						}
					}

					if (objectDict.ContainsKey (TAG_MAX_DIFFICULTY)) {
						try{
							instance.MaxDifficulty = int.Parse(objectDict [TAG_MAX_DIFFICULTY] as string);
						}catch(Exception e){
							Debug.LogException (e);
							instance.MaxDifficulty = 0;
						}
					}

					if (objectDict.ContainsKey (TAG_MIN_DIFFICULTY)) {
						try{
							instance.MinDifficulty = int.Parse(objectDict [TAG_MIN_DIFFICULTY] as string);
						}catch(Exception e){
							Debug.LogException (e);
							instance.MinDifficulty = 0;
						}
					}

					if (objectDict.ContainsKey (TAG_MIN_HEIGHT)) {
						try{
							instance.MinHeight = int.Parse(objectDict [TAG_MIN_HEIGHT] as string);
						}catch(Exception e){
							Debug.LogException (e);
							instance.MinHeight = 0;
						}
					}

					if (objectDict.ContainsKey (TAG_MIN_WIDTH)) {
						try{
							instance.MinWidth = int.Parse(objectDict [TAG_MIN_WIDTH] as string);
						}catch(Exception e){
							Debug.LogException (e);
							instance.MinWidth = 0;
						}
					}

					if (objectDict.ContainsKey (TAG_MIN_LENGTH)) {
						try{
							instance.MinLength = int.Parse(objectDict [TAG_MIN_LENGTH] as string);
						}catch(Exception e){
							Debug.LogException (e);
							instance.MinLength = 0;
						}
					}

					if (objectDict.ContainsKey (TAG_WALL_RUN_ENABLED)) {
						try{
							// bool.Parse ignores case, so the "True"/"False" text that Serialize
							// writes reads back; bad text falls back to false.
							instance.IsWallRunEnabled = bool.Parse(objectDict [TAG_WALL_RUN_ENABLED] as string);
						}catch(Exception e){
							Debug.LogException (e);
							instance.IsWallRunEnabled = false;
						}
					}

					if (objectDict.ContainsKey (TAG_IS_BLOCKING)) {
						try{
							instance.IsBlockingModuleObject = bool.Parse(objectDict [TAG_IS_BLOCKING] as string);
						}catch(Exception e){
							Debug.LogException (e);
							instance.IsBlockingModuleObject = false;
						}
					}

					if (objectDict.ContainsKey (TAG_WALL_RUN_HEIGHT)) {
						try{
							instance.WallRunHeigth = float.Parse(objectDict [TAG_WALL_RUN_HEIGHT] as string);
						}catch(Exception e){
							Debug.LogException (e);
							// Unlike the other fields, a bad wall-run height falls back to the
							// constructor default of 3.
							instance.WallRunHeigth = 3;
						}
					}
				}
			}

			return instance;
		}

		public virtual string Serialize ()
		{
			return Serialize (this);
		}

		/// <summary>
		/// Writes the environment as a nested object when one is present, and every other field as
		/// a quoted string, to match the string reads in Deserialize. IsExpanded is not written.
		/// </summary>
		public virtual string Serialize (ModuleObjectSetting objectToSerialize)
		{
			string serializedObject = null;

			if (objectToSerialize != null) {
				string serializedAttr = "";

				if (objectToSerialize.Environment != null) {
					serializedAttr += "\"" + TAG_ENVIRONMENT + "\":" + objectToSerialize.Environment.Serialize () + ",";
				}

				serializedAttr += "\"" + TAG_TYPE + "\":\"" + objectToSerialize.ObjectType.ToString () + "\",";
				serializedAttr += "\"" + TAG_MAX_VEL + "\":\"" + objectToSerialize.MaxVelocity + "\",";
				serializedAttr += "\"" + TAG_MIN_VEL + "\":\"" + objectToSerialize.MinVelocity + "\",";
				serializedAttr += "\"" + TAG_MAX_LEVEL + "\":\"" + objectToSerialize.MaxLevel + "\",";
				serializedAttr += "\"" + TAG_MIN_LEVEL + "\":\"" + objectToSerialize.MinLevel + "\",";
				serializedAttr += "\"" + TAG_MAX_DIFFICULTY + "\":\"" + objectToSerialize.MaxDifficulty + "\",";
				serializedAttr += "\"" + TAG_MIN_DIFFICULTY + "\":\"" + objectToSerialize.MinDifficulty + "\",";
				serializedAttr += "\"" + TAG_MIN_HEIGHT + "\":\"" + objectToSerialize.MinHeight + "\",";
				serializedAttr += "\"" + TAG_MIN_WIDTH + "\":\"" + objectToSerialize.MinWidth + "\",";
				serializedAttr += "\"" + TAG_MIN_LENGTH + "\":\"" + objectToSerialize.MinLength + "\",";
				serializedAttr += "\"" + TAG_WALL_RUN_ENABLED + "\":\"" + objectToSerialize.IsWallRunEnabled + "\",";
				serializedAttr += "\"" + TAG_IS_BLOCKING + "\":\"" + objectToSerialize.IsBlockingModuleObject + "\",";
				serializedAttr += "\"" + TAG_WALL_RUN_HEIGHT + "\":\"" + objectToSerialize.WallRunHeigth + "\"";

				if (serializedAttr.Length > 0) {
					if (serializedAttr.LastIndexOf (",").Equals (serializedAttr.Length - 1)) {
						serializedAttr = serializedAttr.Remove (serializedAttr.Length - 1, 1);
					}
				}

				serializedObject = "{" + serializedAttr + "}";
			}

			return serializedObject;
		}

		/// <summary>
		/// Logs every problem instead of stopping at the first, so one call reports them all;
		/// moduleObjectId only labels the messages. A Max of -1 means no upper bound and always
		/// passes: MinLevel 5 with MaxLevel 3 fails, but MinLevel 5 with MaxLevel -1 passes.
		/// </summary>
		public virtual bool Validate (string moduleObjectId = "")
		{
			bool isValid = true;

			if (Environment == null || string.IsNullOrEmpty (Environment.Id)) {
				Debug.LogWarning ("[ModuleObjectSetting] Module Object " + moduleObjectId + ": Environment is not correct");
				isValid = false;
			}

			if (MaxVelocity != -1 && MaxVelocity < MinVelocity) {
				Debug.LogWarning ("[ModuleObjectSetting] Module Object " + moduleObjectId + ": Velocity is not correct");
				isValid = false;
			}

			if (MaxLevel != -1 && MaxLevel < MinLevel) {
				Debug.LogWarning ("[ModuleObjectSetting] Module Object " + moduleObjectId + ": Level is not correct");
				isValid = false;
			}

			if (MaxDifficulty != -1 && MaxDifficulty < MinDifficulty) {
				Debug.LogWarning ("[ModuleObjectSetting] Module Object " + moduleObjectId + ": Difficulty is not correct");
				isValid = false;
			}

			return isValid;
		}
		#endregion

		/// <summary>
		/// Here "this" is the query and "setting" is the candidate object's setting. Each range
		/// pair passes when the two intervals overlap, and -1 on either side drops that comparison.
		/// With this at levels 2..5, a candidate at 6..10 fails because 5 &lt; 6, one at 0..1 fails
		/// because 2 &gt; 1, and one at 4..10 matches. Minimum dimensions must be equal when both
		/// are set. Wall-run and blocking fields are not compared, and a null candidate never
		/// matches.
		/// </summary>
		public virtual bool MatchWith(ModuleObjectSetting setting){
			bool isMatching = true;

			if (setting != null) {
				// && binds tighter than ||, so each line is one self-contained rejection rule. The
				// type rule rejects only when neither side is ALL and the types differ.
				if (ObjectType != (int)ModuleObjectType.ALL && setting.ObjectType != (int)ModuleObjectType.ALL && ObjectType != setting.ObjectType ||
				    MaxVelocity != -1 && setting.MinVelocity != -1 && MaxVelocity < setting.MinVelocity ||
				    MinVelocity != -1 && setting.MaxVelocity != -1 && MinVelocity > setting.MaxVelocity ||
				    MaxLevel != -1 && setting.MinLevel != -1 && MaxLevel < setting.MinLevel ||
				    MinLevel != -1 && setting.MaxLevel != -1 && MinLevel > setting.MaxLevel ||
				    MaxDifficulty != -1 && setting.MinDifficulty != -1 && MaxDifficulty < setting.MinDifficulty ||
				    MinDifficulty != -1 && setting.MaxDifficulty != -1 && MinDifficulty > setting.MaxDifficulty ||
				    MinHeight != -1 && setting.MinHeight != -1 && MinHeight != setting.MinHeight ||
				    MinWidth != -1 && setting.MinWidth != -1 && MinWidth != setting.MinWidth ||
				    MinLength != -1 && setting.MinLength != -1 && MinLength != setting.MinLength) {
					isMatching = false;
				}

				// The environment is checked only when this setting names one and the candidate
				// has an environment object. In that case a candidate with an empty or different
				// Id is rejected, while a candidate with no environment object still passes.
				if (isMatching && Environment != null && !string.IsNullOrEmpty(Environment.Id) && setting.Environment != null) {
					if (string.IsNullOrEmpty (setting.Environment.Id) || !Environment.Id.Equals (setting.Environment.Id)) {
						Debug.Log ("MOS -> Rejecting MO with environment: " + setting.Environment.Id);
						isMatching = false;
					}
				}
			} else {
				isMatching = false;
			}

			return isMatching;
		}
	}
}
