using UnityEngine;
using ElvaLia;

namespace Eltanix {
	public class Ben10SoundManager : SoundManager
	{
		/// <summary>
		/// Inits this instance loading for the correct preferences data.
		/// </summary>
		public override void Init()
		{
			//Apply the volumes according to the saved settings
			SetMusicVolume(Ben10GameManager.Instance.Settings.MusicEnabled);
			// Volumes are applied before base Init so the saved mute state holds from the start.
			SetSFXVolume(Ben10GameManager.Instance.Settings.SoundEnabled);		

			base.Init();
		}

		/// <summary>
		/// Play the specific game mode music
		/// </summary>
		/// <param name="clip">Clip.</param>
		public void PlayGameModeMusic(AudioClip clip)
		{
			if(MusicSource != null && clip != null)
			{
				// Stopping first restarts music from the beginning even if the same clip was
				// playing.
				MusicSource.Stop();
				MusicSource.clip = clip;
				MusicSource.loop = true;
				MusicSource.Play();
			}
		}

		/// <summary>
		/// Sets the music volume.
		/// </summary>
		/// <param name="active">If set to <c>true</c> active.</param>
		public virtual void SetMusicVolume(bool active)
		{
			if(active)
			{
				// Volume is all or nothing: 1 when enabled, 0 when muted.
				MusicSource.volume = 1;
			}
			else
			{
				MusicSource.volume = 0;
			}
		}

		/// <summary>
		/// Sets the S F X volume.
		/// </summary>
		/// <param name="active">If set to <c>true</c> active.</param>
		public virtual void SetSFXVolume(bool active)
		{
			if(active)
			{
				FXSource.volume = 1;
			}
			else
			{
				FXSource.volume = 0;
			}
		}
	}
}
