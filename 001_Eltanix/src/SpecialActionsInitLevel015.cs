/*
 * At level start, sets the transformation manager's recharge time to NewRechargeTime, which
 * defaults to 20; skipped when there is no manager.
 */
using UnityEngine;
using ElvaLia;

namespace Eltanix
{
	public class SpecialActionsInitLevel015 : SpecialActions
	{
		public float NewRechargeTime = 20f;

		public override void StartLevelAction()
		{
			TransformationManager transformationManager = Ben10GameManager.Instance.TransformationManager;
			if(transformationManager != null)
			{
				transformationManager.SetRechargeTime(NewRechargeTime);
			}
		}
	}
}
