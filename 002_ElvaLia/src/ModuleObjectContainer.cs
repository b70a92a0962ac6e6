using UnityEngine;

/// <summary>
/// This class represent a container for module object that are part of a module
/// </summary>
namespace ElvaLia
{
	/// <summary>
	/// ModuleObjectType groups children; Module.GetModuleObjectContainer looks a container up by
	/// this type.
	/// </summary>
	public class ModuleObjectContainer : MonoBehaviour
	{	
		#region fields

		public int ModuleObjectType;
		#endregion

	}
}
