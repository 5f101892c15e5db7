/*
 * CloudScore subclass whose Start only runs the base Start; INDEX_SCORE is zero.
 */
using UnityEngine;
public class CloudScoreSwipe : CloudScore
{
	public const int INDEX_SCORE = 0;
	public override void Start()
	{
		base.Start();
	}
}
