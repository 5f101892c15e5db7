using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// Talks to the game server: posts forms (ServerData, promo codes) and downloads pictures. Lives on
/// God's child "connection"; the requests run as coroutines of this component.
/// </summary>
public class Connection : MonoBehaviour {

	public delegate void GeneralCallback(string data, bool success);
	public delegate void ImageCallback(Texture2D texture, bool success);

	/// <summary>
	/// Base address of the server scripts (get.php, set.php, multi.php, consume_promocode.php,
	/// web/index.php), always ending in "/". Taken from GAME_SERVER_URL.
	/// </summary>
	public static string swipe2Url = getServerUrl();

	private static string getServerUrl() {
		string url = System.Environment.GetEnvironmentVariable("GAME_SERVER_URL");
		if (string.IsNullOrEmpty(url)) {
			url = "http://127.0.0.1:8085/";
		}
		return url.EndsWith("/") ? url : url + "/";
	}

	/// <summary>
	/// Posts the fields as a form. The callback, which may be null, gets (text, true) on success and
	/// ("", false) on failure, so callers that parse the text whatever the outcome (God.callBackInit)
	/// get nothing rather than an error message. A null field value is sent as an empty string.
	/// </summary>
	public void postUrl(string url, Dictionary<string, string> fields, GeneralCallback callback) {
		StartCoroutine(post(url, fields, callback));
	}

	private IEnumerator post(string url, Dictionary<string, string> fields, GeneralCallback callback) {
		WWWForm form = new WWWForm();
		if (fields != null) {
			foreach (KeyValuePair<string, string> field in fields) {
				form.AddField(field.Key, field.Value != null ? field.Value : string.Empty);
			}
		}
		WWW www = new WWW(url, form);
		yield return www;

		if (callback != null) {
			if (string.IsNullOrEmpty(www.error)) {
				callback(www.text, true);
			} else {
				Debug.Log("Connection error " + url + ": " + www.error);
				callback(string.Empty, false);
			}
		}
	}

	/// <summary>
	/// Gives the picture at url, from God.images when it has it, else downloaded and then kept
	/// there. The callback gets (null, false) when there is no picture.
	/// </summary>
	public void fetchImage(string url, ImageCallback callback) {
		if (string.IsNullOrEmpty(url)) {
			if (callback != null) {
				callback(null, false);
			}
			return;
		}
		if (God.images != null && God.images.has(url)) {
			Texture2D cached = God.images.get(url);
			if (callback != null) {
				callback(cached, cached != null);
			}
			return;
		}
		StartCoroutine(fetch(url, callback));
	}

	private IEnumerator fetch(string url, ImageCallback callback) {
		WWW www = new WWW(url);
		yield return www;

		Texture2D texture = null;
		if (string.IsNullOrEmpty(www.error)) {
			texture = www.texture;
			if (texture != null && God.images != null) {
				God.images.set(url, texture);
			}
		}
		if (callback != null) {
			callback(texture, texture != null);
		}
	}

	/// <summary>
	/// MD5 of the UTF-8 bytes as 32 lower-case hex digits, like PHP's md5(), e.g. "" gives
	/// "d41d8cd98f00b204e9800998ecf8427e".
	/// </summary>
	public static string Md5Sum(string strToEncrypt) {
		byte[] bytes = new UTF8Encoding().GetBytes(strToEncrypt != null ? strToEncrypt : string.Empty);
		byte[] hashBytes;
		using (MD5 md5 = MD5.Create()) {
			hashBytes = md5.ComputeHash(bytes);
		}
		StringBuilder hashString = new StringBuilder(32);
		for (int i = 0; i < hashBytes.Length; i++) {
			hashString.Append(hashBytes[i].ToString("x2"));
		}
		return hashString.ToString();
	}
}
