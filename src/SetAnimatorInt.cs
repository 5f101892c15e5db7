/*
 * Writes one integer to the body, footer and header animators under the same parameter name,
 * keeping all three in step.
 */
using UnityEngine;

public class SetAnimatorInt : MonoBehaviour {

		public string					key;
		public Animator					bodyanimator;
		public Animator				    footerAnimator;
		public Animator				    headerAnimator;

		public void ChangeInt(int value) {			
			bodyanimator.SetInteger(key, value);
			footerAnimator.SetInteger(key, value);
			headerAnimator.SetInteger(key, value);
		}
}
