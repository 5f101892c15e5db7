// Stand-in for the MiniJSON plug-in (Prime31 style): objects decode to Hashtable, arrays to ArrayList, numbers to double; the parsing is Newtonsoft.Json's.
using System.Collections;
using HeadlessUnity;

public class MiniJSON {
	/// <summary>The decoded value, or null when the text is not valid JSON.</summary>
	public static object jsonDecode(string json) {
		try {
			return JsonTree.Parse(json, () => new Hashtable(), true);
		} catch (Newtonsoft.Json.JsonException) {
			return null;
		}
	}

	public static string jsonEncode(object json) {
		return JsonTree.Write(json);
	}
}
