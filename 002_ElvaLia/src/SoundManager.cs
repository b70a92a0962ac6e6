using UnityEngine;

namespace ElvaLia
{
    /// <summary>
    /// Tool used to handle scene Sound.
    /// </summary>
    public class SoundManager : MonoBehaviour
    {
        #region INSPECTOR

        /// <summary>
        /// Used only for looping scene music; stopped and restarted with each PlayMusic call.
        /// </summary>
        public AudioSource MusicSource;

        /// <summary>
        /// A separate source for effects, so PlayOneShot sounds overlap without cutting the music.
        /// </summary>
        public AudioSource FXSource;

        public AudioClip SceneMusic;

        #endregion


        #region BASIC

        /// <summary>
        /// Initialize all data and values.
        /// Should be called after the Managers has been loaded or created.
        /// </summary>
        public virtual void Init()
        {

        }

        /// <summary>
        /// Music starts in Awake, before any Init call.
        /// </summary>
        private void Awake()
        {
            PlayMusic();
        }

        private void OnDestroy()
        {
            StopMusic();
        }

        #endregion

        #region METHODS

        public void PlayMusic()
        {
            // Does nothing when either the source or the clip is unassigned.
            if (MusicSource != null && SceneMusic != null)
            {
                MusicSource.Stop();
                MusicSource.clip = SceneMusic;
                MusicSource.Play();
            }
        }

        public void StopMusic()
        {
            if (MusicSource != null)
            {
                MusicSource.Stop();
            }
        }

        public void PlaySound(AudioClip clip)
        {
            if (FXSource != null && clip != null)
            {
                FXSource.PlayOneShot(clip);
            }
        }

        #endregion
    }
}
