/*
 * Loads a translation table chosen from the device's system language, then serves looked-up
 * strings and formatted numbers from static state. loadCurrentLocale sets the thousands separator,
 * the decimal separator, isSimbolic and a resource name, then calls loadLocale. loadLocale parses
 * "locales/<name>" as JSON into the locale dictionary and falls back to "en" when the resource is
 * absent or fails to parse. getLiteral triggers this loading when no table is loaded, and
 * formatNumber reads the separators it set.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using fastJSON;

public class LocaleManager
{
	private static Dictionary<string, object> locale;
	private static string mile_separator = ",";
	private static string decimal_separator = ".";
	public static bool isSimbolic = false;
	public static string currentLanguage = string.Empty;
	private static bool localLanguageLoaded = false;
	public static bool isTestMode = false;

	public static void loadCurrentLocale() {

		// The flag is set before any branch runs, so later calls return at once, even when the
		// table is still empty.
		if (localLanguageLoaded) return;

		localLanguageLoaded = true;

		if (Application.systemLanguage == SystemLanguage.English ) {
			// English
			mile_separator = ",";
			decimal_separator = ".";
			isSimbolic = false;
			loadLocale("en");
		} else 
		if (Application.systemLanguage == SystemLanguage.Catalan ) {
			// Catalan
			mile_separator = ".";
			decimal_separator = ",";
			isSimbolic = false;
			loadLocale("ca");
		} else
		if (Application.systemLanguage == SystemLanguage.Spanish ) {
			// Spanish
			mile_separator = ".";
			decimal_separator = ",";
			isSimbolic = false;
			loadLocale("es");
		} else
		if (Application.systemLanguage == SystemLanguage.French ) {
			// French
			mile_separator = ".";
			decimal_separator = ",";
			isSimbolic = false;
			loadLocale("fr");
		} else
		if (Application.systemLanguage == SystemLanguage.Portuguese ) {
			// Portuguese
			mile_separator = ".";
			decimal_separator = ",";
			isSimbolic = false;
			loadLocale("pt");
		} else
		if (Application.systemLanguage == SystemLanguage.Italian ) {
			// Italian
			mile_separator = ".";
			decimal_separator = ",";
			isSimbolic = false;
			loadLocale("it");
		} else
		if (Application.systemLanguage == SystemLanguage.German ) {
			// German
			mile_separator = ".";
			decimal_separator = ",";
			isSimbolic = false;
			loadLocale("de");
		} else
		if (Application.systemLanguage == SystemLanguage.Arabic ) {
			// Arabic
			mile_separator = ".";
			decimal_separator = ",";
			isSimbolic = true;
			loadLocale("ar");
		} else

		// SEE http://developer.android.com/reference/java/util/Locale.html

		#region CHINA
		if (Application.systemLanguage == SystemLanguage.Chinese ) {
			// Chinese
			mile_separator = ".";
			decimal_separator = ",";
			isSimbolic = true;
			string llanguage = "cs";

			// The resource is chosen from the country of java.util.Locale's default: "cn" or "sg"
			// selects "cs", and any other country selects "ct".
			AndroidJavaClass jclass = new AndroidJavaClass("java/util/Locale");
			AndroidJavaObject jlocale = jclass.CallStatic<AndroidJavaObject> ("getDefault");
			string language = jlocale.Call<string>("getLanguage");
			string country = jlocale.Call<string>("getCountry").ToLower();
			// simile to Locale.SIMPLIFIED_CHINESE
			if (country == "cn" || country == "sg") {
				llanguage = "cs";
			} else {
				// to Locale.TRADITIONAL_CHINESE
				llanguage = "ct";
			}
			loadLocale(llanguage);
		} else
		#endregion
		if (Application.systemLanguage == SystemLanguage.Japanese ) {
			// Japanese
			mile_separator = ".";
			decimal_separator = ",";
			isSimbolic = true;
			loadLocale("jp");
		} else
		if (Application.systemLanguage == SystemLanguage.Korean ) {
			// Korean
			mile_separator = ".";
			decimal_separator = ",";
			isSimbolic = true;
			loadLocale("kr");
		} else
		if (Application.systemLanguage == SystemLanguage.Russian ) {
			// Russian
			mile_separator = ".";
			decimal_separator = ",";
			isSimbolic = true;
			loadLocale("ru");
		} else {
			// English
			mile_separator = ".";
			decimal_separator = ",";
			loadLocale("en");
		}
	}

	public static string formatNumber(int number) {
		string[]sp = number.ToString ().Split (".,".ToCharArray ());
		string str="";

		string s1 = sp[0];
		string s2 = "";

		// Digits are walked right to left. Before adding a digit whose distance from the end is a
		// positive multiple of 3, a separator is prepended unless that character is the minus
		// sign. With ",", 1234567 gives "1,234,567" and -123 gives "-123", not "-,123".
		for(int i=s1.Length-1;i>=0;i--) {
			if((s1.Length-i-1)%3==0&&s1.Length-i-1>0) {
				if(s1[i]!='-') s2 = mile_separator + s2;
			}
			s2 = s1[i] + s2;
		}

		str = s2;

		if(sp.Length>1) {
			str += decimal_separator + sp[1];	
		}

		return str;
	}

	public static void loadLocale(string locale_name) {
		bool success = false;
		TextAsset text_asset = (TextAsset)Resources.Load("locales/"+locale_name);
		
		// A missing resource other than "en" is retried as "en". The return keeps this call from
		// parsing the null asset.
		if(text_asset==null&&locale_name!="en"){
			loadLocale("en");
			return;
		}

		Dictionary<string, object> new_locale = (Dictionary<string, object>)JsonParser.JsonDecode (text_asset.text, ref success);
		
		if (success) {
			locale = new_locale;
			currentLanguage = locale_name;
		} else {
			// A failed parse of "en" has no further fallback and leaves the previous table and
			// currentLanguage unchanged.
			if(locale_name!="en"){
				loadLocale("en");
				return;
			}
		}
	}

	/// <summary>
	/// The collection initializer calls Add, so passing the same label twice throws
	/// ArgumentException.
	/// </summary>
	public static string getLiteral(string key, string lab1, string val1) {
		return getLiteral(key, new Dictionary<string, string>() {
			{lab1, val1}
		});
	}

	public static string getLiteral(string key, string lab1, string val1, string lab2, string val2) {
		return getLiteral(key, new Dictionary<string, string>() {
			{lab1, val1},
			{lab2, val2}
		});
	}

	public static string getLiteral(string key, string lab1, string val1, string lab2, string val2, string lab3, string val3) {
		return getLiteral(key, new Dictionary<string, string>() {
			{lab1, val1},
			{lab2, val2},
			{lab3, val3}
		});
	}

	public static string getLiteral(string key) {
		return getLiteral(key, null);
	}

	public static string getLiteral(string key, Dictionary<string, string> labels) {
		if (locale == null || locale.Count<1) loadCurrentLocale();

		// An unknown or null key is returned as the text itself, so callers get the key back
		// instead of an error.
		if (locale == null || key == null || !locale.ContainsKey(key)) {

			if (isTestMode) {
				Debug.Log("Missing text: "+key);
			}

			return key;
		} else {

			string value = locale[key].ToString();

			if(value==null){
				value = key;
				if (isTestMode) {
					Debug.Log("Missing text: "+key);
				}
			}

			// Each "[label]" is replaced with its value, so "Score: [pts]" with pts set to "42"
			// becomes "Score: 42".
			if (labels != null) {
				foreach (string label in labels.Keys) {
					value = value.Replace("[" + label + "]", labels[label]);
				}
			}
			return value;
		}
	}

}
