/*
 * Drives the multiplayer panel of the home screen. UpdateData picks a logged-in or a logged-out
 * layout from the cloud connection and internet state, and the logged-in path asks the server for
 * the match list and rebuilds its rows. The For-Glory and For-Fun handlers set static fields on
 * UIPlayerSelect before its UpdateData runs and the player-select animations play. Start calls
 * UpdateData before it assigns home, and the button handlers depend on home being set.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIMultiplayer : BaseUI
{
    public TutorialMultiplayer tutorial;

    public GameObject content;
    public GameObject boxLog;
    public GameObject popup;

    public GameObject buttonFriends;
    public GameObject buttonForGlory;
    public GameObject buttonForFun;
    public GameObject boxList;
    UIHome home;

    public static bool goToMultiplayer = false;

    void Update()
    {
        base.Update();
    }

    public override void UpdateData()
    {
        if (ServerData.isCloudConnected() && mobileIntegration.hasInternet())
            setMultiLogedIn();
        else
            setMultiToNotLogedIn();

        // The tutorial is notified only when layer 0 of the home body animator is not in the
        // "PreIntro" state.
        if (!UIHome.Instance.animBody.GetCurrentAnimatorStateInfo(0).IsName("PreIntro"))
            tutorial.ThisScreenVisible();
    }

    public override EHomeSrcreen GetScreen()
    {
        return EHomeSrcreen.HS_MULTIPLAYER;
    }
        
    public override void Start()
    {
        UpdateData();
        home = God.UIActual.GetComponent<UIHome>();
    }

    public void updateList()
    {
        // The callback runs later, so content may already be destroyed by then. Old rows are
        // cleared only on success, which means a failed request leaves the previous list on
        // screen.
        ServerData.getMultiList((string data, bool success) =>
        {
            if (content == null || !success)
                return;

            foreach (Transform child in content.transform)
                Destroy(child.gameObject);

            MultiplayerVO list = God.gameStates.LoadStateFromJson<MultiplayerVO>(data);
            if (list != null)
            {
                for (int i = 0; i < list.lista.Count; i++)
                {
                    GameObject go = (GameObject)Instantiate(boxLog, Vector3.zero, Quaternion.identity);
                    go.transform.SetParent(content.transform, false);
                    go.GetComponent<UIMCMultiplayerEntry>().Fill(list.lista[i], popup);
                }

                RectTransform rt = content.GetComponent<RectTransform>();
                // Each row adds 98 units of height plus 30 of padding, and the content is shifted
                // up by 294 per row. For 3 entries the height is 324 and y is -882.
                rt.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 98 * (list.lista.Count) + 30);
                rt.localPosition = new Vector3(rt.localPosition.x, -294 * (list.lista.Count), rt.localPosition.z);
            }
        });
    }

    /// <summary>
    /// The null checks let this run when references are unassigned. setMultiLogedIn has no such
    /// checks.
    /// </summary>
    public void setMultiToNotLogedIn()
    {
        if (buttonForFun)
            buttonForFun.SetActive(false);
        if (buttonForGlory)
            buttonForGlory.SetActive(false);
        if (boxList)
            boxList.SetActive(false);
        if (buttonFriends)
            buttonFriends.SetActive(true);
    }

    public void setMultiLogedIn()
    {
        // The list request is asynchronous, so the buttons and the empty box show before any rows
        // arrive.
        updateList();

        buttonForFun.SetActive(true);
        buttonForGlory.SetActive(true);
        boxList.SetActive(true);
        buttonFriends.SetActive(false);
    }

    public void OnButtonForGlory()
    {
        UIPlayerSelect.gameType = MatchData.EGameType.Multiplayer;
        UIPlayerSelect.forFun = false;
        UIPlayerSelect.multiplayerFunFriend = null;
        UIPlayerSelect.multiEntryFriend = null;
        home.animBody.Play("PlayerSelectIn");
        home.animFooter.Play("FooterPlayerSelectIn");
        UIHome.Instance.uiPlayerSelect.UpdateData();
        Tracker.trackMultiplayer("Glory", "Select");
    }

    public void OnButtonForFun()
    {
        // Only the first selected friend is used. An empty selection leaves UIPlayerSelect and the
        // screen unchanged.
        UIGenericPopup.Instance.ShowPopupFriends(true, (List<ProfileData> res) =>
        {
            if (res.Count > 0)
            {
                UIPlayerSelect.gameType = MatchData.EGameType.Multiplayer;
                UIPlayerSelect.forFun = true;
                UIPlayerSelect.multiplayerFunFriend = res[0];
                UIPlayerSelect.multiEntryFriend = null;
                home.animBody.Play("PlayerSelectIn");
                home.animFooter.Play("FooterPlayerSelectIn");
                UIHome.Instance.uiPlayerSelect.UpdateData();

                Tracker.trackGUI("Mailbox", "Friend-Challenge");
                Tracker.trackMultiplayer("Friends", "Play");
            }
        });
    }

    public void OnButtonFB()
    {
        // UpdateData runs whatever the login result is, so the layout matches the connection state
        // left afterwards.
        God.facebookSwipe.LoginFB((bool res) =>
        {
            UpdateData();
        });
    }
}
