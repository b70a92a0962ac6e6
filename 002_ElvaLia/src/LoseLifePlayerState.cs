using UnityEngine;

namespace ElvaLia
{
	/// <summary>
	/// Represetns a lose hit player state.
	/// </summary>
	public class LoseLifePlayerState : RunPlayerState
	{
		/// <summary>
		/// Referenec to the player material.
		/// </summary>
		protected Material PlayerMaterial;
		/// <summary>
		/// REfernece to the hit particle.
		/// </summary>
		public GameObject HitParticle;
		/// <summary>
		/// The invulnerable time before run again.
		/// </summary>
		public float InvulnerableTime = 1.0f;
		/// <summary>
		/// The invulnerable time left in the current hit.
		/// </summary>
		private float invulnerableTimeLeft;
		/// <summary>
		/// The hit shader name, used for make the flash animation.
		/// </summary>
		public string HitShaderName = "Shader Forge/shd_halflambert";
		/// <summary>
		/// Overrides the hurt action.
		/// </summary>
		/// <param name="data">Data.</param>
		protected override void OnCollisionActionHurt(CollisionData data)
		{

		}
		/// <summary>
		/// Start the HitEffect and Particles.
		/// </summary>
		protected override void StartActions()
		{
			base.StartActions();
			invulnerableTimeLeft = InvulnerableTime;
			if (PlayerController.CurrentCharacter != null)
			{
				// The flash only runs when a material with the HitShaderName shader is found on
				// the character.
				PlayerMaterial = GetHitMaterial();
				if (PlayerMaterial != null)
				{
					StartHitEffect();
				}

				if (HitParticle != null)
				{
					// The particle is parented to the player so it follows the runner forward.
					GameObject goParticle = Instantiate(HitParticle, this.PlayerController.transform.position + Vector3.back, Quaternion.identity) as GameObject;
					goParticle.transform.SetParent(PlayerController.gameObject.transform);
				}
			}
		}
		protected override void Update()
		{
			base.Update();
			// The time left is reset from InvulnerableTime each time the state starts.
			invulnerableTimeLeft -= Time.deltaTime;
			if (invulnerableTimeLeft <= 0)
			{
				ChangeState((int)StatesEnum.RUN);
			}
		}
		/// <summary>
		/// Stop the HitAnimation.
		/// </summary>
		protected override void FinishActions()
		{
			base.FinishActions();
			if (PlayerController.CurrentCharacter != null && PlayerMaterial != null)
			{
				StopHitEffect();
				CancelInvoke("StartHitEffect");
				CancelInvoke("StopHitEffect");
			}

		}
		/// <summary>
		/// Gets the player hit material.
		/// </summary>
		protected virtual Material GetHitMaterial()
		{
			// Renderer.materials returns per-renderer instances, so the flash changes only this
			// character.
			Material[] materials = PlayerController.CurrentCharacter.GetComponentInChildren<SkinnedMeshRenderer>().materials;
			Material meshMaterial = null;
			if (materials != null && materials.Length > 0)
			{
				foreach (Material mat in materials)
				{
					if (mat.shader.name == HitShaderName)
					{
						meshMaterial = mat;
						break;
					}
				}
			}
			return meshMaterial;
		}
		/// <summary>
		/// Starts the hit effect.
		/// </summary>
		protected virtual void StartHitEffect()
		{
			// StartHitEffect and StopHitEffect invoke each other every 0.1 seconds, giving the
			// flashing until invokes stop.
			PlayerMaterial.SetFloat("_hit", 1);
			Invoke("StopHitEffect", 0.1f);
		}
		/// <summary>
		/// Stop the hit effect.
		/// </summary>
		protected virtual void StopHitEffect()
		{
			PlayerMaterial.SetFloat("_hit", 0);
			Invoke("StartHitEffect", 0.1f);
		}
	}
}
