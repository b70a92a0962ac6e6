namespace Eltanix 
{
	using UnityEngine;
	using ElvaLia;

	/// <summary>
	/// Determines a specific action for the game 
	/// </summary>
    public class HoleTriggerModuleObject : TriggerModuleObject
    {
        #region TriggerModuleObject

        public override void LaunchTrigger()
        {
            base.LaunchTrigger();
            // Sets the player to the die state when it enters a hole.
            Ben10GameManager.Instance.Ben10PlayerManager.PlayerController.ChangeState((int)Ben10PlayerStateEnum.Die);
        }

        #endregion
    }
}
