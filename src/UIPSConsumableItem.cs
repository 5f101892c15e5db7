/*
 * Controls one consumable-item slot on the player-select screen. It shows how many of
 * God.usuari.Items[index] the user owns, and toggles goActive against goDisabled to mark the item
 * as equipped or not. Buying goes through a confirm popup and God.store.spendCurrency; on success
 * one item is added, the slot is refreshed and the item is equipped. In for-fun multiplayer, Fill
 * forces the disabled look and both buttons return at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPSConsumableItem : MonoBehaviour {

	public Text textCounter;
	public GameObject goActive;
	public GameObject goDisabled;

	/// <summary>
	/// Set by Fill. OnButtonBuyClicked reads this stored index, while OnButtonEquippedClicked uses
	/// its argument _i.
	/// </summary>
	private int _index;

	public void Fill(int index)
	{
		_index = index;

		// With an empty item list the count shows 0 and the visuals are left unchanged. Otherwise
		// the count is shown and the slot is reset to unequipped.
		if (God.usuari.Items.Count==0) {
			textCounter.text = "0";
		} else {
			textCounter.text = LocaleManager.formatNumber( God.usuari.Items[index].Quantity);
			goDisabled.SetActive(true);
			goActive.SetActive(false);
		}

		if (UIPlayerSelect.gameType == MatchData.EGameType.Multiplayer && UIPlayerSelect.forFun) {
			goDisabled.SetActive(true);
			goActive.SetActive(false);
		}

	}

	public void OnButtonBuyClicked(int _i)
	{
		StoreValues.Price price;
		// Every type other than 2X and precision gets the speed price. This price is only shown in
		// the popup; the amount spent is the item's own Price.
		if (God.usuari.Items [_index].Type == ItemConsumable.EItemConsumable.IC_2X) {
			price = StoreValues.CONSUMABLE_2X;
		} else if (God.usuari.Items [_index].Type == ItemConsumable.EItemConsumable.IC_PRECISION) {
			price = StoreValues.CONSUMABLE_PRECISION;
		}
		else{
			price = StoreValues.CONSUMABLE_SPEED;
		}

		if (UIPlayerSelect.gameType == MatchData.EGameType.Multiplayer && UIPlayerSelect.forFun) {
			return;
		}
		UIGenericPopup.Instance.ShowPopupPurchaseShow (LocaleManager.getLiteral("title_confim_items"), LocaleManager.getLiteral("title_confirm_des", "name", LocaleManager.getLiteral(God.usuari.Items[_index].NameKey)), price, (bool ok) => {
			UIGenericPopup.Instance.Hide();
			if(ok)
			{
				God.store.spendCurrency(God.usuari.Items[_index].Price, (ok2)=>{
					if(ok2){
						God.usuari.AddConsumableItem(God.usuari.Items [_index].Type);
						Fill(_index);
						goActive.SetActive(true);
						goDisabled.SetActive(false);
						if(UIPlayerSelect.gameType != MatchData.EGameType.Multiplayer){
							int idMundo = 0;
							int idCaja = 0;
							God.instance.GetPlayerCurrentWorldAndMission(ref idMundo, ref idCaja);

						}else if(UIPlayerSelect.gameType == MatchData.EGameType.Events){
							Tracker.trackEventos("Screen", "Item-"+ God.usuari.Items[_index].NameKey);
						}
						else{
							Tracker.trackMultiplayer("Glory", "Item-"+ God.usuari.Items[_index].NameKey);
						}

						// Runs after every successful purchase, whatever the game type.
						Tracker.trackPopUps("Desechables", God.usuari.Items[_index].Type.ToString(), God.usuari.Items[_index].Price.val);
						
					}
				});
			}
		});
	}

	public ItemConsumable.EItemConsumable GetType()
	{
		// Returns the slot index cast to the enum, so it equals the item's type only when the
		// index matches that enum value.
		return (ItemConsumable.EItemConsumable)_index;
	}

	public void OnButtonEquippedClicked(int _i)
	{

		if (UIPlayerSelect.gameType == MatchData.EGameType.Multiplayer && UIPlayerSelect.forFun) {
			return;
		}

		// At this tutorial step the item is always equipped, with one unit granted free when none
		// is owned and no currency spent, and then the tutorial advances.
		if(God.instance.tutorial.status==Tutorial.ETutorialState.T_FASE2_ARCADE && God.instance.tutorial.step==4){
			if(God.usuari.Items[_i].Quantity >0 ){
				goActive.SetActive(true);
				goDisabled.SetActive(false);
			}
			else{
				God.usuari.AddConsumableItem(God.usuari.Items[_i].Type);
				Fill(_i);
				goActive.SetActive(true);
				goDisabled.SetActive(false);
			}
			God.instance.tutorial.DoMagicStep();
			return;
		}
		// If the item is equipped, this click unequips it. If not, it is equipped when the user
		// owns some, and a purchase popup opens when the user owns none.
		if(goActive.activeSelf ){
			goActive.SetActive(false);
			goDisabled.SetActive(true);
		}
		else
		{
			if(God.usuari.Items[_i].Quantity >0 ){
				goActive.SetActive(true);
				goDisabled.SetActive(false);
			}

			else{
				StoreValues.Price price;
				if (God.usuari.Items [_i].Type == ItemConsumable.EItemConsumable.IC_2X) {
					price = StoreValues.CONSUMABLE_2X;
				} else if (God.usuari.Items [_i].Type == ItemConsumable.EItemConsumable.IC_PRECISION) {
					price = StoreValues.CONSUMABLE_PRECISION;
				}
				else{
					price = StoreValues.CONSUMABLE_SPEED;
				}
				UIGenericPopup.Instance.ShowPopupPurchaseShow (LocaleManager.getLiteral("title_condirm_items_2"), LocaleManager.getLiteral("des_confirm_items_2", "name", LocaleManager.getLiteral(God.usuari.Items[_i].NameKey)), price, (bool ok) => {
					UIGenericPopup.Instance.Hide();
					if(ok)
					{
						God.store.spendCurrency(God.usuari.Items[_i].Price, (ok2)=>{
							if(ok2){
								God.usuari.AddConsumableItem(God.usuari.Items [_i].Type);
								Fill(_index);
								goActive.SetActive(true);
								goDisabled.SetActive(false);
							}
						});
					}
				});
			}
		}
	}
}
