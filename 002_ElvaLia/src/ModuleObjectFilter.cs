using UnityEngine;
using System.Collections.Generic;
using ElmeNex;

namespace ElvaLia
{
	[SelectionBase]
	public class ModuleObjectFilter : MonoBehaviour 
	{		
		#region constants

		protected const PerformancePriority DEFAULT_SPAWN_PRIORITY = PerformancePriority.High;
		#endregion
		
		#region fields and properties
		
		public List<ModuleObjectConfig> ConfigList = new List<ModuleObjectConfig>();
		public List<string> FixedModuleObjectList = new List<string> ();
		public PerformancePriority SpawnPriority = PerformancePriority.High;
		public ModuleObjectFilterConfig Config;
		
		protected GameObject GizmoMesh;
		protected ModuleObjectProvider ModuleObjectProvider; 
		
		// Editor Gizmo fields
		protected Color GizmoColor = Color.black;
		public bool ShowGizmos = true;


		#endregion
		
		#region unity methods
		void Awake ()
		{
			
		}

		#endregion

		#region methods

		public static ModuleObject InstantiateModuleObject (ModuleObjectFilter filter, Module parentModule = null)
		{
			ModuleObject newmoGO = null;
            // Get all module objects from provider that matches with filter
            List<ModuleObjectData> moDataList =  Singleton<ModuleObjectProvider>.Instance.GetModuleObjectsByFilter (filter);


            // If any object matches
            if (moDataList != null && moDataList.Count > 0)
            {
                Transform goParent = null;


                // The first match is always used; ActivateGizmoMesh picks one at random instead.
                // An empty match list returns null.
                newmoGO = GameObject.Instantiate <ModuleObject>(moDataList[0].Prefab);

				// Name the object after its config id
				if( newmoGO.Config != null )
				{					
					newmoGO.gameObject.name = newmoGO.Config.Id; 
				}

				if(parentModule != null)
				{					
					// When a parent module is given, the object goes under the container for its
					// type; otherwise it goes under the filter's parent.
					goParent = parentModule.GetModuleObjectContainer (newmoGO.Config.ObjectType).transform ;
				}					

				// Add the module as child of filter parent, adjusting position, rotation and scale
				newmoGO.transform.parent = goParent != null ? goParent : filter.transform.parent;
				newmoGO.transform.position = filter.transform.position;
				newmoGO.transform.rotation = filter.transform.rotation;
				newmoGO.transform.localScale = filter.transform.localScale;
				
				// Activate the object
				newmoGO.gameObject.SetActive(true);
					
					
				// Apply the necessary config changes
				newmoGO = ApplyConfigChanges (filter, newmoGO);
			}
			
			return newmoGO;
		}


		/// <summary>
		/// Colliders are turned off only when the collision config has no advanced settings and
		/// takes no action.
		/// </summary>
		public static void DisableColliders (ModuleObject moToChange)
		{
			if( !moToChange.CollisionConfig.AdvancedConfig &&
				moToChange.CollisionConfig.DefaultCollisionAction == CollisionAction.None)
			{
				Collider[] colliders = GameObjectUtils.GetComponentsInHierarchy<Collider> (moToChange.gameObject, true, true);
				
				if(colliders != null && colliders.Length > 0)
				{
					foreach(Collider collider in colliders)
						collider.enabled = false;
				}				
			}
		}

		public static ModuleObject ApplyConfigChanges(ModuleObjectFilter filter, ModuleObject moToChange)
		{
			if(filter != null)
			{
				moToChange = filter.ApplyConfigChanges (moToChange);				
			}
			return moToChange;
		}

		public virtual  ModuleObject ApplyConfigChanges(ModuleObject moToChange)
		{
			if(Config != null && moToChange != null)
			{
				if(Config.ApplyNewCollisionConfig)
				{
					// This replaces the reference; the filter's config object is shared with the
					// instance.
					moToChange.CollisionConfig = Config.CollisionConfig;
				}			
			}
			return moToChange;
		}

		/// <summary>
		///  Gets the instance priority.
		/// </summary>
		/// <returns>The instance priority.</returns>
		public virtual PerformancePriority GetSpawnPriority()
		{
			return SpawnPriority;
		}
		#endregion
		
		#region gizmos and editor methods
		public void  OnDrawGizmos ()
		{		
			// This needs a ModuleObjectProvider in the scene; the lookup below would fail if none
			// is found.
			if(ModuleObjectProvider == null)
			{
				ModuleObjectProvider = FindObjectOfType<ModuleObjectProvider>();
			}
					
			if(!Application.isPlaying)
			{
				// Black marks "not yet chosen", so a random colour is picked once per filter and
				// kept across redraws.
				if(GizmoColor == Color.black)
				{
					float r = UnityEngine.Random.Range(0.1f,1f);
					float g = UnityEngine.Random.Range(0.1f,1f);
					float b = UnityEngine.Random.Range(0.1f,1f);
					float a = 0.5f;
					GizmoColor = new Color(r, g, b, a);
				}	

				if(ShowGizmos)
				{
					Gizmos.color = GizmoColor;
				}
				else
				{
					// Color.clear keeps the draw call but makes the box invisible.
					Gizmos.color = Color.clear;
				}
			
				// defaults drawing params 
				float GizmoWidth = 3f;
				float GizmoHeight = 1f;
				float GizmoLength = 1f;


				ModuleObjectSetting objSetting = null;

				// Check if we have an specific SpawGroup, and use the first one of his list
				if(FixedModuleObjectList != null && FixedModuleObjectList.Count > 0)
				{
					string moID = FixedModuleObjectList[0];

					// Leading empty ids are skipped; if all ids are empty, an empty id is looked
					// up.
					for(int index = 1, maxIndex = FixedModuleObjectList.Count; string.IsNullOrEmpty (moID) && (index < maxIndex); index++)
					{
						moID = FixedModuleObjectList[index];
					}

					ModuleObjectData moData = ModuleObjectProvider.GetModuleObjectById (moID);

					if(moData != null)
					{
						objSetting = moData.Setting;
					}
				}
				// If no SpawnGroup defined, use the first config of the filter
				else if (objSetting == null && ConfigList != null && ConfigList.Count > 0) 
				{
					objSetting = ConfigList[0].ToSetting ();
				}

			
				// Defines the gizmo size depending on the settings
				if(objSetting != null)
				{
					// Sizes of 0 or less keep the defaults.
					GizmoWidth = objSetting.MinWidth > 0 ? objSetting.MinWidth  : GizmoWidth;
					GizmoHeight = objSetting.MinHeight > 0 ? objSetting.MinHeight : GizmoHeight;
					GizmoLength = objSetting.MinLength > 0 ? objSetting.MinLength : GizmoLength;
					
					
					
					switch(objSetting.ObjectType)
					{
						case 0:
	                    	// Type 0 is drawn flat.
	                    	GizmoHeight = 0.1f;
	                    	break;
						default:
							break;
					}
					
				}
			
				// draws a nice big bounding box
				Gizmos.DrawCube(transform.position + new Vector3(GizmoWidth/2, GizmoHeight/2, GizmoLength/2), new Vector3(GizmoWidth, GizmoHeight, GizmoLength));
			}
		}
		
		public void  ActivateGizmoMesh (bool activate)
		{
			if(activate)
			{
				if(GizmoMesh == null)
				{					
					if(ModuleObjectProvider == null)
					{
						ModuleObjectProvider = FindObjectOfType<ModuleObjectProvider>();
					}
									
					// Get all initial module list
					ModuleObjectProvider.Init (false);
					List<ModuleObjectData> moDataList = ModuleObjectProvider.GetModuleObjectsByFilter (this);					

					// If some object matches, instantiate it
					if(moDataList != null && moDataList.Count > 0)
					{
						// Get a random index if there is more than one object
						int index = 0;

						if(moDataList.Count > 1)
						{
							index = UnityEngine.Random.Range(0, moDataList.Count);	
						}					

						ModuleObject moPrefab = moDataList[index].Prefab;

						// Instantiate it
						GizmoMesh = GameObject.Instantiate (moPrefab.gameObject) as GameObject;
						
						// Add the module as child of filter parent, adjusting position, rotation and scale
						GizmoMesh.transform.parent = transform;
						GizmoMesh.transform.position = transform.position;
						GizmoMesh.transform.rotation = transform.rotation;
						GizmoMesh.transform.localScale = Vector3.one;
						
						// Activate the object
						GizmoMesh.gameObject.SetActive(true);
						
						// Release prefab
						moDataList[index].UnloadPrefab ();

						
					}
				}				
			}
			else
			{
				if(GizmoMesh != null)
				{
			    	DestroyImmediate(GizmoMesh.gameObject);
				}
				
				// Destroy remaining children
				for(int i = 0, maxI = transform.childCount; i < maxI; i++)
				{
					DestroyImmediate(transform.GetChild (0).gameObject);
				}
			}
		}

		public void ShowGizmo (bool show)
		{
			ShowGizmos = show;
		}

		#endregion


	}
}
