/*
 * When launched, sets the GoUp trigger on the right, left and centre crystal animators; all three
 * must be assigned.
 */
using UnityEngine;
using ElvaLia;

namespace Eltanix
{
	public class BossInitCristalsTriggerModuleObject: TriggerModuleObject
	{
		
		public Animator CristalRightAnimator;
		public Animator CristalLeftAnimator;
		public Animator CristalCenterAnimator;

		public override void LaunchTrigger()
		{
			CristalRightAnimator.SetTrigger("GoUp");
			CristalLeftAnimator.SetTrigger("GoUp");
			CristalCenterAnimator.SetTrigger("GoUp");
		}
	}
}
