/*
 * Generic message box: Fill sets the text, shows the cancel button only for confirmations and
 * stores a callback that gets true for OK and false for Cancel.
 */
using UnityEngine;

using UnityEngine.UI;


public class UIGenericPopupBox : MonoBehaviour {
	
	public GameObject goCancel;
	
	public Text textDescription;
	
	/// <summary>
	/// Blocks repeated presses until the next Fill.
	/// </summary>
	bool once; 
	public delegate void Delegate_OnButton( bool ok);
	Delegate_OnButton callback;
	
	
	public void Fill(string des, bool confirmation, Delegate_OnButton _callback ){
		once = false;
		callback = _callback; 
		
		if( confirmation ){
			goCancel.SetActive(true); 
		}else{
			goCancel.SetActive(false); 
		}
		
		textDescription.text = des;
	}
	
	public void OnOk(){
		if(once)
			return;		
		
		once = true;
		if( callback != null)
			callback(true);
	}
	public void OnCancel(){
		if(once)
			return;		
		
		once = true;
		if( callback != null)
			callback(false);
	}
}
