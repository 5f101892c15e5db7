/*
 * Forwards calls to the home UI and generic popup singletons: switching the body screen,
 * refreshing the header and hiding loading.
 */
using UnityEngine;

public class EventsUI : MonoBehaviour {

    public void UpdateDataBody(EHomeSrcreen screen)
    {
        UIHome.Instance.SetCurrentScreen(screen);
    }

    public void UpdateHeader()
    {
        UIHome.Instance.uiHeader.UpdateData();
    }

    public void HideLoading()
    {
        UIGenericPopup.Instance.HideLoading();
    }
}
