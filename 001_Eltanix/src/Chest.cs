/*
 * Bridges a chest component and its serializable ChestData: ToData fills a fresh instance from
 * CreateDataInstance with the base fields, the category and the converted element list, and
 * FromData reverses this, rebuilding the elements under this object's transform.
 */
using System.Collections.Generic;

using UnityEngine;

using ElvaLia;

namespace Eltanix
{
	public class Chest : DataComponent, ISerializableComponent<ChestData> 
	{
		public ChestCategory ChestCategory;

		public List<ChestElement> ChestElements;

		public virtual ChestData ToData()
		{
			ChestData chestData = base.ToDataObject<ChestData>(CreateDataInstance());

			// The category is stored as the enum's integer value and FromData casts it back, so
			// renumbering the enum changes what saved data means.
			chestData.ChestCategory = (int)ChestCategory;
			chestData.ChestElements = SerializableUtils.SerializeList<ChestElementData, ChestElement>(ChestElements);

			return chestData;
		}

		public virtual void FromData(ChestData data)
		{
			FromDataObject(data);

			ChestCategory = (ChestCategory)data.ChestCategory;

			ChestElements = SerializableUtils.DeserializeList<ChestElement, ChestElementData>(data.ChestElements, ChestElements, this.transform);
		}

		public virtual ChestData CreateDataInstance()
		{
			return new ChestData();
		}
	}
}
