// Replacement for the SmartFoxServer 2X client's Sfs2X.Entities.Data: typed objects and arrays, sent as type-tagged JSON.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace Sfs2X.Entities.Data
{
	/// <summary>
	/// Holds only bool, int, long and string values, their arrays, objects and object arrays; the
	/// real ISFSObject also has byte, short, float, double and null types, plus GetKeys and IsNull.
	/// </summary>
	public interface ISFSObject
	{
		bool ContainsKey(string key);
		bool GetBool(string key);
		int GetInt(string key);
		long GetLong(string key);
		string GetUtfString(string key);
		bool[] GetBoolArray(string key);
		int[] GetIntArray(string key);
		long[] GetLongArray(string key);
		string[] GetUtfStringArray(string key);
		ISFSObject GetSFSObject(string key);
		ISFSArray GetSFSArray(string key);
		void PutBool(string key, bool val);
		void PutInt(string key, int val);
		void PutLong(string key, long val);
		void PutUtfString(string key, string val);
		void PutBoolArray(string key, bool[] val);
		void PutIntArray(string key, int[] val);
		void PutLongArray(string key, long[] val);
		void PutUtfStringArray(string key, string[] val);
		void PutSFSObject(string key, ISFSObject val);
		void PutSFSArray(string key, ISFSArray val);
	}

	/// <summary>
	/// Elements can only be objects here; the real ISFSArray also adds and reads ints, strings and
	/// other typed elements by index.
	/// </summary>
	public interface ISFSArray
	{
		int Count { get; }
		int Size();
		ISFSObject GetSFSObject(int index);
		void AddSFSObject(ISFSObject val);
	}

	public class SFSObject : ISFSObject
	{
		internal readonly Dictionary<string, object> Data = new Dictionary<string, object>();

		object Get(string key)
		{
			object val;
			Data.TryGetValue(key, out val);
			return val;
		}

		public bool ContainsKey(string key) { return Data.ContainsKey(key); }
		public bool GetBool(string key) { object v = Get(key); return v != null && (bool)v; }
		public int GetInt(string key) { object v = Get(key); return v == null ? 0 : Convert.ToInt32(v); }
		public long GetLong(string key) { object v = Get(key); return v == null ? 0 : Convert.ToInt64(v); }
		public string GetUtfString(string key) { return (string)Get(key); }
		public bool[] GetBoolArray(string key) { return (bool[])Get(key); }
		public int[] GetIntArray(string key) { return (int[])Get(key); }
		public long[] GetLongArray(string key) { return (long[])Get(key); }
		public string[] GetUtfStringArray(string key) { return (string[])Get(key); }
		public ISFSObject GetSFSObject(string key) { return (ISFSObject)Get(key); }
		public ISFSArray GetSFSArray(string key) { return (ISFSArray)Get(key); }
		public void PutBool(string key, bool val) { Data[key] = val; }
		public void PutInt(string key, int val) { Data[key] = val; }
		public void PutLong(string key, long val) { Data[key] = val; }
		public void PutUtfString(string key, string val) { Data[key] = val; }
		public void PutBoolArray(string key, bool[] val) { Data[key] = val; }
		public void PutIntArray(string key, int[] val) { Data[key] = val; }
		public void PutLongArray(string key, long[] val) { Data[key] = val; }
		public void PutUtfStringArray(string key, string[] val) { Data[key] = val; }
		public void PutSFSObject(string key, ISFSObject val) { Data[key] = val; }
		public void PutSFSArray(string key, ISFSArray val) { Data[key] = val; }

		public override string ToString()
		{
			return SFSWire.Write(this);
		}
	}

	public class SFSArray : ISFSArray
	{
		internal readonly List<object> Data = new List<object>();

		public int Count { get { return Data.Count; } }
		public int Size() { return Data.Count; }
		public ISFSObject GetSFSObject(int index) { return (ISFSObject)Data[index]; }
		public void AddSFSObject(ISFSObject val) { Data.Add(val); }
	}

	/// <summary>
	/// The wire form: an object is {"key":[tag,value],…}, an array is [[tag,value],…]; tags b i l s ba ia la sa o a
	/// keep every value's type.
	/// </summary>
	internal static class SFSWire
	{
		/// <summary>
		/// Encodes as JSON text, where the real client serializes SFSObjects to a binary format.
		/// </summary>
		public static string Write(ISFSObject obj)
		{
			using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
			{
				using (Utf8JsonWriter w = new Utf8JsonWriter(ms))
				{
					WriteObject(w, obj);
				}
				return System.Text.Encoding.UTF8.GetString(ms.ToArray());
			}
		}

		public static void WriteObject(Utf8JsonWriter w, ISFSObject obj)
		{
			w.WriteStartObject();
			foreach (KeyValuePair<string, object> kv in ((SFSObject)obj).Data)
			{
				w.WritePropertyName(kv.Key);
				WriteValue(w, kv.Value);
			}
			w.WriteEndObject();
		}

		static void WriteValue(Utf8JsonWriter w, object v)
		{
			w.WriteStartArray();
			switch (v)
			{
				case bool b: w.WriteStringValue("b"); w.WriteBooleanValue(b); break;
				case int i: w.WriteStringValue("i"); w.WriteNumberValue(i); break;
				case long l: w.WriteStringValue("l"); w.WriteNumberValue(l); break;
				case string s: w.WriteStringValue("s"); w.WriteStringValue(s); break;
				case bool[] ba: w.WriteStringValue("ba"); w.WriteStartArray(); foreach (bool x in ba) w.WriteBooleanValue(x); w.WriteEndArray(); break;
				case int[] ia: w.WriteStringValue("ia"); w.WriteStartArray(); foreach (int x in ia) w.WriteNumberValue(x); w.WriteEndArray(); break;
				case long[] la: w.WriteStringValue("la"); w.WriteStartArray(); foreach (long x in la) w.WriteNumberValue(x); w.WriteEndArray(); break;
				case string[] sa: w.WriteStringValue("sa"); w.WriteStartArray(); foreach (string x in sa) w.WriteStringValue(x); w.WriteEndArray(); break;
				case ISFSObject o: w.WriteStringValue("o"); WriteObject(w, o); break;
				case SFSArray a: w.WriteStringValue("a"); w.WriteStartArray(); foreach (object x in a.Data) WriteValue(w, x); w.WriteEndArray(); break;
				default: w.WriteStringValue("s"); w.WriteNullValue(); break;
			}
			w.WriteEndArray();
		}

		public static SFSObject ReadObject(JsonElement e)
		{
			SFSObject obj = new SFSObject();
			foreach (JsonProperty p in e.EnumerateObject())
			{
				obj.Data[p.Name] = ReadValue(p.Value);
			}
			return obj;
		}

		static object ReadValue(JsonElement pair)
		{
			string tag = pair[0].GetString();
			JsonElement v = pair[1];
			switch (tag)
			{
				case "b": return v.GetBoolean();
				case "i": return v.GetInt32();
				case "l": return v.GetInt64();
				case "s": return v.ValueKind == JsonValueKind.Null ? null : v.GetString();
				case "ba": return v.EnumerateArray().Select(x => x.GetBoolean()).ToArray();
				case "ia": return v.EnumerateArray().Select(x => x.GetInt32()).ToArray();
				case "la": return v.EnumerateArray().Select(x => x.GetInt64()).ToArray();
				case "sa": return v.EnumerateArray().Select(x => x.GetString()).ToArray();
				case "o": return ReadObject(v);
				case "a":
					SFSArray a = new SFSArray();
					foreach (JsonElement x in v.EnumerateArray())
					{
						a.Data.Add(ReadValue(x));
					}
					return a;
				default: throw new FormatException("Unknown SFS type tag " + tag);
			}
		}
	}
}
