// Stand-in for fastJSON's JsonParser (plug-in): objects decode to Dictionary<string,object>, arrays to ArrayList; the parsing is Newtonsoft.Json's.
using System.Collections.Generic;
using HeadlessUnity;

namespace fastJSON {

	public class JsonParser {
		/// <summary>The decoded value; success tells whether the text parsed.</summary>
		public static object JsonDecode(string json, ref bool success) {
			try {
				object value = JsonTree.Parse(json, () => new Dictionary<string, object>(), false);
				success = true;
				return value;
			} catch (Newtonsoft.Json.JsonException) {
				success = false;
				return null;
			}
		}

		public static object JsonDecode(string json) {
			bool success = true;
			return JsonDecode(json, ref success);
		}
	}
}
