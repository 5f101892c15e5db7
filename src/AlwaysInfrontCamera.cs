/*
 * After each frame's updates, holds this object 0.2 units from target toward the main camera,
 * unrotated.
 */
using UnityEngine;

public class AlwaysInfrontCamera : MonoBehaviour {
	public Transform target;

	private void LateUpdate()
	{
		if( Camera.main == null ) return;

		Vector3 whereAmI = Camera.main.transform.position - target.position;
		transform.position = target.position + whereAmI.normalized * 0.2f;
		transform.rotation = Quaternion.identity;
	}
}
