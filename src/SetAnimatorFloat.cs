/*
 * Writes one float to the body and footer animators, each under its own parameter name.
 */
using UnityEngine;

public class SetAnimatorFloat : MonoBehaviour {

		public string					keyBody,keyFooter;
		public Animator					animBody, animFooter;

		public void ChangeFloat(float value) {			
			animBody.SetFloat(keyBody, value);	
			animFooter.SetFloat(keyFooter, value);	
		}
}
