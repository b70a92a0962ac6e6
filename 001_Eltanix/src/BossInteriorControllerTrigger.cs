/*
 * When launched, finds the big bot boss, disables its door collider, swaps its interior for the
 * interior module and hides its mesh after a short delay. On the last life it replaces the boss's
 * active state with a new empty base state.
 */
using UnityEngine;
using ElvaLia;

namespace Eltanix
{
	public class BossInteriorControllerTrigger: TriggerModuleObject
	{

		private Ben10BigBotBossController boss;

		public float timeToDisappearMesh = 0.1f;

		public override void LaunchTrigger()
		{
			boss = FindObjectOfType<Ben10BigBotBossController>();
			
			if (boss != null)
			{
				boss.DoorCollider.enabled = false;
				Invoke("DisableMesh", timeToDisappearMesh);
				boss.Interior.SetActive(false);
				boss.InteriorModule.SetActive(true);

				if (boss.BossData.Lives <= 1){
					boss.ActiveStates = new GameObject ().AddComponent<BossEnemyState> ();
				}


			}
		}

		/// <summary>
		/// Uses the boss kept by LaunchTrigger, which schedules this call only after it finds a
		/// boss.
		/// </summary>
		protected virtual void DisableMesh()
		{
			boss.Mesh.SetActive(false);
		}

	}
}
