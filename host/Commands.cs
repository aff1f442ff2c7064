// The player's commands, one a line, run between frames:
//   press <Type>.<Method> [args...]   call a public method of a live script (or a static one); args by parameter type
//   tap <objectName>                  pointer down, then up a frame later, at the object's position (a UI button: its onClick)
//   drag <objectName> <toObjectName>  pointer down on the first, moved over some frames, up on the second
//                                     (a name with blanks goes in quotes: drag "Main Beverage" Customer1)
//   hold <objectName> <seconds>       pointer down on the object, kept down that many seconds of frames, then up
//   wait <seconds>                    let that many seconds of frames run
//   show <Type>.<member>              a static, or a field/property of a live script
//   show text <objectName>            a UI Text's text
//   show scene                        the active scene's name
//   quit                              (handled by Program)
// A command starts when the one before has finished (wait, tap, drag and hold take frames); a line starting with # is skipped.
// Each answer starts with "= ", or "! " for an error (with the stack when the game's own method threw).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

namespace Host
{
	public static class Commands
	{
		/// Seconds of frames run so far (unscaled); `wait` counts with it.
		public static float Clock;

		static Dictionary<string, Type> types;

		/// The command as a sequence of frames: each MoveNext runs its part before the next frame.
		public static IEnumerator Run(string line, TextWriter output)
		{
			// Words split on blanks; "a name with blanks" is one word.
			string[] w = System.Text.RegularExpressions.Regex.Matches(line.Trim(), "\"([^\"]*)\"|\\S+").Cast<System.Text.RegularExpressions.Match>()
				.Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Value).ToArray();
			if (w.Length == 0 || w[0].StartsWith("#")) yield break;
			string answer = null;
			IEnumerator frames = null;
			try
			{
				int need = w[0] == "drag" || w[0] == "hold" || (w[0] == "show" && w.Length > 1 && w[1] == "text") ? 3 : 2;
				if (w.Length < need) throw new ArgumentException("usage: " + Usage(w[0]));
				switch (w[0])
				{
					case "press": answer = Press(w); break;
					case "show": answer = Show(w); break;
					case "wait": frames = Wait(float.Parse(w[1], CultureInfo.InvariantCulture)); answer = "waited " + w[1] + " s"; break;
					case "tap": frames = Tap(Named(w[1])); answer = "tapped " + w[1]; break;
					case "drag": frames = Drag(Named(w[1]), Named(w[2])); answer = "dragged " + w[1] + " to " + w[2]; break;
					case "hold": frames = Hold(Named(w[1]), float.Parse(w[2], CultureInfo.InvariantCulture)); answer = "held " + w[1] + " " + w[2] + " s"; break;
					default: answer = "! unknown command: " + w[0]; break;
				}
			}
			catch (Exception e)
			{
				// A mistyped command gets its reason; an exception thrown by the game's method gets its stack too.
				if (e is TargetInvocationException && e.InnerException != null) answer = "! " + e.InnerException;
				else answer = "! " + (e is ArgumentException || e is FormatException ? e.Message : e.ToString());
			}
			if (frames != null)
				while (frames.MoveNext()) yield return null;
			output.WriteLine(answer.StartsWith("! ") ? answer : "= " + answer);
			output.Flush();
		}

		static string Usage(string command)
		{
			switch (command)
			{
				case "press": return "press <Type>.<Method> [args...]";
				case "tap": return "tap <objectName>";
				case "drag": return "drag <objectName> <toObjectName>";
				case "hold": return "hold <objectName> <seconds>";
				case "wait": return "wait <seconds>";
				default: return "show <Type>.<member> | show text <objectName> | show scene";
			}
		}

		static IEnumerator Wait(float seconds)
		{
			float end = Clock + seconds;
			while (Clock < end) yield return null;
		}

		static IEnumerator Drag(GameObject from, GameObject to)
		{
			Vector3 a = from.transform.position, b = to.transform.position;
			Engine.PointerDown(a);
			yield return null;
			if (from != to)
				for (int i = 1; i <= 5; i++)
				{
					Engine.PointerMove(Vector3.Lerp(a, b, i / 5f));
					yield return null;
				}
			Engine.PointerUp(b);
			yield return null;
		}

		/// A shown UI button (no collider) is clicked as the event system would: its onClick, in a frame.
		static IEnumerator Tap(GameObject target)
		{
			UnityEngine.UI.Button button = target.GetComponent<UnityEngine.UI.Button>();
			if (button == null || target.GetComponent<Collider>() != null) return Drag(target, target);
			if (!button.isActiveAndEnabled || !button.interactable) throw new ArgumentException(target.name + " is not shown");
			Engine.InFrame(() => { button.onClick.Invoke(); return 0; });
			return null;
		}

		static IEnumerator Hold(GameObject target, float seconds)
		{
			Vector3 at = target.transform.position;
			float end = Clock + seconds;
			Engine.PointerDown(at);
			do yield return null; while (Clock < end);
			Engine.PointerUp(at);
			yield return null;
		}

		// ---- press ----
		static string Press(string[] w)
		{
			Type type;
			string member;
			Split(w[1], out type, out member);
			string[] args = w.Skip(2).ToArray();
			// The first overload whose parameters the arguments convert to.
			MethodInfo m = null;
			object[] values = null;
			foreach (MethodInfo c in type.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static)
				.Where(x => x.Name == member && x.GetParameters().Length >= args.Length && x.GetParameters().Count(p => !p.IsOptional) <= args.Length)
				.OrderBy(x => x.GetParameters().Length))
			{
				ParameterInfo[] ps = c.GetParameters();
				try { values = ps.Select((p, i) => i < args.Length ? Convert(args[i], p.ParameterType) : p.DefaultValue).ToArray(); }
				catch (Exception) { continue; }
				m = c;
				break;
			}
			if (m == null) throw new ArgumentException("no public method " + type.Name + "." + member + " taking " + string.Join(" ", args));
			object target = m.IsStatic ? null : Live(type);
			// A button's handler runs inside a frame (what it destroys goes at the frame's end).
			object r = Engine.InFrame(() => m.Invoke(target, values));
			if (r is IEnumerator && target is MonoBehaviour) { ((MonoBehaviour)target).StartCoroutine((IEnumerator)r); return "started " + type.Name + "." + member; }
			return m.ReturnType == typeof(void) ? "called " + type.Name + "." + member : Format(r);
		}

		static object Convert(string s, Type t)
		{
			if (t == typeof(string)) return s;
			if (t.IsEnum) return Enum.Parse(t, s, true);
			if (t == typeof(bool)) return s == "1" || s.Equals("true", StringComparison.OrdinalIgnoreCase);
			if (typeof(Object).IsAssignableFrom(t)) return t == typeof(GameObject) ? (object)Named(s) : Named(s).GetComponent(t);
			return System.Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
		}

		// ---- show ----
		static string Show(string[] w)
		{
			if (w[1] == "scene") return SceneManager.GetActiveScene().name;
			if (w[1] == "text")
			{
				var text = Named(w[2]).GetComponent<UnityEngine.UI.Text>();
				if (text == null) throw new ArgumentException(w[2] + " has no Text");
				return text.text;
			}
			Type type;
			string member;
			Split(w[1], out type, out member);
			const BindingFlags all = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.FlattenHierarchy;
			FieldInfo f = type.GetField(member, all);
			PropertyInfo p = f == null ? type.GetProperty(member, all) : null;
			if (f == null && p == null) throw new ArgumentException("no field or property " + type.Name + "." + member);
			bool isStatic = f != null ? f.IsStatic : p.GetGetMethod(true).IsStatic;
			object target = isStatic ? null : Live(type);
			return Format(f != null ? f.GetValue(target) : p.GetValue(target));
		}

		static string Format(object v)
		{
			if (v == null || (v is Object && (Object)v == null)) return "null";
			if (v is string) return (string)v;
			if (v is Object) return ((Object)v).name + " (" + v.GetType().Name + ")";
			if (v is IDictionary) return "{" + string.Join(", ", ((IDictionary)v).Keys.Cast<object>().Select(k => Format(k) + ": " + Format(((IDictionary)v)[k]))) + "}";
			if (v is IEnumerable) return "[" + string.Join(", ", ((IEnumerable)v).Cast<object>().Select(Format)) + "]";
			if (v is IFormattable) return ((IFormattable)v).ToString(null, CultureInfo.InvariantCulture);
			return v.ToString();
		}

		// ---- lookups ----
		static void Split(string dotted, out Type type, out string member)
		{
			int dot = dotted.LastIndexOf('.');
			if (dot < 0) throw new ArgumentException("expected Type.member, got " + dotted);
			type = FindType(dotted.Substring(0, dot));
			member = dotted.Substring(dot + 1);
		}

		public static Type FindType(string name)
		{
			if (types == null)
			{
				types = new Dictionary<string, Type>();
				var assemblies = new[] { typeof(MenuSystem).Assembly, typeof(Object).Assembly }
					.Concat(AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic && !a.FullName.StartsWith("System") && !a.FullName.StartsWith("Microsoft")));
				foreach (var a in assemblies.Distinct())
				{
					Type[] ts;
					try { ts = a.GetTypes(); } catch (ReflectionTypeLoadException e) { ts = e.Types.Where(t => t != null).ToArray(); }
					foreach (var t in ts)
					{
						if (!types.ContainsKey(t.FullName.Replace('+', '.'))) types[t.FullName.Replace('+', '.')] = t;
						if (!types.ContainsKey(t.Name)) types[t.Name] = t;
					}
				}
			}
			Type r;
			if (!types.TryGetValue(name, out r)) throw new ArgumentException("no type " + name);
			return r;
		}

		/// The first live (active and enabled) script of the type.
		static Object Live(Type type)
		{
			Object o = Object.FindObjectsOfType(type).FirstOrDefault(x => !(x is Behaviour) || ((Behaviour)x).isActiveAndEnabled)
				?? Object.FindObjectOfType(type);
			if (o == null) throw new ArgumentException("no live " + type.Name);
			return o;
		}

		/// An object by name or path: an active one first, else any in the open scene.
		public static GameObject Named(string name)
		{
			GameObject go = GameObject.Find(name);
			if (go != null) return go;
			foreach (var root in SceneManager.GetActiveScene().GetRootGameObjects())
				foreach (var t in root.GetComponentsInChildren<Transform>(true))
					if (t.name == name) return t.gameObject;
			throw new ArgumentException("no object named " + name);
		}
	}
}
