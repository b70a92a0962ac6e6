namespace Eltanix 
{
	using UnityEngine;
	using ElvaLia;
    
	/// <summary>
	/// Determines a specific action for the game 
	/// </summary>
	public class BossLevelFinishedTriggerModuleObject : TriggerModuleObject 
	{
		#region TriggerModuleObject
		
		/// <summary>
		/// At the end of a boss level, a defeated boss, or no boss at all, moves the boss to its
		/// Defeated state; otherwise the defeat pop-up is shown.
		/// </summary>
		public override void LaunchTrigger()
		{
			base.LaunchTrigger ();

			if(IsBossDefeated())
			{
				ElvaLia.Debug.LogError ("[BossLevelFinishedTrigger] Going Forward!!");
				
				var boss = FindObjectOfType<Ben10BossEnemyController>();

				if (boss != null) {
					boss.ChangeState((int)Ben10BossEnemyController.BossState.Defeated);
				}
			}else
			{
				ElvaLia.Debug.LogError ("[BossLevelFinishedTrigger] Level Failed!!");

				Ben10GameManager.Instance.PopUpManager.Show ((int)Ben10PopUpType.LevelFailed);
			}
		}
        
		#endregion

		#region Utils

		/// <summary>
		/// Determines whether the boss is defeated this instance.
		/// </summary>
		/// <returns><c>true</c> if is boss defeated; otherwise, <c>false</c>.</returns>
		protected virtual bool IsBossDefeated()
		{
			var boss = FindObjectOfType<Ben10BossEnemyController>();

			// A missing boss counts as defeated. Only exactly zero lives counts, not a negative
			// value.
			return boss == null || boss.BossData.Lives == 0;
		}

		#endregion
	}
}
