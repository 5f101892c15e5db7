using UnityEngine;

/// <summary>
/// Cloud copy of the saved state; on start it loads what the cloud holds (Keys.LoadCloudState).
/// </summary>
public class CloudScore : MonoBehaviour {

	public virtual void Start() {
		Keys.LoadCloudState();
	}
}
