/*
 * Currency store popup. While enabled, it refills its items whenever in-app prices update, and it
 * forwards purchase clicks.
 */
using UnityEngine;

public class UICurrencyShop : MonoBehaviour {

	// PUBLIC
	public Animator animator;
	public UICurrencyShopItem[] items;

	void OnEnable()
	{
		InAppsSwipe.eventPricesShoulUpdate += Fill;
	}
	
	void OnDisable()
	{
		InAppsSwipe.eventPricesShoulUpdate -= Fill;
	}

	public void Show()
	{
		animator.Play("PopupShow");
	}

	public void Hide()
	{
		animator.Play("PopupHide");
	}

	public void Fill()
	{
		for (int i = 0; i < items.Length; i++)
		{
			items[i].Fill(i);
		}
	}

	public void OnStoreClicked(int tier)
	{
		// tier is 1-based, so tier 1 buys product 0.
		InAppBase.GetInstance().RequestPurchase(tier - 1);
	}
}
