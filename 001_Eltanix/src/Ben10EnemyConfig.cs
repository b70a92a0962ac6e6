/*
 * Game-specific enemy configuration with no members beyond its base.
 */
namespace Eltanix
{
	using UnityEngine;
	using ElvaLia;
	
	public class Ben10EnemyConfig : EnemyConfig
	{
		#region Constructors
		
		public Ben10EnemyConfig() : base ()
		{
			
		}
		
		#endregion

	}
}
