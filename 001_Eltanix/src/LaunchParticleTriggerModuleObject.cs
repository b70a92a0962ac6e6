/*
 * Plays a particle system on launch. With AutoDestroy set, it counts ParticleTime down each frame
 * and destroys the whole game object once it reaches zero, so a value of 1.5 removes it about 1.5
 * seconds after launch.
 */
namespace Eltanix 
{
	using UnityEngine;
	using ElvaLia;

	/// <summary>
	/// Determines a specific action for the game 
	/// </summary>
	public class LaunchParticleTriggerModuleObject : TriggerModuleObject 
	{
		#region Data

		public ParticleSystem Particle;
		public bool AutoDestroy;
		public float ParticleTime;

		protected bool Launched;

		#endregion
		#region TriggerModuleObject

		public override void LaunchTrigger ()
		{
			if(Particle != null)
			{
				Particle.Play();

				if(AutoDestroy)
				{
					Launched = true;
				}
			}
		}
        
		#endregion

		void Update()
		{
			if(Launched)
			{
				ParticleTime -= Time.deltaTime;
				if(ParticleTime <= 0)
				{
					Launched = false;
					
					Destroy (this.gameObject);
				}
			}
		}
	}
}
