using UnityEngine;

namespace ElvaLia
{
	/// <summary>
	/// Character particle trail config.
	/// </summary>
	public class CharacterTrailConfig : CharacterParticleConfig
	{
		public TrailRenderer Trail; /**< Trail */

		protected TrailRenderer CurrentTrail; /**< CurrentTrail */

		/// <summary>
		/// Gets the trail instance.
		/// </summary>
		/// <returns>The trail instance.</returns>
		public TrailRenderer GetTrailInstance () {
			// Same rule as particles: a prefab trail is instantiated once and cached.
			if ( IsPrefab ) {
				if ( CurrentTrail == null && Trail != null ) {
					CurrentTrail = Instantiate ( Trail );
				}				
			} else {
				CurrentTrail = Trail;
			}
			return CurrentTrail;
		}
	}
}
