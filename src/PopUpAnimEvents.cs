using UnityEngine;

/// <summary>
/// Gives popup animations a receiver for their OnHid event.
/// </summary>
public class PopUpAnimEvents : MonoBehaviour {

	// METHOS USED BY ANIMATIONS
	void OnHid()
	{
		// nothing to do, just javascript compatibility
	}

}
