/*
 * Abstract game-specific JSON data controller that adds nothing to its base.
 */
namespace Eltanix
{
	using UnityEngine;
	using ElvaLia;
	
	public abstract class Ben10DataController : JsonDataController
	{
		#region Constructors

		protected Ben10DataController() : base()
		{
		}

		#endregion
	}
}
