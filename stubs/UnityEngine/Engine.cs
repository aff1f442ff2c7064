// The engine stand-in's own driver (not part of Unity): the object registry, the MonoBehaviour life cycle,
// the frame loop (Engine.Step), Destroy, Instantiate, messages by reflection, and Reset for tests. See engine-api.md.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static partial class Engine
	{
		public static Action<string> SceneBuilder;
		/// Set by Application.Quit.
		public static bool QuitRequested { get; set; }
		/// Set by Application.OpenURL: the last page or mail opened.
		public static string OpenedURL { get; set; }
		internal static int webCallsInFlight;
		/// Web requests sent and not yet answered.
		public static int WebCallsInFlight { get { return webCallsInFlight; } }
		static List<GameObject> all = new List<GameObject>();
		static List<Object> pendingDestroy = new List<Object>();
		static List<KeyValuePair<float, Object>> delayedDestroy = new List<KeyValuePair<float, Object>>();
		static bool inStep;
		static float fixedAccumulator;

		public static string DataFolder
		{
			get
			{
				string d = Environment.GetEnvironmentVariable("UNITY_DATA_DIR");
				d = Path.GetFullPath(string.IsNullOrEmpty(d) ? Path.Combine(Directory.GetCurrentDirectory(), "data") : d);
				Directory.CreateDirectory(d);
				return d;
			}
		}
		public static string ResourcesFolder { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

		internal static void Register(GameObject go) { all.Add(go); }
		internal static List<GameObject> AllObjects() { return all.Where(g => !g.destroyed).ToList(); }
		internal static List<GameObject> Roots() { return all.Where(g => !g.destroyed && g.tr.parentTr == null).ToList(); }

		internal static IEnumerable<Object> FindObjects(Type type)
		{
			foreach (var g in AllObjects())
			{
				if (!g.activeInHierarchy) continue;
				if (type.IsInstanceOfType(g)) yield return g;
				foreach (var c in g.components.ToArray()) if (!c.destroyed && type.IsInstanceOfType(c)) yield return c;
			}
		}

		static readonly Type[] rectTypes = { typeof(UI.UIBehaviour), typeof(Canvas) };

		internal static Component AddComponent(GameObject go, Type type)
		{
			if (type == typeof(RectTransform)) { ToRect(go); return go.tr; }
			if (typeof(Transform).IsAssignableFrom(type)) return go.tr;
			if (rectTypes.Any(t => t.IsAssignableFrom(type))) ToRect(go);
			var c = (Component)Activator.CreateInstance(type, true);
			c.go = go;
			go.components.Add(c);
			Serializer.ApplyDefaults(c);
			if (go.activeInHierarchy && c is Behaviour) Wake((Behaviour)c);
			return c;
		}

		static void ToRect(GameObject go)
		{
			if (go.tr is RectTransform) return;
			Transform old = go.tr;
			var rt = new RectTransform { go = go, localPosition = old.localPosition, localRotation = old.localRotation, localScale = old.localScale };
			rt.parentTr = old.parentTr;
			if (old.parentTr != null) old.parentTr.children[old.parentTr.children.IndexOf(old)] = rt;
			rt.children = old.children;
			foreach (var ch in rt.children) ch.parentTr = rt;
			go.components[go.components.IndexOf(old)] = rt;
			go.tr = rt;
		}

		static void Wake(Behaviour b)
		{
			if (!b.awoken) { b.awoken = true; CallMessage(b, "Awake"); }
			if (b.enabled && !b.onEnabled && !b.destroyed && b.go.activeInHierarchy) { b.onEnabled = true; CallMessage(b, "OnEnable"); }
		}
		static void Sleep(Behaviour b)
		{
			if (b.onEnabled) { b.onEnabled = false; CallMessage(b, "OnDisable"); }
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (b.go == null || !b.go.activeInHierarchy || !b.awoken) return;
			if (b.enabled) Wake(b); else Sleep(b);
		}

		internal static void ActiveChanged(GameObject go, bool nowActive)
		{
			var list = new List<GameObject>();
			Subtree(go, list, true);
			foreach (var g in list)
				foreach (var c in g.components.ToArray())
				{
					if (c.destroyed) continue;
					if (nowActive && c is Behaviour) Wake((Behaviour)c);
					if (!nowActive && c is Behaviour) { Sleep((Behaviour)c); if (c is MonoBehaviour) Coroutines.Stop((MonoBehaviour)c, x => true); }
				}
		}
		static void Subtree(GameObject go, List<GameObject> list, bool activeOnly)
		{
			list.Add(go);
			foreach (var ch in go.tr.children.ToArray())
				if (!activeOnly || ch.go.selfActive) Subtree(ch.go, list, activeOnly);
		}

		/// <summary>
		/// With no delay and outside Step or InFrame, the object is destroyed at once, as
		/// DestroyImmediate would do. Unity's Destroy always waits until the end of the current
		/// frame. Inside a frame, the object is queued once in pendingDestroy.
		/// </summary>
		internal static void Destroy(Object obj, float t)
		{
			if (t > 0f) delayedDestroy.Add(new KeyValuePair<float, Object>(Time.time + t, obj));
			else if (inStep) { if (!pendingDestroy.Contains(obj)) pendingDestroy.Add(obj); }
			else DestroyNow(obj);
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			var go = obj as GameObject;
			if (go != null)
			{
				var list = new List<GameObject>();
				Subtree(go, list, false);
				foreach (var g in list)
					foreach (var c in g.components.ToArray()) if (c is Behaviour && g.activeInHierarchy) Sleep((Behaviour)c);
				foreach (var g in list)
					foreach (var c in g.components.ToArray()) DestroyComponent(c, false);
				if (go.tr.parentTr != null) go.tr.parentTr.children.Remove(go.tr);
				foreach (var g in list) { g.destroyed = true; all.Remove(g); }
				return;
			}
			var comp = obj as Component;
			if (comp != null)
			{
				if (comp is Transform) { Debug.LogError("Destroying the transform component is not permitted."); return; }
				if (comp is Behaviour) Sleep((Behaviour)comp);
				DestroyComponent(comp, true);
				return;
			}
			obj.destroyed = true;
			if (obj is ScriptableObject) CallMessage(obj, "OnDestroy");
		}
		static void DestroyComponent(Component c, bool remove)
		{
			if (c is MonoBehaviour)
			{
				Coroutines.Stop((MonoBehaviour)c, x => true);
				Invokes.Cancel((MonoBehaviour)c, null);
			}
			if (c is Behaviour && ((Behaviour)c).awoken) CallMessage(c, "OnDestroy");
			c.destroyed = true;
			if (remove) c.go.components.Remove(c);
		}

		// ---- messages by reflection ----
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		internal static MethodInfo FindMethod(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			MethodInfo m;
			if (methods.TryGetValue(key, out m)) return m;
			for (var t = type; t != null && m == null && t != typeof(MonoBehaviour); t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == 0 && !x.IsGenericMethod);
			methods[key] = m;
			return m;
		}

		/// Calls a parameterless message method (private too, the most derived) on obj; logs exceptions; starts it as a coroutine if it returns IEnumerator.
		internal static bool CallMessage(Object obj, string name)
		{
			var m = FindMethod(obj.GetType(), name);
			if (m == null) return false;
			try
			{
				object r = m.Invoke(obj, null);
				var mb = obj as MonoBehaviour;
				// Any message method that returns IEnumerator is run as a coroutine here, Update
				// included. Unity does this only for messages that may be coroutines, such as
				// Start.
				if (r is IEnumerator && mb != null) mb.StartCoroutine((IEnumerator)r);
			}
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException, obj); }
			catch (Exception e) { Debug.LogException(e, obj); }
			return true;
		}

		// ---- the frame ----
		static List<Behaviour> Live()
		{
			var list = new List<Behaviour>();
			foreach (var g in all.ToArray())
				if (!g.destroyed && g.activeInHierarchy)
					foreach (var c in g.components.ToArray())
					{
						var b = c as Behaviour;
						if (b != null && !b.destroyed && b.enabled) list.Add(b);
					}
			return list;
		}
		static void Run(List<Behaviour> list, string message)
		{
			foreach (var b in list)
				if (!b.destroyed && b.started && b.isActiveAndEnabled && b is MonoBehaviour && FindMethod(b.GetType(), message) != null)
					CallMessage(b, message);
		}

		public static void Step(float deltaTime)
		{
			inStep = true;
			try
			{
				Time.Advance(deltaTime);
				Input.BeginFrame();
				for (int pass = 0; pass < 10; pass++)
				{
					var fresh = Live().Where(b => !b.started && b is MonoBehaviour).ToList();
					if (fresh.Count == 0) break;
					foreach (var b in fresh) if (!b.started && b.isActiveAndEnabled) { b.started = true; CallMessage(b, "Start"); }
				}
				var live = Live();
				fixedAccumulator += Time.deltaTime;
				// Catch-up is capped at five fixed steps per frame. Unity instead limits it by
				// Time.maximumDeltaTime, not by a count of steps.
				for (int i = 0; i < 5 && fixedAccumulator >= Time.fixedDeltaTime && Time.fixedDeltaTime > 0f; i++)
				{
					fixedAccumulator -= Time.fixedDeltaTime;
					Run(live, "FixedUpdate");
					// As in Unity's physics step: the bodies move, then what FixedUpdate destroyed goes before the next step.
					Physics2D.Simulate(Time.fixedDeltaTime);
					DestroyPending();
				}
				// If the cap was hit and more than one step's worth of time is still left, all of
				// it is dropped, fraction included. For example, with fixedDeltaTime 0.02 and a
				// 0.2 s frame, five steps use 0.1 s and the remaining 0.1 s is discarded.
				if (fixedAccumulator > Time.fixedDeltaTime) fixedAccumulator = 0f;
				Input.SendMouseEvents();
				Run(live, "Update");
				Invokes.RunDue();
				Coroutines.Resume(false);
				Run(Live(), "LateUpdate");
				Coroutines.Resume(true);
				EndOfFrame();
			}
			finally { inStep = false; }
			PlayerPrefs.Flush();
		}

		/// Runs a call as Unity runs a UI event's handler, inside a frame: what it destroys (and a scene it loads) goes
		/// when the call is over, as at the frame's end, not at once.
		public static T InFrame<T>(Func<T> call)
		{
			if (inStep) return call();
			inStep = true;
			try { return call(); }
			finally
			{
				inStep = false;
				EndOfFrame();
			}
		}

		static void DestroyPending()
		{
			for (int i = 0; i < pendingDestroy.Count; i++) DestroyNow(pendingDestroy[i]);
			pendingDestroy.Clear();
		}

		static void EndOfFrame()
		{
			DestroyPending();
			var due = delayedDestroy.Where(p => p.Key <= Time.time).ToList();
			foreach (var p in due) { delayedDestroy.Remove(p); DestroyNow(p.Value); }
			SceneManagement.SceneManager.RunPending();
		}
		internal static bool InStep { get { return inStep; } }

		/// Destroys every object and clears scene, time, input, invokes and coroutines; reloads PlayerPrefs.
		public static void Reset()
		{
			foreach (var g in Roots()) DestroyNow(g);
			all.Clear();
			pendingDestroy.Clear();
			delayedDestroy.Clear();
			Coroutines.Clear();
			Invokes.Clear();
			Time.ResetTime();
			Input.ResetInput();
			fixedAccumulator = 0f;
			inStep = false;
			QuitRequested = false;
			OpenedURL = null;
			Social.Active = new SocialPlatforms.Local();
			SceneManagement.SceneManager.ResetScenes();
			PlayerPrefs.Flush();
			PlayerPrefs.Reload();
		}

		// ---- Instantiate ----
		internal static Object Clone(Object original, Transform parent, Vector3? pos, Quaternion? rot)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original is Component ? ((Component)original).go : null);
			if (src == null)
			{
				// A non-GameObject original, such as a ScriptableObject, is copied with
				// MemberwiseClone. Lists, arrays and other reference fields are therefore shared
				// with the original, whereas Unity's Instantiate gives the copy its own serialized
				// data.
				var copy = original.ShallowCopy();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<Object, Object>();
			GameObject root = CopyTree(src, map);
			foreach (var kv in map)
				if (kv.Key is Component) Serializer.CopyFields(kv.Key, kv.Value, map);
			root.name = src.name + "(Clone)";
			root.tr.parentTr = null;
			if (pos.HasValue || parent == null)
			{
				Vector3 p = pos ?? src.tr.position;
				Quaternion r = rot ?? src.tr.rotation;
				root.tr.SetParent(parent, false);
				root.tr.position = p;
				root.tr.rotation = r;
			}
			else root.tr.SetParent(parent, false);
			var list = new List<GameObject>();
			Subtree(root, list, true);
			if (root.activeInHierarchy)
				foreach (var g in list)
					foreach (var c in g.components.ToArray())
						if (c is Behaviour && !c.destroyed) Wake((Behaviour)c);
			return map[original];
		}

		static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
		{
			var g = src.tr is RectTransform ? new GameObject(src.name, typeof(RectTransform)) : new GameObject(src.name);
			g.selfActive = src.selfActive;
			g.tag = src.tag;
			map[src] = g;
			map[src.tr] = g.tr;
			foreach (var c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				var n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.go = g;
				g.components.Add(n);
				map[c] = n;
			}
			foreach (var ch in src.tr.children)
			{
				var cg = CopyTree(ch.go, map);
				cg.tr.parentTr = g.tr;
				g.tr.children.Add(cg.tr);
			}
			return g;
		}
	}

	public partial class Object
	{
		internal Object ShallowCopy()
		{
			var o = (Object)MemberwiseClone();
			o.instanceId = ++nextId;
			o.destroyed = false;
			return o;
		}
	}
}
