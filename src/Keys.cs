using System;
using System.Collections.Generic;
using UnityEngine;

public class Keys
{
	/// Private class that represents the information about a key
	private class Key
	{
		public enum Type { Int, Float, String };

		public string key;
		public string value;
		public Type type;    // The type of the value saved

		public string serialize() {
			// Format is key|value|type, e.g. "coins|25|0"; a '|' in a key or value makes
			// deserialize return null for that entry.
			return key+delimiter2+value+delimiter2+(int)type;
		}

		public static Key deserialize(string data) {
			string[] parts = data.Split(delimiter2.ToCharArray());

			// Anything other than three parts is treated as unreadable and is skipped by the
			// caller.
			if (parts.Length!=3) return null;

			return new Key() {
				key = parts[0],
				type = (Key.Type)int.Parse(parts[2]),
				value = parts[1]
			};
		}
	}

	/// The set of kenys that is being kept track of
	private static bool keys_loaded = false;
	private static string delimiter = ";";
	private static string delimiter2 = "|";
	private static Dictionary<string, Key> keys = new Dictionary<string, Key>();

	/// Actions on keys
	private enum Action
	{
		Set, Get, Delete, Event
	}

	//------------------------------------------------------------
	//  Returns the int based on a specific key
	//
	public static void SetInt(string key, int value) {
		Refresh(key, Key.Type.Int, value.ToString(), Action.Set);
		PlayerPrefs.SetInt(key, value);
	}
	public static int GetInt(string key) {
		int result = PlayerPrefs.GetInt(key);
		Refresh(key, Key.Type.Int, result.ToString(), Action.Get);
		return result;
	}
	public static int GetInt(string key, int default_value) {
		int result = PlayerPrefs.GetInt(key, default_value);
		Refresh(key, Key.Type.Int, result.ToString(), Action.Get);
		return result;
	}

	//------------------------------------------------------------
	//  Returns the float based on a specific key
	//
	public static void SetFloat(string key, float value) {
		Refresh(key, Key.Type.Float, value.ToString(), Action.Set);
		PlayerPrefs.SetFloat(key, value);
	}
	public static float GetFloat(string key) {
		float result = PlayerPrefs.GetFloat(key);
		Refresh(key, Key.Type.Float, result.ToString(), Action.Get);
		return result;
	}
	public static float GetFloat(string key, float default_value) {
		float result = PlayerPrefs.GetFloat(key, default_value);
		Refresh(key, Key.Type.Float, result.ToString(), Action.Get);
		return result;
	}

	//------------------------------------------------------------
	//  Returns the string based on a specific key
	//
	public static void SetString(string key, string value) {
		Refresh(key, Key.Type.String, value, Action.Set);
		PlayerPrefs.SetString(key, value);
	}
	public static string GetString(string key) {
		string result = PlayerPrefs.GetString(key);
		Refresh(key, Key.Type.String, result, Action.Get);
		return result;
	}
	public static string GetString(string key, string default_value) {
		string result = PlayerPrefs.GetString(key, default_value);
		Refresh(key, Key.Type.String, result, Action.Get);
		return result;
	}

	//------------------------------------------------------------
	//  Returns true or false if the key is there or not
	//
	public static bool HasKey(string key) {
		return PlayerPrefs.HasKey(key);
	}

	//------------------------------------------------------------
	//  Deletes a specific key
	//
	public static void DeleteKey(string key)
	{
		Refresh(key, Key.Type.String, string.Empty, Action.Delete);
		PlayerPrefs.DeleteKey(key);
	}

	//------------------------------------------------------------
	//  Deletes all preferences
	//
	public static void DeleteAll()
	{
		// Only clears the in-memory set; keys_loaded stays true, so the old list is not read back
		// in.
		keys = new Dictionary<string, Key>();
		PlayerPrefs.DeleteAll();
	}

	//------------------------------------------------------------
	//  Saves in the Player
	//
	public static void Save()
	{
		PlayerPrefs.Save();
	}

	//------------------------------------------------------------
	//  Store the keys in the preferences
	//
	private static void StoreKeys()
	{
		string temporal = string.Empty;
		int index = 0;

		foreach (var key in keys.Keys) {
			Key val = keys[key];
			index++;

			// Each entry is stored as name;type, with no value, e.g. "coins;0;speed;1".
			temporal += val.key+delimiter;
			temporal += (int)val.type;

			if(index!=keys.Count){
				temporal += delimiter;
			}
		}
		// With no keys tracked the saved list is removed.
		if (temporal==string.Empty) {
			PlayerPrefs.DeleteKey("Keys List");
			return;
		}
		PlayerPrefs.SetString("Keys List", temporal);
	}

	//------------------------------------------------------------
	//  Loads the input Keys from the preferences
	//
	private static void LoadKeys()
	{
		keys_loaded = true;
		if (PlayerPrefs.HasKey("Keys List")) {
			string keys_str = PlayerPrefs.GetString("Keys List");
			string[] keys_arr = keys_str.Split(delimiter.ToCharArray());

			// Entries in the saved list alternate name and type code, so one entry takes two
			// slots; an odd count would make i+1 run past the end.
			for (int i=0; i < keys_arr.Length; i += 2) {
				Key key = new Key();

				key.key = keys_arr[i];
				key.type = (Key.Type)int.Parse(keys_arr[i+1]);

				if(!keys.ContainsKey(key.key)){
					keys[key.key] = key;
				}

				// Reading each entry back fills in its cached value, which SerializePrefs needs
				// for its export.
				switch(key.type) {
					case Key.Type.Int:
					GetInt(key.key);
					break;
					case Key.Type.Float:
					GetFloat(key.key);
					break;
					case Key.Type.String:
					GetString(key.key);
					break;
				}

			}

		}


	}

	//------------------------------------------------------------
	//  Refresh an input Key
	//
	private static void Refresh(string key, Key.Type type, string value, Action action)
	{
		if (!keys_loaded) {
			LoadKeys();
			keys_loaded = true;
		}

		// The loop compares each entry's key with the given key; a Set also gives it the type set.
		// For a Delete, the matching entry is removed after the loop so the dictionary is not
		// changed while it is being walked.
		bool found = false;
		Key del = new Key();
		foreach (string prekey in keys.Keys) {
			Key prevalue = keys[prekey];
			if (prevalue.key == key) {
				prevalue.value = value;
				if(action==Action.Set) prevalue.type = type;
				found = true;
				if(action==Action.Delete){
					del = prevalue;
				}
				break;
			}
		}

		if(del.key!=null) {
			keys.Remove(del.key);
		}

		// When no entry matches, even a Get or a Delete adds a new one, so the tracked set holds
		// every key ever touched.
		if (!found) {

			Key newValue = new Key();
			newValue.key = key;
			newValue.type = type;
			newValue.value = value;
			if(!keys.ContainsKey(newValue.key)){
				keys[newValue.key] = newValue;
			}
		}

		// Only Set and Delete rewrite the saved key list; Get changes only the in-memory entry.
		if (action == Action.Set || action == Action.Delete) {
			StoreKeys();
		}

	}

	public static void LoadCloudState() {
	}
	public static void SaveCloudState() {
	}

	public static string SerializePrefs() {
		string serial = string.Empty;
		foreach (var key in keys.Keys) {
			Key val = keys[key];
			// Entries are joined with ';' and fields with '|'; a value holding ';' splits its
			// entry on the way back in.
			if (serial!=string.Empty) serial += delimiter;
			serial += val.serialize();
		}
		return serial;
	}

	public static void ParsePrefs(string serial, bool conflict) {
		string[] parts = serial.Split(delimiter.ToCharArray());
		foreach (string part in parts) {
			Key val = Key.deserialize(part);
			if (val == null) continue;
			// A key already being tracked keeps its old entry, but the stored preference is still
			// overwritten below.
			if(!keys.ContainsKey(val.key)){
				keys[val.key] = val;
			}
			switch(val.type) {
				case Keys.Key.Type.Int:
				PlayerPrefs.SetInt(val.key, int.Parse(val.value));
				break;
				case Keys.Key.Type.Float:
				// float.Parse uses the current culture, which must match the one SerializePrefs
				// wrote the value with.
				PlayerPrefs.SetFloat(val.key, float.Parse(val.value));
				break;
				case Keys.Key.Type.String:
				PlayerPrefs.SetString(val.key, val.value);
				break;
			}
		}
		PlayerPrefs.Save();
	}

}
