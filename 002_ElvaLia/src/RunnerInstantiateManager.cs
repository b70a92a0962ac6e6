using ElmeNex;

/// <summary>
/// This class define a generic instantiate manager that allocates,
/// recycles and sets priorities for all module objects 
/// </summary>
namespace ElvaLia
{	
	/// <summary>
	/// This specialises the generic instantiate manager for module objects.
	/// </summary>
	public class RunnerInstantiateManager : InstantiateManager<ModuleObject>
	{	
		#region unity methods

		void Awake()
		{
			// Init runs in Awake so the manager is ready before Start callbacks use it.
			Init ();
		}
		
		#endregion

		#region methods
		public override void Init ()
		{
			base.Init ();
		}
		#endregion
	}
}
