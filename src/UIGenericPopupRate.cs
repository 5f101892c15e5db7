/*
 * Rate-app popup: Fill sets the localized title and stores a callback, and each button handler
 * hides the popup, passes GOOD, BAD or NO to the callback when one is set, then tracks the answer.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIGenericPopupRate : MonoBehaviour {
    public enum ActionType {GOOD, BAD, NO};
    public delegate void Delegate_OnButton(ActionType action);

    public Text textTitle;

    private bool once = false;

    private Delegate_OnButton callback = null;

    public void Fill(Delegate_OnButton _callback) {
        textTitle.text = LocaleManager.getLiteral("rate_app_title");

        callback = _callback;
    }

    public void OnGood(int num) {
        UIGenericPopup.Instance.Hide();
        if (callback != null) {
             callback(ActionType.GOOD);
        }
        // Tracking runs after the callback, so it happens whether or not Fill supplied one.
        Tracker.trackPopUps("RateApp", "Good", 1);
    }

    public void OnBad(int num) {
        UIGenericPopup.Instance.Hide();
        if (callback != null) {
             callback(ActionType.BAD);
        }
        Tracker.trackPopUps("RateApp", "Bad", 1);
    }

    public void OnNone() {
        UIGenericPopup.Instance.Hide();
        if (callback != null) {
             callback(ActionType.NO);
        }
        Tracker.trackPopUps("RateApp", "NS/NC", 1);
    }

}
