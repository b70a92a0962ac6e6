/*
 * Level start-up for the module generator that can first walk every environment module object a
 * level may use before handing off to the base generator. With preloading on, a coroutine builds
 * the level's filters, asks the modules manager for the matching modules, gathers the module
 * object filters in each module prefab's hierarchy and asks the object provider for matching
 * module objects, reading each object's prefab and logging its name. Frames are yielded between
 * these steps and after every MaxPreloadPerFrame objects, so the walk spreads over many frames.
 * The base InitLevel runs only after the walk ends.
 */
using System.Collections;
using System.Collections.Generic;
using ElvaLia;
using UnityEngine;

namespace Eltanix
{
    public class Ben10ModuleGenerator : ModuleGenerator
    {
        public bool PreloadAllEnvironmentMOs = true;
        /// <summary>
        /// Module objects read per filter between frame yields; a value of 1 or less yields after
        /// every object.
        /// </summary>
        public int MaxPreloadPerFrame = 10;

        public override void InitLevel(string levelId)
        {
            if (PreloadAllEnvironmentMOs)
            {
                // With preloading, the base InitLevel is called at the end of the coroutine, so
                // the level is not yet set up when this method returns.
                StartCoroutine(LoadAllMOSCoroutine(levelId));
            }
            else
            {
                base.InitLevel(levelId);
            }
        }

        protected IEnumerator LoadAllMOSCoroutine(string levelId)
        {
            ModulesManager modulesManager = Ben10GameManager.Instance.ModulesManager;
            ModuleObjectProvider moduleObjectProvider = Ben10GameManager.Instance.ModuleObjectProvider;

            List<ModuleFilterData> filters = GenerateFilterList(levelId);

            yield return new WaitForEndOfFrame();

            // The region counter is reset to zero before any module is visited.
            CurrentLevelRegion = 0;

            if (filters != null && filters.Count > 0)
            {
                foreach (ModuleFilterData filter in filters)
                {
                    // Filters without a fixed module list are skipped, so none of their modules
                    // are walked.
                    if (filter != null && filter.FixedModulesList != null && filter.FixedModulesList.Count > 0)
                    {
                        List<ModuleData> modulesData = modulesManager.GetModulesByFilter(filter);

                        yield return new WaitForEndOfFrame();    

                        if (modulesData != null && modulesData.Count > 0)
                        {
                            foreach (ModuleData moduleData in modulesData)
                            {
								Module module = moduleData.Prefab;

								yield return new WaitForEndOfFrame();

								if(module != null)
								{
									ModuleObjectFilter[] moFilters = GameObjectUtils.GetComponentsInHierarchy<ModuleObjectFilter>(module.gameObject, true, false);

                                    yield return new WaitForEndOfFrame();

                                    if (moFilters != null && moFilters.Length > 0)
                                    {
                                        foreach (ModuleObjectFilter moFilter in moFilters)
                                        {
                                            List<ModuleObjectData> moDatas = moduleObjectProvider.GetModuleObjectsByFilter(moFilter);

                                            if (moDatas != null && moDatas.Count > 0)
                                            {
                                                // The counter starts again for each module object
                                                // filter; with MaxPreloadPerFrame 10 and 25 objects,
                                                // frames are yielded after the 10th and 20th.
                                                int instantiated = 0;
                                                int maxInstantiated = MaxPreloadPerFrame;

                                                foreach (ModuleObjectData mo in moDatas)
                                                {
                                                    if (mo != null)
                                                    {
                                                        ModuleObject mobj = mo.Prefab;
                                                        // The count rises even when the prefab is null, so
                                                        // null prefabs still use up the per-frame budget;
                                                        // null entries in the list do not.
                                                        instantiated++;
                                                        if (mobj != null)
                                                        {
                                                            Debug.Log("[Ben10ModuleGenarator] Caching MO: " + mobj.name);
                                                        }

                                                        if (instantiated >= maxInstantiated)
                                                        {
                                                            yield return new WaitForEndOfFrame();
                                                            instantiated = 0;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Runs after every filter is walked, or straight away when the filter list is null or
            // empty.
            base.InitLevel(levelId);

            yield return null;
        }
    }
}
