/*
 * When triggered, asks the TutorialManager singleton to show the tutorial named by TutorialId, but
 * only while the current level id is one of eight listed level ids.
 */
using Eltanix.TutorialSystem;
using ElvaLia;
using UnityEngine;

namespace Eltanix
{
	public class TutorialInstantiateTrigger : TriggerModuleObject
	{
		public string		TutorialId;
		public override void LaunchTrigger()
		{
			string currentLevel = Ben10GameManager.Instance.GetCurrentLevelId();
			 
			if(!string.IsNullOrEmpty(currentLevel))
			{
				if (currentLevel.Equals ("LVL_0001") || currentLevel.Equals ("LVL_0002") || currentLevel.Equals ("LVL_0003") || currentLevel.Equals ("LVL_0004") || currentLevel.Equals ("LVL_0005") || currentLevel.Equals ("LVL_0010") || currentLevel.Equals ("LVL_0015") || currentLevel.Equals ("LVL_0030")) {
					Debug.Log("PARCHACOOOOOO");
					// Init(false) loads tutorial data only on first use, and LoadTutorial skips
					// ids that are unknown or already passed.
					Singleton<TutorialManager>.Instance.Init( false );
					Singleton<TutorialManager>.Instance.LoadTutorial( TutorialId );
				}
			}
		}
	}
}
