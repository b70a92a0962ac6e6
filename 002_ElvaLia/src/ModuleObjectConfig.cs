/*
 * Keeps a module object's spawn constraints as inspector fields on a prefab and copies them to and
 * from plain data objects. ToData builds a ModuleObjectData holding Id, PrefabPath and a setting
 * filled from these fields, while ToSetting fills only the setting part; FromData and FromSetting
 * copy the other way. The field list is repeated in all four copy methods, so a new field has to
 * be added to each of them for a round trip to keep it.
 */
using UnityEngine;

namespace ElvaLia
{
	/// <summary>
	/// define the module object created when the prefab is loaded
	/// </summary>
	public class ModuleObjectConfig : MonoBehaviour, ISerializableComponent<ModuleObjectData>
	{
		#region fields

		public string Id;
        public string PrefabPath;
		/// <summary>
		/// Hidden from the inspector but still public, so it is set through FromData, FromSetting
		/// or other code; ModuleObjectFilter passes it to the parent module to pick a child
		/// container, and its gizmo draws type 0 as a flat box.
		/// </summary>
		[HideInInspector]
		public int ObjectType;
		public EnvironmentData Environment;
		/// <summary>
		/// The minimum sizes start at 3; once copied into a setting, ModuleObjectFilter's gizmo
		/// uses each one greater than 0 as a box dimension.
		/// </summary>
		public int MinHeight = 3;
		public int MinWidth = 3;
		public int MinLength = 3;
		public float MinVelocity = -1;
		public float MaxVelocity = -1;
		public int MinLevel = -1;
		public int MaxLevel = -1;
		public int MinDifficulty = -1;
		public int MaxDifficulty = -1;
        public bool IsWallRunEnabled;
        public float WallRunHeigth = 3;
        public bool IsBlockingModuleObject;
		#endregion

		
		#region interface method implementation

		public ModuleObjectData ToData()
		{
			// CreateDataInstance always returns a new object whose constructor also creates
			// Setting, so the null check passes and every field is copied.
			ModuleObjectData data = CreateDataInstance();
			
			if(data != null)
			{
				data.Id = this.Id;
                data.PrefabPath = this.PrefabPath;
				data.Setting.ObjectType = ObjectType;
				data.Setting.Environment = Environment;
				data.Setting.MinHeight = MinHeight;
				data.Setting.MinWidth = MinWidth;
				data.Setting.MinLength = MinLength;
				data.Setting.MaxVelocity = MaxVelocity;
				data.Setting.MinVelocity = MinVelocity;
				data.Setting.MaxLevel = MaxLevel;
				data.Setting.MinLevel = MinLevel;
				data.Setting.MaxDifficulty = MaxDifficulty;
				data.Setting.MinDifficulty = MinDifficulty;
                data.Setting.IsWallRunEnabled = IsWallRunEnabled;
                data.Setting.WallRunHeigth = WallRunHeigth;
                data.Setting.IsBlockingModuleObject  = IsBlockingModuleObject;
			}
			
			
			return data;			
		}		
		
		
		public void FromData(ModuleObjectData data)
		{
			// Nothing is copied when data or its Setting is null, so the current field values stay
			// as they were.
			if(data != null && data.Setting != null)
			{		
				Id = data.Id;
                PrefabPath = data.PrefabPath;
				ObjectType = data.Setting.ObjectType;
				Environment = data.Setting.Environment;
				MinHeight = data.Setting.MinHeight;
				MinWidth = data.Setting.MinWidth;
				MinLength = data.Setting.MinLength;
				MaxVelocity = data.Setting.MaxVelocity;
				MinVelocity = data.Setting.MinVelocity;
				MaxLevel = data.Setting.MaxLevel;
				MinLevel = data.Setting.MinLevel;
				MaxDifficulty = data.Setting.MaxDifficulty;
				MinDifficulty = data.Setting.MinDifficulty;
                WallRunHeigth = data.Setting.WallRunHeigth;
                IsWallRunEnabled = data.Setting.IsWallRunEnabled;
                IsBlockingModuleObject = data.Setting.IsBlockingModuleObject;		
			}
		}		
		
		public ModuleObjectData CreateDataInstance()
		{
			return (new ModuleObjectData());
		}
		
		public ModuleObjectSetting CreateSettingInstance()
		{
			return (new ModuleObjectSetting());
		}

		public ModuleObjectSetting ToSetting()
		{
			// Id and PrefabPath are not part of the result; only the constraint fields are copied.
			ModuleObjectSetting setting = CreateSettingInstance ();

			if (setting != null)
			{
				setting.ObjectType = ObjectType;
				setting.Environment = Environment;
				setting.MinHeight = MinHeight;
				setting.MinWidth = MinWidth;
				setting.MinLength = MinLength;
				setting.MaxVelocity = MaxVelocity;
				setting.MinVelocity = MinVelocity;
				setting.MaxLevel = MaxLevel;
				setting.MinLevel = MinLevel;
				setting.MaxDifficulty = MaxDifficulty;
				setting.MinDifficulty = MinDifficulty;
                setting.WallRunHeigth = WallRunHeigth;
                setting.IsWallRunEnabled = IsWallRunEnabled;
                setting.IsBlockingModuleObject = IsBlockingModuleObject;
			}

			return setting;
		}
		
		public void FromSetting(ModuleObjectSetting setting)
		{
			// A null setting leaves every field unchanged.
			if (setting != null
				)
			{
				ObjectType = setting.ObjectType;
				Environment = setting.Environment;
				MinHeight = setting.MinHeight;
				MinWidth = setting.MinWidth;
				MinLength = setting.MinLength;
				MaxVelocity = setting.MaxVelocity;
				MinVelocity = setting.MinVelocity;
				MaxLevel = setting.MaxLevel;
				MinLevel = setting.MinLevel;
				MaxDifficulty = setting.MaxDifficulty;
				MinDifficulty = setting.MinDifficulty;
                WallRunHeigth = setting.WallRunHeigth;
                IsWallRunEnabled = setting.IsWallRunEnabled;
                IsBlockingModuleObject = setting.IsBlockingModuleObject;
			}
		}		
		
		#endregion
	}
}
