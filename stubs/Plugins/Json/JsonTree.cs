// Shared by the MiniJSON and fastJSON stand-ins: turns Newtonsoft.Json's parse tree into plain collections.
using System;
using System.Collections;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace HeadlessUnity {

	internal static class JsonTree {
		/// <summary>Parses JSON text; objects and arrays are made by the factories given, integers kept as long or turned into double.</summary>
		internal static object Parse(string json, Func<IDictionary> newObject, bool integersAsDouble) {
			JToken token;
			using (JsonTextReader reader = new JsonTextReader(new System.IO.StringReader(json)) { DateParseHandling = DateParseHandling.None, FloatParseHandling = FloatParseHandling.Double }) {
				token = JToken.ReadFrom(reader);
				while (reader.Read()) if (reader.TokenType != JsonToken.Comment) throw new JsonReaderException("Additional text after the JSON value.");
			}
			return Convert(token, newObject, integersAsDouble);
		}

		static object Convert(JToken t, Func<IDictionary> newObject, bool integersAsDouble) {
			switch (t.Type) {
				case JTokenType.Object:
					IDictionary d = newObject();
					foreach (JProperty p in ((JObject)t).Properties()) d[p.Name] = Convert(p.Value, newObject, integersAsDouble);
					return d;
				case JTokenType.Array:
					ArrayList list = new ArrayList();
					foreach (JToken e in (JArray)t) list.Add(Convert(e, newObject, integersAsDouble));
					return list;
				case JTokenType.Integer:
					return integersAsDouble ? (object)System.Convert.ToDouble(((JValue)t).Value) : System.Convert.ToInt64(((JValue)t).Value);
				case JTokenType.Null:
				case JTokenType.Undefined:
					return null;
				default:
					return ((JValue)t).Value;
			}
		}

		/// <summary>Writes plain collections (dictionaries, lists, strings, numbers, booleans) as JSON.</summary>
		internal static string Write(object value) {
			return JsonConvert.SerializeObject(value, Formatting.None);
		}
	}
}
