using System;
using System.Text;
using System.Security.Cryptography;

/// <summary>
/// Cifrado de los textos guardados y suma de control de los datos incluidos.
/// Encrypt is deterministic (the same text and key give the same cipher), because its output also
/// names the PlayerPrefs keys; the cipher is Base64 and never shorter than 20 characters.
/// </summary>
public class EncDec {

	public static string Encrypt(string text, string key) {
		byte[] iv = MD5.HashData(Encoding.UTF8.GetBytes(key + "\n" + text));
		using (Aes aes = Aes.Create()) {
			aes.Key = MD5.HashData(Encoding.UTF8.GetBytes(key));
			byte[] cipher = aes.EncryptCbc(Encoding.UTF8.GetBytes(text), iv);
			byte[] all = new byte[iv.Length + cipher.Length];
			iv.CopyTo(all, 0);
			cipher.CopyTo(all, iv.Length);
			return Convert.ToBase64String(all);
		}
	}

	/// <summary>
	/// Inverse of Encrypt; a text that is not a cipher of this key gives an empty string.
	/// </summary>
	public static string Decrypt(string cipher, string key) {
		try {
			byte[] all = Convert.FromBase64String(cipher);
			using (Aes aes = Aes.Create()) {
				aes.Key = MD5.HashData(Encoding.UTF8.GetBytes(key));
				byte[] plain = aes.DecryptCbc(new ReadOnlySpan<byte>(all, 16, all.Length - 16), new ReadOnlySpan<byte>(all, 0, 16));
				return Encoding.UTF8.GetString(plain);
			}
		} catch (Exception) {
			return string.Empty;
		}
	}

	/// <summary>
	/// MD5 of the text as 32 upper-case hex digits.
	/// </summary>
	public static string CheckSum(string text) {
		return Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(text)));
	}
}
