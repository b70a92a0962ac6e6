/*
 * Plays a particle effect as soon as the component wakes, and destroys its GameObject once
 * LifeTime seconds of active time have passed.
 */
using MiniJSON;
using UnityEngine;

namespace ElvaLia
{
	public class ParticleManager : MonoBehaviour {
		public ParticleSystem
		Particle;
		public float
		LifeTime;

		public bool
		IsActive;

		protected float
		Count;

		void Awake () {
			Init ();
		}

		public void Init(){
			if (Particle == null) {
				Particle = GetComponentInChildren<ParticleSystem> ();
			}
			PlayParticle ();
		}

		void Update () {
			if (IsActive) {
				Count += Time.deltaTime;
				if (Count >= LifeTime) {
					DestroyParticle ();
				}
			}
		}

		/// <summary>
		/// Clearing IsActive stops the timer and makes repeat calls do nothing.
		/// </summary>
		protected void DestroyParticle(){
			if (IsActive) {
				IsActive = false;
				GameObject.Destroy (this.gameObject);
			}
		}

		/// <summary>
		/// Calling this again replays the effect but does not reset Count.
		/// </summary>
		public void PlayParticle(){
			Particle.Play ();
			IsActive = true;
		}
	}
}
