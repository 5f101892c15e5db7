// Stand-in for the ScreenWipe plug-in: the camera cross-fade. Nothing is drawn here: the new camera is on from the start, the old one goes off when the fade time is over.
using System.Collections;
using UnityEngine;

public class ScreenWipe {
	public static readonly ScreenWipe use = new ScreenWipe();

	/// <summary>A coroutine for the caller to run: fades from cam1 to cam2 over time seconds (the curve shapes the fade, which is not drawn).</summary>
	public IEnumerator CrossFade(Camera cam1, Camera cam2, float time, AnimationCurve curve) {
		cam2.enabled = true;
		Debug.Log("[ScreenWipe] cross-fade " + cam1.name + " -> " + cam2.name + " over " + time + " s");
		for (float t = 0f; t < time; t += Time.deltaTime) yield return null;
		cam1.enabled = false;
		Debug.Log("[ScreenWipe] cross-fade to " + cam2.name + " done");
	}
}
