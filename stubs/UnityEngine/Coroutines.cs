// Stand-in for UnityEngine (Unity 4 engine API): coroutines, yield instructions and Invoke timers. Not the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		public float progress { get; internal set; }
		public bool allowSceneActivation { get; set; } = true;
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object wait;
		internal double waitUntil;
		internal int resumeFrame;
		internal bool done;
	}

	internal static partial class Runtime
	{
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Timer> invokes = new List<Timer>();
		static readonly Dictionary<Type, PropertyInfo> isDoneProps = new Dictionary<Type, PropertyInfo>();

		// Runs to the first yield at once, like Unity.
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine == null) return null;
			if ((object)owner.go == null || !owner.go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine { owner = owner };
			co.stack.Push(routine);
			coroutines.Add(co);
			Step(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> match)
		{
			foreach (Coroutine co in coroutines)
				if (co.owner == (object)owner && match(co)) co.done = true;
		}

		static void Step(Coroutine co)
		{
			while (!co.done)
			{
				if (co.stack.Count == 0) { co.done = true; return; }
				IEnumerator top = co.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); co.done = true; return; }
				if (co.done) return;
				if (!more) { co.stack.Pop(); continue; }
				object y = top.Current;
				IEnumerator nested = y as IEnumerator;
				if (nested != null) { co.stack.Push(nested); continue; }
				co.wait = y;
				co.resumeFrame = Time.frameCount + 1;
				WaitForSeconds w = y as WaitForSeconds;
				if (w != null) co.waitUntil = Time.t + w.seconds;
				return;
			}
		}

		// null and unknown values wait one frame; WaitForSeconds uses scaled time; anything with a bool isDone waits for it.
		static bool Resumable(Coroutine co)
		{
			if (Time.frameCount < co.resumeFrame) return false;
			object w = co.wait;
			if (w == null) return true;
			if (w is WaitForSeconds) return Time.t >= co.waitUntil;
			if (w is Coroutine) return ((Coroutine)w).done;
			// Here any yielded object with a public bool isDone is polled until it is true. Unity
			// polls only its own wait types such as AsyncOperation and waits one frame for other
			// objects.
			PropertyInfo p;
			Type t = w.GetType();
			if (!isDoneProps.TryGetValue(t, out p))
			{
				p = t.GetProperty("isDone", BindingFlags.Instance | BindingFlags.Public);
				if (p != null && p.PropertyType != typeof(bool)) p = null;
				isDoneProps[t] = p;
			}
			return p == null || (bool)p.GetValue(w);
		}

		static void RunCoroutines()
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done) continue;
				if (co.owner.destroyed || !co.owner.go.activeInHierarchy) { co.done = true; continue; }
				if (Resumable(co)) Step(co);
			}
			coroutines.RemoveAll(co => co.done);
		}

		internal sealed class Timer
		{
			public readonly MonoBehaviour owner;
			public readonly string method;
			public readonly float rate;
			public double due;
			public bool dead;

			public Timer(MonoBehaviour owner, string method, float time, float rate)
			{
				this.owner = owner;
				this.method = method;
				this.rate = rate;
				due = Time.t + time;
			}
		}

		internal static void CancelInvokes(MonoBehaviour owner, string method)
		{
			foreach (Timer t in invokes)
				if (t.owner == (object)owner && (method == null || t.method == method)) t.dead = true;
			invokes.RemoveAll(t => t.dead);
		}

		// Invoke timers use scaled time and keep running while the behaviour is disabled.
		static void RunInvokes()
		{
			foreach (Timer t in invokes.ToArray())
			{
				if (t.dead) continue;
				if (t.owner.destroyed) { t.dead = true; continue; }
				if (Time.t < t.due) continue;
				if (t.rate >= 0f) t.due += t.rate; else t.dead = true;
				if (!Send(t.owner, t.method, null, false))
					Debug.LogError("Trying to Invoke method: " + t.owner.GetType().Name + "." + t.method + " couldn't be called.");
			}
			invokes.RemoveAll(t => t.dead);
		}
	}
}
