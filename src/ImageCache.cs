/*
 * Caches textures by name in two tiers: a static in-memory dictionary, and PNG files in the
 * persistent data folder named by Connection.Md5Sum of the name. Width and height are kept in
 * encrypted prefs under "SB2-mesures-" plus the name. get fills memory from disk on a miss, and
 * set writes both tiers.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class ImageCache {
	private static Dictionary<string , Texture2D> loadedImages;
	
	/// <summary>
	/// Replaces the static dictionary, so each new instance empties the cache shared by all
	/// instances, then preloads the default profile texture.
	/// </summary>
	public ImageCache (){
		loadedImages = new Dictionary<string, Texture2D>();
		loadedImages ["FacebookDefault"] = Resources.Load ("UI/facebook_default") as Texture2D;
	}
	
	public bool has (string name){
		if (string.IsNullOrEmpty (name)) { return false; }
		return loadedImages.ContainsKey (name) || File.Exists(Application.persistentDataPath +"/"+ Connection.Md5Sum(name));
	}
	
	public Texture2D get (string name){
		
		if (loadedImages.ContainsKey (name)) {
			return loadedImages [name];
		} else if (File.Exists(Application.persistentDataPath +"/"+ Connection.Md5Sum(name))){
			string size = PlayerPrefsEncrypted.GetString("SB2-mesures-"+name, "256#256");
			string[] mes = size.Split( "#"[0] );
			int w = (int)GameStates.parseShitData(mes[0], "int");
			int h = (int)GameStates.parseShitData(mes[1], "int");

			byte[] readBinary = File.ReadAllBytes( Application.persistentDataPath +"/"+ Connection.Md5Sum(name));
			Texture2D texm = new Texture2D(w,h);
			
			texm.LoadImage(readBinary);
			loadedImages[name] = texm;
			return texm;
		}
		return null;
	}
	
	public void set (string name , Texture2D img){
		loadedImages [name] = img;
		// An existing file is never overwritten; only the in-memory entry changes.
		if (!File.Exists(Application.persistentDataPath +"/"+ Connection.Md5Sum(name))) {
			PlayerPrefsEncrypted.SetString("SB2-mesures-"+name, img.width + "#" + img.height);
		
			byte[] bytes;
			bytes = img.EncodeToPNG ();
			File.WriteAllBytes (Application.persistentDataPath +"/"+ Connection.Md5Sum(name), bytes);
		}
	}
}
