/*
 * Lives popup: Fill sets the title, description and price, and shows the buy button or the video
 * button depending on whether a GetLifeVideo rewarded video is available. Each handler sends its
 * ActionType to the stored callback, and only the first press after Fill gets through.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIGenericPopupLifes : MonoBehaviour
{
    public Text textTitle;
    public Text textDesc;
    public Text textPrice;
    public GameObject buttonBuy;
    public GameObject buttonVideo;

    /// <summary>
    /// Reset by Fill and set by whichever handler fires first, so later presses are ignored.
    /// </summary>
    bool once;

    public delegate void Delegate_OnButton(ActionType ok);
    Delegate_OnButton callback;

    public void Fill(string title, string des, string cost, Delegate_OnButton _callback)
    {
        once = false;
        callback = _callback;
        textTitle.text = title;
        textDesc.text = des;
        textPrice.text = cost;
        // After Fill exactly one of the two buttons is active; when a video is ready, the buy
        // button is hidden.
        if (AdVideoManager.isAwardedVideoAvailable("GetLifeVideo"))
        {
            buttonBuy.SetActive(false);
            buttonVideo.SetActive(true);
        }
        else
        {
            buttonBuy.SetActive(true);
            buttonVideo.SetActive(false);
        }
    }

    public enum ActionType
    {
        OK,
        CANCEL,
        BUY,
        VIDEO,
        FACEBOOK,
    }

    public void OnOk()
    {
        if (once)
            return;

        once = true;
        if (callback != null)
            callback(ActionType.OK);
    }
    public void OnCancel()
    {
        if (once)
            return;

        once = true;
        if (callback != null)
            callback(ActionType.CANCEL);
    }
    public void OnBuy()
    {
        if (once)
            return;

        once = true;
        if (callback != null)
            callback(ActionType.BUY);
    }
    public void OnViewVideo()
    {
        if (once)
            return;

        once = true;
        if (callback != null)
            callback(ActionType.VIDEO);
    }
    public void OnFacebook()
    {
        if (once)
            return;

        once = true;
        if (callback != null)
            callback(ActionType.FACEBOOK);
    }
}
