// Stand-in for the Unity engine: coroutines, yield instructions, AsyncOperation and Invoke.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class YieldInstruction { }
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}
	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public virtual void Reset() { }
	}
	public class AsyncOperation : YieldInstruction
	{
		internal bool m_Done;
		internal float m_Progress;
		public bool allowSceneActivation = true;
		public bool isDone { get { return m_Done; } }
		public float progress { get { return m_Done ? 1f : m_Progress; } }
		/// <summary>
		/// A handler added after the operation has completed is never called in this stub; Unity
		/// calls such a late handler at once.
		/// </summary>
		public event Action<AsyncOperation> completed;
		internal void Complete()
		{
			m_Done = true;
			if (completed != null) completed(this);
		}
		/// <summary>An operation that completes at the end of the next frame.</summary>
		internal static T NextFrame<T>(T op, Action onDone = null) where T : AsyncOperation
		{
			EngineHost.AddPendingOp(() => { if (onDone != null) onDone(); op.Complete(); return true; });
			return op;
		}
	}
	public class ResourceRequest : AsyncOperation
	{
		internal Object m_Asset;
		public Object asset { get { return m_Asset; } }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_Owner;
		internal IEnumerator m_Root;
		internal string m_Method;
		internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
		internal object m_Wait;
		internal float m_WaitUntil;
		internal int m_YieldFrame;
		internal bool m_Done;
	}

	/// <summary>Scheduler of coroutines and Invoke calls.</summary>
	internal static class Coroutines
	{
		internal enum Phase { Normal, EndOfFrame }
		class Invocation { public MonoBehaviour Owner; public string Method; public float Due; }
		static readonly List<Coroutine> s_Running = new List<Coroutine>();
		static readonly List<Invocation> s_Invokes = new List<Invocation>();

		internal static void Clear() { s_Running.Clear(); s_Invokes.Clear(); }

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string method)
		{
			if (routine == null) throw new NullReferenceException("routine is null");
			if (owner.m_Destroyed || owner.m_GameObject == null || owner.m_GameObject.m_IsAsset || !owner.m_GameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { m_Owner = owner, m_Root = routine, m_Method = method };
			c.m_Stack.Push(routine);
			s_Running.Add(c);
			Advance(c);
			return c;
		}
		static void Advance(Coroutine c)
		{
			while (!c.m_Done)
			{
				if (c.m_Stack.Count == 0) { Finish(c); return; }
				IEnumerator e = c.m_Stack.Peek();
				bool moved;
				try { moved = e.MoveNext(); }
				catch (Exception ex)
				{
					EngineHost.ReportException(c.m_Owner.GetType().Name, "coroutine " + (c.m_Method ?? e.GetType().Name), ex);
					Finish(c);
					return;
				}
				if (c.m_Done) return;
				if (!moved) { c.m_Stack.Pop(); continue; }
				object y = e.Current;
				if (y is IEnumerator && !(y is CustomYieldInstruction)) { c.m_Stack.Push((IEnumerator)y); continue; }
				c.m_Wait = y;
				c.m_YieldFrame = EngineHost.InFrame ? Time.frameCount : Time.frameCount - 1;
				if (y is WaitForSeconds) c.m_WaitUntil = Time.time + ((WaitForSeconds)y).m_Seconds;
				return;
			}
		}
		static void Finish(Coroutine c)
		{
			c.m_Done = true;
			c.m_Stack.Clear();
			s_Running.Remove(c);
		}
		static bool Ready(Coroutine c, Phase phase)
		{
			object w = c.m_Wait;
			if (w is WaitForEndOfFrame) return phase == Phase.EndOfFrame;
			if (phase != Phase.Normal) return false;
			if (w is WaitForSeconds) return Time.time >= c.m_WaitUntil - 1e-5f;
			if (w is Coroutine) return ((Coroutine)w).m_Done;
			if (w is AsyncOperation) return ((AsyncOperation)w).isDone;
			if (w is CustomYieldInstruction) return !((CustomYieldInstruction)w).keepWaiting;
			return c.m_YieldFrame < Time.frameCount;
		}
		internal static void Resume(Phase phase)
		{
			if (phase == Phase.Normal) RunInvokes();
			foreach (Coroutine c in s_Running.ToArray())
			{
				if (c.m_Done) continue;
				MonoBehaviour o = c.m_Owner;
				if (o.m_Destroyed || !o.m_GameObject.activeInHierarchy) { Finish(c); continue; }
				if (Ready(c, phase)) Advance(c);
			}
		}
		internal static void Stop(MonoBehaviour owner, IEnumerator routine)
		{
			foreach (Coroutine c in s_Running.ToArray()) if (c.m_Owner == owner && c.m_Root == routine) Finish(c);
		}
		internal static void Stop(MonoBehaviour owner, Coroutine routine) { if (routine != null && routine.m_Owner == owner) Finish(routine); }
		internal static void Stop(MonoBehaviour owner, string method)
		{
			foreach (Coroutine c in s_Running.ToArray()) if (c.m_Owner == owner && c.m_Method == method) Finish(c);
		}
		internal static void StopAll(MonoBehaviour owner)
		{
			foreach (Coroutine c in s_Running.ToArray()) if (c.m_Owner == owner) Finish(c);
		}
		internal static void Forget(MonoBehaviour owner)
		{
			StopAll(owner);
			s_Invokes.RemoveAll(i => i.Owner == owner);
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float time)
		{
			s_Invokes.Add(new Invocation { Owner = owner, Method = method, Due = Time.time + Math.Max(0f, time) });
		}
		internal static void CancelInvoke(MonoBehaviour owner, string method) { s_Invokes.RemoveAll(i => i.Owner == owner && (method == null || i.Method == method)); }
		internal static bool IsInvoking(MonoBehaviour owner, string method) { return s_Invokes.Any(i => i.Owner == owner && (method == null || i.Method == method)); }
		static void RunInvokes()
		{
			foreach (Invocation i in s_Invokes.Where(i => Time.time >= i.Due - 1e-5f).OrderBy(i => i.Due).ToArray())
			{
				if (!s_Invokes.Contains(i)) continue;
				if (i.Owner.m_Destroyed) { s_Invokes.Remove(i); continue; }
				s_Invokes.Remove(i);
				EngineHost.CallMethod(i.Owner, i.Method, new object[0], true);
			}
		}
	}
}
