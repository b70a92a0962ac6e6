/*
 * Builds a level as a chain of module prefabs placed along z, fed by a flat list of filters
 * expanded from the level's regions. Init sets up the managers and a shared scene parent.
 * InitLevel then builds the filter list and starts GenerateNextModulesInit, which fills
 * MinModulesThreshold slots and raises OnLevelInitFinished. After that, Update compares the
 * player's z with minZ and calls GenerateNextModules, which drops modules the player has passed
 * and requests new ones from the filter at CurrentFilterIndex. Prefabs load asynchronously, so
 * ActiveModules changes one or more frames after a request. Each new module is placed by matching
 * its start anchor to the previous module's finish anchor.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace ElvaLia
{
	public class ModuleGenerator : MonoBehaviour
	{
		/// <summary>
		/// Name of the scene object that parents the generated modules. InstantiateModulesParent
		/// reuses an object with this name before it creates one.
		/// </summary>
		protected const string LEVEL_MODULES_PARENT = "LevelModules";

		// *** Static properties/methods **********************************************************
		public static event System.Action<LevelData> OnLevelInitFinished;
		// *** Public properties ******************************************************************
		public int MinModulesThreshold = 2;
		/// <summary>
		/// Modules in track order, oldest first. Index 0 is the one tested for removal and used to
		/// compute minZ. During initial generation it holds null placeholders until each slot's
		/// prefab has loaded.
		/// </summary>
		public List<Module> ActiveModules;
		/// <summary>
		/// Queue of filters read at CurrentFilterIndex. It only grows: later regions, fixed-module
		/// expansions and alternative paths are appended to its end.
		/// </summary>
		public List<ModuleFilterData> LevelFilterList;
		public ModuleObjectProvider ModuleObjectProvider;
		public bool ShowGUIButtons = true;
		public PlayerController Player;
		/// <summary>
		/// Distance past the end of the front module that the player must cross before the next
		/// generation pass starts.
		/// </summary>
		public float OffsetToAutoGenerate;
		public bool IsLogEnabled = true;

		// *** Protected properties ***************************************************************
		protected int CurrentFilterIndex;
		/// <summary>
		/// Index into the level's Regions. GenerateFilterList(LevelData) starts reading here and
		/// leaves it on the last region it consumed. The region-change branches add one to it
		/// before reading again.
		/// </summary>
		protected int CurrentLevelRegion;
		protected LevelData CurrentLevelData;
		protected GameObject ModulesParent;
		/// <summary>
		/// Player z sampled each Update while generation is running. GetCurrentActiveModule also
		/// reads it.
		/// </summary>
		protected float currentZ;
		/// <summary>
		/// Player z that triggers the next pass. It is set to 0 on init and recomputed at the end
		/// of every GenerateNextModules.
		/// </summary>
		protected float minZ;

		/// <summary>
		/// Stays false until the initial coroutine's wait ends, so Update does no generation before
		/// that.
		/// </summary>
		protected bool FirstModulesGenerated;

		protected LevelManager LevelManager;
		protected ModulesManager ModulesManager;

		/// <summary>
		/// Makes Init run once per component. The forceLoad argument is not read.
		/// </summary>
		protected bool IsInitialized;

		// *** Public methods *********************************************************************
		public virtual void Init (bool forceLoad = false)
		{
			if (!IsInitialized)
			{
				IsInitialized = true;

				CurrentLevelRegion = 0;
				CurrentFilterIndex = 0;
				CurrentLevelData = null;
				ModulesParent = null;

				InstantiateModulesParent();
				
				// Each manager comes from the GameManager singleton and is initialised here.
				// InitLevel needs LevelManager, and generation needs ModulesManager and the object
				// provider.
				DataManager dataManager = Singleton<GameManager>.Instance.DataManager;
				if (dataManager == null)
				{
					// Falls back to a DataManager found in the scene when the singleton does not
					// have one.
					dataManager = FindObjectOfType<DataManager>();
				}
				dataManager.Init(false);

				LevelManager = Singleton<GameManager>.Instance.LevelManager;
				LevelManager.Init(false);

				ModulesManager = Singleton<GameManager>.Instance.ModulesManager;
				ModulesManager.Init(false);

				ModuleObjectProvider = Singleton<GameManager>.Instance.ModuleObjectProvider;
				ModuleObjectProvider.Init(false);

				if (Player == null)
				{
					// Update and module removal both read Player, so an unassigned one is looked
					// up in the scene.
					Player = FindObjectOfType<PlayerController>();					
				}
			}
		}

		public virtual void OnEnable ()
		{
			// BindEvents and UnBindEvents are empty virtual hooks here for subclasses to fill.
			BindEvents();
		}

		public virtual void OnDiable ()
		{
			UnBindEvents();
		}

		private void OnGUI ()
		{
			// Debug buttons in the top-left corner. Each press runs one generation pass or
			// requests alternative path 0 or 1.
			if (ShowGUIButtons)
			{
				if (GUI.Button(new Rect(10f, 10f, 150f, 50f), "Generate Next Modules"))
				{
					GenerateNextModules(0);
				}

				if (GUI.Button(new Rect(10f, 70f, 150f, 50f), "Alternative Path 1"))
				{
					GenerateAlternativePath(0);
				}

				if (GUI.Button(new Rect(10f, 130f, 150f, 50f), "Alternative Path 2"))
				{
					GenerateAlternativePath(1);
				}
			}
		}

		protected virtual void Update ()
		{
			if (Player != null && FirstModulesGenerated)
			{
				// Samples the CharacterController's transform, whereas module removal reads the
				// player's own transform. Example: with the front module at z 0, length 120 and
				// OffsetToAutoGenerate 10, minZ is 130, so a pass starts once this z passes 130.
				currentZ = Player.CharacterController.transform.position.z;
				if (currentZ > minZ)
				{
					Log("[ModuleGenerator] Instantiating Modules");
					GenerateNextModules(0);
				}
			}
		}

		public virtual void InitLevel (string levelId)
		{
			InitLevel(levelId, false);
		}

		public virtual void InitLevelFromLastModule (string levelId)
		{
			InitLevel(levelId, true);
		}

		/// <summary>
		/// Clears current modules, rebuilds the filter list from the level's first regions and
		/// starts the initial generation coroutine. An empty id only logs a warning and leaves
		/// existing modules in place.
		/// </summary>
		protected virtual void InitLevel (string levelId, bool restartMinZ)
		{
			LevelData level = LevelManager.GetLevel(levelId);
			if (!string.IsNullOrEmpty(levelId))
			{
				CurrentLevelData = level;
				CleanActiveModules();
				// Regions are read from CurrentLevelRegion onward, and that field is reset
				// here.
				CurrentLevelRegion = 0;
				// Reads regions from index 0 up to the first region whose last filter has no
				// positive repetition count or has alternative paths.
				LevelFilterList = GenerateFilterList(level);
				CurrentFilterIndex = 0;
				StartCoroutine(GenerateNextModulesInit(true, 0));
			}
			else
			{
				Debug.LogWarning("[ModuleGenerator] The level does not exist: " + levelId);
			}
		}

		/// <summary>
		/// Destroys the GameObject of every non-null module, walking from the end, and then empties
		/// the list. It creates the list if it is missing so later code can add to it.
		/// </summary>
		protected virtual void CleanActiveModules ()
		{
			if (ActiveModules == null)
			{
				ActiveModules = new List<Module>();
			}

			if (ActiveModules != null && ActiveModules.Count > 0)
			{
				// Destroy modules
				int count = ActiveModules.Count;
				for (int i = count - 1; i >= 0; i--)
				{
					Module module = ActiveModules[i];
					if (module != null)
					{
						Destroy(module.gameObject);
					}
				}

				ActiveModules.Clear();
			}
		}

		// *** Module Generation Methods **********************************************************
		protected virtual float GetModulesLength ()
		{
			// Sums Data.ModuleLength over every active module. An empty or missing list gives 0.
			float length = 0;
			if (ActiveModules != null)
			{
				foreach (Module module in ActiveModules)
				{
					length += module.Data.ModuleLength;
				}
			}

			return length;
		}

		/// <summary>
		/// Adds exactly MinModulesThreshold slots, one null placeholder per iteration. It requests
		/// the module for slot i by index, so the coroutine writes into ActiveModules[i] and slot
		/// order holds even when prefabs finish loading out of order. A slot whose filter yields no
		/// module stays null.
		/// </summary>
		protected virtual IEnumerator GenerateNextModulesInit (bool restartMinZ = true, int alternativePathIndex = 0)
		{
			if (restartMinZ || ActiveModules == null || ActiveModules.Count == 0)
			{
				minZ = 0;
			}

			int modulesLeft = MinModulesThreshold;
			// Replaces the list object, so the placeholders go into a new list rather than the one
			// CleanActiveModules emptied.
			ActiveModules = new List<Module>();
			
			// Creo i moduli vuoti
			for (int i = 0; i < modulesLeft; i++)
			{
				ActiveModules.Add(null);

				if (LevelFilterList != null && LevelFilterList.Count > 0)
				{
					// The filter list is exhausted. If its last filter repeats a positive number
					// of times and has no alternative paths, the next region's filters are
					// appended. This slot stays empty, and later iterations read the appended
					// filters.
					if (CurrentFilterIndex >= LevelFilterList.Count)
					{
						ModuleFilterData filter = LevelFilterList[LevelFilterList.Count - 1];
						if (filter.Repetitions > 0)
						{
							if (filter.AlternativePaths == null || filter.AlternativePaths.Count == 0)
							{
								CurrentLevelRegion++;
								Log("[ModuleGenerator] Changing Region: " + CurrentLevelRegion);
									
								List<ModuleFilterData> listaFiltri = GenerateFilterList(CurrentLevelData);
								if (listaFiltri != null && listaFiltri.Count > 0)
								{
									foreach (ModuleFilterData levelFilter in listaFiltri)
									{
										LevelFilterList.Add(levelFilter);
									}
								}
							}
						}
					}
					else 
					{
						ModuleFilterData filter = LevelFilterList[CurrentFilterIndex];

						if (filter.FixedModulesList != null && filter.FixedModulesList.Count > 0)
						{
							// A filter with a negative count and a list of several candidates is
							// expanded. Example: ids [a,b], not random, appends [a], [b] and then
							// [a,b] with -1. The index moves to the next filter, which is [a] when
							// the expanded filter was last in the list.
							if (filter.Repetitions < 0 && !filter.OnlyOneFixedModule)
							{
								List<ModuleFilterData> fixedModuleListFilter = GetFixedModulesFilterList(filter,filter.FixedModulesList);
								if (fixedModuleListFilter != null && fixedModuleListFilter.Count > 0)
								{
									foreach (ModuleFilterData levelFilter in fixedModuleListFilter)
									{
										LevelFilterList.Add(levelFilter);
									}
									CurrentFilterIndex++;
									filter = LevelFilterList[CurrentFilterIndex];
								}
							}

							int fixedModulesNumber = filter.FixedModulesList.Count;
							// Random.Range with ints excludes the upper bound, so with 3 ids the
							// result is 0, 1 or 2, each equally likely.
							int randomFixedIndex = Random.Range(0,fixedModulesNumber);
							string moduleId = filter.FixedModulesList[randomFixedIndex];
							ModuleData data = ModulesManager.GetModule(moduleId);

							if (data != null)
							{
								Log("[ModuleGenerator] Generate Next Module: " + moduleId + " -- " + data.Id);
							}
							else
							{
								Log("[ModuleGenerator] No Data for module: " + moduleId);
							}
					
							// Passing i makes the coroutine fill slot i and chain the module after
							// slot i-1.
							InstantiateModule(data, alternativePathIndex, i);
							// Only positively counted filters advance the index. A filter with 0
							// or a negative count is reused on every slot.
							if (filter.Repetitions > 0)
							{
								CurrentFilterIndex += 1;
							}
						} 
						else if (filter.AlternativePaths != null && filter.AlternativePaths.Count > 0) 
						{
							// With no fixed list, a filter that has alternative paths produces
							// nothing here. The index stays on it until GenerateAlternativePath
							// moves it.
							continue;
						} 
						else 
						{
							CurrentFilterIndex += 1;
						}
					}
				}
			}

			// The two-second wait gives the slot coroutines time to load before Update may start
			// passes. Nothing checks that they have finished.
			yield return new WaitForSeconds(2);
			FirstModulesGenerated = true;

			RaiseOnLevelInitFinished();

			yield return null;
		}

		protected virtual void GenerateNextModules (int alternativePathIndex = 0)
		{
			Log("[ModuleGenerator] GenerateNextModules");
			int currentModulesCount = ActiveModules != null ? ActiveModules.Count : 0;
			// Example with threshold 2 and 2 active modules: modulesLeft is 0, so the loop below
			// removes the front module once the player is past its end. That raises modulesLeft to
			// 1, and one new module is requested. Each removal frees exactly one slot.
			int modulesLeft = MinModulesThreshold - currentModulesCount;

			// Destroy previous modules
			while (modulesLeft <= 0)
			{
				Module firstModule = ActiveModules[0];

				float playerPositionZ = Player.transform.position.z;
				float moduleEndPoint = 0;
				// A null or data-less front module gives an end point of 0, so it is removed as
				// soon as the player's z is positive.
				if (firstModule != null && firstModule.Data != null)
				{
					moduleEndPoint = firstModule.transform.position.z + firstModule.Data.ModuleLength;
				}
				else
				{
					Debug.LogWarning("[ModuleGenerator] Invalid Module: " + firstModule);
				}
				
				if (playerPositionZ > moduleEndPoint)
				{
					if (firstModule == null)
					{
						// A null slot has no object to destroy, so only its list entry is removed.
						ActiveModules.RemoveAt(0);
					}
					else
					{
						// DestroyModule finds the module by id from the front of the list, so even
						// with repeated ids it removes this front entry.
						DestroyModule(firstModule);
					}
					modulesLeft++;
				}
				else
				{
					break;
				}
			}

			// Generate new modules
			for (int i = 0; i < modulesLeft; i++)
			{
				if (LevelFilterList != null && LevelFilterList.Count > 0)
				{
					if (CurrentFilterIndex >= LevelFilterList.Count)
					{
						ModuleFilterData filter = LevelFilterList[LevelFilterList.Count - 1];
						if (filter.Repetitions > 0)
						{
							if (filter.AlternativePaths == null || filter.AlternativePaths.Count == 0)
							{
								CurrentLevelRegion++;
								Log("[ModuleGenerator] Changing Region: " + CurrentLevelRegion);
								
								List<ModuleFilterData> listaFiltri = GenerateFilterList(CurrentLevelData);
								if (listaFiltri != null && listaFiltri.Count > 0)
								{
									foreach (ModuleFilterData levelFilter in listaFiltri)
									{
										LevelFilterList.Add(levelFilter);
									}

									// Runs a nested pass with the newly appended filters. This
									// loop then carries on with its remaining iterations.
									GenerateNextModules(alternativePathIndex);
								}
							}
						}
					}
					else 
					{
						ModuleFilterData filter = LevelFilterList[CurrentFilterIndex];

						if (filter.FixedModulesList != null && filter.FixedModulesList.Count > 0)
						{
							if (filter.Repetitions < 0 && !filter.OnlyOneFixedModule)
							{
								List<ModuleFilterData> fixedModuleListFilter = GetFixedModulesFilterList(filter,filter.FixedModulesList);
								if (fixedModuleListFilter != null && fixedModuleListFilter.Count > 0)
								{
									foreach (ModuleFilterData levelFilter in fixedModuleListFilter)
									{
										LevelFilterList.Add(levelFilter);
									}
									
									CurrentFilterIndex++;
									filter = LevelFilterList[CurrentFilterIndex];
								}
							}

							int fixedModulesNumber = filter.FixedModulesList.Count;
							int randomFixedIndex = Random.Range(0,fixedModulesNumber);
							string moduleId = filter.FixedModulesList[randomFixedIndex];
							ModuleData data = ModulesManager.GetModule(moduleId);

							if (data != null)
							{
								Log("[ModuleGenerator] Generate Next Module: " + data.Id);
								// Index -1 appends the module and chains it after the last
								// non-null module in the list.
								InstantiateModule(data, alternativePathIndex, -1);
							}
							else
							{
								// A missing id only logs a warning. A positive count still
								// advances the index below, so that step is skipped.
								Debug.LogWarning("[ModuleGenerator] Impossible to find module: " + moduleId);
							}

							if (filter.Repetitions > 0)
							{
								CurrentFilterIndex++;
							}
						} 
						else if (filter.AlternativePaths != null && filter.AlternativePaths.Count > 0) 
						{
							continue;
						} 
						else 
						{
							CurrentFilterIndex++;
						}
					}
				}
			}
			
			// The next trigger point is the front module's z plus its length plus the offset, or
			// just the offset when the front entry is null or has no data. Modules requested in
			// this pass are not in the list yet, so they do not affect this value.
			if (ActiveModules != null && ActiveModules.Count > 0)
			{
				Module firstModule = ActiveModules[0];
				if (firstModule != null && firstModule.Data != null)
				{
					minZ = firstModule.transform.position.z + firstModule.Data.ModuleLength + OffsetToAutoGenerate;
				}
				else
				{
					minZ = OffsetToAutoGenerate;
				}
			}
		}

		/// <summary>
		/// Branches the track at the filter under CurrentFilterIndex, which is clamped to the last
		/// filter. It appends the expansion of the chosen alternative path, steps the index and
		/// runs a pass that uses that path index to pick finish anchors. An index past the
		/// available paths does nothing.
		/// </summary>
		public virtual void GenerateAlternativePath (int alternativePathIndex)
		{
			if (LevelFilterList != null && LevelFilterList.Count > 0)
			{
				if (CurrentFilterIndex >= LevelFilterList.Count)
				{
					CurrentFilterIndex = LevelFilterList.Count - 1;
				}
				
				ModuleFilterData filter = LevelFilterList[CurrentFilterIndex];
				if (filter.AlternativePaths != null && filter.AlternativePaths.Count > 0 && alternativePathIndex < filter.AlternativePaths.Count)
				{
					ModuleFilterData alternativeFilter = filter.AlternativePaths[alternativePathIndex];
					List<ModuleFilterData> listaFiltri = GenerateFilterList(alternativeFilter);
					if (listaFiltri != null && listaFiltri.Count > 0)
					{
						foreach (ModuleFilterData levelFilter in listaFiltri)
						{
							LevelFilterList.Add(levelFilter);
						}

						CurrentFilterIndex++;
						GenerateNextModules(alternativePathIndex);
					}
				}
			}
		}

		public virtual void GenerateRespawnModule (string environment)
		{
			// Looks up the respawn module by environment and by id respectively. Both do nothing
			// when the lookup returns null.
			ModuleData respawnModule = ModulesManager.GetRespawnModuleForEnvironment(environment);
			if (respawnModule != null)
			{
				InstantiateRespawnModule(respawnModule);
			}
		}

		public virtual void GenerateRespawnModuleById(string moduleId)
		{
			ModuleData moduleData = ModulesManager.GetModule(moduleId);
			if (moduleData != null)
			{
				InstantiateRespawnModule(moduleData);
			}
		}

		// *** Private / Protected methods ********************************************************
		protected virtual void InstantiateModule (ModuleData data, int alternativePathIndex = 0, int index = -1)
		{
			// The list is created before the coroutine starts so it can index into it or append to
			// it. Null data requests nothing.
			if (ActiveModules == null)
			{
				ActiveModules = new List<Module>();
			}
			
			if (data != null)
			{
				StartCoroutine(InstantiateModuleCoroutine(data, alternativePathIndex, index));
			}
		}

		protected virtual void InstantiateRespawnModule (ModuleData data)
		{
			if (data != null)
			{
				StartCoroutine(InstantiateRespawnModuleCoroutine(data));
			}
		}

		protected virtual IEnumerator InstantiateRespawnModuleCoroutine (ModuleData data)
		{
			// Loads the prefab from under Resources/Modules. It polls once per frame until the
			// load is done, then waits one more frame.
			ResourceRequest req = Resources.LoadAsync<Module>("Modules/" + data.PrefabPath);
			while (!req.isDone)
			{
				yield return new WaitForEndOfFrame();
			}

			yield return null;

			Module prefab = req.asset as Module;
			// The flag is written on the prefab asset before Instantiate. Respawn modules always
			// use false.
			prefab.LoadWithCoroutine = false;
			Module instance = Instantiate(prefab);
			instance.Data.FromData(data);
			instance.transform.name = "Generated Respawn Module " + instance.Data.Id;
			
			Module actualModule = null;
			if (ActiveModules.Count > 0)
			{
				actualModule = ActiveModules[0];
			}
			
			// The respawn module is parented to the front active module and sits at that module's
			// local origin. It is not added to ActiveModules.
			instance.transform.parent = actualModule.transform;
			instance.transform.SetAsLastSibling();
			instance.gameObject.SetActive(true);
			instance.transform.localPosition = new Vector3(0,0,0);
		}
		
		protected virtual IEnumerator InstantiateModuleCoroutine (ModuleData data, int alternativePathIndex = 0, int index = -1)
		{
			ResourceRequest req = Resources.LoadAsync<Module>("Modules/" + data.PrefabPath);
			while (!req.isDone)
			{
				yield return new WaitForEndOfFrame();
			}

			yield return null;

			Module prefab = req.asset as Module;
			if (prefab != null)
			{
				// The flag is written on the prefab asset before Instantiate: true for appended
				// modules and false for initial slot modules.
				if (index == -1)
				{
					prefab.LoadWithCoroutine = true;
				}
				else
				{
					prefab.LoadWithCoroutine = false;
				}

				Module instance = Instantiate(prefab);
				instance.Data.FromData(data);
				instance.transform.name = "Generated Module " + instance.Data.Id;
				if (ModulesParent != null)
				{
					instance.transform.parent = ModulesParent.transform;
					instance.transform.SetAsLastSibling();
				}

				instance.gameObject.SetActive(true);
				
				Module lastModule = null;
				// A slot index above 0 chains to slot index-1, which can still be null if that
				// slot has not finished loading. Slot 0 has no predecessor. An appended module
				// chains to the nearest non-null entry from the end.
				if (index > 0)
				{
					lastModule = ActiveModules[index - 1];
				}
				else if (index == -1)
				{
					for (int i = ActiveModules.Count - 1; i >= 0 && lastModule == null; i--)
					{
						lastModule = ActiveModules[i];
					}
				}

				Vector3 position = GetPositionToInstantiatedModule(instance, lastModule, alternativePathIndex, index);
				if (lastModule == null)
				{
					// Without a predecessor, the module goes 120 z units per position. Example:
					// slot 2 gives z 240, and an append onto a list of 3 gives z 360.
					position.z = 120 * (index == -1 ? ActiveModules.Count : index);
				}

				instance.transform.position = position;
				if (index == -1)
				{
					// Appends, or overwrites the placeholder reserved for this slot.
					ActiveModules.Add(instance);
				}
				else
				{
					ActiveModules[index] = instance;
				}
			}
			else
			{
				// A failed load leaves the reserved slot null.
				Debug.LogError("[ModuleGenerator] Unable to load module: " + data.Id + " -- " + data.Serialize());
			}
		}

		/// <summary>
		/// Takes the previous module's finish anchor at alternativePathIndex, clamped to the valid
		/// range. It then takes the first start anchor of the new module on the same side, falling
		/// back to start anchor 0 when none matches. The result is the world position that puts the
		/// new start anchor on that finish anchor. Example: a finish anchor at (2,0,120) and a
		/// start anchor offset of (2,0,0) give (0,0,120). Without a previous module it returns
		/// zero.
		/// </summary>
		protected virtual Vector3 GetPositionToInstantiatedModule (Module newModule, Module lastModule, int alternativePathIndex = 0, int index = -1)
		{
			Vector3 result = Vector3.zero;
			if (lastModule != null)
			{
				List<ModuleAnchorPoint> anchorPointsStart = newModule.StartAnchorPoints;
				List<ModuleAnchorPoint> anchorPointsFinish = lastModule.FinishAnchorPoints;
				Vector3 newModuleAnchorPos = Vector3.zero;
				Vector3 lastModuleAnchorPos = Vector3.zero;
				Vector3 lastModulePos = lastModule.transform.position;
				ModuleAnchorPoint finishAnchorPoint = null;
				ModuleAnchorPoint startAnchorPoint = null;

				// definisco la path secondo il livello del modulo successivo
				if (anchorPointsFinish != null && anchorPointsFinish.Count > 0)
				{
					int anchorIndex = alternativePathIndex;
					if (anchorIndex < 0)
					{
						anchorIndex = 0;
					}
					else if (anchorIndex >= anchorPointsFinish.Count)
					{
						anchorIndex = anchorPointsFinish.Count - 1;
					}
					
					finishAnchorPoint = anchorPointsFinish[anchorIndex];
				}
				
				if (finishAnchorPoint != null && anchorPointsStart != null && anchorPointsStart.Count > 0)
				{
					bool leftAnchor = finishAnchorPoint.IsLeftAnchor;
					int startIndex = 0;
					for (int i = 0; i < anchorPointsStart.Count; i++)
					{
						ModuleAnchorPoint anchorPoint = anchorPointsStart[i];
						if (anchorPoint != null && anchorPoint.IsLeftAnchor == leftAnchor)
						{
							startIndex = i;
							break;
						}
					}

					startAnchorPoint = anchorPointsStart[startIndex];
				}	

				// Calculate position to instantiate
				if (finishAnchorPoint != null)
				{
					lastModuleAnchorPos = lastModulePos + finishAnchorPoint.GetAnchorPosition(lastModule.Data.ToData());
				}
				
				if (startAnchorPoint != null)
				{
					newModuleAnchorPos = startAnchorPoint.GetAnchorPosition(newModule.Data.ToData());
				}

				// If either anchor is missing, its term stays zero, so the result is just the
				// other term.
				result = lastModuleAnchorPos - newModuleAnchorPos;
			}

			return result;
		}

		protected virtual Vector3 GetPositionToInstantiatedRespawnModule (Module actualModule, Module respawnModule)
		{
			// Returns the first start anchor's offset of the given module, or zero for null. The
			// respawnModule argument is not read.
			Vector3 result = Vector3.zero;
			if (actualModule != null)
			{
				result = actualModule.StartAnchorPoints[0].GetAnchorPosition(actualModule.Data.ToData());
			}

			return result;
		}

		protected virtual void DestroyModule (Module module)
		{
			// Only acts on modules with a non-empty id. It removes the first active entry with
			// that id and calls DestroyMe on the module that was passed in.
			if (module != null && module.Data != null && !string.IsNullOrEmpty(module.Data.Id))
			{
				Module activeModule = GetActiveModule(module.Data.Id);
				if (activeModule != null)
				{
					ActiveModules.Remove(activeModule);
				}

				module.DestroyMe();
			}
		}

		protected virtual Module GetActiveModule (Module module)
		{
			Module result = null;
			if (module != null && module.Data != null)
			{
				result = GetActiveModule(module.Data.Id);
			}

			return result;
		}

		protected virtual Module GetActiveModule (string moduleId)
		{
			Module result = null;
			// A linear scan that returns the first module whose Data.Id equals the id. It returns
			// null for an empty id or an empty list.
			if (!string.IsNullOrEmpty(moduleId) && ActiveModules != null && ActiveModules.Count > 0)
			{
				int count = 0;
				bool foundIt = false;
				for (int mCount = ActiveModules.Count; count < mCount && !foundIt; count++)
				{
					Module m = ActiveModules[count];
					if ((m != null) && (m.Data != null) && !string.IsNullOrEmpty(m.Data.Id) && moduleId.Equals(m.Data.Id))
					{
						result = m;
						foundIt = true;
					}
				}
			}

			return result;
		}

		public virtual Module GetCurrentActiveModule ()
		{
			Module result = null;
			if (ActiveModules != null && ActiveModules.Count > 0)
			{
				int count = 0;
				bool foundIt = false;
				// Returns the first non-null module whose [GetMinZ, GetMaxZ) range holds the last
				// sampled player z, or null if none does. The local minZ hides the field.
				for (int mCount = ActiveModules.Count; count < mCount && !foundIt; count++)
				{
					Module m = ActiveModules[count];
					if (m == null)
					{
						continue;
					}
					float minZ = m.GetMinZ();
					float maxZ = m.GetMaxZ();
					if ((m != null) && currentZ >= minZ && currentZ < maxZ)
					{
						result = m;
						foundIt = true;
					}
				}
			}

			return result;
		}

		protected virtual List<ModuleFilterData> GenerateFilterList (string levelId)
		{
			List<ModuleFilterData> result = new List<ModuleFilterData>();
			// An unknown level gives an empty list.
			LevelData level = LevelManager.GetLevel(levelId);
			if (level != null)
			{
				result = GenerateFilterList(level);
			}

			return result;
		}

		protected virtual List<ModuleFilterData> GenerateFilterList (LevelData level)
		{
			List<ModuleFilterData> result = new List<ModuleFilterData>();
			if (level != null && level.Setting != null && level.Setting.Regions != null && level.Setting.Regions.Count > 0)
			{
				List<ModuleFilterData> regions = level.Setting.Regions;
				bool foundVariableRepetition = false;
				// Concatenates the filters of regions from CurrentLevelRegion on. It stops after
				// the first region whose last filter so far has a count of 0 or below, or has
				// alternative paths. Example: from region 0, with counts 3, 2, -1, 4, it returns
				// the filters of regions 0 to 2 and leaves CurrentLevelRegion at 2.
				for (int i = CurrentLevelRegion, count = regions.Count; i < count && !foundVariableRepetition; i++)
				{
					CurrentLevelRegion = i;
					ModuleFilterData region = regions[i];
					
					List<ModuleFilterData> filterList = GenerateFilterList(region);
					if (filterList != null && filterList.Count > 0)
					{
						foreach (ModuleFilterData filter in filterList)
						{
							result.Add(filter);
						}
					}

					if (result.Count > 0)
					{
						ModuleFilterData lastFilterAdded = result[result.Count - 1];
						foundVariableRepetition = lastFilterAdded.Repetitions <= 0 || (lastFilterAdded.AlternativePaths != null && lastFilterAdded.AlternativePaths.Count > 0);
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Expands a filter into step filters. With OnlyOneFixedModule, a copy keeps the whole id
		/// list. Otherwise, each step holds one id with a count of 1.
		/// </summary>
		protected virtual List<ModuleFilterData> GetFixedModulesFilterList (ModuleFilterData filter, List<string> modulesIds)
		{
			List<ModuleFilterData> result = new List<ModuleFilterData>();
			if (filter != null && modulesIds != null && modulesIds.Count > 0)
			{
				// Only one fixed module (to repeat many times or only one)
				if (filter.OnlyOneFixedModule)
				{
					ModuleFilterData newFilter = new ModuleFilterData();
					newFilter.ModuleSetting = filter.ModuleSetting;
					newFilter.AlternativePaths = filter.AlternativePaths;
					newFilter.OnlyOneFixedModule = filter.OnlyOneFixedModule;
					newFilter.RandomFixedModules = filter.RandomFixedModules;
					newFilter.FixedModulesList = modulesIds;

					if (filter.Repetitions > 0)
					{
						// A positive count n adds this same copy object n times, each with a count
						// of 1.
						newFilter.Repetitions = 1;
						for (int i = 0; i < filter.Repetitions; i++)
						{
							result.Add(newFilter);
						}
					}
					else
					{
						result.Add(newFilter);
					}
				}
				// Random fixed modules
				else if (!filter.OnlyOneFixedModule)
				{
					// Without OnlyOneFixedModule, a negative count becomes one round. Example: ids
					// [a,b] with count 2, not random, gives a, b, a, b. With RandomFixedModules,
					// each step draws an id at random, and repeats are allowed.
					int repetitions = (filter.Repetitions < 0)?1:filter.Repetitions;
					int fixedModulesCount = modulesIds.Count;
					for (int j = 0; j < repetitions; j++)
					{
						for (int i = 0; i < fixedModulesCount; i++)
						{
							int randomIndex = (filter.RandomFixedModules)?Random.Range(0,fixedModulesCount):i;
							string moduleId = modulesIds[randomIndex];
							List<string> modulesToListen = new List<string>();
							modulesToListen.Add(moduleId);
							ModuleFilterData newFilter = new ModuleFilterData();
							newFilter.ModuleSetting = filter.ModuleSetting;
							newFilter.AlternativePaths = filter.AlternativePaths;
							newFilter.FixedModulesList = modulesToListen;
							newFilter.OnlyOneFixedModule = filter.OnlyOneFixedModule;
							newFilter.RandomFixedModules = filter.RandomFixedModules;
							newFilter.Repetitions = 1;
							result.Add(newFilter);
						}
					}
					
					// After the single round, a copy with the full list and a count of -1 keeps
					// the filter repeating.
					if (filter.Repetitions < 0)
					{
						ModuleFilterData newFilter = new ModuleFilterData();
						newFilter.ModuleSetting = filter.ModuleSetting;
						newFilter.AlternativePaths = filter.AlternativePaths;
						newFilter.OnlyOneFixedModule = filter.OnlyOneFixedModule;
						newFilter.RandomFixedModules = filter.RandomFixedModules;
						newFilter.FixedModulesList = modulesIds;
						newFilter.Repetitions = -1;
						result.Add(newFilter);
					}
				}
			}

			return result;
		}

		protected virtual List<ModuleFilterData> GenerateFilterList (ModuleFilterData filter)
		{
			List<ModuleFilterData> result = new List<ModuleFilterData>();
			if (filter != null)
			{
				// Handles three cases. A fixed list is expanded. A filter with alternative paths
				// is returned alone with its candidates filled in. Any other filter has its
				// ModulesManager matches expanded like a fixed list.
				if (filter.FixedModulesList != null && filter.FixedModulesList.Count > 0)
				{
					List<ModuleFilterData> fixedModuleListFilter = GetFixedModulesFilterList(filter, filter.FixedModulesList);
					if (fixedModuleListFilter != null && fixedModuleListFilter.Count > 0)
					{
						foreach (ModuleFilterData levelFilter in fixedModuleListFilter)
						{
							result.Add(levelFilter);
						}
					}
				}
				else if (filter.AlternativePaths != null && filter.AlternativePaths.Count > 0)
				{
					List<ModuleData> modulesByFilter = ModulesManager.GetModulesByFilter(filter);
					if (modulesByFilter != null &&  modulesByFilter.Count > 0)
					{
						List<string> modulesId = new List<string>();
						foreach (ModuleData module in modulesByFilter)
						{
							if (!string.IsNullOrEmpty(module.Id))
							{
								modulesId.Add(module.Id);
							}
						}
						// Writes into the passed filter, so later calls with the same object take
						// the fixed-list branch.
						filter.FixedModulesList = modulesId;
						result.Add(filter);
					}
				}
				else
				{
					List<ModuleData> modulesByFilter = ModulesManager.GetModulesByFilter(filter);
					if (modulesByFilter != null &&  modulesByFilter.Count > 0)
					{
						List<string> modulesId = new List<string>();
						foreach (ModuleData module in modulesByFilter)
						{
							if (!string.IsNullOrEmpty(module.Id))
							{
								modulesId.Add(module.Id);
							}
						}

						List<ModuleFilterData> levelFilterList = GetFixedModulesFilterList(filter, modulesId);
						if (levelFilterList != null && levelFilterList.Count > 0)
						{
							foreach (ModuleFilterData levelFilter in levelFilterList)
							{
								result.Add(levelFilter);
							}
						}
					}
				}
			}

			return result;
		}

		protected virtual void InstantiateModulesParent ()
		{
			// GameObject.Find returns only an active object with this name. Otherwise a new root
			// object is created.
			GameObject modulesParent = GameObject.Find(LEVEL_MODULES_PARENT);
			if (modulesParent == null)
			{
				modulesParent = new GameObject();
				modulesParent.name = LEVEL_MODULES_PARENT;
				modulesParent.transform.SetAsLastSibling();
			}

			ModulesParent = modulesParent;
		}

		protected virtual void RaiseOnLevelInitFinished ()
		{
			// The event is static, so it notifies subscribers of every generator. It does nothing
			// when nobody has subscribed.
			if (OnLevelInitFinished != null)
			{
				OnLevelInitFinished(CurrentLevelData);
			}
		}

		protected virtual void BindEvents ()
		{
		}

		protected virtual void UnBindEvents ()
		{
		}

		protected virtual void Log (string message)
		{
			// Only these messages are gated by the flag. Warnings and errors are logged directly.
			if (IsLogEnabled)
			{
				Debug.Log(message);
			}
		}
	}
}
