/*
 * Stores values in PlayerPrefs with both the key name and the value passed through EncDec.Encrypt
 * under one static key. Ints and bools go through the string methods as text.
 */
using UnityEngine;

public class PlayerPrefsEncrypted
{
	private static string encryption_key = "ENCRYPTION_KEY_PLACEHOLDER";

	public static string GetString(string keyenc, string default_value) {
		string key = EncDec.Encrypt(keyenc, encryption_key);

		if (!PlayerPrefs.HasKey (key)) {
			return default_value;
		}
		string enc_value = PlayerPrefs.GetString(key, default_value);
		// A stored value equal to the default is returned without decrypting.
		if (enc_value == default_value) {
			return enc_value;
		}
		return EncDec.Decrypt(enc_value, encryption_key);
	}

	public static void SetString(string keyenc, string value) {
		string key = EncDec.Encrypt(keyenc, encryption_key);
		PlayerPrefs.SetString(key, EncDec.Encrypt(value, encryption_key));
	}

	public static int GetInt(string key, int default_value) {
		return int.Parse(GetString(key, string.Empty + default_value));
	}

	public static void SetInt(string key, int value) {
		SetString(key, string.Empty+value);
	}

	public static bool GetBool(string key, bool default_value) {
		string val = GetString(key, string.Empty + (default_value?1:0));
		// Only the first character decides the result. SetBool writes a 0 or 1 followed by six
		// random digits, so repeated writes of the same value store different text.
		if (val.Substring (0, 1) == "1") {
			return true;
		}
		return false;
	}
	public static void SetBool(string key, bool value) {
		SetString(key, string.Empty+(value?1:0)+string.Empty+Random.Range(100000,999999));
	}
}
