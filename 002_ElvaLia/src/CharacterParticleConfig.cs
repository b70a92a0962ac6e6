using UnityEngine;

namespace ElvaLia
{
	/// <summary>
	/// Character particle configuration.
	/// </summary>
	public class CharacterParticleConfig : MonoBehaviour
	{
		public string Id; /**< Character particle config ID */

		public ParticleSystem Particle; /**< Particle */

		public bool IsPrefab; /**< Is it prefab? */

		protected ParticleSystem CurrentParticle; /**< Current particle */

		/// <summary>
		/// Gets the instance particle.
		/// </summary>
		/// <returns>The particle instance.</returns>
		public ParticleSystem GetParticleInstance () {
			// A prefab is instantiated once and reused on later calls; a scene object is returned
			// as is.
			if ( IsPrefab ) {
				if ( CurrentParticle == null && Particle != null ) {
					CurrentParticle = Instantiate ( Particle );
				}				
			} else {
				CurrentParticle = Particle;
			}
			return CurrentParticle;
		}
	}
}
