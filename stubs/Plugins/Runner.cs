// Not part of any SDK: the one hidden helper the plug-in stand-ins share. A scene-persistent
// GameObject holding a PluginRunner component delivers the SDKs' callbacks on a later frame of the
// engine's loop (the real SDKs answer asynchronously, on Unity's main thread) and steps the tweens
// of the DOTween and iTween stand-ins every frame.
using System;
using System.Collections.Generic;
using UnityEngine;

internal sealed class PluginRunner : MonoBehaviour
{
	static PluginRunner instance;
	static readonly List<Action> queued = new List<Action>();

	/// Makes sure the runner exists; it is made again after a scene reset destroyed it.
	internal static void Ensure()
	{
		if (instance == null)
		{
			if (!ReferenceEquals(instance, null))
			{
				// destroyed without OnDestroy (a reset): drop what was pending for the old scene
				queued.Clear();
				DG.Tweening.DOTween.KillAll();
			}
			GameObject go = new GameObject("[PluginRunner]");
			DontDestroyOnLoad(go);
			instance = go.AddComponent<PluginRunner>();
		}
	}

	/// Runs the action on the next frame.
	internal static void Later(Action action)
	{
		Ensure();
		queued.Add(action);
	}

	void Update()
	{
		if (queued.Count > 0)
		{
			Action[] due = queued.ToArray();
			queued.Clear();
			foreach (Action a in due)
			{
				try { a(); }
				catch (Exception e) { Debug.LogException(e); }
			}
		}
		DG.Tweening.DOTween.Step(Time.deltaTime);
	}

	void OnDestroy()
	{
		if (instance == this)
		{
			instance = null;
			queued.Clear();
			DG.Tweening.DOTween.KillAll();
		}
	}
}
