/*
 * Persists game state as JSON. SaveState serializes an object with Json.NET and stores it under a
 * key through PlayerPrefsEncrypted, and LoadState reads that key back and deserializes it to the
 * requested type. The other loaders take JSON from a caller's string or from a Resources text
 * asset, and the asset path can be guarded by a checksum. Each loader treats the exact empty
 * string as no data and returns the type's default, which is null for classes. Static helpers
 * convert Unix seconds and coerce loosely typed values.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System;
using System.Security.Cryptography;

using Newtonsoft.Json;

/// <summary>
/// Esta clase gestiona la carga y el salvado del gamestate
/// </summary>
public class GameStates  {
	/// <summary>
	/// UTC start of Unix time; formatTime and toTime count whole seconds from it.
	/// </summary>
	public static readonly DateTime UnixEpoch
		= new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
	

	/// <summary>
	/// Adds x seconds to the epoch in UTC, so 86400 gives one day after it.
	/// </summary>
	public static DateTime formatTime (long x){
		return UnixEpoch.AddSeconds(x);
	}
	
	public static long toTime (DateTime x){


		// Subtract does not convert between Kinds, so the result is Unix seconds only for a UTC
		// input. The cast truncates, so 90.9 seconds becomes 90.
		return (long)x.Subtract(UnixEpoch).TotalSeconds;
	}

		
	/// <summary>
	/// The path is relative to a Resources folder and has no extension. A missing asset, or one
	/// that is not a TextAsset, yields an empty string rather than null, and the loaders below read
	/// that as no data.
	/// </summary>
	public static string GetTextFile(string file_path) {
		string json_string = string.Empty;
		TextAsset data_file  = Resources.Load(file_path) as TextAsset;
		if(data_file != null)
		{
			json_string = data_file.text;
		}
		return json_string;
	}

	
	/// <summary>
	/// LoadState must use the same key to read the value back.
	/// </summary>
	public void SaveState(string nomVariable , object classe){
		String jsonString = GetJsonFromClass(classe);
		PlayerPrefsEncrypted.SetString(nomVariable, jsonString);
	}

	/// <summary>
	/// Null or empty input yields null, not an empty dictionary.
	/// </summary>
	public static System.Collections.Generic.Dictionary<string,ProfileData> ParseFriends(String json){
		if (string.IsNullOrEmpty(json)) {
			return null;
		}
		return JsonConvert.DeserializeObject<System.Collections.Generic.Dictionary<string, ProfileData>>(json);
	}
	
	public void DebugState(string nomVariable , object classe){
		String jsonString = GetJsonFromClass(classe);
		Debug.Log( jsonString );
	}

	/// <summary>
	/// Parses JSON supplied by the caller. Only the exact empty string short-circuits to default.
	/// </summary>
	public Tipus LoadStateFromJson<Tipus>(String json){
		
		if (json == string.Empty) {
			return default(Tipus);
		}
		
		Tipus returnValue = JsonConvert.DeserializeObject <Tipus>(json , 
		                                                          new JsonSerializerSettings ()   //Ignore Missing Members in the new Class Structure
		                                                          ); 
		return returnValue;
		
	}

	public Tipus LoadStateFromResources<Tipus>(String path , string checksum){

		string json = GameStates.GetTextFile(path);
		
		if (json == string.Empty) {
			return default(Tipus);
		}

		// A null checksum skips verification. Otherwise the first 20 characters of EncDec.Encrypt
		// over the whole text must equal it, and on a mismatch both values are logged and nothing
		// is parsed.
		if (checksum != null) {
			string ncs = EncDec.Encrypt(json, "CHECKSUM_KEY_PLACEHOLDER").Substring(0, 20);
			if (ncs != checksum) {
				Debug.LogError(path + " checksum protection failed: " + checksum + " " + ncs);
				return default(Tipus);
			}
		}

		Tipus returnValue = JsonConvert.DeserializeObject <Tipus>(json , 
		                                                          new JsonSerializerSettings ()   //Ignore Missing Members in the new Class Structure
		                                                          ); 
		return returnValue;

	}

	public Tipus LoadState<Tipus>(String nomVariable ){

		// A missing key returns the empty-string default, which maps to default(Tipus).
		String json = PlayerPrefsEncrypted.GetString(nomVariable,string.Empty);

		if (json == string.Empty) {
			return default(Tipus);
		}

		Tipus returnValue = JsonConvert.DeserializeObject <Tipus>(json , 
		                                                          new JsonSerializerSettings ()   //Ignore Missing Members in the new Class Structure
		                                                          ); 
		return returnValue;

	}

	/// <summary>
	/// Produces compact single-line JSON, the form that SaveState stores and DebugState logs.
	/// </summary>
	public String GetJsonFromClass (System.Object c){
		String json = string.Empty;
		json = JsonConvert.SerializeObject(c , Formatting.None ,
		                                   new JsonSerializerSettings ()  //Ignore Missing Members in the new Class Structure
		                                   );
		return json;				
	}

	/// <summary>
	/// Coerces a boxed value to the type named by desired, compared case-insensitively. Numeric
	/// casts truncate toward zero, so 3.9 asked for as int gives 3. Numeric strings are trimmed and
	/// then parsed, and they throw on bad text. Bool strings are parsed untrimmed. Null data, an
	/// unknown name, or a source type not handled for that target returns null.
	/// </summary>
	public static object parseShitData(object data , string desired){
		if (data == null) {
			return null;
		}
		if (desired.ToLower () == "int" || desired.ToLower () == "integer") {
			if (data.GetType () == typeof(double)) {
				return (int)((double)(data));
			} else if (data.GetType () == typeof(int)) {
				return (int)(data);
			} else if (data.GetType () == typeof(long)) {
				return (int)((long)(data));
			} else if (data.GetType () == typeof(float)) {
				return (int)((float)(data));
			} else if (data.GetType () == typeof(string)) {
				return int.Parse (((string)(data)).Trim ());
			}
		} else if (desired.ToLower () == "double") {
			if (data.GetType () == typeof(float)) {
				return (double)((float)(data));
			} else if (data.GetType () == typeof(double)) {
				return (double)(data);
			} else if (data.GetType () == typeof(int)) {
				return (double)((int)(data));
			} else if (data.GetType () == typeof(long)) {
				return (double)((long)(data));
			} else if (data.GetType () == typeof(float)) {
				return (double)((float)(data));
			} else if (data.GetType () == typeof(string)) {
				return Double.Parse (((string)(data)).Trim ());
			}
		} else if (desired.ToLower () == "long") {
			if (data.GetType () == typeof(long)) {
				return (long)(data);
			} else if (data.GetType () == typeof(int)) {
				return (long)((int)(data));
			} else if (data.GetType () == typeof(double)) {
				return (long)((double)(data));
			} else if (data.GetType () == typeof(float)) {
				return (long)((float)(data));
			} else if (data.GetType () == typeof(string)) {
				return long.Parse (((string)(data)).Trim ());
			}
		} else if (desired.ToLower () == "float") {
			if (data.GetType () == typeof(float)) {
				return (float)(data);
			} else if (data.GetType () == typeof(int)) {
				return (float)((int)(data));
			} else if (data.GetType () == typeof(double)) {
				return (float)((double)(data));
			} else if (data.GetType () == typeof(string)) {
				return float.Parse (((string)(data)).Trim ());
			}
		} else if (desired.ToLower () == "string") {
			if (data.GetType () == typeof(string)) {
				return (string)(data);
			} else {
				return data.ToString ();
			}
		} else if (desired.ToLower () == "bool") {
			if (data.GetType () == typeof(bool)) {
				return (bool)(data);
			} else if (data.GetType () == typeof(string)) {
				return bool.Parse (((string)(data)));
			}
		} else if (desired.ToLower () == "hashtable") {
			if (data.GetType () == typeof(Hashtable)) {
				return (Hashtable)(data);
			} else if (data.GetType () == typeof(string)) {
				return (Hashtable)(MiniJSON.jsonDecode ((string)(data)));
			}
		} else if (desired.ToLower () == "arraylist") {
			if (data.GetType () == typeof(ArrayList)) {
				return (ArrayList)(data);
			} else if (data.GetType () == typeof(string)) {
				return (ArrayList)(MiniJSON.jsonDecode ((string)(data)));
			}
		}
		return null;
	}

	
}
