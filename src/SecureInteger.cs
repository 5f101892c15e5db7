using System;
using UnityEngine;

public struct SecureInteger
{
	public int val;
	public int valCheck;

	public SecureInteger(int v)
	{
		val = v;

		// Check value derived from val. For example, val 2 gives ((92 - 78) * 7 + 3) * 3 - 45 =
		// 264. Int overflow wraps in both places, so the values stay comparable.
		valCheck = ((val * val * 23 - 78) * 7 + 3) * 3 - 45;
	}


	public int Value
	{
		get
		{

			// If val was changed without updating valCheck, this returns 0 instead of the stored
			// value.
			if ( valCheck == encodeCheck() )
				return val;
			return 0;
		}
	}
	private int encodeCheck()
	{
		return ((val * val * 23 - 78) * 7 + 3) * 3 - 45;
	}


	#region Operators
	
	// converting types
	public static implicit operator SecureInteger (int v) 
	{
		return new SecureInteger(v);
	}
	
	public static implicit operator int (SecureInteger p) 
	{
		return p.Value;
	}
	
	public static bool operator == (SecureInteger a, SecureInteger b)
	{
		// If both are null, or both are same instance, return true.
		if (System.Object.ReferenceEquals(a, b))
		{
			return true;
		}
		
		// If one is null, but not both, return false.
		if (((object)a == null) || ((object)b == null))
		{
			return false;
		}
		
		return a.Equals(b);
	}
	
	public static bool operator != (SecureInteger a, SecureInteger b)
	{
		return !a.Equals(b); 
	}
	
	public static implicit operator string (SecureInteger p)
	{
		return p.Value + string.Empty;
	}
	
	#endregion
}
