/*
 * Holds a module's settings as inspector fields and copies them to and from ModuleData. ToData
 * fills a new ModuleData's Id, PrefabPath and nested Setting, and FromData copies the same fields
 * back. The Environments list is handed over by reference in both directions, so a config and its
 * data share one list and changes to one show in the other.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ElvaLia
{
	public class ModuleConfig : MonoBehaviour, ISerializableComponent<ModuleData>
	{
        #region MEMBERS
            public string Id;
            public string PrefabPath;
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
        #endregion // MEMBERS
       
        #region METHODS
            /// <summary>
            /// Writes straight into data.Setting, relying on the ModuleData constructor always
            /// creating a Setting instance.
            /// </summary>
            public ModuleData ToData()
            {
                ModuleData data = this.CreateDataInstance();
                data.Id = this.Id;
                data.PrefabPath = this.PrefabPath;
                data.Setting.MaxVelocity = this.MaxVelocity;
                data.Setting.MinVelocity = this.MinVelocity;
                data.Setting.MaxLevel = this.MaxLevel;
                data.Setting.MinLevel = this.MinLevel;
                data.Setting.MaxDifficulty = this.MaxDifficulty;
                data.Setting.MinDifficulty = this.MinDifficulty;
                data.Setting.InitialLaneCount = this.InitialLaneCount;
                data.Setting.FinalLaneCount = this.FinalLaneCount;
                data.Setting.ModuleLength = this.ModuleLength;
                data.Setting.IsTransition = this.IsTransition;
                data.Setting.IsRespawnModule = this.IsRespawnModule;
                data.Setting.Environments = this.Environments;

                return data;
            }

            /// <summary>
            /// A null argument or a null Setting leaves every field unchanged; there is never a
            /// partial copy.
            /// </summary>
            public void FromData(ModuleData data)
            {
                if(data != null && data.Setting != null)
                {
                    this.Id = data.Id;
                    this.PrefabPath = data.PrefabPath;
                    this.MaxVelocity = data.Setting.MaxVelocity;
                    this.MinVelocity = data.Setting.MinVelocity;
                    this.MaxLevel = data.Setting.MaxLevel;
                    this.MinLevel = data.Setting.MinLevel;
                    this.MaxDifficulty = data.Setting.MaxDifficulty;
                    this.MinDifficulty = data.Setting.MinDifficulty;
                    this.InitialLaneCount = data.Setting.InitialLaneCount;
                    this.FinalLaneCount = data.Setting.FinalLaneCount;
                    this.ModuleLength = data.Setting.ModuleLength;
                    this.IsTransition = data.Setting.IsTransition;
                    this.IsRespawnModule = data.Setting.IsRespawnModule;
                    this.Environments = data.Setting.Environments;
                }
            }

            /// <summary>
            /// Used by ToData; each call returns a fresh, separate instance.
            /// </summary>
            public ModuleData CreateDataInstance()
            {
                return new ModuleData();
            }
        #endregion // METHODS
	}
}
