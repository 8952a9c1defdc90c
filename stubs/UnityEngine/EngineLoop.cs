// Stand-in for Unity's player loop: not Unity itself, and not Unity API (host side only).
// The host and the tests drive the engine with Frame/Run and isolate runs with Reset.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineLoop
	{
		public const float FrameStep = 0.02f;
		const double StepD = 0.02;  // FrameStep, summed in double so that 5 frames make 0.1 exactly
		// every exception thrown by a message, coroutine or SendMessage receiver
		public static readonly List<Exception> Exceptions = new List<Exception>();
		// every Debug.Log/LogWarning/LogError/print/OpenURL/Quit line, in order
		public static readonly List<string> Log = new List<string>();

		internal static bool s_quit;
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Object> pendingDestroy = new List<Object>();
		internal static readonly List<AsyncOperation> pendingOps = new List<AsyncOperation>();
		static double s_nextFixed;

		// One frame: Start of new behaviours, FixedUpdate steps, Update,
		// due coroutines, LateUpdate, end-of-frame destroys, Input.EndFrame, then time advances.
		public static void Frame()
		{
			Time.s_frameCount++;
			foreach (var mb in Behaviours())
				if (!mb.m_started && mb.m_awoken && mb.m_enabled && !mb.m_destroyed && mb.m_go.Running)
				{
					mb.m_started = true;
					Send(mb, "Start");
				}
			var ticking = Behaviours().FindAll(mb => mb.m_started);
			for (int n = 0; Time.s_fixedDeltaTime > 0f && s_nextFixed <= Time.s_time + 1e-6 && n < 50; n++)
			{
				Time.s_fixedTime = s_nextFixed;
				s_nextFixed += Time.s_fixedDeltaTime;
				Time.s_inFixed = true;
				try
				{
					foreach (var mb in ticking) if (Ticks(mb)) Send(mb, "FixedUpdate");
					ResumeCoroutines(true);
				}
				finally
				{
					Time.s_inFixed = false;
				}
			}
			foreach (var mb in ticking) if (Ticks(mb)) Send(mb, "Update");
			ResumeCoroutines(false);
			foreach (var mb in ticking) if (Ticks(mb)) Send(mb, "LateUpdate");
			EndOfFrame();
			Input.EndFrame();
			Time.s_time += StepD * Time.s_timeScale;
		}

		// Frames until that much game time has passed (counted unscaled while timeScale is 0) or Quit was called.
		public static void Run(float seconds)
		{
			double elapsed = 0;
			while (!s_quit && elapsed < seconds - 1e-6)
			{
				double t0 = Time.s_time;
				Frame();
				double d = Time.s_time - t0;
				elapsed += d > 0 ? d : StepD;
			}
		}

		// Drops every object and the stand-in's own state (objects are marked destroyed, no messages are sent).
		public static void Reset()
		{
			foreach (var g in GameObject.all) Drop(g);
			GameObject.all.Clear();
			foreach (var a in Resources.Reset()) if (a is GameObject g) foreach (var n in g.Tree()) Drop(n);
			foreach (var co in coroutines) co.m_done = true;
			coroutines.Clear();
			pendingDestroy.Clear();
			pendingOps.Clear();
			s_nextFixed = 0;
			s_quit = false;
			Time.Reset();
			Application.s_loadedLevelName = "";
			Random.seed = Random.DefaultSeed;
			PlayerPrefs.Reset();
			Input.ResetState();
			Exceptions.Clear();
			Log.Clear();
		}
		static void Drop(GameObject g)
		{
			g.m_destroyed = true;
			foreach (var c in g.m_components) c.m_destroyed = true;
		}

		internal static List<MonoBehaviour> Behaviours()
		{
			var list = new List<MonoBehaviour>();
			foreach (var g in GameObject.all.ToArray())
				foreach (var c in g.m_components) if (c is MonoBehaviour mb) list.Add(mb);
			return list;
		}
		internal static bool Ticks(MonoBehaviour mb) { return mb.m_enabled && !mb.m_destroyed && mb.m_go.Running; }

		static void EndOfFrame()
		{
			for (int guard = 0; pendingDestroy.Count > 0 && guard < 100; guard++)
			{
				var batch = pendingDestroy.ToArray();
				pendingDestroy.Clear();
				foreach (var o in batch) Object.DestroyNow(o);
			}
			foreach (var op in pendingOps) op.m_done = true;
			pendingOps.Clear();
		}

		// ---- messages ----
		static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo[]> s_methods = new Dictionary<KeyValuePair<Type, string>, MethodInfo[]>();

		// instance methods of that name with 0 or 1 parameter, public or not, most derived class first
		static MethodInfo[] Candidates(Type type, string name)
		{
			var key = new KeyValuePair<Type, string>(type, name);
			MethodInfo[] found;
			if (s_methods.TryGetValue(key, out found)) return found;
			var list = new List<MethodInfo>();
			for (Type t = type; t != null; t = t.BaseType)
				foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1) list.Add(m);
			return s_methods[key] = list.ToArray();
		}

		// The method SendMessage/StartCoroutine(string) call: with a value, a one-parameter method that takes it,
		// else a parameterless one; without, a parameterless one. Falls back to any candidate.
		internal static MethodInfo FindMethod(Type type, string name, object value, bool hasValue)
		{
			MethodInfo zero = null, one = null, any = null;
			foreach (var m in Candidates(type, name))
			{
				if (any == null) any = m;
				var ps = m.GetParameters();
				if (ps.Length == 0) { if (zero == null) zero = m; continue; }
				Type pt = ps[0].ParameterType;
				bool fits = value == null ? !pt.IsValueType || Nullable.GetUnderlyingType(pt) != null : pt.IsInstanceOfType(value);
				if (fits && one == null) one = m;
			}
			return hasValue ? one ?? zero ?? any : zero ?? any;
		}

		// Calls a parameterless message if the component has one; false when it has none.
		internal static bool Send(Component c, string name)
		{
			foreach (var m in Candidates(c.GetType(), name))
				if (m.GetParameters().Length == 0) { Call(c, m, null); return true; }
			return false;
		}

		// Invokes a message; a returned IEnumerator runs as a coroutine; exceptions are reported, not thrown.
		internal static void Call(Component c, MethodInfo m, object[] args)
		{
			object r;
			try { r = m.Invoke(c, args); }
			catch (TargetInvocationException e) { Report(e.InnerException ?? e); return; }
			catch (Exception e) { Report(e); return; }
			if (r is IEnumerator e2 && c is MonoBehaviour mb && !mb.m_destroyed && mb.m_go.Running) StartRoutine(mb, e2, null);
		}

		internal static void Report(Exception e)
		{
			Console.WriteLine("Exception: " + e);
			Exceptions.Add(e);
			Log.Add("Exception: " + e.GetType().FullName + ": " + e.Message);
		}

		// ---- coroutines ----
		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine, string method)
		{
			var co = new Coroutine { m_owner = owner, m_method = method };
			co.m_stack.Push(routine);
			coroutines.Add(co);
			Step(co);
			return co;
		}

		internal static void StopRoutines(MonoBehaviour owner, string method)
		{
			foreach (var co in coroutines.ToArray())
				if (ReferenceEquals(co.m_owner, owner) && (method == null || co.m_method == method)) Stop(co);
		}
		static void Stop(Coroutine co)
		{
			co.m_done = true;
			coroutines.Remove(co);
		}

		// Runs the routine to its next yield (nested IEnumerators run inline) and records what it waits for.
		static void Step(Coroutine co)
		{
			if (co.m_done || co.m_running) return;
			co.m_running = true;
			try
			{
				while (co.m_stack.Count > 0)
				{
					IEnumerator e = co.m_stack.Peek();
					bool moved;
					try { moved = e.MoveNext(); }
					catch (Exception ex) { Report(ex); Stop(co); return; }
					if (co.m_done) return;
					if (!moved) { co.m_stack.Pop(); continue; }
					object y = e.Current;
					if (y is IEnumerator nested) { co.m_stack.Push(nested); continue; }
					co.m_wait = y;
					co.m_waitFrame = Time.s_frameCount;
					if (y is WaitForSeconds w) co.m_until = Time.s_time + w.m_seconds;
					return;
				}
				Stop(co);
			}
			finally
			{
				co.m_running = false;
			}
			// a routine waiting on this one (yield return StartCoroutine(...)) goes on in the same frame
			foreach (var w in coroutines.ToArray())
				if (ReferenceEquals(w.m_wait, co) && w.m_waitFrame < Time.s_frameCount && Alive(w)) Step(w);
		}

		static bool Alive(Coroutine co)
		{
			MonoBehaviour o = co.m_owner;
			if (!co.m_done && !o.m_destroyed && o.m_go.Running) return true;
			Stop(co);
			return false;
		}

		static void ResumeCoroutines(bool fixedStep)
		{
			foreach (var co in coroutines.ToArray())
			{
				if (co.m_done || !Alive(co)) continue;
				object w = co.m_wait;
				bool due;
				if (fixedStep || Time.s_frameCount <= co.m_waitFrame) due = false;
				else if (w is WaitForSeconds) due = Time.s_time >= co.m_until - 1e-5;
				else if (w is Coroutine) due = ((Coroutine)w).m_done;
				else if (w is WWW) due = ((WWW)w).isDone;
				else if (w is AsyncOperation) due = ((AsyncOperation)w).isDone;
				else due = true;
				if (due) Step(co);
			}
		}
	}
}
