/*
 * Component holding the five fields shared with DataObject, with copies in both directions between
 * itself and a DataObject.
 */
namespace ElvaLia {
	using UnityEngine;

	using ElvaLia.MiniJSON;
	
	public class DataComponent : MonoBehaviour {

		public string Id;
		public string Name;
		public string Description;
		public string PrefabPath;
		public string ImagePath;

		/// <summary>
		/// Fills the passed object in place when one is given, otherwise a new T; either way the
		/// same object is returned.
		/// </summary>
		protected T ToDataObject<T>(T reference = null) where T : DataObject, new() {
			T dataObject = reference;
			if (dataObject == null) {
				dataObject = (T)new T();
			}

			dataObject.Id = this.Id;
			dataObject.Name = this.Name;
			dataObject.Description = this.Description;
			dataObject.PrefabPath = this.PrefabPath;
			dataObject.ImagePath = this.ImagePath;

			return dataObject;
		}

		/// <summary>
		/// A null data object leaves the component's fields unchanged.
		/// </summary>
		protected virtual void FromDataObject(DataObject dataObject) {
			if (dataObject != null) {
				this.Id = dataObject.Id;
				this.Name = dataObject.Name;
				this.Description = dataObject.Description;
				this.PrefabPath = dataObject.PrefabPath;
				this.ImagePath = dataObject.ImagePath;
			}
		}
	}
}
