/*
 * When launched, places the big bot boss 15 units above its current height and 25 units short of
 * the main camera's z. An object tagged Boss that has the controller is reused, and its active
 * state gets a hit trigger; otherwise the prefab at BossPath is loaded, cloned and initialised.
 */
using UnityEngine;
using ElvaLia;

namespace Eltanix
{
	public class InstantiateBossTriggerModuleObject : TriggerModuleObject
	{
		public string BossPath;

		public override void LaunchTrigger()
		{
			InstantiateBoss();
		}

		public virtual void InstantiateBoss()
		{
			if (!string.IsNullOrEmpty(BossPath))
			{
				Ben10BigBotBossController boss = null;
				GameObject exitingBoss = GameObject.FindGameObjectWithTag("Boss");
				
				if (exitingBoss != null)
				{
					boss = exitingBoss.GetComponent<Ben10BigBotBossController>();
				}

				if (boss == null)
				{
					boss = Resources.Load<Ben10BigBotBossController>(BossPath);

					if (boss != null)
					{
						Ben10BigBotBossController bossClone = (Ben10BigBotBossController)Instantiate(boss);

						// The camera's z stands for the player's position: a camera at z 100 puts
						// the boss at z 75.
						float playerZ = Camera.main.transform.position.z;

						bossClone.transform.position = new Vector3( bossClone.transform.position.x, bossClone.transform.position.y + 15, playerZ - 25 );

						bossClone.Init();

					}
					else
					{
						Debug.LogWarning("[BossTriggerMO] There are not boss in the path.");
					}
				}
				else
				{
					float playerZ = Camera.main.transform.position.z;
					exitingBoss.transform.position = new Vector3( exitingBoss.transform.position.x, exitingBoss.transform.position.y + 15, playerZ - 25 );

					boss.ActiveStates.OnHitTrigger();
				}
			}
		}

	}
}
