// Stands in for iTween (the free tweening script by Bob Berkebile): MoveTo, RotateTo, ScaleFrom and Stop
// on a GameObject, run by the DOTween stand-in's tweens over the engine's frame loop. As in iTween, the
// default ease is easeOutExpo, a new tween of the same kind on an object replaces the running one,
// and Stop ends every tween on the object.
using System;
using System.Collections;
using UnityEngine;
using DG.Tweening;
using DG.Tweening.Plugins;

public class iTween
{
	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable(args.Length / 2);
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			hash[args[i]] = args[i + 1];
		}
		return hash;
	}

	/// Moves the object's world position to the given point.
	public static void MoveTo(GameObject target, Vector3 position, float time)
	{
		Transform t = target.transform;
		Launch(target, "move", new Tweener(target, () => t.position, v => t.position = v, s => position, time, false, false), null);
	}

	/// Turns the object to the given world euler angles, each axis the shorter way round.
	public static void RotateTo(GameObject target, Vector3 rotation, float time)
	{
		Transform t = target.transform;
		Launch(target, "rotate", new Tweener(target, () => t.eulerAngles, v => t.eulerAngles = v,
			s => new Vector3(s.x + ShortAngle(s.x, rotation.x), s.y + ShortAngle(s.y, rotation.y), s.z + ShortAngle(s.z, rotation.z)), time, false, false), null);
	}

	/// Sets the object's scale to the "scale" value at once and tweens it back to the scale it had.
	public static void ScaleFrom(GameObject target, Hashtable args)
	{
		Transform t = target.transform;
		Vector3 original = t.localScale;
		Vector3 from = args.Contains("scale") ? (Vector3)args["scale"] : original;
		float time = args.Contains("time") ? Convert.ToSingle(args["time"]) : 1f;
		t.localScale = from;
		Launch(target, "scale", new Tweener(target, () => t.localScale, v => t.localScale = v, s => original, time, false, false), args["easeType"] as string);
	}

	public static void Stop(GameObject target)
	{
		DOTween.KillKind(target, null, null);
	}

	static void Launch(GameObject target, string kind, Tweener tween, string easeType)
	{
		tween.kind = kind;
		tween.ease = easeType == "spring" ? (Func<float, float>)EaseFunctions.Spring : EaseFunctions.OutExpo;
		DOTween.KillKind(target, kind, tween);
	}

	static float ShortAngle(float from, float to)
	{
		float d = (to - from) % 360f;
		if (d > 180f) d -= 360f;
		if (d < -180f) d += 360f;
		return d;
	}
}
