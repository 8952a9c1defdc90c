// Stand-in for Unity's engine API (UnityEngine.MonoBehaviour, Coroutine, yield instructions,
// AsyncOperation): not Unity itself. Coroutines are run by EngineLoop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public sealed class WaitForSeconds
	{
		internal float m_seconds;
		public WaitForSeconds(float seconds) { m_seconds = seconds; }
	}

	public class AsyncOperation
	{
		internal bool m_done;
		/// <summary>
		/// isDone is internal in this stub, unlike Unity, where AsyncOperation.isDone is public.
		/// </summary>
		internal bool isDone { get { return m_done; } }
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour m_owner;
		internal string m_method;                // set when started by name (StopCoroutine(string))
		internal readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
		internal bool m_done, m_running;
		internal object m_wait;                  // what the routine yielded last
		internal int m_waitFrame;               // frame of that yield
		internal double m_until;                 // WaitForSeconds: game time to resume at
		internal Coroutine() { }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_started;

		public MonoBehaviour() { }

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine == null) throw new NullReferenceException("routine is null");
			if (!CanRun()) return null;
			return EngineLoop.StartRoutine(this, routine, null);
		}
		public Coroutine StartCoroutine_Auto(IEnumerator routine) { return StartCoroutine(routine); }
		public Coroutine StartCoroutine(string methodName) { return StartNamed(methodName, null, false); }
		public Coroutine StartCoroutine(string methodName, object value) { return StartNamed(methodName, value, true); }

		Coroutine StartNamed(string methodName, object value, bool hasValue)
		{
			MethodInfo m = EngineLoop.FindMethod(GetType(), methodName, value, hasValue);
			if (m == null)
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			if (!CanRun()) return null;
			var ps = m.GetParameters();
			object[] args = ps.Length == 0 ? null : new[] { hasValue ? value : (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
			IEnumerator e;
			// As in Unity, a named method that is no coroutine is simply called once.
			try { e = m.Invoke(this, args) as IEnumerator; }
			catch (Exception ex) { EngineLoop.Report(ex is TargetInvocationException && ex.InnerException != null ? ex.InnerException : ex); return null; }
			return e == null ? null : EngineLoop.StartRoutine(this, e, methodName);
		}

		bool CanRun()
		{
			if (!m_destroyed && !ReferenceEquals(m_go, null) && m_go.Running) return true;
			Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
			return false;
		}

		/// <summary>
		/// Stopping goes only by method name or all at once here; Unity also stops a single routine
		/// given its IEnumerator or Coroutine.
		/// </summary>
		public void StopCoroutine(string methodName) { EngineLoop.StopRoutines(this, methodName); }
		public void StopAllCoroutines() { EngineLoop.StopRoutines(this, null); }

		public static void print(object message) { Debug.Log(message); }
	}
}
