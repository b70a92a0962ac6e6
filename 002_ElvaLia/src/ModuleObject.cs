using UnityEngine;

namespace ElvaLia
{
	/// <summary>
	/// This class represent the ModuleObject class, which IS an instance of a ModulObjectData,
	///  creating a new instance to be spawned on the Module
	/// </summary>
	[RequireComponent (typeof(ModuleObjectConfig))]
	[RequireComponent (typeof(CollisionConfig))]
	public class ModuleObject: CollisionReceiver
	{
		#region fields

		public ModuleObjectConfig Config;
		public CollisionConfig CollisionConfig;
		
		#endregion
	}
}
