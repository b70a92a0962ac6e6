// Stand-in for the Unity engine: audio clips, sources and listener (state kept, no sound).
namespace UnityEngine
{
	public enum AudioRolloffMode { Logarithmic = 0, Linear = 1, Custom = 2 }
	public class AudioClip : Object
	{
		public float length = 1f;
		public int samples = 44100, channels = 1, frequency = 44100;
		public bool LoadAudioData() { return true; }
		public bool UnloadAudioData() { return true; }
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) { return new AudioClip { m_Name = name, samples = lengthSamples, channels = channels, frequency = frequency, length = lengthSamples / (float)frequency }; }
	}
	/// <summary>Plays nothing; isPlaying stays true for the clip's length (or while looping) in game time.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f, pitch = 1f, spatialBlend, panStereo, minDistance = 1f, maxDistance = 500f, time;
		public bool loop, mute, playOnAwake = true, ignoreListenerPause, ignoreListenerVolume, bypassEffects;
		public int priority = 128;
		public AudioRolloffMode rolloffMode;
		float m_EndTime = -1f;
		bool m_Paused;
		public bool isPlaying { get { return !m_Paused && m_EndTime >= 0f && (loop || Time.time < m_EndTime); } }
		internal override void OnActivated() { if (playOnAwake && clip != null && enabled) Play(); }
		public void Play() { m_Paused = false; m_EndTime = Time.time + (clip != null ? clip.length / System.Math.Max(0.01f, System.Math.Abs(pitch)) : 0f); }
		public void Play(ulong delay) { Play(); }
		public void PlayDelayed(float delay) { Play(); }
		public void PlayOneShot(AudioClip c) { }
		public void PlayOneShot(AudioClip c, float volumeScale) { }
		public void Stop() { m_EndTime = -1f; m_Paused = false; }
		public void Pause() { m_Paused = true; }
		public void UnPause() { m_Paused = false; }
		public static void PlayClipAtPoint(AudioClip c, Vector3 position, float volume = 1f) { }
	}
	public class AudioListener : Behaviour
	{
		public static float volume = 1f;
		public static bool pause;
	}
}
