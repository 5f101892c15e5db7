/*
 * Shows the localized in-app loading label when Fill runs.
 */
using UnityEngine;

using UnityEngine.UI;


public class UIGenericPopupInAppLoad : MonoBehaviour {

	public Text label;
	
	public void Fill(){
		label.text = LocaleManager.getLiteral("loading_iap_android");
	}	
}
