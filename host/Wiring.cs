// The host's scene wiring, shared by every scene builder (BootScenes.cs, CityScene.cs): makes the scene's objects
// inactive, links each inspector field of a component type to the scene's object of that type, gives every other
// unassigned UnityEngine.Object field a blank placeholder, then activates the scene so Awake/OnEnable/Start run.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Host
{
	public static class Wiring
	{
		/// The objects made by NewObject since the last Begin (the scene being built).
		public static readonly List<GameObject> Scene = new List<GameObject>();
		static readonly HashSet<GameObject> placeholders = new HashSet<GameObject>();
		static readonly HashSet<GameObject> prefabs = new HashSet<GameObject>();
		static readonly Assembly engine = typeof(Object).Assembly;

		/// Starts a new scene: forgets the objects of the previous build.
		public static void Begin()
		{
			Scene.Clear();
			placeholders.Clear();
			prefabs.Clear();
		}

		/// An inactive root object with the given components (their Awake waits for Activate).
		public static GameObject NewObject(string name, params Type[] components)
		{
			var go = new GameObject(name);
			go.SetActive(false);
			foreach (var t in components) go.AddComponent(t);
			Scene.Add(go);
			return go;
		}

		/// A child object (active in itself; it wakes with its parent) with the given components.
		public static GameObject Child(GameObject parent, string name, params Type[] components)
		{
			var go = new GameObject(name);
			go.transform.SetParent(parent.transform, false);
			foreach (var t in components) go.AddComponent(t);
			return go;
		}

		/// The path of children under root ("a/b/c"), made where missing; the last gets the components.
		public static GameObject Path(GameObject root, string path, params Type[] components)
		{
			GameObject go = root;
			foreach (var part in path.Split('/'))
			{
				Transform t = go.transform.Find(part);
				go = t != null ? t.gameObject : Child(go, part);
			}
			foreach (var t in components) if (go.GetComponent(t) == null) go.AddComponent(t);
			return go;
		}

		/// A prefab: an object that is not in the scene (under an inactive holder, so its scripts never wake), whose
		/// copies made by Instantiate wake. Its fields get placeholders at Fill like the scene's.
		public static GameObject Prefab(string name, params Type[] components)
		{
			var holder = new GameObject(name + " (prefab)");
			holder.SetActive(false);
			prefabs.Add(holder);
			Scene.Add(holder);
			return Child(holder, name, components);
		}

		/// Only if no live object (a DontDestroyOnLoad one from an earlier scene) has component T yet.
		public static GameObject NewUnlessExists<T>(string name, params Type[] components) where T : Component
		{
			if (Existing(typeof(T)) != null) return null;
			return NewObject(name, new[] { typeof(T) }.Concat(components.Where(c => c != typeof(T))).ToArray());
		}

		/// A component of the type on a scene object or on a live object kept across scenes (placeholders excluded).
		public static Component Existing(Type type)
		{
			foreach (var go in Scene.Where(g => !prefabs.Contains(g)))
				foreach (var c in go.GetComponentsInChildren(type, true))
					if (!placeholders.Contains(c.gameObject)) return c;
			foreach (Object o in Object.FindObjectsOfType(type))
			{
				var c = o as Component;
				if (c != null && !placeholders.Contains(c.gameObject)) return c;
			}
			return null;
		}

		/// The scene's (or a kept) component of type T, inactive ones included; null if none.
		public static T Get<T>() where T : Component { return (T)Existing(typeof(T)); }

		/// Fills the inspector fields of every component on the scene's objects (see the file comment).
		public static void Fill() { Fill(Scene); }
		public static void Fill(IEnumerable<GameObject> objects)
		{
			foreach (var root in objects.ToList())
				foreach (var c in root.GetComponentsInChildren<MonoBehaviour>(true).ToList())
					if (!placeholders.Contains(c.gameObject)) FillObject(c, c.gameObject, 0);
		}

		/// Gives the array field `field` of owner `length` elements, each a placeholder (or the scene's object).
		public static void SizeArray(object owner, string field, int length)
		{
			FieldInfo f = owner.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			Type e = f.FieldType.GetElementType();
			Array old = (Array)f.GetValue(owner);
			Array a = Array.CreateInstance(e, length);
			GameObject host = owner is Component ? ((Component)owner).gameObject : null;
			for (int i = 0; i < length; i++)
			{
				object v = old != null && i < old.Length ? old.GetValue(i) : null;
				if (v == null && typeof(Object).IsAssignableFrom(e)) v = Placeholder(e, field + i, host, false);
				else if (v == null && e.IsClass && e != typeof(string)) { v = Activator.CreateInstance(e, true); FillObject(v, host, 1); }
				a.SetValue(v, i);
			}
			f.SetValue(owner, a);
		}

		/// Activates the scene's root objects in creation order (Awake and OnEnable run; Start on the next frame).
		public static void Activate() { Activate(Scene); }
		public static void Activate(IEnumerable<GameObject> objects)
		{
			foreach (var go in objects.ToList()) if (go != null && go.transform.parent == null && !prefabs.Contains(go)) go.SetActive(true);
		}

		/// Fill then Activate the current scene.
		public static void Finish()
		{
			Fill();
			Activate();
		}

		// ---- the reflection pass ----
		static IEnumerable<FieldInfo> InspectorFields(Type type)
		{
			for (var t = type; t != null && t.Assembly != engine && t != typeof(object); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if ((f.Attributes & FieldAttributes.NotSerialized) == 0 && !f.IsInitOnly && !f.IsLiteral && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)))
						yield return f;
		}

		static void FillObject(object owner, GameObject host, int depth)
		{
			if (owner == null || depth > 3) return;
			foreach (var f in InspectorFields(owner.GetType()))
			{
				Type t = f.FieldType;
				object v = f.GetValue(owner);
				if (typeof(Object).IsAssignableFrom(t))
				{
					if ((Object)v == null) f.SetValue(owner, Placeholder(t, f.Name, host, true, depth));
				}
				else if (v != null && t.IsArray && typeof(Object).IsAssignableFrom(t.GetElementType()))
				{
					// An array the code sized (new Sprite[6]) is filled in the inspector.
					var a = (Array)v;
					for (int i = 0; i < a.Length; i++)
						if ((Object)a.GetValue(i) == null) a.SetValue(Placeholder(t.GetElementType(), f.Name + i, host, true, depth), i);
				}
				else if (v != null && t.IsArray && IsData(t.GetElementType()))
				{
					foreach (var e in (Array)v) FillObject(e, host, depth + 1);
				}
				else if (v != null && IsData(t)) FillObject(v, host, depth + 1);
			}
		}

		static bool IsData(Type t)
		{
			return t.IsClass && t != typeof(string) && (t.Attributes & TypeAttributes.Serializable) != 0 && t.Assembly != engine && !typeof(Delegate).IsAssignableFrom(t)
				&& (t.Namespace == null || !t.Namespace.StartsWith("System")) && !(t.IsGenericType);
		}

		static readonly Dictionary<Type, Type> concrete = new Dictionary<Type, Type>
		{
			{ typeof(Collider), typeof(BoxCollider) }, { typeof(Collider2D), typeof(BoxCollider2D) }, { typeof(Renderer), typeof(SpriteRenderer) },
			{ typeof(UnityEngine.UI.Graphic), typeof(UnityEngine.UI.Image) }, { typeof(UnityEngine.UI.MaskableGraphic), typeof(UnityEngine.UI.Image) },
			{ typeof(Texture), typeof(Texture2D) }, { typeof(Object), typeof(GameObject) }, { typeof(Component), typeof(Transform) },
		};

		/// A blank object of the type for field `name`: for a script of the game's own, the scene's one when `wire` and there is one,
		/// else a child of host named after the field (a game MonoBehaviour on an inactive child, so it never wakes),
		/// else an asset-like object (Sprite, AudioClip...) named after the field.
		public static Object Placeholder(Type t, string name, GameObject host, bool wire) { return Placeholder(t, name, host, wire, 0); }
		static Object Placeholder(Type t, string name, GameObject host, bool wire, int depth)
		{
			Type ct;
			if (concrete.TryGetValue(t, out ct)) t = ct;
			if (typeof(Component).IsAssignableFrom(t) && t.Assembly != engine && wire)
			{
				Component found = Existing(t);
				if (found != null) return found;
			}
			if (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t))
			{
				if (t.IsAbstract) return null;
				// Under a holder of its own, so that code showing or hiding the placeholder's parent touches nothing else.
				var holder = new GameObject(name + " (holder)");
				var go = new GameObject(name);
				go.transform.SetParent(holder.transform, false);
				placeholders.Add(go);
				placeholders.Add(holder);
				if (host != null) holder.transform.SetParent(host.transform, false);
				else Scene.Add(holder);
				// A scene's panels and popups start hidden; a blank script of the game's own never wakes.
				bool gameScript = typeof(MonoBehaviour).IsAssignableFrom(t) && t.Assembly != engine;
				if (t == typeof(GameObject) || gameScript) go.SetActive(false);
				if (t == typeof(GameObject))
				{
					// A panel named for a label, picture or button carries one (code reads forsaleText.GetComponent<Text>()),
					// and any may be animated (achievementScreen.GetComponent<Animator>().Rebind()).
					go.AddComponent<Animator>();
					string n = name.ToLowerInvariant();
					if (n.Contains("screen") || n.Contains("canvas") || n.Contains("popup") || n.Contains("panel")) go.AddComponent<Canvas>();
					if (n.Contains("text") || n.Contains("label")) go.AddComponent<UnityEngine.UI.Text>();
					else if (n.Contains("image") || n.Contains("img") || n.Contains("icon")) go.AddComponent<UnityEngine.UI.Image>();
					else if (n.Contains("button") || n.Contains("btn")) { go.AddComponent<UnityEngine.UI.Image>(); go.AddComponent<UnityEngine.UI.Button>(); }
					return go;
				}
				if (t == typeof(Transform)) return go.transform;
				Component c = go.AddComponent(t);
				// A blank script's own fields get placeholders too (code reads thanksGivingEvent.loadingScreen), one level deep.
				if (gameScript && depth == 0) FillObject(c, go, 1);
				return c;
			}
			if (t.IsAbstract) return null;
			if (typeof(ScriptableObject).IsAssignableFrom(t)) return ScriptableObject.CreateInstance(t);
			var o = (Object)Activator.CreateInstance(t, true);
			o.name = name;
			return o;
		}

		/// A label: a child Text (named for its key) whose UiLocalize shows the text of key in the player's language, and
		/// again when the language changes.
		public static UiLocalize Label(GameObject parent, string key)
		{
			var label = Child(parent, key, typeof(UnityEngine.UI.Text), typeof(UiLocalize)).GetComponent<UiLocalize>();
			typeof(UiLocalize).GetField("key", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(label, key);
			typeof(UiLocalize).GetField("LocalizeOnChangeLang", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(label, true);
			return label;
		}

		/// Adds a Clip to go (see Clip): trigger null plays when the object wakes, else when its Animator gets that trigger.
		public static Clip AddClip(GameObject go, string trigger, params (float time, string method)[] events)
		{
			var clip = go.AddComponent<Clip>();
			clip.trigger = trigger;
			clip.events = events;
			if (go.GetComponent<Animator>() == null) go.AddComponent<Animator>();
			return clip;
		}
	}

	/// Unity plays an object's animation clips and calls their animation events on the object's scripts; the engine
	/// stand-in's Animator only keeps parameters. A Clip stands in for one clip with events: it starts when the object
	/// is enabled (trigger null: the Animator's default state) or when the Animator on the object gets the trigger,
	/// and at each event's time sends the method to the object's scripts.
	public class Clip : MonoBehaviour
	{
		public string trigger;
		public (float time, string method)[] events;

		void OnEnable()
		{
			if (trigger == null) StartCoroutine(Play());
		}

		void Update()
		{
			if (trigger == null) return;
			Animator animator = GetComponent<Animator>();
			if (animator == null || !animator.GetBool(trigger)) return;
			animator.SetBool(trigger, false);
			StopAllCoroutines();
			StartCoroutine(Play());
		}

		IEnumerator Play()
		{
			float at = 0f;
			foreach (var e in events.OrderBy(x => x.time))
			{
				if (e.time > at) yield return new WaitForSeconds(e.time - at);
				at = e.time;
				foreach (var script in GetComponents<MonoBehaviour>())
				{
					MethodInfo m = script.GetType().GetMethod(e.method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
					if (m == null) continue;
					try { m.Invoke(script, null); }
					catch (TargetInvocationException x) { Debug.LogException(x.InnerException); }
				}
			}
		}
	}
}
