using System.Net;

public static class SocialUtil {

	/// <summary>
	/// Turns HTML entities in names from the Graph API back into text, e.g. "Jos&eacute;" gives "José".
	/// </summary>
	public static string DecodeHtmlChars(string text) {
		return text == null ? null : WebUtility.HtmlDecode(text);
	}
}
