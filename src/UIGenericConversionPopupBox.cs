/*
 * Shows a description, soft and hard costs and the player's hard currency, then reports the choice
 * through the callback passed to Fill.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIGenericConversionPopupBox : MonoBehaviour
{
	public delegate void Delegate_OnButton(bool ok);

	public Text textDescription;
	public Text textCostSoft;
	public Text textCostHard;
	/// <summary>
	/// Set by the first press, so each Fill yields at most one answer; Fill resets it.
	/// </summary>
	private bool once;
	public Text available_coins;

	Delegate_OnButton callback;

	public void Fill(string des, string cost_soft, string cost_hard, Delegate_OnButton _callback)
	{
		once = false;

		callback = _callback;

		textDescription.text = des;
		textCostSoft.text = cost_soft;
		textCostHard.text = "+   "+cost_hard;

		available_coins.text = LocaleManager.formatNumber (God.usuari.HardCurrency);
	}
	
	public void OnOk()
	{
		if (once)
			return;
		once = true;

		if (callback != null)
		{
			callback(true);
		}
	}
	
	public void OnCancel()
	{
		if (once)
			return;
		once = true;

		if (callback != null)
		{
			callback(false);
		}

		// OnOk does not hide the popup itself.
		UIGenericPopup.Instance.Hide ();
	}
}
