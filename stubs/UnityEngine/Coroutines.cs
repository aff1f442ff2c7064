// Stand-in for Unity's coroutines and Invoke (not Unity): Coroutine, the yield instructions (WaitForSeconds,
// WaitForSecondsRealtime, WaitForEndOfFrame, WaitUntil/WaitWhile, nested IEnumerator/Coroutine, AsyncOperation,
// web requests) and Invoke/InvokeRepeating by method name, all advanced by Engine.Step.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator root;
		internal string methodName;
		internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object wait;
		internal int waitFrame;
		internal float waitTime;
		internal bool done;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public void Reset() { }
	}
	public class WaitForSecondsRealtime : CustomYieldInstruction
	{
		float until = -1f;
		public float waitTime { get; set; }
		public WaitForSecondsRealtime(float time) { waitTime = time; }
		public override bool keepWaiting
		{
			get
			{
				if (until < 0f) until = Time.realtimeSinceStartup + waitTime;
				if (Time.realtimeSinceStartup < until) return true;
				until = -1f;
				return false;
			}
		}
	}
	public sealed class WaitUntil : CustomYieldInstruction
	{
		Func<bool> predicate;
		public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
		public override bool keepWaiting { get { return !predicate(); } }
	}
	public sealed class WaitWhile : CustomYieldInstruction
	{
		Func<bool> predicate;
		public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
		public override bool keepWaiting { get { return predicate(); } }
	}

	public class AsyncOperation : YieldInstruction
	{
		internal bool done;
		public virtual bool isDone { get { return done; } }
		public bool allowSceneActivation { get; set; } = true;
		internal virtual void WaitForCompletion() { }
		internal void Complete() { done = true; }
	}

	internal static class Coroutines
	{
		static List<Coroutine> running = new List<Coroutine>();

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine == null) throw new NullReferenceException("routine is null");
			if (owner.go == null || !owner.go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { owner = owner, root = routine };
			c.stack.Push(routine);
			running.Add(c);
			Advance(c);
			return c;
		}

		static void Advance(Coroutine c)
		{
			while (!c.done)
			{
				var top = c.stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e, c.owner); moved = false; c.stack.Clear(); }
				if (c.done) return;
				if (!moved)
				{
					if (c.stack.Count > 0) c.stack.Pop();
					if (c.stack.Count == 0) { c.done = true; running.Remove(c); }
					continue;
				}
				object cur = top.Current;
				if (cur is IEnumerator && !(cur is CustomYieldInstruction)) { c.stack.Push((IEnumerator)cur); continue; }
				c.wait = cur;
				c.waitFrame = Time.frameCount;
				c.waitTime = Time.time;
				return;
			}
		}

		static bool Ready(Coroutine c, bool endOfFrame)
		{
			object w = c.wait;
			// There is no rendering here, so WaitForEndOfFrame resumes right after LateUpdate in
			// the same frame. In Unity it waits until cameras and GUI have rendered.
			if (w is WaitForEndOfFrame) return endOfFrame;
			if (endOfFrame || Time.frameCount <= c.waitFrame) return false;
			if (w is WaitForSeconds) return Time.time >= c.waitTime + ((WaitForSeconds)w).seconds;
			if (w is CustomYieldInstruction) return !((CustomYieldInstruction)w).keepWaiting;
			if (w is Coroutine) return ((Coroutine)w).done;
			if (w is AsyncOperation) { ((AsyncOperation)w).WaitForCompletion(); return ((AsyncOperation)w).isDone; }
			return true;
		}

		internal static void Resume(bool endOfFrame)
		{
			foreach (var c in running.ToArray())
			{
				if (c.done) continue;
				if (c.owner.destroyed) { c.done = true; running.Remove(c); continue; }
				bool ready;
				try { ready = Ready(c, endOfFrame); }
				catch (Exception e) { Debug.LogException(e, c.owner); c.done = true; running.Remove(c); continue; }
				if (ready) Advance(c);
			}
		}

		internal static void Stop(MonoBehaviour owner, Func<Coroutine, bool> match)
		{
			foreach (var c in running.ToArray())
				if (c.owner == (object)owner && match(c)) { c.done = true; running.Remove(c); }
		}
		internal static void Clear() { foreach (var c in running) c.done = true; running.Clear(); }
	}

	internal static class Invokes
	{
		class Entry { public MonoBehaviour owner; public string name; public float due, repeat; }
		static List<Entry> entries = new List<Entry>();

		internal static void Add(MonoBehaviour owner, string name, float time, float repeat)
		{
			if (Engine.FindMethod(owner.GetType(), name) == null) { Debug.LogError("Trying to Invoke method: " + owner.GetType().Name + "." + name + " couldn't be called."); return; }
			entries.Add(new Entry { owner = owner, name = name, due = Time.time + time, repeat = repeat });
		}
		internal static void Cancel(MonoBehaviour owner, string name)
		{
			entries.RemoveAll(e => e.owner == (object)owner && (name == null || e.name == name));
		}
		internal static bool IsInvoking(MonoBehaviour owner, string name)
		{
			return entries.Any(e => e.owner == (object)owner && (name == null || e.name == name));
		}
		internal static void RunDue()
		{
			foreach (var e in entries.OrderBy(x => x.due).ToArray())
			{
				if (e.due > Time.time || !entries.Contains(e)) continue;
				if (e.owner.destroyed) { entries.Remove(e); continue; }
				if (e.repeat > 0f) e.due += e.repeat; else entries.Remove(e);
				Engine.CallMessage(e.owner, e.name);
			}
		}
		internal static void Clear() { entries.Clear(); }
	}
}
