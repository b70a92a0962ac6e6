// Stand-in for the Unity engine: Animator, Animation and ParticleSystem (parameters and state kept, nothing animated).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum AvatarIKGoal { LeftFoot = 0, RightFoot = 1, LeftHand = 2, RightHand = 3 }
	public enum AvatarIKHint { LeftKnee = 0, RightKnee = 1, LeftElbow = 2, RightElbow = 3 }
	public enum AnimatorCullingMode { AlwaysAnimate = 0, CullUpdateTransforms = 1, CullCompletely = 2 }
	public enum AnimatorUpdateMode { Normal = 0, AnimatePhysics = 1, UnscaledTime = 2 }
	public enum HumanBodyBones { Hips = 0, Head = 10, LeftHand = 17, RightHand = 18 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

	public class RuntimeAnimatorController : Object { public AnimationClip[] animationClips = new AnimationClip[0]; }
	public class AnimatorOverrideController : RuntimeAnimatorController { public RuntimeAnimatorController runtimeAnimatorController; }
	public class Avatar : Object { public bool isValid { get { return true; } } }
	public class AnimationClip : Object { public float length = 1f, frameRate = 30f; public WrapMode wrapMode; public bool legacy; }

	public struct AnimatorStateInfo
	{
		internal int m_Hash;
		internal float m_Time;
		public bool IsName(string name) { return false; }
		public bool IsTag(string tag) { return false; }
		public float normalizedTime { get { return m_Time; } }
		public float length { get { return 1f; } }
		public float speed { get { return 1f; } }
		public float speedMultiplier { get { return 1f; } }
		public int fullPathHash { get { return m_Hash; } }
		public int shortNameHash { get { return m_Hash; } }
		public int nameHash { get { return m_Hash; } }
		public int tagHash { get { return 0; } }
		public bool loop { get { return false; } }
	}
	public struct AnimatorClipInfo { public AnimationClip clip; public float weight; }
	public enum AnimatorControllerParameterType { Float = 1, Int = 3, Bool = 4, Trigger = 9 }
	public class AnimatorControllerParameter { public string name; public AnimatorControllerParameterType type; public int nameHash { get { return Animator.StringToHash(name); } } }

	/// <summary>Keeps parameters, triggers, layer weights and the last played state; states never run.</summary>
	public class Animator : Behaviour
	{
		Dictionary<int, float> m_Floats = new Dictionary<int, float>();
		Dictionary<int, int> m_Ints = new Dictionary<int, int>();
		Dictionary<int, bool> m_Bools = new Dictionary<int, bool>();
		HashSet<int> m_Triggers = new HashSet<int>();
		Dictionary<int, float> m_LayerWeights = new Dictionary<int, float>();
		Dictionary<AvatarIKGoal, Vector4> m_IK = new Dictionary<AvatarIKGoal, Vector4>();
		int m_State;
		public float speed = 1f;
		public bool applyRootMotion, fireEvents = true, keepAnimatorControllerStateOnDisable, logWarnings = true, stabilizeFeet;
		public RuntimeAnimatorController runtimeAnimatorController;
		public Avatar avatar;
		public AnimatorCullingMode cullingMode;
		public AnimatorUpdateMode updateMode;
		public bool isInitialized { get { return true; } }
		public bool isHuman { get { return avatar != null; } }
		public bool hasBoundPlayables { get { return runtimeAnimatorController != null; } }
		public int layerCount { get { return 1; } }
		public AnimatorControllerParameter[] parameters { get { return new AnimatorControllerParameter[0]; } }
		public static int StringToHash(string name) { unchecked { int h = 23; foreach (char c in name ?? "") h = h * 31 + c; return h; } }
		public void SetTrigger(string name) { SetTrigger(StringToHash(name)); }
		public void SetTrigger(int id) { m_Triggers.Add(id); }
		public void ResetTrigger(string name) { ResetTrigger(StringToHash(name)); }
		public void ResetTrigger(int id) { m_Triggers.Remove(id); }
		/// <summary>Whether a trigger was set and not reset (for tests).</summary>
		public bool IsTriggerSet(string name) { return m_Triggers.Contains(StringToHash(name)); }
		public void SetBool(string name, bool value) { m_Bools[StringToHash(name)] = value; }
		public void SetBool(int id, bool value) { m_Bools[id] = value; }
		public bool GetBool(string name) { return GetBool(StringToHash(name)); }
		public bool GetBool(int id) { bool v; return m_Bools.TryGetValue(id, out v) && v; }
		public void SetFloat(string name, float value) { m_Floats[StringToHash(name)] = value; }
		public void SetFloat(int id, float value) { m_Floats[id] = value; }
		public void SetFloat(string name, float value, float dampTime, float deltaTime) { SetFloat(name, value); }
		public float GetFloat(string name) { return GetFloat(StringToHash(name)); }
		public float GetFloat(int id) { float v; return m_Floats.TryGetValue(id, out v) ? v : 0f; }
		public void SetInteger(string name, int value) { m_Ints[StringToHash(name)] = value; }
		public void SetInteger(int id, int value) { m_Ints[id] = value; }
		public int GetInteger(string name) { return GetInteger(StringToHash(name)); }
		public int GetInteger(int id) { int v; return m_Ints.TryGetValue(id, out v) ? v : 0; }
		public void SetLayerWeight(int layer, float weight) { m_LayerWeights[layer] = weight; }
		public float GetLayerWeight(int layer) { float v; return m_LayerWeights.TryGetValue(layer, out v) ? v : layer == 0 ? 1f : 0f; }
		public int GetLayerIndex(string layerName) { return -1; }
		public string GetLayerName(int layer) { return layer == 0 ? "Base Layer" : ""; }
		public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) { m_State = StringToHash(stateName); }
		public void Play(int stateNameHash, int layer = -1, float normalizedTime = float.NegativeInfinity) { m_State = stateNameHash; }
		public void PlayInFixedTime(string stateName, int layer = -1, float fixedTime = float.NegativeInfinity) { Play(stateName, layer); }
		public void CrossFade(string stateName, float transitionDuration, int layer = -1, float normalizedTime = float.NegativeInfinity) { Play(stateName, layer); }
		public void CrossFade(int stateNameHash, float transitionDuration, int layer = -1, float normalizedTime = float.NegativeInfinity) { Play(stateNameHash, layer); }
		public void CrossFadeInFixedTime(string stateName, float transitionDuration, int layer = -1, float fixedTime = 0f) { Play(stateName, layer); }
		public bool IsInTransition(int layerIndex) { return false; }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { m_Hash = m_State, m_Time = 1f }; }
		public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(); }
		public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex) { return new AnimatorClipInfo[0]; }
		public bool HasState(int layerIndex, int stateID) { return false; }
		public void SetIKPosition(AvatarIKGoal goal, Vector3 goalPosition) { }
		public void SetIKRotation(AvatarIKGoal goal, Quaternion goalRotation) { }
		public void SetIKPositionWeight(AvatarIKGoal goal, float value) { Vector4 v; m_IK.TryGetValue(goal, out v); v.x = value; m_IK[goal] = v; }
		public void SetIKRotationWeight(AvatarIKGoal goal, float value) { Vector4 v; m_IK.TryGetValue(goal, out v); v.y = value; m_IK[goal] = v; }
		public float GetIKPositionWeight(AvatarIKGoal goal) { Vector4 v; m_IK.TryGetValue(goal, out v); return v.x; }
		public float GetIKRotationWeight(AvatarIKGoal goal) { Vector4 v; m_IK.TryGetValue(goal, out v); return v.y; }
		public void SetLookAtPosition(Vector3 p) { }
		public void SetLookAtWeight(float weight) { }
		public Transform GetBoneTransform(HumanBodyBones bone) { return null; }
		public void Rebind() { m_Floats.Clear(); m_Ints.Clear(); m_Bools.Clear(); m_Triggers.Clear(); }
		public void Update(float deltaTime) { }
		public void StopPlayback() { }
	}

	public class AnimationState
	{
		public string name;
		public float speed = 1f, time, normalizedTime, weight, length = 1f;
		public bool enabled;
		public WrapMode wrapMode;
		public AnimationClip clip;
	}
	public class Animation : Behaviour, IEnumerable
	{
		Dictionary<string, AnimationState> m_States = new Dictionary<string, AnimationState>();
		string m_Playing;
		public AnimationClip clip;
		public bool playAutomatically = true, animatePhysics;
		public WrapMode wrapMode;
		public bool isPlaying { get { return m_Playing != null; } }
		public AnimationState this[string name] { get { AnimationState s; if (!m_States.TryGetValue(name, out s)) s = m_States[name] = new AnimationState { name = name }; return s; } }
		public bool Play() { m_Playing = clip != null ? clip.name : ""; return true; }
		public bool Play(string animation) { m_Playing = animation; return true; }
		public bool Play(PlayMode mode) { return Play(); }
		public bool Play(string animation, PlayMode mode) { return Play(animation); }
		public void CrossFade(string animation, float fadeLength = 0.3f, PlayMode mode = PlayMode.StopSameLayer) { Play(animation); }
		public AnimationState PlayQueued(string animation) { Play(animation); return this[animation]; }
		public void Stop() { m_Playing = null; }
		public void Stop(string name) { if (m_Playing == name) m_Playing = null; }
		public bool IsPlaying(string name) { return m_Playing == name; }
		public void Sample() { }
		public void AddClip(AnimationClip c, string newName) { this[newName].clip = c; }
		public int GetClipCount() { return m_States.Count; }
		public IEnumerator GetEnumerator() { return m_States.Values.GetEnumerator(); }
	}

	public enum ParticleSystemStopBehavior { StopEmittingAndClear = 0, StopEmitting = 1 }
	public enum ParticleSystemSimulationSpace { Local = 0, World = 1, Custom = 2 }
	public enum ParticleSystemScalingMode { Hierarchy = 0, Local = 1, Shape = 2 }
	public enum ParticleSystemCurveMode { Constant = 0, Curve = 1, TwoCurves = 2, TwoConstants = 3 }
	public struct MinMaxCurve
	{
		public ParticleSystemCurveMode mode;
		public float constant, constantMin, constantMax, curveMultiplier;
		public AnimationCurve curve;
		public MinMaxCurve(float constant) { this = default(MinMaxCurve); this.constant = constantMin = constantMax = constant; }
		public MinMaxCurve(float min, float max) { this = default(MinMaxCurve); mode = ParticleSystemCurveMode.TwoConstants; constantMin = min; constantMax = max; constant = max; }
		public static implicit operator MinMaxCurve(float constant) { return new MinMaxCurve(constant); }
		public float Evaluate(float time) { return constant; }
	}
	public struct MinMaxGradient
	{
		public Color color, colorMin, colorMax;
		public MinMaxGradient(Color color) { this.color = colorMin = colorMax = color; }
		public static implicit operator MinMaxGradient(Color color) { return new MinMaxGradient(color); }
	}

	/// <summary>Playing state and module values; a played system stays alive for its duration (longer when looping).</summary>
	public class ParticleSystem : Component
	{
		internal class Settings
		{
			public bool emission = true, loop = true, playOnAwake = true;
			public float duration = 5f, startLifetime = 5f, startSpeed = 5f, startSize = 1f, startDelay, gravityModifier, simulationSpeed = 1f, rateOverTime = 10f, rateOverDistance;
			public int maxParticles = 1000;
			public MinMaxGradient startColor = new MinMaxGradient(Color.white);
			public ParticleSystemSimulationSpace space;
			public ParticleSystemScalingMode scalingMode;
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
			public MinMaxCurve rateOverTime { get { return s.rateOverTime; } set { s.rateOverTime = value.constant; } }
			public MinMaxCurve rateOverDistance { get { return s.rateOverDistance; } set { s.rateOverDistance = value.constant; } }
			public float rateOverTimeMultiplier { get { return s.rateOverTime; } set { s.rateOverTime = value; } }
			public MinMaxCurve rate { get { return s.rateOverTime; } set { s.rateOverTime = value.constant; } }
		}
		public struct MainModule
		{
			internal Settings s;
			public float duration { get { return s.duration; } set { s.duration = value; } }
			public bool loop { get { return s.loop; } set { s.loop = value; } }
			public bool playOnAwake { get { return s.playOnAwake; } set { s.playOnAwake = value; } }
			public MinMaxCurve startLifetime { get { return s.startLifetime; } set { s.startLifetime = value.constant; } }
			public MinMaxCurve startSpeed { get { return s.startSpeed; } set { s.startSpeed = value.constant; } }
			public MinMaxCurve startSize { get { return s.startSize; } set { s.startSize = value.constant; } }
			public MinMaxCurve startDelay { get { return s.startDelay; } set { s.startDelay = value.constant; } }
			public MinMaxCurve gravityModifier { get { return s.gravityModifier; } set { s.gravityModifier = value.constant; } }
			public MinMaxGradient startColor { get { return s.startColor; } set { s.startColor = value; } }
			public float simulationSpeed { get { return s.simulationSpeed; } set { s.simulationSpeed = value; } }
			public int maxParticles { get { return s.maxParticles; } set { s.maxParticles = value; } }
			public ParticleSystemSimulationSpace simulationSpace { get { return s.space; } set { s.space = value; } }
			public ParticleSystemScalingMode scalingMode { get { return s.scalingMode; } set { s.scalingMode = value; } }
			public float startLifetimeMultiplier { get { return s.startLifetime; } set { s.startLifetime = value; } }
			public float startSpeedMultiplier { get { return s.startSpeed; } set { s.startSpeed = value; } }
			public float startSizeMultiplier { get { return s.startSize; } set { s.startSize = value; } }
		}
		public EmissionModule emission { get { return new EmissionModule { s = m_Settings }; } }
		public MainModule main { get { return new MainModule { s = m_Settings }; } }
		public bool enableEmission { get { return m_Settings.emission; } set { m_Settings.emission = value; } }
		public bool loop { get { return m_Settings.loop; } set { m_Settings.loop = value; } }
		public float duration { get { return m_Settings.duration; } }
		public float startLifetime { get { return m_Settings.startLifetime; } set { m_Settings.startLifetime = value; } }
		public float startSpeed { get { return m_Settings.startSpeed; } set { m_Settings.startSpeed = value; } }
		public float startSize { get { return m_Settings.startSize; } set { m_Settings.startSize = value; } }
		public Color startColor { get { return m_Settings.startColor.color; } set { m_Settings.startColor = value; } }
		public float playbackSpeed { get { return m_Settings.simulationSpeed; } set { m_Settings.simulationSpeed = value; } }
		public int maxParticles { get { return m_Settings.maxParticles; } set { m_Settings.maxParticles = value; } }
		public float time { get { return m_Start < 0 ? 0f : Time.time - m_Start; } set { } }
		public int particleCount { get { return IsAlive(false) && m_Settings.emission ? 1 : 0; } }
		IEnumerable<ParticleSystem> Systems(bool withChildren) { return withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this }; }
		public bool isPlaying { get { return m_Playing && !m_Paused && IsAlive(false); } }
		public bool isPaused { get { return m_Paused; } }
		public bool isStopped { get { return !m_Playing && !IsAlive(false); } }
		public bool isEmitting { get { return m_Playing && m_Settings.emission; } }
		public void Play() { Play(true); }
		public void Play(bool withChildren) { foreach (ParticleSystem p in Systems(withChildren)) { p.m_Playing = true; p.m_Paused = false; p.m_Start = Time.time; } }
		public void Stop() { Stop(true); }
		public void Stop(bool withChildren, ParticleSystemStopBehavior stopBehavior = ParticleSystemStopBehavior.StopEmitting)
		{
			foreach (ParticleSystem p in Systems(withChildren))
			{
				p.m_Playing = false;
				if (stopBehavior == ParticleSystemStopBehavior.StopEmittingAndClear) p.m_Start = -1f;
				else if (p.m_Start >= 0) p.m_Start = Math.Min(p.m_Start, Time.time - p.m_Settings.duration + p.m_Settings.startLifetime);
			}
		}
		public void Pause(bool withChildren = true) { foreach (ParticleSystem p in Systems(withChildren)) p.m_Paused = true; }
		public void Clear(bool withChildren = true) { foreach (ParticleSystem p in Systems(withChildren)) if (!p.m_Playing) p.m_Start = -1f; }
		public void Simulate(float t, bool withChildren = true, bool restart = true) { }
		public void Emit(int count) { if (m_Start < 0) m_Start = Time.time; }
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
	public class ParticleSystemRenderer : Renderer { }
}
