/*
 * Game-specific enemy detectors that add nothing beyond their base class.
 */
namespace Eltanix
{
	using UnityEngine;
	using ElvaLia;
	using Assets.Scripts.Utils;

	public class Ben10EnemyDetectors : EnemyDetectors
	{
		#region Constructors

		public Ben10EnemyDetectors() : base()
		{
		}

		#endregion
		
	}
}
