using UnityEngine;
using ElvaLia;

namespace Eltanix
{
	/// <summary>
	/// Walking-robot boss the player ends up running through: its door collider, outer mesh and
	/// interior are switched by BossInteriorControllerTrigger.
	/// </summary>
	public class Ben10BigBotBossController : Ben10BossEnemyController
	{
		public Collider DoorCollider;
		public GameObject Interior;
		public GameObject InteriorModule;
		public GameObject Mesh;

		/// <summary>
		/// Starts closed and seen from outside, then idles until the track triggers move it.
		/// </summary>
		public override void Init()
		{
			base.Init();

			if (DoorCollider != null)
			{
				DoorCollider.enabled = true;
			}
			if (Mesh != null)
			{
				Mesh.SetActive(true);
			}
			if (Interior != null)
			{
				Interior.SetActive(true);
			}
			if (InteriorModule != null)
			{
				InteriorModule.SetActive(false);
			}

			ChangeState((int)BossStateEnum.Idle);
		}
	}
}
