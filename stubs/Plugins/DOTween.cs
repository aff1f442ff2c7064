// Stands in for DOTween (Demigiant, namespace DG.Tweening): tweens run over the engine's frame loop,
// stepped each frame by the hidden PluginRunner with Time.deltaTime. Tweens start on the frame after
// they are made, ease with DOTween's default OutQuad, and call OnStart / OnUpdate / OnComplete, wait
// their SetDelay, repeat by SetLoops, play in Sequences, and stop on Kill or when their target is destroyed.
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening.Plugins;

namespace DG.Tweening
{
	public delegate void TweenCallback();

	public enum LoopType { Restart, Yoyo, Incremental }

	public abstract class Tween
	{
		internal object target;
		internal string kind;
		internal float duration, delay, delayElapsed, position;
		internal int loops = 1, completedLoops;
		internal LoopType loopType;
		internal bool started, paused, killed, nested, nestedDone;
		internal Func<float, float> ease = EaseFunctions.OutQuad;
		internal TweenCallback onStart, onUpdate, onComplete;

		internal abstract void Startup();
		internal abstract void Apply(float eased);
		internal virtual void NextIncrement() { }

		internal bool TargetGone()
		{
			UnityEngine.Object o = target as UnityEngine.Object;
			return !ReferenceEquals(o, null) && o == null;
		}

		/// Total length: delay plus every loop (an endless tween counts one loop).
		internal float FullDuration()
		{
			return delay + duration * (loops < 0 ? 1 : loops);
		}

		internal void Render(float pos, int loopIndex)
		{
			float t = duration > 0f ? Mathf.Clamp01(pos / duration) : 1f;
			if (loopType == LoopType.Yoyo && loopIndex % 2 == 1) t = 1f - t;
			Apply(ease(t));
		}

		void Begin()
		{
			started = true;
			Startup();
			if (onStart != null) onStart();
		}

		/// One frame for a tween that is not inside a Sequence.
		internal void Advance(float dt)
		{
			if (killed) return;
			if (TargetGone()) { killed = true; return; }
			if (paused) return;
			if (delayElapsed < delay)
			{
				delayElapsed += dt;
				if (delayElapsed < delay) return;
				dt = delayElapsed - delay;
			}
			if (!started) Begin();
			position += dt;
			while (position >= duration)
			{
				completedLoops++;
				if (loops >= 0 && completedLoops >= loops)
				{
					Apply(loopType == LoopType.Yoyo && completedLoops % 2 == 0 ? ease(0f) : ease(1f));
					if (onUpdate != null) onUpdate();
					killed = true;
					if (onComplete != null) onComplete();
					return;
				}
				position = duration > 0f ? position - duration : 0f;
				if (loopType == LoopType.Incremental) NextIncrement();
				if (duration <= 0f) break;
			}
			Render(position, completedLoops);
			if (onUpdate != null) onUpdate();
		}

		/// Puts a tween inside a Sequence at its own local time (delay included).
		internal void GotoNested(float local)
		{
			if (killed) return;
			if (TargetGone()) { killed = true; return; }
			float l = local - delay;
			if (l < 0f) return;
			if (!started) Begin();
			int count = loops < 0 ? 1 : Math.Max(loops, 1);
			int index = duration > 0f ? (int)(l / duration) : count;
			if (index >= count)
			{
				while (completedLoops < count - 1) { completedLoops++; if (loopType == LoopType.Incremental) NextIncrement(); }
				Render(duration, count - 1);
				if (onUpdate != null) onUpdate();
				if (!nestedDone) { nestedDone = true; if (onComplete != null) onComplete(); }
				return;
			}
			while (completedLoops < index) { completedLoops++; if (loopType == LoopType.Incremental) NextIncrement(); }
			Render(l - index * duration, index);
			if (onUpdate != null) onUpdate();
		}

		public void Kill(bool complete = false)
		{
			if (killed) return;
			if (complete && !nested)
			{
				if (!started) { started = true; Startup(); }
				Apply(ease(1f));
				killed = true;
				if (onComplete != null) onComplete();
				return;
			}
			killed = true;
		}

		/// <summary>
		/// Real DOTween's Pause and Play return the tween so calls can be chained; these return
		/// nothing.
		/// </summary>
		public void Pause() { paused = true; }
		public void Play() { paused = false; }
	}

	/// A tween of one value (a Vector3; single axes use one component) between a start and an end.
	public class Tweener : Tween
	{
		readonly Func<Vector3> getter;
		readonly Action<Vector3> setter;
		readonly Func<Vector3, Vector3> endFromStart;
		readonly bool additive, snapping;
		Vector3 from, to, applied;

		internal Tweener(object target, Func<Vector3> getter, Action<Vector3> setter, Func<Vector3, Vector3> endFromStart, float duration, bool additive, bool snapping)
		{
			this.target = target;
			this.getter = getter;
			this.setter = setter;
			this.endFromStart = endFromStart;
			this.duration = duration;
			this.additive = additive;
			this.snapping = snapping;
			DOTween.Add(this);
		}

		internal override void Startup()
		{
			if (additive)
			{
				from = Vector3.zero;
				to = endFromStart(Vector3.zero);
				applied = Vector3.zero;
			}
			else
			{
				from = getter();
				to = endFromStart(from);
			}
		}

		internal override void Apply(float eased)
		{
			Vector3 v = from + (to - from) * eased;
			if (snapping) v = new Vector3(Mathf.Round(v.x), Mathf.Round(v.y), Mathf.Round(v.z));
			if (additive)
			{
				setter(getter() + (v - applied));
				applied = v;
			}
			else
			{
				setter(v);
			}
		}

		internal override void NextIncrement()
		{
			Vector3 diff = to - from;
			from = to;
			to += diff;
		}
	}

	public sealed class Sequence : Tween
	{
		sealed class Item { public float at; public Tween tween; public TweenCallback callback; }
		readonly List<Item> items = new List<Item>();
		float lastInsert, lastPos = -1f;

		internal Sequence()
		{
			ease = EaseFunctions.Linear;
			DOTween.Add(this);
		}

		void Take(Tween t, float at)
		{
			t.nested = true;
			items.Add(new Item { at = at, tween = t });
			lastInsert = at;
			duration = Math.Max(duration, at + t.FullDuration());
		}

		public Sequence Append(Tween t) { Take(t, duration); return this; }
		public Sequence Join(Tween t) { Take(t, lastInsert); return this; }
		public Sequence Insert(float atPosition, Tween t) { Take(t, atPosition); return this; }
		public Sequence AppendInterval(float interval) { duration += interval; return this; }
		public Sequence AppendCallback(TweenCallback callback) { return InsertCallback(duration, callback); }
		public Sequence InsertCallback(float atPosition, TweenCallback callback)
		{
			items.Add(new Item { at = atPosition, callback = callback });
			duration = Math.Max(duration, atPosition);
			return this;
		}

		internal override void Startup() { lastPos = -1f; }

		internal override void Apply(float eased)
		{
			float pos = eased * duration;
			if (pos < lastPos) lastPos = -1f;
			foreach (Item item in items.ToArray())
			{
				if (item.callback != null)
				{
					if (item.at > lastPos && item.at <= pos) item.callback();
				}
				else if (pos >= item.at)
				{
					item.tween.GotoNested(pos - item.at);
				}
			}
			lastPos = pos;
		}

		internal override void NextIncrement()
		{
			lastPos = -1f;
			foreach (Item item in items)
			{
				if (item.tween != null) item.tween.nestedDone = false;
			}
		}
	}

	public static class DOTween
	{
		static readonly List<Tween> active = new List<Tween>();

		internal static void Add(Tween t)
		{
			PluginRunner.Ensure();
			active.Add(t);
		}

		/// Called by the PluginRunner once a frame.
		internal static void Step(float deltaTime)
		{
			if (active.Count == 0) return;
			foreach (Tween t in active.ToArray())
			{
				if (t.nested || t.killed) continue;
				try { t.Advance(deltaTime); }
				catch (Exception e) { Debug.LogException(e); }
			}
			active.RemoveAll(t => t.killed || t.nested);
		}

		public static Sequence Sequence() { return new Sequence(); }

		/// Kills the tweens whose target is the given object, or a component of the given
		/// GameObject (the scripts kill a transform's tweens through its gameObject); returns how many.
		public static int Kill(object target, bool complete = false)
		{
			int n = 0;
			foreach (Tween t in active.ToArray())
			{
				if (!t.killed && OnTarget(t, target)) { t.Kill(complete); n++; }
			}
			return n;
		}

		/// <summary>
		/// Real DOTween's Kill(target) matches only a tween's target or id, so passing a GameObject
		/// would not reach its Transform's tweens; this stub also matches any component of that
		/// GameObject, and it knows no ids.
		/// </summary>
		static bool OnTarget(Tween t, object target)
		{
			if (Equals(t.target, target)) return true;
			Component c = t.target as Component;
			GameObject go = target as GameObject;
			return !ReferenceEquals(c, null) && !ReferenceEquals(go, null) && c != null && c.gameObject == go;
		}

		/// Kills the other iTween tweens of one kind (every kind when null) on a target.
		internal static void KillKind(object target, string kind, Tween keep)
		{
			foreach (Tween t in active)
			{
				if (t != keep && t.kind != null && (kind == null || t.kind == kind) && Equals(t.target, target)) t.killed = true;
			}
		}

		public static int KillAll(bool complete = false)
		{
			int n = 0;
			foreach (Tween t in active.ToArray())
			{
				if (!t.killed) { t.Kill(complete); n++; }
			}
			active.Clear();
			return n;
		}

		public static int PauseAll()
		{
			int n = 0;
			foreach (Tween t in active)
			{
				if (!t.killed && !t.paused) { t.paused = true; n++; }
			}
			return n;
		}
	}

	public static class TweenSettingsExtensions
	{
		public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
		{
			t.loops = loops == 0 ? 1 : loops;
			t.loopType = loopType;
			return t;
		}

		public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
		public static T OnStart<T>(this T t, TweenCallback action) where T : Tween { t.onStart = action; return t; }
		public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween { t.onUpdate = action; return t; }
		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
	}

	public static class ShortcutExtensions
	{
		public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
		{
			return new Tweener(target, () => target.localPosition, v => target.localPosition = v, s => new Vector3(endValue, s.y, s.z), duration, false, snapping);
		}

		public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
		{
			return new Tweener(target, () => target.localPosition, v => target.localPosition = v, s => new Vector3(s.x, endValue, s.z), duration, false, snapping);
		}

		public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
		{
			return new Tweener(target, () => target.localScale, v => target.localScale = v, s => endValue, duration, false, false);
		}

		public static Tweener DOScaleX(this Transform target, float endValue, float duration)
		{
			return new Tweener(target, () => target.localScale, v => target.localScale = v, s => new Vector3(endValue, s.y, s.z), duration, false, false);
		}

		public static Tweener DOScaleY(this Transform target, float endValue, float duration)
		{
			return new Tweener(target, () => target.localScale, v => target.localScale = v, s => new Vector3(s.x, endValue, s.z), duration, false, false);
		}

		/// Moves by a relative amount, adding its change each frame so other tweens on the same
		/// transform blend with it.
		public static Tweener DOBlendableLocalMoveBy(this Transform target, Vector3 byValue, float duration, bool snapping = false)
		{
			return new Tweener(target, () => target.localPosition, v => target.localPosition = v, s => byValue, duration, true, snapping);
		}
	}
}

namespace DG.Tweening.Plugins
{
	/// The easing curves the tween stand-ins use (t and the result run 0..1).
	public static class EaseFunctions
	{
		public static float Linear(float t) { return t; }
		public static float OutQuad(float t) { return -t * (t - 2f); }
		public static float OutExpo(float t) { return t >= 1f ? 1f : 1f - (float)Math.Pow(2, -10 * t); }

		/// iTween's "spring": overshoots and settles at 1.
		public static float Spring(float t)
		{
			t = Mathf.Clamp01(t);
			return (Mathf.Sin(t * Mathf.PI * (0.2f + 2.5f * t * t * t)) * Mathf.Pow(1f - t, 2.2f) + t) * (1f + (1.2f * (1f - t)));
		}
	}
}
