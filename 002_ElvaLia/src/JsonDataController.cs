/*
 * Base for controllers whose data is a JSON text asset: it fills in the default asset path before
 * base initialization, reads through DataController.ReadTextAsset, and writes with
 * DataController.WriteJson only outside play mode. Subclasses supply the defaults through
 * GetDefaultDataAssetPath.
 */
using UnityEngine;

namespace ElvaLia
{
	public abstract class JsonDataController : DataController
	{
		#region PROPERTIES
        
		public string DataAssetPath;
		
		public string DataExtension = ".json";
		
		#endregion PROPERTIES
		
        #region SYSTEM_METHODS
        
		protected JsonDataController() {}
		
		#endregion SYSTEM_METHODS
		
		#region CALLBACKS
		
		public override void Init(bool forceLoad = false)
		{
			if(string.IsNullOrEmpty(this.DataAssetPath))
			{
				this.DataAssetPath = GetDefaultDataAssetPath();
			}
			
			base.Init(forceLoad);
		}
		
		#endregion CALLBACKS
		
		#region METHODS

		/// <summary>
		/// Null or empty arguments fall back to DataAssetPath and DataExtension.
		/// </summary>
		public override void LoadData(string path = null, string extension = null)
		{
			string _path = path;
			
			if(string.IsNullOrEmpty(_path))
			{
				_path = this.DataAssetPath;
			}
			
			string _extension = extension;
			
			if(string.IsNullOrEmpty(_extension))
			{
				_extension = this.DataExtension;
			}
			
			this.Data = this.ReadFile(_path, _extension);
		}

		public override void SaveData(string assetPath = null, string fileExtension = null)
		{
			// An empty Data is never written, so a failed load cannot overwrite the file with
			// nothing.
			if(!string.IsNullOrEmpty(this.Data))
			{	
				string _assetPath = assetPath;
				
				if(string.IsNullOrEmpty(_assetPath))
				{
					_assetPath = DataAssetPath;
				}
				
				string _fileExtension = fileExtension;
				
				if(string.IsNullOrEmpty(_fileExtension))
				{
					_fileExtension = DataExtension;
				}
				
				this.WriteFile(this.Data, _assetPath, _fileExtension);
			}
		}
		
		protected virtual string ReadFile(string dataAssetPath, string fileExtension)
		{
			// Only the path is passed on; the extension argument is not used when reading.
			return DataController.ReadTextAsset(dataAssetPath);
		}

		protected virtual void WriteFile(string dataToWrite, string dataAssetPath, string fileExtension)
		{
			// In play mode, saving writes nothing to disk.
			if(!Application.isPlaying)
			{
				DataController.WriteJson(dataToWrite, dataAssetPath, fileExtension, DataController.DATA_PATH_FORMAT);
			}
		}
		
		#endregion METHODS
	}
}
