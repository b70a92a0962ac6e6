/*
 * Marks a daily challenge pickup; its id is the enum name of Type.
 */
using UnityEngine;

namespace Eltanix
{
	public class DailyChallengeCollectible : MonoBehaviour
	{
		[HideInInspector]
		public int Type;

		public virtual string GetId()
		{
			return ((DailyChallengeCollectibleType)Type).ToString();
		}

	}
}
