/*
 * Holds title text, description text and banner image references for a cross-promotion popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class UICrossPromoPopup : MonoBehaviour
{
	public Text textTitle;
	public Text textDescription;
	public Image banner;

	public void Fill()
	{

	}
	
	public void OnOk()
	{
	}
	
	public void OnCancell()
	{

	}
}
