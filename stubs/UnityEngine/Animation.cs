// Stand-in for the Unity engine: Animator and ParticleSystem (particle settings kept, nothing animated).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum AvatarIKGoal { LeftFoot = 0, RightFoot = 1, LeftHand = 2, RightHand = 3 }

	/// <summary>Parameters, triggers, layers, IK and states are taken and never run.</summary>
	public class Animator : Behaviour
	{
		public float speed = 1f;
		public static int StringToHash(string name) { unchecked { int h = 23; foreach (char c in name ?? "") h = h * 31 + c; return h; } }
		public void SetTrigger(string name) { SetTrigger(StringToHash(name)); }
		/// <summary>
		/// Triggers are discarded in this stub; Unity sets the trigger parameter so that the state
		/// machine can take a transition on it.
		/// </summary>
		public void SetTrigger(int id) { }
		public void ResetTrigger(string name) { ResetTrigger(StringToHash(name)); }
		public void ResetTrigger(int id) { }
		public void SetFloat(string name, float value) { }
		public void SetLayerWeight(int layer, float weight) { }
		public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) { }
		/// <summary>
		/// This stub always returns false, since no state machine runs; Unity returns true while
		/// the layer is blending between states.
		/// </summary>
		public bool IsInTransition(int layerIndex) { return false; }
		public void SetIKPosition(AvatarIKGoal goal, Vector3 goalPosition) { }
		public void SetIKRotation(AvatarIKGoal goal, Quaternion goalRotation) { }
		public void SetIKPositionWeight(AvatarIKGoal goal, float value) { }
		public void SetIKRotationWeight(AvatarIKGoal goal, float value) { }
		public void SetLookAtPosition(Vector3 lookAtPosition) { }
		public void SetLookAtWeight(float weight) { }
	}

	/// <summary>Playing state and emission flag; a played system stays alive for its duration plus particle lifetime (for ever while looping).</summary>
	public class ParticleSystem : Component
	{
		internal class Settings
		{
			public bool emission = true, loop = true, playOnAwake = true;
			public float duration = 5f, startLifetime = 5f;
			public Settings Copy() { return (Settings)MemberwiseClone(); }
		}
		internal Settings m_Settings = new Settings();
		float m_Start = -1f;
		bool m_Playing, m_Paused;
		internal override void OnCloned() { m_Settings = m_Settings.Copy(); }
		internal override void OnActivated() { if (m_Settings.playOnAwake && m_Start < 0) Play(false); }

		public struct EmissionModule
		{
			internal Settings s;
			public bool enabled { get { return s.emission; } set { s.emission = value; } }
		}
		public EmissionModule emission { get { return new EmissionModule { s = m_Settings }; } }
		public bool loop { get { return m_Settings.loop; } set { m_Settings.loop = value; } }
		public bool playOnAwake { get { return m_Settings.playOnAwake; } set { m_Settings.playOnAwake = value; } }
		public float duration { get { return m_Settings.duration; } set { m_Settings.duration = value; } }
		public float startLifetime { get { return m_Settings.startLifetime; } set { m_Settings.startLifetime = value; } }
		IEnumerable<ParticleSystem> Systems(bool withChildren) { return withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this }; }
		public bool isPlaying { get { return m_Playing && !m_Paused && IsAlive(false); } }
		public bool isPaused { get { return m_Paused; } }
		public void Play() { Play(true); }
		public void Play(bool withChildren) { foreach (ParticleSystem p in Systems(withChildren)) { p.m_Playing = true; p.m_Paused = false; p.m_Start = Time.time; } }
		public void Stop() { Stop(true); }
		/// <summary>Emission stops; particles already out live on for their lifetime.</summary>
		public void Stop(bool withChildren)
		{
			foreach (ParticleSystem p in Systems(withChildren))
			{
				if (p.m_Playing && p.m_Start >= 0) p.m_Start = Math.Min(p.m_Start, Time.time - p.m_Settings.duration);
				p.m_Playing = false;
			}
		}
		public void Pause(bool withChildren = true) { foreach (ParticleSystem p in Systems(withChildren)) p.m_Paused = true; }
		public void Clear(bool withChildren = true) { foreach (ParticleSystem p in Systems(withChildren)) if (!p.m_Playing) p.m_Start = -1f; }
		public bool IsAlive() { return IsAlive(true); }
		public bool IsAlive(bool withChildren)
		{
			foreach (ParticleSystem p in Systems(withChildren))
			{
				if (p.m_Start < 0) continue;
				if ((p.m_Playing && p.m_Settings.loop) || Time.time - p.m_Start < p.m_Settings.duration + p.m_Settings.startLifetime) return true;
			}
			return false;
		}
	}
}
