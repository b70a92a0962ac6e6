/*
 * Death state that takes one life and shows the Continue pop-up, or LevelFailed when no lives
 * remain. After StartActions the character waits TimeToStartFalling seconds, then sinks at
 * DieFallSpeed until a floor hit snaps it onto the floor.
 */
using UnityEngine;

namespace Eltanix
{
	using ElvaLia;

	public class Ben10DiePlayerState : DieState
	{
		public float DieFallSpeed = 8.0f;
		protected bool IsFalling = false;
		protected bool IsWaitingToFall = false;
		public float TimeToStartFalling = 0.5f;
		protected float CurrentTimeFromStart = 0;
		public float FloorYOffset = 0.7f;

		protected override void NotificateDie()
		{

			// Define Loss Of Live and Respawn Condition
            Ben10GameManager.Instance.Ben10PlayerManager.LoseLives(1);
            if (Ben10GameManager.Instance.Ben10PlayerManager.Player.Lives > 0)
			{
                // With the CharacterController disabled, Update skips all its work, including the
                // fall and base.Update.
                this.PlayerController.gameObject.GetComponent<CharacterController>().enabled = false;
				Ben10GameManager.Instance.PopUpManager.Show((int)Ben10PopUpType.Continue, false);
			}
			else
			{
				Ben10GameManager.Instance.PopUpManager.Show((int)Ben10PopUpType.LevelFailed, false);
			}
		}

		protected override void StartActions()
		{
			base.StartActions();
			CurrentTimeFromStart = 0;
			IsFalling = false;
			IsWaitingToFall = true;
		}

		public override void OnHitFloor(CollisionData collisionData)
		{
			// stop falling
			base.OnHitFloor(collisionData);
			IsFalling = false;
			// Snaps onto the floor: a floor object at y 0 puts the player at y 0.7 with the
			// default offset.
			this.PlayerController.transform.position = new Vector3(this.PlayerController.transform.position.x, collisionData.ModuleObject.transform.position.y + FloorYOffset, this.PlayerController.transform.position.z);
		}

		protected override void Update()
		{

			if (this.PlayerController.gameObject.GetComponent<CharacterController>().enabled)
			{

				base.Update();

				if (this.IsStarted && !this.IsFinished)
				{

					float dt = Time.deltaTime;

					if (this.IsFalling)
					{
                        // At the default 8 units per second and deltaTime 0.02, this moves 0.16
                        // units down per frame.
                        this.PlayerController.CharacterController.Move(Vector3.down * Time.deltaTime * this.DieFallSpeed);
					}
					else if (IsWaitingToFall)
					{
						CurrentTimeFromStart += dt;

						if (CurrentTimeFromStart >= TimeToStartFalling)
						{
							IsWaitingToFall = false;
							IsFalling = true;
						}
					}
				}
			}
		}
	}
}
