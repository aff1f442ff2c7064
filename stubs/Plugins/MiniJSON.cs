// Stands in for MiniJSON (Calvin Rien's public-domain JSON helper), both the copy in the global
// namespace MiniJSON and the one the Facebook SDK ships as Facebook.MiniJSON. Deserialize hands the
// parsing to System.Text.Json and gives Dictionary<string, object>, List<object>, string, long (whole
// numbers), double, bool and null, or null for text that is not JSON; Serialize writes JSON back.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.Json;

namespace MiniJSON
{
	public static class Json
	{
		public static object Deserialize(string json) { return MiniJsonCore.Deserialize(json); }
		public static string Serialize(object obj) { return MiniJsonCore.Serialize(obj); }
	}
}

namespace Facebook.MiniJSON
{
	public static class Json
	{
		public static object Deserialize(string json) { return MiniJsonCore.Deserialize(json); }
		public static string Serialize(object obj) { return MiniJsonCore.Serialize(obj); }
	}
}

internal static class MiniJsonCore
{
	static readonly JsonDocumentOptions options = new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip };

	internal static object Deserialize(string json)
	{
		if (json == null) return null;
		try
		{
			// System.Text.Json refuses nesting deeper than its default limit of 64 levels by
			// throwing a JsonException, so in this stub such text gives null. MiniJSON's own
			// recursive parser sets no depth limit.
			using (JsonDocument doc = JsonDocument.Parse(json, options))
			{
				return ToObject(doc.RootElement);
			}
		}
		catch (JsonException)
		{
			return null;
		}
	}

	static object ToObject(JsonElement e)
	{
		switch (e.ValueKind)
		{
			case JsonValueKind.Object:
				Dictionary<string, object> table = new Dictionary<string, object>();
				foreach (JsonProperty p in e.EnumerateObject()) table[p.Name] = ToObject(p.Value);
				return table;
			case JsonValueKind.Array:
				List<object> array = new List<object>();
				foreach (JsonElement item in e.EnumerateArray()) array.Add(ToObject(item));
				return array;
			case JsonValueKind.String:
				return e.GetString();
			case JsonValueKind.Number:
				string raw = e.GetRawText();
				long l;
				if (raw.IndexOfAny(new[] { '.', 'e', 'E' }) < 0 && long.TryParse(raw, NumberStyles.Integer, CultureInfo.InvariantCulture, out l)) return l;
				return double.Parse(raw, NumberStyles.Float, CultureInfo.InvariantCulture);
			case JsonValueKind.True:
				return true;
			case JsonValueKind.False:
				return false;
			default:
				return null;
		}
	}

	internal static string Serialize(object obj)
	{
		StringBuilder builder = new StringBuilder();
		Write(builder, obj);
		return builder.ToString();
	}

	static void Write(StringBuilder b, object value)
	{
		string s;
		IList list;
		IDictionary dict;
		if (value == null) b.Append("null");
		else if ((s = value as string) != null) WriteString(b, s);
		else if (value is bool) b.Append((bool)value ? "true" : "false");
		else if ((list = value as IList) != null)
		{
			b.Append('[');
			bool first = true;
			foreach (object item in list)
			{
				if (!first) b.Append(',');
				Write(b, item);
				first = false;
			}
			b.Append(']');
		}
		else if ((dict = value as IDictionary) != null)
		{
			b.Append('{');
			bool first = true;
			foreach (object key in dict.Keys)
			{
				if (!first) b.Append(',');
				WriteString(b, key.ToString());
				b.Append(':');
				Write(b, dict[key]);
				first = false;
			}
			b.Append('}');
		}
		else if (value is char) WriteString(b, new string((char)value, 1));
		else if (value is float) b.Append(((float)value).ToString("R", CultureInfo.InvariantCulture));
		else if (value is int || value is uint || value is long || value is sbyte || value is byte || value is short || value is ushort || value is ulong)
			b.Append(Convert.ToString(value, CultureInfo.InvariantCulture));
		else if (value is double || value is decimal) b.Append(Convert.ToDouble(value).ToString("R", CultureInfo.InvariantCulture));
		else WriteString(b, value.ToString());
	}

	internal static void WriteString(StringBuilder b, string str)
	{
		b.Append('"');
		foreach (char c in str)
		{
			switch (c)
			{
				case '"': b.Append("\\\""); break;
				case '\\': b.Append("\\\\"); break;
				case '\b': b.Append("\\b"); break;
				case '\f': b.Append("\\f"); break;
				case '\n': b.Append("\\n"); break;
				case '\r': b.Append("\\r"); break;
				case '\t': b.Append("\\t"); break;
				default:
					if (c >= 32 && c <= 126) b.Append(c);
					else b.Append("\\u").Append(((int)c).ToString("x4"));
					break;
			}
		}
		b.Append('"');
	}
}
