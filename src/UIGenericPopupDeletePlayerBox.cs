/*
 * Delete-player confirmation box: Fill sets the title and description and stores the callback; OK
 * reports true and Cancel false, and only the first press after Fill reaches the callback.
 */
using UnityEngine;

using UnityEngine.UI;


public class UIGenericPopupDeletePlayerBox : MonoBehaviour {

    public Text textTitle;
    public Text textDesc;

    bool once;

    public delegate void Delegate_OnButton(bool ok);
    Delegate_OnButton callback;

    public void Fill(string tit, string des, Delegate_OnButton _callback)
    {
        once = false;
        callback = _callback;

        textDesc.text = des;
        textTitle.text = tit;
    }

    public void OnOk()
    {
        // The tracking event is sent on every OK press, before the once check.
        Tracker.trackPopUps("CharRankUp", "Confirm-CharDelete", 1);

        if (once)
            return;

        once = true;
        if (callback != null)
            callback(true);
    }
    public void OnCancel()
    {
        if (once)
            return;

        once = true;
        if (callback != null)
            callback(false);
    }
}
