/*
 * Moves the object to a random spot near its starting local position, once every waitTime seconds
 * of real time, with each axis offset by up to plus or minus its amplitude.
 */
using UnityEngine;

public class MainMenuBallGhost : MonoBehaviour {

	Vector3 startPos;
	float lastMove;
	public float waitTime = 1;
	public float XAmplitude = 1;
	public float YAmplitude = 1;
	public float ZAmplitude = 1;

	private void Awake()
	{
		startPos = transform.localPosition;
		// Starting far in the past lets the first Update move the object at once.
		lastMove = -1000;
	}

	private void Update()
	{
		if(Time.realtimeSinceStartup - lastMove >= waitTime)
		{
			lastMove = Time.realtimeSinceStartup;
			transform.localPosition = GetRandomPos ();
		}
	}

	private Vector3 GetRandomPos()
	{
		return new Vector3 (startPos.x + Random.Range (-XAmplitude, XAmplitude), startPos.y + Random.Range (-YAmplitude, YAmplitude), startPos.z + Random.Range (-ZAmplitude, ZAmplitude));
	}
}
