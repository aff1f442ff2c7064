// Stands in for SimpleJSON (Bunny83's JSON node library for Unity, with its older JSONClass name for
// objects). JSON.Parse hands the parsing to System.Text.Json and builds a tree of JSONClass, JSONArray,
// JSONData and JSONNull nodes; nodes read and write through indexers and Value, compare with strings
// and with null as SimpleJSON does (a missing key reads as a node equal to null, which assigning to
// creates), and ToString writes JSON again (ToString(indent) pretty-printed).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Text.Json;

namespace SimpleJSON
{
	public static class JSON
	{
		public static JSONNode Parse(string aJSON)
		{
			if (string.IsNullOrWhiteSpace(aJSON)) return null;
			try
			{
				// JsonDocument is stricter than SimpleJSON's own hand-written parser, which takes
				// unquoted values as strings, so such text throws here instead of building a tree.
				// JsonDocument also rejects nesting deeper than its default limit of 64 levels,
				// where SimpleJSON has no such limit.
				using (JsonDocument doc = JsonDocument.Parse(aJSON, new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip }))
				{
					return Build(doc.RootElement);
				}
			}
			catch (JsonException e)
			{
				throw new Exception("JSON Parse: " + e.Message, e);
			}
		}

		static JSONNode Build(JsonElement e)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.Object:
					JSONClass obj = new JSONClass();
					foreach (JsonProperty p in e.EnumerateObject()) obj[p.Name] = Build(p.Value);
					return obj;
				case JsonValueKind.Array:
					JSONArray arr = new JSONArray();
					foreach (JsonElement item in e.EnumerateArray()) arr.Add(Build(item));
					return arr;
				case JsonValueKind.String:
					return new JSONData(e.GetString());
				case JsonValueKind.Number:
					return new JSONData(e.GetRawText(), true);
				case JsonValueKind.True:
					return new JSONData("true", true);
				case JsonValueKind.False:
					return new JSONData("false", true);
				default:
					return new JSONNull();
			}
		}
	}

	public abstract class JSONNode
	{
		public virtual JSONNode this[int aIndex] { get { return null; } set { } }
		public virtual JSONNode this[string aKey] { get { return null; } set { } }
		public virtual string Value { get { return ""; } set { } }
		public virtual int Count { get { return 0; } }
		public virtual IEnumerable<string> keys { get { yield break; } }
		public virtual JSONArray AsArray { get { return this as JSONArray; } }
		public virtual JSONClass AsObject { get { return this as JSONClass; } }

		public static JSONNode Parse(string aJSON) { return JSON.Parse(aJSON); }

		internal abstract void Write(StringBuilder sb, int indent, int level);

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			Write(sb, 0, 0);
			return sb.ToString();
		}

		public string ToString(int aIndent)
		{
			StringBuilder sb = new StringBuilder();
			Write(sb, aIndent, 0);
			return sb.ToString();
		}

		internal static void NewLine(StringBuilder sb, int indent, int level)
		{
			if (indent <= 0) return;
			sb.Append('\n').Append(' ', indent * level);
		}

		internal static void WriteString(StringBuilder sb, string s)
		{
			sb.Append('"');
			foreach (char c in s)
			{
				switch (c)
				{
					case '\\': sb.Append("\\\\"); break;
					case '"': sb.Append("\\\""); break;
					case '\n': sb.Append("\\n"); break;
					case '\r': sb.Append("\\r"); break;
					case '\t': sb.Append("\\t"); break;
					case '\b': sb.Append("\\b"); break;
					case '\f': sb.Append("\\f"); break;
					default:
						if (c < ' ') sb.Append("\\u").Append(((int)c).ToString("X4"));
						else sb.Append(c);
						break;
				}
			}
			sb.Append('"');
		}

		internal static bool IsNullNode(object o)
		{
			return ReferenceEquals(o, null) || o is JSONNull || o is JSONLazyCreator;
		}

		public static implicit operator JSONNode(string s) { return new JSONData(s); }
		public static implicit operator string(JSONNode d) { return IsNullNode(d) ? null : d.Value; }

		public static bool operator ==(JSONNode a, object b)
		{
			if (ReferenceEquals(a, b)) return true;
			bool aNull = IsNullNode(a), bNull = IsNullNode(b);
			if (aNull && bNull) return true;
			return !aNull && a.Equals(b);
		}

		public static bool operator !=(JSONNode a, object b) { return !(a == b); }
		public override bool Equals(object obj) { return ReferenceEquals(this, obj); }
		public override int GetHashCode() { return base.GetHashCode(); }
	}

	public class JSONArray : JSONNode, IEnumerable<JSONNode>
	{
		readonly List<JSONNode> list = new List<JSONNode>();

		public override JSONNode this[int aIndex]
		{
			get { return aIndex < 0 || aIndex >= list.Count ? new JSONLazyCreator(this, null) : list[aIndex]; }
			set
			{
				if (value == null) value = new JSONNull();
				if (aIndex < 0 || aIndex >= list.Count) list.Add(value);
				else list[aIndex] = value;
			}
		}

		public override JSONNode this[string aKey]
		{
			get { return new JSONLazyCreator(this, null); }
			set { Add(value); }
		}

		public override int Count { get { return list.Count; } }

		/// An array's keys are its indexes, so counting them counts the elements.
		public override IEnumerable<string> keys
		{
			get { for (int i = 0; i < list.Count; i++) yield return i.ToString(); }
		}

		public void Add(JSONNode aItem) { list.Add(ReferenceEquals(aItem, null) ? new JSONNull() : aItem); }

		public IEnumerator<JSONNode> GetEnumerator() { return list.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return list.GetEnumerator(); }

		internal override void Write(StringBuilder sb, int indent, int level)
		{
			sb.Append('[');
			for (int i = 0; i < list.Count; i++)
			{
				if (i > 0) sb.Append(',');
				NewLine(sb, indent, level + 1);
				list[i].Write(sb, indent, level + 1);
			}
			if (list.Count > 0) NewLine(sb, indent, level);
			sb.Append(']');
		}
	}

	/// A JSON object; its members keep the order they were read or added in.
	public class JSONClass : JSONNode, IEnumerable<KeyValuePair<string, JSONNode>>
	{
		readonly List<KeyValuePair<string, JSONNode>> members = new List<KeyValuePair<string, JSONNode>>();

		int IndexOf(string key)
		{
			for (int i = 0; i < members.Count; i++)
			{
				if (members[i].Key == key) return i;
			}
			return -1;
		}

		public override JSONNode this[string aKey]
		{
			get
			{
				int i = IndexOf(aKey);
				return i < 0 ? new JSONLazyCreator(this, aKey) : members[i].Value;
			}
			set
			{
				if (value == null) value = new JSONNull();
				int i = IndexOf(aKey);
				if (i < 0) members.Add(new KeyValuePair<string, JSONNode>(aKey, value));
				else members[i] = new KeyValuePair<string, JSONNode>(aKey, value);
			}
		}

		public override JSONNode this[int aIndex]
		{
			get { return aIndex < 0 || aIndex >= members.Count ? null : members[aIndex].Value; }
			set
			{
				if (aIndex < 0 || aIndex >= members.Count) return;
				members[aIndex] = new KeyValuePair<string, JSONNode>(members[aIndex].Key, value ?? new JSONNull());
			}
		}

		public override int Count { get { return members.Count; } }

		public override IEnumerable<string> keys
		{
			get { foreach (KeyValuePair<string, JSONNode> m in members) yield return m.Key; }
		}

		public IEnumerator<KeyValuePair<string, JSONNode>> GetEnumerator() { return members.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return members.GetEnumerator(); }

		internal override void Write(StringBuilder sb, int indent, int level)
		{
			sb.Append('{');
			for (int i = 0; i < members.Count; i++)
			{
				if (i > 0) sb.Append(',');
				NewLine(sb, indent, level + 1);
				WriteString(sb, members[i].Key);
				sb.Append(indent > 0 ? " : " : ":");
				members[i].Value.Write(sb, indent, level + 1);
			}
			if (members.Count > 0) NewLine(sb, indent, level);
			sb.Append('}');
		}
	}

	/// A string, number or boolean. Numbers and booleans keep their text and are written unquoted
	/// until a string is assigned to Value.
	public class JSONData : JSONNode
	{
		string data;
		bool literal;

		public JSONData(string aData) { data = aData ?? ""; }
		internal JSONData(string aData, bool isLiteral) { data = aData; literal = isLiteral; }

		public override string Value
		{
			get { return data; }
			set { data = value ?? ""; literal = false; }
		}

		internal override void Write(StringBuilder sb, int indent, int level)
		{
			if (literal) sb.Append(data);
			else WriteString(sb, data);
		}

		public override bool Equals(object obj)
		{
			if (ReferenceEquals(this, obj)) return true;
			string s = obj as string;
			if (s != null) return data == s;
			JSONData d = obj as JSONData;
			return d != null && d.data == data;
		}

		public override int GetHashCode() { return data.GetHashCode(); }
	}

	public class JSONNull : JSONNode
	{
		public override string Value { get { return "null"; } set { } }
		internal override void Write(StringBuilder sb, int indent, int level) { sb.Append("null"); }
		public override bool Equals(object obj) { return IsNullNode(obj); }
		public override int GetHashCode() { return 0; }
	}

	/// What a missing key or index reads as: equal to null, and made real in its parent as soon as
	/// a value, a member or an element is assigned through it.
	internal class JSONLazyCreator : JSONNode
	{
		readonly JSONNode parent;
		readonly string key;
		JSONNode made;

		internal JSONLazyCreator(JSONNode parent, string key)
		{
			this.parent = parent;
			this.key = key;
		}

		T Make<T>(T node) where T : JSONNode
		{
			if (made != null) return made as T ?? node;
			made = node;
			if (key == null) parent[-1] = node;
			else parent[key] = node;
			return node;
		}

		public override JSONNode this[int aIndex]
		{
			get { return made != null ? made[aIndex] : new JSONLazyCreator(this, null); }
			set { Make(new JSONArray())[aIndex] = value; }
		}

		public override JSONNode this[string aKey]
		{
			get { return made != null ? made[aKey] : new JSONLazyCreator(this, aKey); }
			set { Make(new JSONClass())[aKey] = value; }
		}

		public override string Value
		{
			get { return made != null ? made.Value : ""; }
			set { Make(new JSONData(value)).Value = value; }
		}

		public override JSONArray AsArray { get { return Make(new JSONArray()); } }
		public override JSONClass AsObject { get { return Make(new JSONClass()); } }

		internal override void Write(StringBuilder sb, int indent, int level) { sb.Append("null"); }
		public override bool Equals(object obj) { return IsNullNode(obj); }
		public override int GetHashCode() { return 0; }
	}
}
