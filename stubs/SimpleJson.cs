// Stands in for the SimpleJson library, handing the parsing to System.Text.Json.
using System.Collections.Generic;
using System.Text.Json;

namespace SimpleJson
{
	/// <summary>
	/// Keys and Values enumerate in document order, since entries are only ever added.
	/// </summary>
	public class JsonObject : Dictionary<string, object>
	{
	}

	public class JsonArray : List<object>
	{
	}

	public static class SimpleJson
	{
		public static object DeserializeObject(string json)
		{
			using (JsonDocument document = JsonDocument.Parse(json))
			{
				return convert(document.RootElement);
			}
		}

		/// <summary>
		/// Whole numbers that fit become long, other numbers double.
		/// </summary>
		private static object convert(JsonElement element)
		{
			switch (element.ValueKind)
			{
			case JsonValueKind.Object:
				JsonObject obj = new JsonObject();
				foreach (JsonProperty property in element.EnumerateObject())
				{
					obj[property.Name] = convert(property.Value);
				}
				return obj;
			case JsonValueKind.Array:
				JsonArray array = new JsonArray();
				foreach (JsonElement item in element.EnumerateArray())
				{
					array.Add(convert(item));
				}
				return array;
			case JsonValueKind.String:
				return element.GetString();
			case JsonValueKind.Number:
				long value;
				if (element.TryGetInt64(out value))
				{
					return value;
				}
				return element.GetDouble();
			case JsonValueKind.True:
				return true;
			case JsonValueKind.False:
				return false;
			default:
				return null;
			}
		}
	}
}
