// Stand-in for Unity's JsonUtility (not Unity): ToJson/FromJson/FromJsonOverwrite by reflection with Unity's rules:
// public and [SerializeField] fields (no properties), arrays, List<T>, [Serializable] classes/structs, enums as numbers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
	public static class JsonUtility
	{
		public static string ToJson(object obj) { return ToJson(obj, false); }
		public static string ToJson(object obj, bool prettyPrint)
		{
			if (obj == null) return "";
			var sb = new StringBuilder();
			WriteObject(sb, obj, prettyPrint, 0);
			return sb.ToString();
		}

		public static T FromJson<T>(string json) { return (T)FromJson(json, typeof(T)); }
		public static object FromJson(string json, Type type)
		{
			if (string.IsNullOrEmpty(json)) return null;
			if (type.IsPrimitive || type == typeof(string) || type.IsArray || typeof(IList).IsAssignableFrom(type)) throw new ArgumentException("JSON must represent an object type.");
			// Types derived from Object, such as MonoBehaviour or ScriptableObject, are created
			// here with Activator and then filled. Unity's FromJson instead throws an
			// ArgumentException for those types and only fills an existing instance of them
			// through FromJsonOverwrite.
			return Overwrite(json, Activator.CreateInstance(type, true));
		}
		public static void FromJsonOverwrite(string json, object objectToOverwrite)
		{
			if (string.IsNullOrEmpty(json)) return;
			Overwrite(json, objectToOverwrite);
		}
		static object Overwrite(string json, object obj)
		{
			var p = new Parser { s = json };
			p.Ws();
			if (p.i >= json.Length || json[p.i] != '{') throw new ArgumentException("JSON parse error: Invalid value.");
			var d = p.Value() as Dictionary<string, object>;
			return Fill(obj, d, 0);
		}

		/// The serialized fields, without the engine's own Object/Component/Behaviour state.
		static IEnumerable<FieldInfo> Fields(Type t)
		{
			foreach (var f in Serializer.Fields(t))
				if (!typeof(Object).IsAssignableFrom(f.DeclaringType) || f.DeclaringType.Assembly != typeof(Object).Assembly || t.Assembly == typeof(Object).Assembly) yield return f;
		}

		// ---- writing ----
		static void Indent(StringBuilder sb, bool pretty, int level) { if (pretty) { sb.Append('\n'); sb.Append(' ', level * 4); } }
		static void WriteObject(StringBuilder sb, object obj, bool pretty, int depth)
		{
			sb.Append('{');
			bool first = true;
			foreach (var f in Fields(obj.GetType()))
			{
				if (!first) sb.Append(',');
				first = false;
				Indent(sb, pretty, depth + 1);
				WriteString(sb, f.Name);
				sb.Append(pretty ? ": " : ":");
				WriteValue(sb, f.GetValue(obj), f.FieldType, pretty, depth + 1);
			}
			if (!first) Indent(sb, pretty, depth);
			sb.Append('}');
		}
		static void WriteValue(StringBuilder sb, object v, Type t, bool pretty, int depth)
		{
			if (t == typeof(string)) { WriteString(sb, (string)v ?? ""); return; }
			if (t == typeof(bool)) { sb.Append((bool)v ? "true" : "false"); return; }
			if (t == typeof(float)) { sb.Append(Num((float)v)); return; }
			if (t == typeof(double)) { sb.Append(Num((double)v)); return; }
			if (t.IsEnum) { sb.Append(System.Convert.ToInt64(v).ToString(CultureInfo.InvariantCulture)); return; }
			if (t == typeof(char)) { sb.Append(((int)(char)v).ToString(CultureInfo.InvariantCulture)); return; }
			if (t.IsPrimitive) { sb.Append(System.Convert.ToString(v, CultureInfo.InvariantCulture)); return; }
			if (typeof(Object).IsAssignableFrom(t)) { sb.Append("{\"instanceID\":").Append(v == null ? 0 : ((Object)v).GetInstanceID()).Append('}'); return; }
			if (t.IsArray || Serializer.IsList(t))
			{
				Type et = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
				sb.Append('[');
				int n = 0;
				if (v != null)
					foreach (var e in (IEnumerable)v)
					{
						if (n++ > 0) sb.Append(',');
						Indent(sb, pretty, depth + 1);
						WriteValue(sb, e, et, pretty, depth + 1);
					}
				if (n > 0) Indent(sb, pretty, depth);
				sb.Append(']');
				return;
			}
			if (v == null && depth < 10) v = Activator.CreateInstance(t, true);
			if (v == null) { sb.Append("{}"); return; }
			WriteObject(sb, v, pretty, depth);
		}
		static string Num(double d)
		{
			if (double.IsNaN(d) || double.IsInfinity(d)) return d.ToString(CultureInfo.InvariantCulture);
			string s = d.ToString("R", CultureInfo.InvariantCulture);
			return s.IndexOf('.') < 0 && s.IndexOf('E') < 0 ? s + ".0" : s;
		}
		static string Num(float f)
		{
			string s = f.ToString("R", CultureInfo.InvariantCulture);
			return float.IsNaN(f) || float.IsInfinity(f) || s.IndexOf('.') >= 0 || s.IndexOf('E') >= 0 ? s : s + ".0";
		}
		static void WriteString(StringBuilder sb, string s)
		{
			sb.Append('"');
			foreach (char c in s)
			{
				switch (c)
				{
					case '"': sb.Append("\\\""); break;
					case '\\': sb.Append("\\\\"); break;
					case '\n': sb.Append("\\n"); break;
					case '\r': sb.Append("\\r"); break;
					case '\t': sb.Append("\\t"); break;
					case '\b': sb.Append("\\b"); break;
					case '\f': sb.Append("\\f"); break;
					default:
						if (c < 0x20) sb.Append("\\u").Append(((int)c).ToString("x4")); else sb.Append(c);
						break;
				}
			}
			sb.Append('"');
		}

		// ---- reading ----
		static object Fill(object obj, Dictionary<string, object> d, int depth)
		{
			if (d == null) return obj;
			foreach (var f in Fields(obj.GetType()))
			{
				object jv;
				if (!d.TryGetValue(f.Name, out jv)) continue;
				f.SetValue(obj, Convert(jv, f.FieldType, f.GetValue(obj), depth));
			}
			return obj;
		}
		static object Convert(object jv, Type t, object current, int depth)
		{
			if (t == typeof(string)) return jv is string ? jv : jv == null ? null : jv is Raw ? ((Raw)jv).text : "";
			if (t == typeof(bool)) return jv is bool ? jv : jv is Raw ? ((Raw)jv).text != "0" : false;
			if (t.IsEnum) return Enum.ToObject(t, jv is Raw ? (long)ParseNum(((Raw)jv).text) : 0L);
			if (t.IsPrimitive)
			{
				double n = jv is Raw ? ParseNum(((Raw)jv).text) : jv is bool ? ((bool)jv ? 1 : 0) : 0;
				if (t == typeof(long) && jv is Raw && long.TryParse(((Raw)jv).text, NumberStyles.Integer, CultureInfo.InvariantCulture, out long l)) return l;
				if (t == typeof(ulong) && jv is Raw && ulong.TryParse(((Raw)jv).text, NumberStyles.Integer, CultureInfo.InvariantCulture, out ulong ul)) return ul;
				if (t == typeof(float) || t == typeof(double)) return System.Convert.ChangeType(n, t);
				return System.Convert.ChangeType(Math.Truncate(n), t, CultureInfo.InvariantCulture);
			}
			if (typeof(Object).IsAssignableFrom(t)) return current;
			if (t.IsArray || Serializer.IsList(t))
			{
				Type et = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
				var src = jv as List<object> ?? new List<object>();
				var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(et));
				foreach (var e in src) list.Add(Convert(e, et, null, depth + 1));
				if (!t.IsArray) return list;
				var a = Array.CreateInstance(et, list.Count);
				list.CopyTo(a, 0);
				return a;
			}
			if (depth > 10) return current;
			return Fill(current ?? Activator.CreateInstance(t, true), jv as Dictionary<string, object>, depth + 1);
		}
		static double ParseNum(string s)
		{
			double d;
			return double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? d : 0;
		}

		class Raw { public string text; }

		class Parser
		{
			public string s;
			public int i;
			public void Ws() { while (i < s.Length && char.IsWhiteSpace(s[i])) i++; }
			Exception Error() { return new ArgumentException("JSON parse error: Invalid value."); }
			public object Value()
			{
				Ws();
				if (i >= s.Length) throw Error();
				char c = s[i];
				if (c == '{')
				{
					i++;
					var d = new Dictionary<string, object>();
					Ws();
					if (i < s.Length && s[i] == '}') { i++; return d; }
					while (true)
					{
						Ws();
						if (i >= s.Length || s[i] != '"') throw Error();
						string k = Str();
						Ws();
						if (i >= s.Length || s[i] != ':') throw Error();
						i++;
						d[k] = Value();
						Ws();
						if (i < s.Length && s[i] == ',') { i++; continue; }
						if (i < s.Length && s[i] == '}') { i++; return d; }
						throw Error();
					}
				}
				if (c == '[')
				{
					i++;
					var l = new List<object>();
					Ws();
					if (i < s.Length && s[i] == ']') { i++; return l; }
					while (true)
					{
						l.Add(Value());
						Ws();
						if (i < s.Length && s[i] == ',') { i++; continue; }
						if (i < s.Length && s[i] == ']') { i++; return l; }
						throw Error();
					}
				}
				if (c == '"') return Str();
				if (Match("true")) return true;
				if (Match("false")) return false;
				if (Match("null")) return null;
				int st = i;
				while (i < s.Length && "+-0123456789.eE".IndexOf(s[i]) >= 0) i++;
				if (st == i) throw Error();
				return new Raw { text = s.Substring(st, i - st) };
			}
			bool Match(string w) { if (string.CompareOrdinal(s, i, w, 0, w.Length) == 0) { i += w.Length; return true; } return false; }
			string Str()
			{
				var sb = new StringBuilder();
				i++;
				while (i < s.Length && s[i] != '"')
				{
					char c = s[i++];
					if (c != '\\') { sb.Append(c); continue; }
					if (i >= s.Length) break;
					char e = s[i++];
					switch (e)
					{
						case 'n': sb.Append('\n'); break;
						case 'r': sb.Append('\r'); break;
						case 't': sb.Append('\t'); break;
						case 'b': sb.Append('\b'); break;
						case 'f': sb.Append('\f'); break;
						case 'u': sb.Append((char)int.Parse(s.Substring(i, 4), NumberStyles.HexNumber)); i += 4; break;
						default: sb.Append(e); break;
					}
				}
				if (i >= s.Length) throw Error();
				i++;
				return sb.ToString();
			}
		}
	}
}
