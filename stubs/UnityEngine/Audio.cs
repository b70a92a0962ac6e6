// Stand-in for the Unity engine: audio clips and sources (state kept, no sound).
namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length = 1f;
	}
	/// <summary>Plays nothing; isPlaying stays true for the clip's length (or while looping) in game time.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f, pitch = 1f;
		public bool loop, mute, playOnAwake = true;
		float m_EndTime = -1f;
		bool m_Paused;
		public bool isPlaying { get { return !m_Paused && m_EndTime >= 0f && (loop || Time.time < m_EndTime); } }
		internal override void OnActivated() { if (playOnAwake && clip != null && enabled) Play(); }
		public void Play() { m_Paused = false; m_EndTime = Time.time + (clip != null ? clip.length / System.Math.Max(0.01f, System.Math.Abs(pitch)) : 0f); }
		public void PlayOneShot(AudioClip c) { }
		public void PlayOneShot(AudioClip c, float volumeScale) { }
		public void Stop() { m_EndTime = -1f; m_Paused = false; }
		public void Pause() { m_Paused = true; }
	}
}
