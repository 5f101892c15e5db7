/*
 * Exposes MiniJSON encoding and decoding as extension methods. The decode helpers use an as cast,
 * so they return null when the top-level JSON value is not the requested collection type.
 */
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// A collection of extension methods for the MiniJsonfamily
/// </summary>
public static class MiniJsonExtensions
{
	public static string toJson( this Hashtable obj )
	{
		return MiniJSON.jsonEncode( obj );
	}

	public static string toJson( this Dictionary<string,string> obj )
	{
		return MiniJSON.jsonEncode( obj );
	}

	public static ArrayList arrayListFromJson( this string json )
	{
		return MiniJSON.jsonDecode( json ) as ArrayList;
	}

	public static Hashtable hashtableFromJson( this string json )
	{
		return MiniJSON.jsonDecode( json ) as Hashtable;
	}
}
