// Stand-in for SimpleJSON: plain, written from its callers. Not the plug-in.
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.Json;

namespace SimpleJSON
{
	public static class JSON
	{
		public static JSONNode Parse(string aJSON)
		{
			if (string.IsNullOrWhiteSpace(aJSON)) return null;
			JsonDocumentOptions options = new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip };
			using (JsonDocument doc = JsonDocument.Parse(aJSON, options)) return From(doc.RootElement);
		}

		private static JSONNode From(JsonElement e)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.Object:
					JSONClass obj = new JSONClass();
					foreach (JsonProperty p in e.EnumerateObject()) obj[p.Name] = From(p.Value);
					return obj;
				case JsonValueKind.Array:
					JSONArray arr = new JSONArray();
					foreach (JsonElement item in e.EnumerateArray()) arr.Add(From(item));
					return arr;
				case JsonValueKind.String: return new JSONData(e.GetString(), JSONData.Kind.String);
				case JsonValueKind.Number: return new JSONData(e.GetRawText(), JSONData.Kind.Number);
				case JsonValueKind.True: return new JSONData("true", JSONData.Kind.Bool);
				case JsonValueKind.False: return new JSONData("false", JSONData.Kind.Bool);
				default: return new JSONData(null, JSONData.Kind.Null);
			}
		}
	}

	// A JSON value. Reading a missing key gives a placeholder that equals null and reads as "" / 0 / false;
	// writing through it creates the key.
	public class JSONNode
	{
		internal static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

		public virtual JSONNode this[string aKey] { get { return new JSONLazy(this, aKey); } set { } }
		public virtual JSONNode this[int aIndex] { get { return new JSONLazy(this, null); } }
		public virtual string Value { get { return ""; } set { } }
		public virtual int Count { get { return 0; } }
		public virtual IEnumerable<JSONNode> Children { get { yield break; } }
		/// <summary>
		/// A node that is not an array gives a new, detached empty array here. SimpleJSON gives
		/// null for such a node.
		/// </summary>
		public virtual JSONArray AsArray { get { return new JSONArray(); } }
		internal virtual bool IsNull { get { return false; } }

		public virtual void Add(string aKey, JSONNode aItem) { }
		public void Add(JSONNode aItem) { Add("", aItem); }
		internal virtual void SetData(string data, JSONData.Kind kind) { }
		// Puts a child under key (null key: appended); used when a placeholder is written through.
		internal virtual void SetChild(string key, JSONNode node) { if (key == null) Add("", node); else this[key] = node; }

		public IEnumerator<JSONNode> GetEnumerator() { return Children.GetEnumerator(); }

		/// <summary>
		/// Here AsInt only parses Value, so on a missing key it gives 0 and adds nothing.
		/// SimpleJSON's placeholder stores a 0 under the key when AsInt is read.
		/// </summary>
		public int AsInt
		{
			get
			{
				int i; double d;
				if (int.TryParse(Value, NumberStyles.Integer, Inv, out i)) return i;
				return double.TryParse(Value, NumberStyles.Float, Inv, out d) ? (int)d : 0;
			}
			set { SetData(value.ToString(Inv), JSONData.Kind.Number); }
		}

		public bool AsBool
		{
			// Here text that is not true or false falls back to the number, so "0" and "" read
			// false. SimpleJSON gives true for any non-empty Value that is not a bool word.
			get { bool b; return bool.TryParse(Value, out b) ? b : AsInt != 0; }
			set { SetData(value ? "true" : "false", JSONData.Kind.Bool); }
		}

		public static implicit operator JSONNode(string s) { return new JSONData(s, s == null ? JSONData.Kind.Null : JSONData.Kind.String); }

		public static bool operator ==(JSONNode a, object b)
		{
			bool aNull = (object)a == null || a.IsNull;
			if (b == null) return aNull;
			if (b is JSONNode) return ReferenceEquals(a, b) || (aNull && ((JSONNode)b).IsNull);
			if (b is string) return !aNull && a.Value == (string)b;
			return false;
		}

		public static bool operator !=(JSONNode a, object b) { return !(a == b); }

		public override bool Equals(object obj) { return this == obj; }
		public override int GetHashCode() { return base.GetHashCode(); }

		internal static string Quote(string s)
		{
			StringBuilder sb = new StringBuilder("\"");
			foreach (char c in s)
			{
				switch (c)
				{
					case '"': sb.Append("\\\""); break;
					case '\\': sb.Append("\\\\"); break;
					case '\n': sb.Append("\\n"); break;
					case '\r': sb.Append("\\r"); break;
					case '\t': sb.Append("\\t"); break;
					default:
						if (c < ' ') sb.Append("\\u").Append(((int)c).ToString("x4")); else sb.Append(c);
						break;
				}
			}
			return sb.Append('"').ToString();
		}
	}

	public class JSONData : JSONNode
	{
		public enum Kind { String, Number, Bool, Null }

		private string data;
		private Kind kind;

		public JSONData(string aData) : this(aData, Kind.String) { }

		internal JSONData(string aData, Kind aKind) { data = aData ?? ""; kind = aKind; }

		public override string Value { get { return data; } set { SetData(value, value == null ? Kind.Null : Kind.String); } }
		internal override bool IsNull { get { return kind == Kind.Null; } }
		internal override void SetData(string aData, Kind aKind) { data = aData ?? ""; kind = aKind; }

		/// <summary>
		/// Here only strings are quoted, so 3 is written as 3 and true as true. SimpleJSON's
		/// JSONData writes every value as a quoted string.
		/// </summary>
		public override string ToString()
		{
			switch (kind)
			{
				case Kind.String: return Quote(data);
				case Kind.Null: return "null";
				default: return data;
			}
		}
	}

	public class JSONArray : JSONNode
	{
		private readonly List<JSONNode> list = new List<JSONNode>();

		public override JSONNode this[int aIndex]
		{
			get { return aIndex >= 0 && aIndex < list.Count ? list[aIndex] : new JSONLazy(this, null); }
		}

		public override JSONNode this[string aKey] { get { return new JSONLazy(this, null); } set { Add(value); } }
		public override int Count { get { return list.Count; } }
		public override IEnumerable<JSONNode> Children { get { return list.ToArray(); } }
		public override JSONArray AsArray { get { return this; } }

		public override void Add(string aKey, JSONNode aItem) { list.Add(aItem ?? new JSONData(null, JSONData.Kind.Null)); }

		public override string ToString()
		{
			List<string> items = new List<string>();
			foreach (JSONNode n in list) items.Add(n.ToString());
			return "[" + string.Join(",", items) + "]";
		}
	}

	public class JSONClass : JSONNode
	{
		private readonly List<string> keys = new List<string>();
		private readonly Dictionary<string, JSONNode> values = new Dictionary<string, JSONNode>();

		public override JSONNode this[string aKey]
		{
			get { JSONNode n; return aKey != null && values.TryGetValue(aKey, out n) ? n : new JSONLazy(this, aKey); }
			set
			{
				if (!values.ContainsKey(aKey)) keys.Add(aKey);
				values[aKey] = value ?? new JSONData(null, JSONData.Kind.Null);
			}
		}

		public override JSONNode this[int aIndex]
		{
			get { return aIndex >= 0 && aIndex < keys.Count ? values[keys[aIndex]] : new JSONLazy(this, null); }
		}

		public override int Count { get { return keys.Count; } }
		public override IEnumerable<JSONNode> Children { get { List<JSONNode> c = new List<JSONNode>(); foreach (string k in keys) c.Add(values[k]); return c; } }

		public override void Add(string aKey, JSONNode aItem) { this[string.IsNullOrEmpty(aKey) ? System.Guid.NewGuid().ToString() : aKey] = aItem; }

		public override string ToString()
		{
			List<string> items = new List<string>();
			foreach (string k in keys) items.Add(Quote(k) + ":" + values[k].ToString());
			return "{" + string.Join(",", items) + "}";
		}
	}

	// The placeholder for a missing key (or index). The first write makes it real: a node of the needed
	// kind is put into the parent (making the parent real first if it is a placeholder too).
	internal class JSONLazy : JSONNode
	{
		private readonly JSONNode parent;
		private readonly string key;
		private JSONNode real;
		private bool made { get { return (object)real != null; } }

		internal JSONLazy(JSONNode parent, string key) { this.parent = parent; this.key = key; }

		private JSONNode Real(JSONNode node)
		{
			if (!made)
			{
				real = node;
				parent.SetChild(key, node);
			}
			return real;
		}

		public override JSONNode this[string aKey]
		{
			get { return made ? real[aKey] : new JSONLazy(this, aKey); }
			set { Real(new JSONClass())[aKey] = value; }
		}

		public override JSONNode this[int aIndex]
		{
			get { return made ? real[aIndex] : new JSONLazy(this, null); }
		}

		public override string Value { get { return made ? real.Value : ""; } set { Real(new JSONData("")).Value = value; } }
		public override int Count { get { return made ? real.Count : 0; } }
		public override IEnumerable<JSONNode> Children { get { return made ? real.Children : new JSONNode[0]; } }
		/// <summary>
		/// An unwritten placeholder gives a detached empty array here, so adding to it creates no
		/// key. SimpleJSON's placeholder puts a new array under the key when AsArray is read.
		/// </summary>
		public override JSONArray AsArray { get { return made ? real.AsArray : new JSONArray(); } }
		internal override bool IsNull { get { return !made || real.IsNull; } }

		public override void Add(string aKey, JSONNode aItem) { Real(string.IsNullOrEmpty(aKey) ? (JSONNode)new JSONArray() : new JSONClass()).Add(aKey, aItem); }
		internal override void SetData(string data, JSONData.Kind kind) { Real(new JSONData("")).SetData(data, kind); }
		internal override void SetChild(string k, JSONNode node) { Real(k == null ? (JSONNode)new JSONArray() : new JSONClass()).SetChild(k, node); }

		public override string ToString() { return made ? real.ToString() : ""; }
	}
}
