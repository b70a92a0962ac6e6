using UnityEngine;
using System.Collections.Generic;

namespace Eltanix {
	/// <summary>
	/// Per-character sound sets: random callouts and skill clips, and a clip per state.
	/// </summary>
	public class Ben10CharactersSounds : MonoBehaviour 
	{
		public List<AudioClip> CalloutClips;
		public List<AudioClip> SkillClips;

		public List<CharacterAudioClipData> AudioClipList;

		[System.Serializable]
		public class CharacterAudioClipData
		{
			public Ben10PlayerStateEnum StateId;

			public AudioClip AudioClip;
		}

		/// <summary>
		/// Gets the audio clip data from the list.
		/// </summary>
		/// <returns>The audio clip from state identifier.</returns>
		/// <param name="state">State.</param>
		public virtual AudioClip GetAudioClipFromStateId(Ben10PlayerStateEnum state)
		{
			AudioClip clip = null;

			if(AudioClipList != null && AudioClipList.Count > 0)
			{
				foreach(CharacterAudioClipData d in AudioClipList)
				{
					// The first entry for a state wins; later duplicates are ignored.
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
		public virtual void PlaySFXForState(Ben10PlayerStateEnum state)
		{
			AudioClip clip = GetAudioClipFromStateId(state);

			if(clip != null)
			{
				Ben10GameManager.Instance.SoundManager.PlaySound(clip);
			}
		}

		/// <summary>
		/// Plaies the callout sf.
		/// </summary>
		public virtual void PlayCalloutSFX()
		{
			AudioClip clip = GetRandomCalloutClip();

			if(clip != null)
			{
				Ben10GameManager.Instance.SoundManager.PlaySound(clip);
			}
		}

		/// <summary>
		/// Plaies the skill sf.
		/// </summary>
		public virtual void PlaySkillSFX()
		{
			AudioClip clip = GetRandomSkillClip();

			if(clip != null)
			{
				Ben10GameManager.Instance.SoundManager.PlaySound(clip);
			}
		}

		/// <summary>
		/// Gets the random callout clip.
		/// </summary>
		/// <returns>The random callout clip.</returns>
		protected virtual AudioClip GetRandomCalloutClip()
		{
			return GetRandomClip(CalloutClips);
		}

		/// <summary>
		/// Gets the random skill clip.
		/// </summary>
		/// <returns>The random skill clip.</returns>
		protected virtual AudioClip GetRandomSkillClip()
		{
			return GetRandomClip(SkillClips);
		}

		/// <summary>
		/// Gets the random clip of a specific list.
		/// </summary>
		/// <returns>The random clip.</returns>
		/// <param name="clips">Clips.</param>
		protected virtual AudioClip GetRandomClip(List<AudioClip> clips)
		{
			AudioClip clip = null;

			if(clips != null && clips.Count > 0)
			{
				// The int overload excludes the upper bound, so the index is always valid.
				int randomIndex = Random.Range(0, clips.Count);
				clip = clips[randomIndex];
			}

			return clip;

		}
	}
}
