/*
 * Holds collectible item definitions in three forms. An Item component sits on a scene object, an
 * ItemData record reads and writes itself as JSON through MiniJSON and JsonUtils, and an
 * ItemListData holds many records keyed by Id. ItemsManager reads the list's JSON from the
 * DataManager and parses it once into an ItemListData. It then serves lookups by Id and spawns an
 * item's prefab under the player character. Init must run, directly or through GetAllCollectibles,
 * before GetItem or UseItem can find anything, because neither of them loads the list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ElmeNex;
using MiniJSON;

namespace ElvaLia
{		
	/// <summary>
	/// Scene-side copy of an item's settings; ToData and FromData copy the five item fields to and
	/// from an ItemData, after the DataComponent base fields are handled by ToDataObject and
	/// FromDataObject.
	/// </summary>
	[Serializable]
	public class Item : DataComponent, ISerializableComponent <ItemData>
	{		
		/// <summary>
		/// Hidden in the Inspector because it is normally filled from data; it holds the integer
		/// form of ItemType, as marked on ItemData.Type.
		/// </summary>
		[HideInInspector]	public int Type;
		public float Percentage;
		public int Quantity;
		public int MaxUsages;
		public int RequiredLevel;
		
		/// <summary>
		/// Builds a fresh ItemData, lets the base fill its shared fields first, then overwrites the
		/// item-specific ones from this component.
		/// </summary>
		public ItemData ToData ()
		{
			ItemData itemData = this.ToDataObject <ItemData> (CreateDataInstance ());
			itemData.Type = this.Type;
			itemData.Percentage = this.Percentage;
			itemData.Quantity = this.Quantity;
			itemData.MaxUsages= this.MaxUsages;
			itemData.RequiredLevel = this.RequiredLevel;
			return itemData;
		}

		/// <summary>
		/// A null record leaves the component unchanged instead of clearing it.
		/// </summary>
		public void FromData (ItemData data)
		{
			if (data != null)
			{
				this.FromDataObject (data);
				this.Type = data.Type;
				this.Percentage = data.Percentage;
				this.Quantity = data.Quantity;
				this.MaxUsages = data.MaxUsages;
				this.RequiredLevel = data.RequiredLevel;
			}
		}
		
		public ItemData CreateDataInstance ()
		{
			return new ItemData ();
		}
	}

	/// <summary>
	/// Serializable record for one item; its JSON is an object with the base DataObject fields plus
	/// the five keys below, optionally wrapped under "collectibleitem".
	/// </summary>
	[Serializable]
	public class ItemData : DataObject, ISerializableObject <ItemData>
	{   
		protected const string TAG_THIS = "collectibleitem";
		protected const string TAG_TYPE = "type";
		protected const string TAG_PERCENTAGE = "percentage";
		protected const string TAG_QUANTITY = "quantity";
		protected const string TAG_USAGES = "usages";
		protected const string TAG_LEVEL = "level";
		
		[EnumType (typeof (ItemType))]		public int Type;
		public float Percentage;
		public int Quantity;
		public int MaxUsages;
		public int RequiredLevel;

		/// <summary>
		/// Defaults for a new record, e.g. one usage at level 1 with Percentage 0.1; parsing passes
		/// different fallback values (0), so a parsed record can differ from a new one.
		/// </summary>
		public ItemData ()
		{
			this.Type = 0;
			this.Percentage = 0.1f;
			this.Quantity = 1;
			this.MaxUsages = 1;
			this.RequiredLevel = 1;
		}
		
		/// <summary>
		/// Returns null for a null or empty string; text that is not a JSON object reaches the
		/// dictionary overload as null and gives a new record with constructor defaults.
		/// </summary>
		public ItemData Deserialize (string serializedObject)
		{
			ItemData deserializationResult = null;
			if (!String.IsNullOrEmpty (serializedObject))
			{
				// Deserialize using Json
				Dictionary <string, object> objectDict = Json.Deserialize (serializedObject) as Dictionary <string, object>;
				deserializationResult = this.Deserialize (objectDict);				
			}			
			return deserializationResult;
		}
		
		/// <summary>
		/// Always returns a non-null record; a null or empty dictionary yields the constructor
		/// defaults.
		/// </summary>
		public ItemData Deserialize (Dictionary <string, object> objectDict)
		{
			ItemData deserializationResult = new ItemData ();
			if (objectDict != null && objectDict.Count > 0)
			{
				// Accepts both {"collectibleitem":{...}} and the bare inner object by stepping
				// into the wrapper when present.
				if (objectDict.ContainsKey (TAG_THIS))
				{
					objectDict = objectDict [TAG_THIS] as Dictionary <string, object>;
				}
				
				// The result is replaced by the base-field parse here, so the item fields below
				// must be set after this call, not before.
				deserializationResult = this.DeserializeDataObject<ItemData> (objectDict);
				// Deserialize item data...
				deserializationResult.Type = JsonUtils.DeserializeIntParam (TAG_TYPE, objectDict, 0);
				deserializationResult.Percentage = JsonUtils.DeserializeFloatParam (TAG_PERCENTAGE, objectDict, 0.0f);
				deserializationResult.Quantity = JsonUtils.DeserializeIntParam (TAG_QUANTITY, objectDict, 0);
				deserializationResult.MaxUsages = JsonUtils.DeserializeIntParam (TAG_USAGES, objectDict, 0);
				deserializationResult.RequiredLevel = JsonUtils.DeserializeIntParam (TAG_LEVEL, objectDict, 0);
			}
			return deserializationResult;
		}
		
		// Use this method to Serialize contained object
		public string Serialize ()
		{
			return this.Serialize (this);
		}
		
		/// <summary>
		/// Concatenates the base fragment and the five parameters, each written with a
		/// trailing-comma flag, then wraps it in braces; a null argument gives an empty string.
		/// </summary>
		public string Serialize (ItemData objectToSerialize)
		{
			string result = string.Empty;
			
			if (objectToSerialize != null) 
			{
				// Serialize game data...
				string jsonString = this.SerializeDataObject (objectToSerialize);
				
				jsonString += JsonUtils.SerializeIntParam (TAG_TYPE, objectToSerialize.Type, true);
				jsonString += JsonUtils.SerializeFloatParam (TAG_PERCENTAGE, objectToSerialize.Percentage, true);
				jsonString += JsonUtils.SerializeIntParam (TAG_QUANTITY, objectToSerialize.Quantity, true);
				jsonString += JsonUtils.SerializeIntParam (TAG_USAGES, objectToSerialize.MaxUsages, true);
				jsonString += JsonUtils.SerializeIntParam (TAG_LEVEL, objectToSerialize.RequiredLevel, true);
				
				// Remove last comma.
				if (jsonString.Length > 0)
				{
					// Drops the comma only when it is the final character, e.g. "...\"level\":1,"
					// becomes "...\"level\":1" before the braces are added.
					if (jsonString.LastIndexOf (",").Equals(jsonString.Length-1))
						jsonString = jsonString.Remove (jsonString.Length - 1, 1);
				}
				
				result = "{" + jsonString + "}";
			}
			
			return result; 			
		}
		
		public bool Validate (string key = "")
		{
			bool validation = this.ValidateDataObject ();
			return validation;
		}	
	}

	/// <summary>
	/// Collection of item records keyed by Id, read from and written to the "items" JSON section.
	/// </summary>
	[Serializable]
	public class ItemListData : ISerializableObject <ItemListData>
	{
		public const string JSON_SECTION_TAG = "items";
		/// <summary>
		/// The same tag names both an optional wrapping object and the array inside it.
		/// </summary>
		protected const string TAG_THIS = "items";
		
		public Dictionary <string, ItemData> Items;
		
		public ItemListData ()
		{
			Items = new Dictionary <string, ItemData>();
		}
		
		
		public ItemListData Deserialize (string serializedObject)
		{
			ItemListData deserializationResult = null;
			
			if (!String.IsNullOrEmpty (serializedObject))
			{
				// Deserialize using Json
				Dictionary <string, object> objectDict = Json.Deserialize (serializedObject) as Dictionary <string, object>;
				deserializationResult = this.Deserialize (objectDict);				
			}
			
			return deserializationResult;
		}
		
		
		/// <summary>
		/// Accepts {"items":[...]} or {"items":{"items":[...]}}; returns null when the input is
		/// null or empty, or when the array is missing or empty, so callers must expect null rather
		/// than an empty list.
		/// </summary>
		public ItemListData Deserialize (Dictionary <string, object> objectDict)
		{
			ItemListData deserializationResult = null;
			if (objectDict != null && objectDict.Count > 0)
			{
				List <object> itemsList = null;
				
				// Steps into the wrapper only when it is an object, so a direct array under
				// "items" is left for the next check.
				if (objectDict.ContainsKey (TAG_THIS) && objectDict [TAG_THIS] is Dictionary <string, object>)
				{
					objectDict = objectDict [TAG_THIS] as Dictionary <string, object>;
				}
				
				if (objectDict.ContainsKey (TAG_THIS))
				{
					// deserialize collectible item list
					itemsList = objectDict [TAG_THIS] as List <object>;
					if (itemsList != null && itemsList.Count > 0)
					{
						deserializationResult = new ItemListData ();
						// parse all items
						foreach (object item in itemsList) 
						{
							Dictionary <string, object> itemsDict = item as Dictionary <string, object>;
							ItemData itemData = new ItemData ().Deserialize (itemsDict);
							// Keyed by each record's Id; if two records share an Id, the later one
							// in the array replaces the earlier.
							deserializationResult.Items [itemData.Id] = itemData;
						}
					}
				}
			}
			
			return deserializationResult;
		}
		
		
		// Use this method to Serialize contained object
		public string Serialize ()
		{
			return this.Serialize (this);
		}
		
		
		/// <summary>
		/// The null check is on the argument, while the records written are this instance's Items,
		/// in dictionary enumeration order; null values are skipped, and an empty Items gives "{}".
		/// </summary>
		public string Serialize (ItemListData objectToSerialize)
		{
			string result = null;
			
			if (objectToSerialize != null) 
			{
				string jsonString = string.Empty;
				
				// Serialize game settings...
				if (Items != null && Items.Count > 0)
				{
					List <ItemData> itemsList = new List<ItemData>();
					foreach (string key in Items.Keys)
					{
						ItemData data = Items [key];
						if (data != null)
						{
							itemsList.Add (data);
						}
					}
					jsonString += JsonUtils.SerializeListParam <ItemData> (TAG_THIS, itemsList, true);
				}
				
				// Remove last comma.
				if (jsonString.Length > 0)
				{
					if (jsonString.LastIndexOf (",").Equals(jsonString.Length-1))
						jsonString = jsonString.Remove (jsonString.Length - 1, 1);
				}
 
				// Same trailing-comma removal as ItemData.Serialize before wrapping in braces.
				result = "{" + jsonString + "}";
			}
			
			return result; 			
		}
		
		/// <summary>
		/// Accepts every list; the key is ignored.
		/// </summary>
		public bool Validate (string key = "")
		{
			bool validation = true;
			return validation;
		}
	}
	
	/// <summary>
	/// Loads the item list once from the DataManager and answers queries about it.
	/// </summary>
	public class ItemsManager : Singleton <ItemsManager>
	{
		//********************************CONSTANTS********************************	
		public const string ITEMS_PATH = "Items/";
				
		//********************************PROTECTED INACTIVE VARIABLES********************************	
		protected ItemListData CollectibleItemList;
		protected DataManager DataManager;
		
		//********************************PROTECTED FUNCTIONS********************************					
		
		protected bool IsInitialized;
		/// <summary>
		/// Skips work once initialized unless forceLoad is set. IsInitialized becomes true only
		/// when loading returns a list, so a failed parse leaves it false and a later call retries.
		/// </summary>
		public virtual void Init (bool forceLoad = false)
		{
			if (IsInitialized == false || forceLoad)
			{
				this.DataManager = GameManager.Instance.DataManager;
				
				if (LoadAllLevels (forceLoad) != null)
				{
					IsInitialized = true;
				}
			}
		}
		
		/// <summary>
		/// With forceLoad, or when nothing is loaded, it resets to an empty list and reads data
		/// controller 6. If there is no DataManager, controller or data, the empty list is kept,
		/// which counts as loaded. If the data holds no items array, the parse returns null and the
		/// field becomes null.
		/// </summary>
		protected virtual ItemListData LoadAllLevels (bool forceLoad = false)
		{
			if (CollectibleItemList == null || forceLoad)
			{	
				CollectibleItemList = new ItemListData ();
				string serializedData = null;
				if (DataManager != null)
				{
					// Init is called on the DataManager before the controller is read.
					DataManager.Init ();
					DataController modulesController = DataManager.GetDataController (6);
					if (modulesController != null)
					{
						serializedData = modulesController.Data;
					}
				}			
				
				if (!string.IsNullOrEmpty (serializedData))
				{
					CollectibleItemList = CollectibleItemList.Deserialize (serializedData);
				}
			}
			return CollectibleItemList;
		}

		/// <summary>
		/// Forces a reload when nothing is loaded. It returns null if the list is still missing,
		/// and otherwise returns a new list without null records or records with an empty Id.
		/// </summary>
		public List <ItemData> GetAllCollectibles ()
		{
			List <ItemData> collectibles = null;
			if (CollectibleItemList == null)
			{
				this.Init (true);
			}
			
			if (CollectibleItemList != null && CollectibleItemList.Items != null)
			{
				collectibles = new List <ItemData> ();
				Dictionary <string, ItemData> collectiblesItems = CollectibleItemList.Items;
				foreach (string key in collectiblesItems.Keys)
				{
					ItemData item = collectiblesItems [key];
					if (item != null && !string.IsNullOrEmpty (item.Id)) 
					{
						collectibles.Add (item);
					}
				}
			}
			
			return collectibles;
		}
			
		/// <summary>
		/// Does not load anything; returns null before initialization or when the Id is unknown.
		/// </summary>
		public ItemData GetItem (string id)
		{
			ItemData item = null;
			if (CollectibleItemList != null && 
				(CollectibleItemList.Items != null && 
				CollectibleItemList.Items.Count > 0) && 
				CollectibleItemList.Items.ContainsKey (id))
			{
				item = CollectibleItemList.Items [id];
			}
			return item;
		}
		
		/// <summary>
		/// Requires a loaded list containing itemId, since the dictionary indexer throws otherwise.
		/// It loads the prefab from Resources at "Items/" plus the record's PrefabPath, parents the
		/// copy under the character, and calls its Init, which starts the effect.
		/// </summary>
		public virtual void UseItem (string itemId)
		{
			string itemPrefabPath = CollectibleItemList.Items[itemId].PrefabPath;
			GameItem itemPrefab = Instantiate(Resources.Load<GameItem> (ITEMS_PATH + itemPrefabPath));
			itemPrefab.transform.SetParent(CharacterManager.Instance.GameCharacterInstance.transform);
			itemPrefab.Init ();
		}
	}
}
