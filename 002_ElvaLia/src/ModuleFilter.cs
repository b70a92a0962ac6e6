/*
 * Describes one step of a module sequence in the scene. A step has an optional ModuleConfig, a
 * repetition count, a list of fixed module ids with two selection flags, and a tree of alternative
 * paths made of further ModuleFilter components. ToData and FromData convert the whole tree to and
 * from ModuleFilterData by recursion. FromData matches existing alternative-path components to the
 * data by position and creates child GameObjects for extra entries. The three expanded flags are
 * plain state exposed through properties.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ElvaLia
{
	public class ModuleFilter : MonoBehaviour, ISerializableComponent<ModuleFilterData>
	{
        #region MEMBERS
            public ModuleConfig ModuleConfig;
            public int Repetitions;
            public List<string> FixedModulesList;
            public List<ModuleFilter> AlternativePaths;

            protected bool isAlternativePathsExpanded;
            protected bool isSelfExpanded;
            protected bool isFixedModulesListExpanded;

            public bool OnlyOneFixedModule = true;
            public bool RandomFixedModules = true;
        #endregion // MEMBERS

        #region ACCESSORS
            public bool IsAlternativePathsExpanded
            {
                get
                {
                    return isAlternativePathsExpanded;
                }
                set
                {
                    isAlternativePathsExpanded = value;
                }
            }

            public bool IsSelfExpanded
            {
                get
                {
                    return isSelfExpanded;
                }
                set
                {
                    isSelfExpanded = value;
                }
            }

            public bool IsFixedModulesListExpanded
            {
                get
                {
                    return isFixedModulesListExpanded;
                }
                set
                {
                    isFixedModulesListExpanded = value;
                }
            }
        #endregion // ACCESSORS

        #region METHODS

            /// <summary>
            /// Recurses into each alternative path and skips null entries, so the data list can be
            /// shorter than AlternativePaths and later indices shift. FixedModulesList is shared by
            /// reference and left at the data's default when null, as is ModuleConfig when there is
            /// no config.
            /// </summary>
            public ModuleFilterData ToData()
            {
                ModuleFilterData data = CreateDataInstance();
                data.Repetitions = Repetitions;
                if(this.ModuleConfig != null)
                {
                    data.ModuleConfig = this.ModuleConfig.ToData();
                }
                if(FixedModulesList != null)
                {
                    data.FixedModulesList = FixedModulesList;
                }
                data.OnlyOneFixedModule = this.OnlyOneFixedModule;
                data.RandomFixedModules = this.RandomFixedModules;
                data.AlternativePaths = new List<ModuleFilterData>();

                if(AlternativePaths != null && AlternativePaths.Count > 0)
                {
                    foreach (var itemMF in AlternativePaths)
                    {
                        if(itemMF != null)
                        {
                            var altPath = itemMF.ToData();
                            data.AlternativePaths.Add(altPath);
                        }
                    }
                }

                return data;
            }

            public void FromData(ModuleFilterData data)
            {
                if(data != null)
                {
                    // A filter built from data, with no config of its own, gets one to hold the data's.
                    if(this.ModuleConfig == null && data.ModuleConfig != null)
                    {
                        this.ModuleConfig = gameObject.AddComponent<ModuleConfig>();
                    }
                    // When the data has no config, ModuleConfig.FromData ignores the null and the
                    // existing values stay.
                    if(this.ModuleConfig != null)
                    {
                        this.ModuleConfig.FromData(data.ModuleConfig);
                    }
                    Repetitions = data.Repetitions;
                    // Assigned even when it is null.
                    FixedModulesList = data.FixedModulesList;

                    OnlyOneFixedModule = data.OnlyOneFixedModule;
                    RandomFixedModules = data.RandomFixedModules;

                    if(AlternativePaths == null)
                    {
                        AlternativePaths = new List<ModuleFilter>();
                    }

                    // Matches entries by position. Example: with 3 old and 2 new, entries 0 and 1
                    // are updated and entry 2 is removed from the list. With 1 old and 3 new,
                    // entry 0 is updated and two new children are appended.
                    if(data.AlternativePaths != null && data.AlternativePaths.Count > 0)
                    {
                        int countOld = this.AlternativePaths.Count;
                        int countNew = data.AlternativePaths.Count;

                        for(int i = 0, count = countNew; i < count; i++)
                        {
                            ModuleFilterData altPathData = data.AlternativePaths[i];
                            if(i < countOld)
                            {
                                if(this.AlternativePaths[i] != null)
                                {
                                    this.AlternativePaths[i].FromData(altPathData);
                                }
                                else
                                {
                                    // A null slot is filled with a newly created child filter.
                                    ModuleFilter mf = InstantiateAlternativePath(altPathData);
                                    this.AlternativePaths[i] = mf;
                                }
                            }
                            else
                            {
                                ModuleFilter mf = InstantiateAlternativePath(altPathData);
                                // InstantiateAlternativePath returns null only for null data, and
                                // such an entry is not appended, so later entries move up one
                                // place.
                                if (mf != null)
                                {
                                    AlternativePaths.Add(mf);
                                }
                            }
                        }
                        if(countOld > countNew)
                        {
                            // Only the list shrinks; the GameObjects of the removed filters are
                            // not destroyed here.
                            this.AlternativePaths.RemoveRange(countNew, countOld - countNew);
                        }



                    }
                    else
                    {
                        // With no alternatives in the data the list is emptied, and the existing
                        // child GameObjects are left in place.
                        this.AlternativePaths = new List<ModuleFilter>();
                    }
                }
            }

            public ModuleFilterData CreateDataInstance()
            {
                return new ModuleFilterData();
            }

            /// <summary>
            /// Creates a child GameObject named "Alternative Path" under this filter and fills it
            /// with FromData, so nested paths are built depth-first.
            /// </summary>
            protected virtual ModuleFilter InstantiateAlternativePath(ModuleFilterData data)
            {
                ModuleFilter mf = null;
                if(data != null)
                {
                    GameObject go = new GameObject();
                    go.transform.parent = this.transform;
                    go.name = "Alternative Path";
                    mf = go.AddComponent<ModuleFilter>();
                    mf.FromData(data);

                }
                return mf;
            }
        #endregion // METHODS
	}
}
