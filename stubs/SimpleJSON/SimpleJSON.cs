// Stand-in for SimpleJSON (Bunny83): JSON.Parse and JSONNode over System.Text.Json; a missing key or index gives an empty node that converts to null.
using System.Linq;
using System.Text.Json;

namespace SimpleJSON
{
	public static class JSON
	{
		public static JSONNode Parse(string aJSON) => new JSONNode(JsonDocument.Parse(aJSON).RootElement.Clone());
	}

	public class JSONNode
	{
		readonly JsonElement? e;
		internal JSONNode(JsonElement? e) { this.e = e; }

		JsonValueKind Kind => e?.ValueKind ?? JsonValueKind.Undefined;

		public JSONNode this[string aKey] => new JSONNode(Kind == JsonValueKind.Object && e.Value.TryGetProperty(aKey, out JsonElement v) ? v : null);
		public JSONNode this[int aIndex] => new JSONNode(Kind == JsonValueKind.Array && aIndex >= 0 && aIndex < Count ? e.Value[aIndex] : null);

		public int Count => Kind == JsonValueKind.Array ? e.Value.GetArrayLength() : Kind == JsonValueKind.Object ? e.Value.EnumerateObject().Count() : 0;
		public string Value => e == null ? "" : Kind == JsonValueKind.String ? e.Value.GetString() : e.Value.GetRawText();

		public static implicit operator string(JSONNode d) => d?.e == null ? null : d.Value;
		public override string ToString() => e?.GetRawText() ?? "";
	}
}
