/*
 * Sets the time scale and reports the last value set. GetDT gives frame time with scaling removed,
 * or 0 when the scale is near zero.
 */
using UnityEngine;

public class TimeManagement : MonoBehaviour {

	private static float currentTimeScale = 1f;
	public static float GetDT()
	{
		if (Time.timeScale > 0.0001f)
			return Time.deltaTime / Time.timeScale;
		
		return 0;
	}

	public static void SetTimeScale(float value)
	{
		currentTimeScale = value;
		Time.timeScale = value;
	}

	public static float GetTimeScale()
	{
		return currentTimeScale;
	}

}
