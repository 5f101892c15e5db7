/*
 * Wraps Facebook login, profile sync and app requests (lives, friend matches, feed posts) on top
 * of FacebookCore. A login result arrives through onStartSessionLogin, which only sets flags. The
 * next Update then copies the profile into God.usuari, fetches the picture, tracks the first
 * login, registers the user with the server, loads friends, and fires the queued LoginFB callbacks
 * once. Every sending method first checks FB.IsLoggedIn; when not logged in, it starts a login
 * with no callback and drops the request without calling its own callback.
 */
using Facebook;
using System;
using System.Collections.Generic;
using UnityEngine;

public class FacebookSwipe : FacebookCore
{
    /// <summary>
    /// Request type strings, passed as the data of app requests so the kinds can be told apart.
    /// </summary>
    public static string RequestTypeFriendMatchCall = "friend_match_call";
    public static string RequestTypeNewFriendMatch = "new_friend_match";
    public static string RequestTypeAskForLives = "ask_for_lives";
    public static string RequestTypeGiveLives = "give_lives";

    public string fakeFacebookId = string.Empty;
    private List<string> facebookIDToCheck;
    private string[] friendList;
    /// <summary>
    /// Allocated in Awake but never read or written by the methods here.
    /// </summary>
    private List<string> removeList;

    public bool useTestFacebook;
    private _callbackLogin callback;

    public delegate void _callbackLogin(bool result);

    protected override void Awake()
    {
        base.Awake();
        this.removeList = new List<string>();
        // Subscribing to the static event means logins started elsewhere also reach Update's
        // profile sync, not only those started by LoginFB.
        FacebookCore.eventOnFacebookLoggedIn += new Action<bool>(this.onStartSessionLogin);
    }

    public void Start()
    {
        if (useTestFacebook)
        {
            forceFakeFacebook();
        }
    }

    public void LoginFB(_callbackLogin callback)
    {
        // Delegate.Combine adds to the callbacks waiting for this login, and a null one changes
        // nothing; Update tells them once and lets them go.
        this.callback = (_callbackLogin)Delegate.Combine(this.callback, callback);
        base.Login("public_profile,user_friends", new OnFacebookLoggedIn(this.onStartSessionLogin));
    }

    private void forceFakeFacebook()
    {
    }

    public void feed(string title, string text, Connection.GeneralCallback callback)
    {
        // When not logged in, the post is not made and callback is never called; the caller must
        // retry after login.
        if (!FB.IsLoggedIn)
        {
            this.LoginFB(null);
        }
        else
        {
            FB.Feed(string.Empty, Connection.swipe2Url + "web/index.php", title, text, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, null, delegate (FBResult result)
            {
                if (callback != null)
                {
                    // Success means the SDK reported no error; the raw response text is passed
                    // through.
                    callback(result.Text, string.IsNullOrEmpty(result.Error));
                }
            });
        }
    }

    public void Update()
    {
        // Update does this work on the main thread, because the login result only raises a flag.
        if (facebookProfileNeedsRefresh)
        {
            facebookProfileNeedsRefresh = false;
            if (facebookLoginResult)
            {
                // An empty me.id leaves the profile untouched, but the waiting callbacks below
                // still get the result.
                if (!string.IsNullOrEmpty(me.id))
                {
                    try{
                        God.usuari.Perfil.NamePlayer = me.name;
                        God.usuari.Perfil.FacebookID = me.id;
                        God.usuari.Perfil.Image = me.picture;
                        // hasToUpdateUser is raised only for a login the user started, and that
                        // marker is cleared here so the next automatic login does not raise it.
                        if (loginWithUserAction) { God.hasToUpdateUser = true; loginWithUserAction = false; }
                        God.connection.fetchImage(me.picture, delegate(Texture2D theTexture, bool success) {
                            me.photo = theTexture;
                        });

                        // The PlayerPrefs flag makes the login tracking event fire at most once
                        // per install.
                        if (PlayerPrefs.GetInt("UserLoginTracked", 0) == 0)
                        {
                            Tracker.trackUser("Facebook", "Login");
                            PlayerPrefs.SetInt("UserLoginTracked", 1);
                        }
                    }catch(UnityException e){
                        Debug.Log("Exception facebook.onStartSessionLogin");
                        Debug.Log(e.Message);
                        Debug.Log(e.StackTrace);
                    }

                    try{
                        // On success, the server's reply is parsed as DataFriends, and its friend
                        // list replaces God.userFriends.
                        ServerData.setNewUser(delegate (string data, bool success){
                            if(success){
                                DataFriends amics = God.gameStates.LoadStateFromJson<DataFriends>(data); 
                                God.userFriends = amics.amigos;
                                God.gameStates.setUserFriends();
                            }
                        });
                    }catch(UnityException e){
                        Debug.Log("Exception facebook.setNewUser");
                        Debug.Log(e.Message);
                        Debug.Log(e.StackTrace);
                    }
                }
            }
            // The user callbacks come once the profile is applied, so they find the user connected.
            _callbackLogin waiting = callback;
            callback = null;
            if (waiting != null)
            {
                waiting(facebookLoginResult);
            }
        }
    }

    /// <summary>
    /// This can be reached both through the static event and as the Login callback; Update then
    /// applies the result and tells the user callbacks.
    /// </summary>
    private void onStartSessionLogin(bool res)
    {
        facebookProfileNeedsRefresh = true;
        facebookLoginResult = res;
    }

    protected override void OnLoggedIn(OnFacebookLoggedIn callback)
    {
        base.OnLoggedIn(callback);

        // Stored invitations are a comma-separated list of Facebook ids; with none saved, nothing
        // beyond the base login handling runs.
        string invitation = PlayerPrefs.GetString("INVITATION_SENT", string.Empty);
        if (invitation == string.Empty)
        {
            return;
        }

        string[] list_fbids = invitation.Split(new char[]
        {
            ','
        });
        if (list_fbids != null)
        {
            this.facebookIDToCheck = new List<string>(list_fbids);
        }

        // The friend ids from the base class are stored alongside the invited ids for
        // CheckFriendInvites.
        this.friendList = base.GetFriendIDList();
        this.CheckFriendInvites();
    }

    public void sendFriendMatchCall(string friend)
    { 
        string titol = LocaleManager.getLiteral("_fb_request_friend_match_call_title");
        string missatge = LocaleManager.getLiteral("_fb_request_friend_match_call_text");
        sendFriendRequest(new string[] { friend }, titol, missatge, FacebookSwipe.RequestTypeFriendMatchCall, null);
    }

    public void sendFriendNewMatch(string friend)
    {
        string titol = LocaleManager.getLiteral("_fb_request_friend_match_title");
        string missatge = LocaleManager.getLiteral("_fb_request_friend_match_text");
        sendFriendRequest(new string[] { friend }, titol, missatge, FacebookSwipe.RequestTypeNewFriendMatch, null);
    }

    public void sendFriendRequest(string[] friendIds, string title, string text, string type, Connection.GeneralCallback callback)
    {
        if (!FB.IsLoggedIn)
        {
            this.LoginFB(null);
        }
        else
        {
            // One recipient at most, with type as the request data.
            FB.AppRequest(text, friendIds, null, null, 1, type, title, delegate(FBResult result)
            {
                if (callback != null)
                {
                    callback(result.Text, string.IsNullOrEmpty(result.Error));
                }
            });
        }
    }

    public void sendLife(string facebook_id, Connection.GeneralCallback callback)
    {
        if (!FB.IsLoggedIn)
        {
            this.LoginFB(null);
        }
        else
        {
            string v_title = LocaleManager.getLiteral("new_life");
            string v_message = LocaleManager.getLiteral("send_new_life_text","name",God.usuari.Perfil.NamePlayer);

            string[] friendIds;

            // An empty id gives a null recipient list, so the request dialog picks who receives
            // the life.
            if (!string.IsNullOrEmpty(facebook_id))
            {
                friendIds = new String[]{ facebook_id };
            }
            else
            {
                friendIds = null;
            }

            // The recipient limit of 1 is why only to[0] is read from the response.
            FB.AppRequest(v_message, friendIds, null, null, 1, "life", "New life", delegate(FBResult result)
            {
                // A request counts as sent only when the SDK reports no error and the user did not
                // cancel the dialog.
                FacebookRequestResponse v_res = God.gameStates.LoadStateFromJson<FacebookRequestResponse>(result.Text);
                bool v_sent = false;
                if (string.IsNullOrEmpty(result.Error) && !v_res.cancelled)
                {
                    v_sent = true;

                    // The server id for the request joins the Facebook request id and the
                    // recipient, e.g. request "r" to "a" gives "r_a".
                    ServerData.sendLife(v_res.to[0], v_message, v_res.request + "_" + v_res.to[0], null);
                    Tracker.trackGUI("Mailbox", "Friend-SendLife");
                }

                if (callback != null)
                {
                    callback(result.Text, v_sent);
                }
            });
        }
    }

    public void askForLife(string facebook_id, Connection.GeneralCallback callback)
    {
        if (!FB.IsLoggedIn)
        {
            this.LoginFB(null);
        }
        else
        {
            string v_title = LocaleManager.getLiteral("new_life");
            string v_message = LocaleManager.getLiteral("ask_for_new_life","name",God.usuari.Perfil.NamePlayer);

            string[] friendIds;

            if (!string.IsNullOrEmpty(facebook_id))
            {
                friendIds = new String[]{ facebook_id };
            }
            else
            {
                friendIds = null;
            }

            // No recipient limit here, so the response can list several friends.
            FB.AppRequest(v_message, friendIds, null, null, null, "ask_life", "New life", delegate(FBResult result)
            {
                FacebookRequestResponse v_res = God.gameStates.LoadStateFromJson<FacebookRequestResponse>(result.Text);
                bool v_sent = false;
                if (string.IsNullOrEmpty(result.Error) && !v_res.cancelled)
                {
                    v_sent = true;

                    string v_facebook_ids = string.Empty;
                    string v_request_ids = string.Empty;

                    // Builds comma lists that end with a comma: to ["a","b"] with request "r"
                    // gives "a,b," and "r_a,r_b,".
                    foreach (string friend_id in v_res.to)
                    {
                        v_facebook_ids += friend_id + ",";
                        v_request_ids += v_res.request + "_" + friend_id + ",";
                    }

                    ServerData.askForLife(v_facebook_ids, v_message, v_request_ids, null);
                    Tracker.trackGUI("Mailbox", "Friend-AskLife");
                }
                    
                if (callback != null)
                {
                    callback(result.Text, v_sent);
                }
            });
        }
    }

    private void CheckFriendInvites()
    {
    }

    public void Invite()
    {
    }
}
