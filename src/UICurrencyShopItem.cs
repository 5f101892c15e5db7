/*
 * Shows one store entry: the price of the in-app product at the given index, plus a fixed coin
 * amount for indexes 0 to 5. Any other index leaves the coin text unchanged.
 */
using UnityEngine;

public class UICurrencyShopItem : MonoBehaviour {

	public UnityEngine.UI.Text textNumCoins;
	public UnityEngine.UI.Text textPrice;

	public void Fill (int index)
	{
		InAppBase.InAppProduct p = InAppBase.GetInstance().getProductByID(index);
		
		textPrice.text = p.price;
		
		if (index == 0)
			textNumCoins.text = LocaleManager.formatNumber(40);
		else if (index == 1)
			textNumCoins.text = LocaleManager.formatNumber(115);
		else if (index == 2)
			textNumCoins.text = LocaleManager.formatNumber(270);
		else if (index == 3)
			textNumCoins.text = LocaleManager.formatNumber(700);
		else if (index == 4)
			textNumCoins.text = LocaleManager.formatNumber(1450);
		else if (index == 5)
			textNumCoins.text = LocaleManager.formatNumber(2800);
	}
}
