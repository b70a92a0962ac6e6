// Stand-in for the Unity engine: UnityEvent and UnityAction.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public abstract class UnityEventBase
	{
		internal List<Delegate> m_Calls = new List<Delegate>();
		/// <summary>A new event with the same listeners (what a cloned object gets).</summary>
		internal UnityEventBase Copy()
		{
			UnityEventBase e = (UnityEventBase)MemberwiseClone();
			e.m_Calls = new List<Delegate>(m_Calls);
			return e;
		}
		/// <summary>Each listener is called; an exception in one is reported and the others still run.</summary>
		internal void Each<T>(Action<T> call) where T : class
		{
			foreach (Delegate d in m_Calls.ToArray())
			{
				try { call(d as T); }
				catch (Exception e) { EngineHost.ReportException(GetType().Name, "Invoke", e); }
			}
		}
	}
	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call) { m_Calls.Add(call); }
		public void RemoveListener(UnityAction call) { m_Calls.Remove(call); }
		public void Invoke() { Each<UnityAction>(d => d()); }
	}
	[Serializable]
	public class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(UnityAction<T0> call) { m_Calls.Add(call); }
		public void RemoveListener(UnityAction<T0> call) { m_Calls.Remove(call); }
		public void Invoke(T0 arg0) { Each<UnityAction<T0>>(d => d(arg0)); }
	}
}
