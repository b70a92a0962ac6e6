using UnityEngine;
using System.Collections.Generic;

namespace ElvaLia
{
	/// <summary>
	/// Character particles controller.
	/// </summary>
	public class CharacterParticlesController : MonoBehaviour
	{
		public List<CharacterParticleConfig> ParticleConfigs; /**< Particle cofings */

		/// <summary>
		/// Gets the particle config.
		/// </summary>
		/// <returns>The particle config.</returns>
		/// <param name="id">Identifier.</param>
		public CharacterParticleConfig GetParticleConfig(string id) {
			var config = null as CharacterParticleConfig;
			if ( !string.IsNullOrEmpty ( id ) && ParticleConfigs != null && ParticleConfigs.Count > 0 ) {
				foreach ( var currentConfig in ParticleConfigs ) {
					// Returns the first config with a matching Id; later duplicates are ignored.
					if ( currentConfig != null && !string.IsNullOrEmpty ( currentConfig.Id ) &&
						 currentConfig.Id.Equals ( id ) ) {
						config = currentConfig;
						break;
					}
				}
			}
			return config;
		}

		/// <summary>
		/// Gets the particle instance.
		/// </summary>
		/// <returns>The particle instance.</returns>
		/// <param name="id">Identifier.</param>
		public ParticleSystem GetParticleInstance ( string id ) {
			var particle = null as ParticleSystem;
			var config = GetParticleConfig ( id );
			if ( config != null ) {
				particle = config.GetParticleInstance ();
			}
			return particle;
		}

		/// <summary>
		/// Plaies the particle.
		/// </summary>
		/// <returns>The particle.</returns>
		/// <param name="id">Identifier.</param>
		public ParticleSystem PlayParticle ( string id ) {			
			var particle = GetParticleInstance ( id );
			if ( particle != null ) {
				// The object is activated before playing, since a particle system on an inactive
				// object does not play.
				particle.gameObject.SetActive(true);
				particle.Play ();
			}
			return particle;
		}
	}
}
