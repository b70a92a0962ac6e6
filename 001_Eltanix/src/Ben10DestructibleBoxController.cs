/*
 * A breakable box that, once thrown, moves forward along z and rises or falls along a curve until
 * it has covered its trip length, then breaks itself. Breaking fires the animator trigger, plays
 * the destruction particles, hides the mesh, moves the coin effect onto the player and credits
 * coins through the score manager. ThrowObject is what starts the movement that Update carries
 * out.
 */
using ElvaLia;
using UnityEngine;

namespace Eltanix
{
	public class Ben10DestructibleBoxController : DestructibleObject
	{
		public const string TRIGGER_BREAK_BOX = "Break";
		public const float COINS_FOR_DESTROY = 10f;

		public Animator Animator;
		public GameObject BoxMesh;

		public float DestroyDelay = 0.2f;

		public ParticleSystem CoinsParticle;

		public float GoBackDistance;
		public float GoBackSpeed = 100;
		protected float TotalDistance = 100;

		public AnimationCurve MoveCurve;
		public float CurveHeight;
		public EnemyEnviromentCollisionDetector EnviromentDetector;

		protected float CurrentTime;
		protected float LastHeight;

		protected bool GoBack;

		/// <summary>
		/// Each frame moves dt = deltaTime * GoBackSpeed along z and applies only the change in
		/// curve height since the last frame, so the curve gives the height relative to the
		/// starting point. Curve time is elapsed seconds halved: after 2 s the curve is sampled at
		/// 1.
		/// </summary>
		void Update()
		{
			if (GoBack)
			{
				float dt = Time.deltaTime * GoBackSpeed;

				CurrentTime += Time.deltaTime;

				GoBackDistance += dt;

				float currentHeight = MoveCurve.Evaluate(CurrentTime / 2) * CurveHeight;

				float heightDiference = currentHeight - LastHeight;

				// On the frame the distance is reached, that frame's step is not applied; the box
				// breaks once, and clearing GoBack stops further updates.
				if (GoBackDistance >= TotalDistance)
				{
					GoBack = false;
					GetHurt(1);
				}
				else
				{
					transform.position += new Vector3(0, heightDiference, dt);
				}

				LastHeight = currentHeight;
			}
		}

		public override void GetHurt(int attack, bool applyPushIfPossible = true)
		{
			if (Animator != null) {
				Animator.SetTrigger(TRIGGER_BREAK_BOX);
			}

			if (DestructionParticle != null) {
				DestructionParticle.gameObject.SetActive(true);
				DestructionParticle.Play();
			}

			BoxMesh.SetActive(false);

			if (CoinsParticle != null) {
				CoinsParticle.gameObject.SetActive(true);
				// Parenting the coin effect to the player makes it move with the player instead of
				// the box.
				CoinsParticle.gameObject.gameObject.transform.SetParent(Ben10GameManager.Instance.Ben10PlayerManager.PlayerController.transform);
				CoinsParticle.Play();
			}

			Ben10GameManager.Instance.Ben10ScoreManager.CollectCoins(COINS_FOR_DESTROY, 1);
		}

		/// <summary>
		/// A zero position keeps the current TotalDistance, 100 by default; otherwise the trip
		/// length is the z gap to the target, e.g. target z 30 and box z 10 give 20. The box
		/// collider is turned off and the environment detector turned on before movement begins.
		/// </summary>
		public virtual void ThrowObject(Vector3 position)
		{
			if (position != Vector3.zero)
			{
				TotalDistance = position.z - transform.position.z;
			}

			gameObject.GetComponent<BoxCollider> ().enabled = false;
			EnviromentDetector.gameObject.SetActive(true);

			GoBack = true;
		}

		public virtual void DestroyBox()
		{
			Destroy(gameObject);
		}
	}
}
