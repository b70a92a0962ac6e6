using UnityEngine;
using System.Collections.Generic;
using ElvaLia;

namespace Eltanix {
	/// <summary>
	/// Maps enemy states to clips; the first entry matching a state is played.
	/// </summary>
	public class Ben10EnemySounds : MonoBehaviour 
	{

		public List<EnemyAudioClipData> AudioClipList;

		[System.Serializable]
		public class EnemyAudioClipData
		{
			public EnemyStateEnum StateId;

			public AudioClip AudioClip;
		}

		/// <summary>
		/// Gets the audio clip data from the list.
		/// </summary>
		/// <returns>The audio clip from state identifier.</returns>
		/// <param name="state">State.</param>
		public virtual AudioClip GetAudioClipFromStateId(EnemyStateEnum state)
		{
			AudioClip clip = null;

			if(AudioClipList != null && AudioClipList.Count > 0)
			{
				foreach(EnemyAudioClipData d in AudioClipList)
				{
					if(d.StateId == state)
					{
						clip = d.AudioClip;
						break;
					}
				}
			}

			return clip;
		}

		/// <summary>
		/// Plaies the FX for state.
		/// </summary>
		/// <param name="state">State.</param>
		public virtual void PlaySFXForState(EnemyStateEnum state)
		{
			AudioClip clip = GetAudioClipFromStateId(state);

			if(clip != null)
			{
				Ben10GameManager.Instance.SoundManager.PlaySound(clip);
			}
		}
	}
}
