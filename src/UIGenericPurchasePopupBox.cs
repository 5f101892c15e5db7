/*
 * Purchase confirmation box: Fill shows the description, cost, currency icon and the player's
 * balance in that currency, stores a callback and rearms a one-shot guard. OnOk and OnCancel each
 * act at most once per Fill.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIGenericPurchasePopupBox : MonoBehaviour {

    public delegate void Delegate_OnButton(bool ok);

    public Text textDescription;
    public Text textCost;
    public Image imgIcon;

    public Image available_coins_icon;
    public Text available_coins;
    
    private bool once = false;

    private StoreValues.CoinType typeCurrency;

    private Delegate_OnButton callback = null;

    public void Fill(string des, Sprite spriteCoin, string cost, StoreValues.CoinType type, Delegate_OnButton _callback) {
        // Reset here so a reused box accepts a new answer.
        once = false;
        callback = _callback;
        textDescription.text = des;
        textCost.text = cost;
        imgIcon.sprite = spriteCoin;
        available_coins_icon.sprite = spriteCoin;
        typeCurrency = type;
        // Any type other than SoftCoin shows the hard-currency balance.
        if (type == StoreValues.CoinType.SoftCoin) {
            available_coins.text = LocaleManager.formatNumber(God.usuari.SoftCurrency);
        } else {
            available_coins.text = LocaleManager.formatNumber(God.usuari.HardCurrency);
        }
    }

    public void OnOk() {
        if (once) {
            return;
        }
        once = true;

        // Confirming leaves hiding the popup to the callback, unlike OnCancel, which hides it
        // itself.
        if (callback != null) {
            callback(true);
        }
    }

    public void OnCancel() {
        if (once) {
            return;
        }
        once = true;

        if (callback != null) {
            callback(false);
        }

        UIGenericPopup.Instance.Hide();
    }
}
