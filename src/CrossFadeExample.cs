/*
 * Pressing Space cross-fades between two cameras through ScreenWipe.use.CrossFade, and the
 * direction flips on each press.
 */
using System.Collections;
using UnityEngine;
public class CrossFadeExample : MonoBehaviour
{
	public Camera camera1;
	public Camera camera2;
	public AnimationCurve curve;
	private bool inProgress;
	private bool swap;
	private float fadeTime = 2f;
	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.Space))
		{
			this.DoFade();
		}
	}
	private void DoFade()
	{
		if (this.inProgress)
		{
			return;
		}
		this.inProgress = true;
		this.swap = !this.swap;
		base.StartCoroutine(this.delayLine());
	}
	private IEnumerator delayLine()
	{
		Camera tmpCam1;
		Camera tmpCam2;
		if (this.swap)
		{
			tmpCam1 = this.camera1;
			tmpCam2 = this.camera2;
		}
		else
		{
			tmpCam1 = this.camera2;
			tmpCam2 = this.camera1;
		}
		print("going to do something:");
		base.StartCoroutine(ScreenWipe.use.CrossFade(tmpCam1, tmpCam2, this.fadeTime, this.curve));
		// The wait slightly exceeds the 2 s fadeTime. Until it ends, inProgress makes DoFade
		// ignore further presses, so fades do not overlap.
		yield return new WaitForSeconds(2.1f);
		this.inProgress = false;
		print("done");
		yield break;
	}
}
