/*
 * Lists the user's friends from God.userFriends as entries that can be toggled, and returns the
 * chosen ones to a caller. Show stores the selection mode and callback, builds the list on first
 * use and turns off every toggle. OK gathers the entries' data into a list, hands it to the
 * callback and hides the popup. Each entry receives the popup in Fill.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class UIFriendsPopup: BaseUI {
    public GameObject content;
    public GameObject boxLog;
    public GameObject buttonOK;
    public GameObject buttonClose;

    private static UIFriendsPopup _instance = null;

    public delegate void PopupFriendsCallback(List<ProfileData> DataFriends);
    private PopupFriendsCallback _callback;

    /// <summary>
    /// One entry per friend, in the dictionary's key order; null until the list is built.
    /// </summary>
    private UIMCFriendsPopupEntry[] friendBoxes;

    public Animator animator;
    private bool visible;
    /// <summary>
    /// Each popup builds its friend list once; friends added later are not populated again.
    /// </summary>
    bool initialized = false;
    private bool _onlyOneSelection;

    public override void UpdateData() {
        updateList();
    }

    void Update () {
        base.Update();
    }

    public override EHomeSrcreen GetScreen() {
        return EHomeSrcreen.HS_MULTIPLAYER;
    }

    public override void Start() {
        
    }

    public void updateList() {
        if (!initialized) {
            if (God.userFriends != null) {
                // Runs once per popup. If God.userFriends is null at that time, friendBoxes stays
                // null while the popup is still marked as built.
                friendBoxes = new UIMCFriendsPopupEntry[God.userFriends.Count];
                int i = 0;
                ProfileData data;

                foreach (string idFriend in God.userFriends.Keys) {
                    data = God.userFriends[idFriend];
                    GameObject clone = (GameObject)GameObject.Instantiate(boxLog, Vector3.zero, Quaternion.identity);
                    clone.transform.SetParent(content.transform, false);
                    friendBoxes[i] = clone.GetComponent<UIMCFriendsPopupEntry>();
                    friendBoxes[i].Fill(data, this);
                    i++;
                }


                RectTransform rt = content.GetComponent<RectTransform>();
                // Content is sized to 137 units per friend and moved to y -548 per friend; 5
                // friends give a height of 685 and y -2740.
                rt.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 137 * God.userFriends.Count);
                rt.localPosition = new Vector3(rt.localPosition.x, -548 * God.userFriends.Count, rt.localPosition.z);
            }
            initialized = true;
        }

        // With a null caller no entry matches, so every toggle that is on gets turned off.
        disableAlltogglesButMe(null);
    }

    /// <summary>
    /// Mode and callback are stored before updateList runs, so OK later uses this caller's
    /// callback.
    /// </summary>
    public void Show(bool onlyOneSelection, PopupFriendsCallback callback) {
        _onlyOneSelection = onlyOneSelection;
        _callback = callback;       
        visible = true;

        updateList();
        animator.Play("PopupFriendListeShow");
    }

    public void Hide() {
        visible = false;
        animator.Play("PopupFriendListeHide");
    }

    public bool IsVisible() {
        return visible;
    }

    /// <summary>
    /// Only entries whose getData returns non-null are passed on. When no list has been built, the
    /// callback is not invoked, but the popup still hides.
    /// </summary>
    public void OnButtonOk() {
        if (friendBoxes != null) {
            List<ProfileData> DataFriends = new List<ProfileData>();
            ProfileData data;
            for (int i = 0; i < friendBoxes.Length; i++) {
                data = friendBoxes[i].getData();
                if (data != null)
                    DataFriends.Add(data);
            }
            _callback.Invoke(DataFriends);
        }
        Hide();
    }

    public bool OnlyOneSelection() {
        return _onlyOneSelection;
    }

    /// <summary>
    /// Turns off every entry that is on except caller.
    /// </summary>
    public void disableAlltogglesButMe(UIMCFriendsPopupEntry caller) {
        if (friendBoxes != null) {
            foreach (UIMCFriendsPopupEntry entry in friendBoxes) {
                if (!entry.Equals(caller)) {
                    if (entry.isOn()) {
                        entry.Disable();
                    }
                }
            }
        }
    }
}
