// Stand-in for MiniJSON in its old Hashtable/ArrayList flavour (as prime31 shipped it) and its MiniJsonExtensions.
// Objects decode to Hashtable, arrays to ArrayList, numbers to double; bad input decodes to null.
// The parsing and the escaping are System.Text.Json's.
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

public static class MiniJSON
{
	public static object jsonDecode(string json)
	{
		if (json == null) return null;
		try
		{
			JsonDocumentOptions options = new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip };
			using (JsonDocument doc = JsonDocument.Parse(json.Trim().TrimStart('\uFEFF'), options))
				return ToObject(doc.RootElement);
		}
		catch (JsonException) { return null; }
		catch (ArgumentException) { return null; }
	}

	static object ToObject(JsonElement e)
	{
		switch (e.ValueKind)
		{
			case JsonValueKind.Object:
				Hashtable table = new Hashtable();
				foreach (JsonProperty p in e.EnumerateObject()) table[p.Name] = ToObject(p.Value);
				return table;
			case JsonValueKind.Array:
				ArrayList list = new ArrayList();
				foreach (JsonElement item in e.EnumerateArray()) list.Add(ToObject(item));
				return list;
			case JsonValueKind.String: return e.GetString();
			case JsonValueKind.Number: return e.GetDouble();
			case JsonValueKind.True: return true;
			case JsonValueKind.False: return false;
			default: return null;
		}
	}

	public static string jsonEncode(object json)
	{
		MemoryStream stream = new MemoryStream();
		using (Utf8JsonWriter writer = new Utf8JsonWriter(stream, new JsonWriterOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
			Write(writer, json);
		return Encoding.UTF8.GetString(stream.ToArray());
	}

	static void Write(Utf8JsonWriter w, object value)
	{
		switch (value)
		{
			case null: w.WriteNullValue(); break;
			case string s: w.WriteStringValue(s); break;
			case char c: w.WriteStringValue(c.ToString()); break;
			case bool b: w.WriteBooleanValue(b); break;
			case float f: if (float.IsFinite(f)) w.WriteNumberValue(f); else w.WriteNullValue(); break;
			case double d: if (double.IsFinite(d)) w.WriteNumberValue(d); else w.WriteNullValue(); break;
			case decimal m: w.WriteNumberValue(m); break;
			case ulong u: w.WriteNumberValue(u); break;
			case sbyte or byte or short or ushort or int or uint or long: w.WriteNumberValue(Convert.ToInt64(value)); break;
			case IDictionary dict:
				w.WriteStartObject();
				foreach (DictionaryEntry entry in dict)
				{
					w.WritePropertyName(entry.Key.ToString());
					Write(w, entry.Value);
				}
				w.WriteEndObject();
				break;
			case IEnumerable items:
				w.WriteStartArray();
				foreach (object item in items) Write(w, item);
				w.WriteEndArray();
				break;
			default: w.WriteStringValue(value.ToString()); break;
		}
	}
}

public static class MiniJsonExtensions
{
	public static string toJson(this Hashtable obj) { return MiniJSON.jsonEncode(obj); }

	public static ArrayList arrayListFromJson(this string json) { return MiniJSON.jsonDecode(json) as ArrayList; }
}
