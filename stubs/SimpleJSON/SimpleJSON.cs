// Stand-in for the SimpleJSON library (JSON.Parse and JSONNode), reading through System.Text.Json.
using System.Text.Json;

namespace SimpleJSON
{
	public static class JSON
	{
		public static JSONNode Parse(string aJSON)
		{
			using (JsonDocument doc = JsonDocument.Parse(aJSON))
			{
				return new JSONNode(doc.RootElement.Clone());
			}
		}
	}

	/// <summary>
	/// One value of a parsed document. Objects and arrays are indexed by position; objects also by
	/// key. A key or position that is not there gives a missing node: it compares equal to null,
	/// converts to a null string, has a null Value and no children.
	/// </summary>
	public class JSONNode
	{
		readonly JsonElement m_Element;
		readonly bool m_bMissing;

		static readonly JSONNode s_Missing = new JSONNode();

		JSONNode()
		{
			m_bMissing = true;
		}

		internal JSONNode(JsonElement element)
		{
			m_Element = element;
		}

		public int Count
		{
			get
			{
				if (m_bMissing) { return 0; }
				switch (m_Element.ValueKind)
				{
				case JsonValueKind.Array: return m_Element.GetArrayLength();
				case JsonValueKind.Object:
					int iCount = 0;
					foreach (JsonProperty p in m_Element.EnumerateObject()) { iCount++; }
					return iCount;
				default: return 0;
				}
			}
		}

		public JSONNode this[int aIndex]
		{
			get
			{
				if (m_bMissing || aIndex < 0) { return s_Missing; }
				switch (m_Element.ValueKind)
				{
				case JsonValueKind.Array:
					if (aIndex < m_Element.GetArrayLength()) { return new JSONNode(m_Element[aIndex]); }
					return s_Missing;
				case JsonValueKind.Object:
					int i = 0;
					foreach (JsonProperty p in m_Element.EnumerateObject())
					{
						if (i == aIndex) { return new JSONNode(p.Value); }
						i++;
					}
					return s_Missing;
				default:
					return s_Missing;
				}
			}
		}

		public JSONNode this[string aKey]
		{
			get
			{
				if (m_bMissing || aKey == null || m_Element.ValueKind != JsonValueKind.Object) { return s_Missing; }
				// With a repeated key the last one wins, as in a dictionary filled in order.
				JSONNode found = s_Missing;
				foreach (JsonProperty p in m_Element.EnumerateObject())
				{
					if (p.Name == aKey) { found = new JSONNode(p.Value); }
				}
				return found;
			}
		}

		/// <summary>
		/// The text of a string; the number as written for a number; "true"/"false"; "null" for
		/// JSON null; empty for an object or array; null for a missing node.
		/// </summary>
		public string Value
		{
			get
			{
				if (m_bMissing) { return null; }
				switch (m_Element.ValueKind)
				{
				case JsonValueKind.String: return m_Element.GetString();
				case JsonValueKind.Number: return m_Element.GetRawText();
				case JsonValueKind.True: return "true";
				case JsonValueKind.False: return "false";
				case JsonValueKind.Null: return "null";
				default: return string.Empty;
				}
			}
		}

		public override string ToString()
		{
			if (m_bMissing) { return string.Empty; }
			return m_Element.GetRawText();
		}

		public static implicit operator string(JSONNode d)
		{
			return ((object)d == null) ? null : d.Value;
		}

		static bool IsNullLike(object o)
		{
			if (o == null) { return true; }
			JSONNode n = o as JSONNode;
			return n is not null && n.m_bMissing;
		}

		public static bool operator ==(JSONNode a, object b)
		{
			bool aNull = IsNullLike(a);
			bool bNull = IsNullLike(b);
			if (aNull || bNull) { return aNull && bNull; }
			string s = b as string;
			if (s != null) { return a.Value == s; }
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(JSONNode a, object b)
		{
			return !(a == b);
		}

		public override bool Equals(object obj)
		{
			return this == obj;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}
}
