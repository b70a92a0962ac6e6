/*
 * Inspector component holding one module's velocity, level and difficulty ranges, lane counts,
 * length, transition flag and environment tags. ToData and FromData copy these field by field to
 * and from a ModuleSettingData.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ElvaLia
{
	[System.Serializable]
	public class ModuleSetting : MonoBehaviour, ISerializableComponent<ModuleSettingData>
	{
		// *** Static properties/methods **********************************************************
		
		// *** Public properties ******************************************************************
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
		public List<string> Environments;

		/// <summary>
		/// Inspector UI state only, so it is not copied to or from the data.
		/// </summary>
		[HideInInspector]
		public bool IsEnvironmentExpanded;

		// *** Protected properties ***************************************************************
		
		// *** Public methods *********************************************************************
		public ModuleSettingData ToData()
		{
			ModuleSettingData data = this.CreateDataInstance();

			data.MaxVelocity = this.MaxVelocity;
			data.MinVelocity = MinVelocity;
			data.MaxLevel = MaxLevel;
			data.MinLevel = MinLevel;
			data.MaxDifficulty = MaxDifficulty;
			data.MinDifficulty = MinDifficulty;
			data.InitialLaneCount = InitialLaneCount;
			data.FinalLaneCount = FinalLaneCount;
			data.ModuleLength = ModuleLength;
			data.IsTransition = IsTransition;
			// The Environments list is assigned by reference in both directions, so the component
			// and the data share one list.
			data.Environments = Environments;
			
			return data;
		}
		
		public void FromData(ModuleSettingData data)
		{
			// Null data leaves every field unchanged.
			if (data != null)
			{
				this.MaxVelocity = data.MaxVelocity;
				this.MinVelocity = data.MinVelocity;
				this.MaxLevel = data.MaxLevel;
				this.MinLevel = data.MinLevel;
				this.MaxDifficulty = data.MaxDifficulty;
				this.MinDifficulty = data.MinDifficulty;
				this.InitialLaneCount = data.InitialLaneCount;
				this.FinalLaneCount = data.FinalLaneCount;
				this.ModuleLength = data.ModuleLength;
				this.IsTransition = data.IsTransition;
				this.Environments = data.Environments;
			}
		}

		public ModuleSettingData CreateDataInstance()
		{
			// Returns a new object on every call, so each ToData fills its own instance.
			return new ModuleSettingData();
		}
		// *** Static methods *********************************************************************
		
		// *** Class implementation ***************************************************************
	}
}
