/*
 * Keeps one persistent Unity component that drives the Facebook SDK for the game. It initializes
 * the SDK, logs in, sends scores, achievements and app requests, and loads profile, requests,
 * scores and achievements. Awake enforces a single instance and calls Init, which replays cached
 * JSON from PlayerPrefs through FacebookParser before calling FB.Init, whose SetInit callback
 * marks the component ready. Most Graph calls return through callbacks that hand the reply text to
 * FacebookParser, which fills this instance's public collections, after which static events notify
 * listeners. Deleting a request takes two steps: the API callback queues it, and a repeating timer
 * removes it from requests.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Facebook;

public class FacebookRequestResponse {
	public string request;
	public string updated_frictionless;
	public string[] to;
	public bool cancelled;
}

// Handles Facebook Logic for Game
public class FacebookCore : MonoBehaviour {
	
	// Data
	public FBprofile me;
	public List<FBrequest> requests = new List<FBrequest>();	
	public List<FBprofile> scores = new List<FBprofile>();	
	/// <summary>
	/// The catalogue is keyed by achievement id; it is filled by ParseFBAchievements and marked by
	/// ParseMYAchievements.
	/// </summary>
	public Dictionary<string, FBlogro> achievements = new Dictionary<string, FBlogro>();
	/// <summary>
	/// Login sets this before its initialized check, so it becomes true even when that call returns
	/// early.
	/// </summary>
	public bool loginWithUserAction = false;
	
	
	// State
	protected bool facebookProfileNeedsRefresh = false;
	protected bool facebookLoginResult = false;
	
	// Events
	
	public delegate void OnLoadedFacebookMe(bool ok);
	public delegate void OnFacebookLoggedIn(bool result);
	public delegate void OnScoreSent(FBResult result);
	public delegate void OnAchievementSent(FBResult result);
	public delegate void OnAppRequestSent(FBResult result);	
	public static event Action<bool> eventOnFacebookLoggedIn;
	public static event Action<bool> eventOnScoresLoaded;
	public static event Action eventOnAchievementsLoaded;
	public static event Action eventRequestsLoaded;

	// Instance
	public static FacebookCore instance;
	/// <summary>
	/// It is set only in SetInit, so every call guarded by it does nothing until FB.Init has called
	/// back.
	/// </summary>
	private bool initialized = false;
	private Texture2D imageFetchContainer;

    public string AppID { get { return FB.AppId; } }
	
	public static FacebookCore GetInstance() {
		return instance;
	}

    protected virtual void Awake() 
	{
		if (instance != null && instance != this)
		{
			// A second copy destroys its whole GameObject, so GetInstance keeps returning the
			// first.
			GameObject.Destroy(this.gameObject);
			return;
		}
		//ini instance
		instance = this;
		GameObject.DontDestroyOnLoad (this.gameObject);
		
		//ini facebook
		Init();
    }
	/// <summary>
	/// Facebook : init
	/// </summary>
	public void Init() {
		if (initialized)
			return;
		me = new FBprofile(false);
		Preload ();
		FB.Init(SetInit, OnHideUnity);
		//节流
		InvokeRepeating("CheckForDeletedRequests", 0.5f, 0.25f);		
	}
	/// <summary>
	/// is login ? 
	/// facebook login state
	/// </summary>
	/// <returns><c>true</c>, if user logged in, <c>false</c> otherwise.</returns>
	public bool isLoggedIn() {		
		if (!initialized)
			return false;
		return FB.IsLoggedIn;
	}
    /// <summary>
	/// Login
	/// </summary>
	public void Login(string _scope, OnFacebookLoggedIn callback = null) 
	{
		loginWithUserAction = true;
		if (!initialized)
			return;
        FB.Login(_scope, delegate (FBResult result)
		{
			// The SDK's login state is checked rather than the result, so the callback gets true
			// whenever a session exists after the dialog closes.
			if (FB.IsLoggedIn)
				OnLoggedIn(callback);
            else
			{
                if (callback != null)
                    callback(false);
            }
        });
	}
	/// <summary>
	/// Logout
	/// </summary>
	public void Logout() {
		if (!initialized)
			return;
		FB.Logout();
	}

	/// <summary>
	/// App Requests : 发送app请求 
	/// </summary>
	/// <param name="title">Title.</param>
	/// <param name="data">Data.</param>
	/// <param name="message">Message.</param>
	/// <param name="maxReciepents">Max reciepents.</param>
	/// <param name="callback">Callback.</param>
	public void AppRequestPopup(string title, string data, string message, int maxReciepents, string[] excludeIds = null, OnAppRequestSent callback = null)
	{
		if (FB.IsLoggedIn == false || !initialized)
			return;
		
		FB.AppRequest (
				message: message,
                to: null,
                filters: null,
                excludeIds: excludeIds,
                maxRecipients: maxReciepents, 
			    data: data,
			    title: title,
                callback: delegate (FBResult result)
                {
                    if (callback != null)
                        callback(result);
                }						
		);
	}
	/// <summary>
	/// remove the request
	/// </summary>
	/// <param name="req">Req.</param>
	public void DeleteRequest (FBrequest req)
	{
		if (!FB.IsLoggedIn || !initialized)
			return;

		// On error the request stays in requests; on success it is only queued, and the timer
		// removes it later.
		FB.API (req.id, HttpMethod.DELETE, delegate (FBResult result) {
			if (result.Error != null) {
				return;
			}
			DeleteRequestData(req);
		});
	}
	/// <summary>
	/// friend id list
	/// </summary>
	/// <returns>The friend I dL ist.</returns>
	public string[] GetFriendIDList() {
		if (me != null) {
			string[] retVal = new string[me.friends.Count];
			for (int i = 0; i < me.friends.Count; i++) {
				retVal[i] = me.friends[i].id;	
			}
			return retVal;
		}
		return null;
	}
	/// <summary>
	/// Finds the request.
	/// </summary>
	/// <param name="id">Identifier.</param>
	public FBrequest findRequest(string id) {
		foreach (var r in requests) {
			if (r.id == id) {
				return r;
			}
		}
		return null;
	}

	private List<FBrequest> deleteRequests = new List<FBrequest>();
	void CheckForDeletedRequests() {
		if (deleteRequests.Count > 0) {
			// Removal happens only on this timer tick, so requests changes in one place; matching
			// uses Contains, which relies on the request type's equality.
			requests.RemoveAll (item => deleteRequests.Contains(item));
			deleteRequests.Clear();
		}
	}
    /// <summary>
    /// remove the request from app data
    /// </summary>
    /// <param name="req">Req.</param>
	public void DeleteRequestData(FBrequest req) {
		deleteRequests.Add (req);
	}

	/// <summary>
	/// achievement
	/// </summary>
	/// <param name="logro">Logro.</param>
	/// <param name="callback">Callback.</param>
	public void SendAchievement(FBlogro logro, OnAchievementSent callback = null)
	{
		if (FB.IsLoggedIn == false)
			return;
		Dictionary<string, string> query = new Dictionary<string, string> ();
		// The parameters go as the query of a POST to the player's achievements edge, and the
		// result reaches the callback unchanged.
		query ["scope"] = "publish_actions";
		query ["achievement"] = logro.id;
		
		FB.API (FB.UserId + "/achievements", HttpMethod.POST, delegate (FBResult result) {
			if(callback != null)
				callback(result);
		},query);
	}

	/// <summary>
	/// send score
	/// </summary>
	/// <param name="score">Score.</param>
	/// <param name="callback">Callback.</param>
	public void SendScore(int score, OnScoreSent callback = null)
	{
		if (FB.IsLoggedIn == false)
			return;
		
		Dictionary<string, string> query = new Dictionary<string, string> ();
		query ["scope"] = "publish_actions";
		query ["score"] = score.ToString();
		
		FB.API (FB.UserId + "/scores", HttpMethod.POST, delegate (FBResult result) {			
			if(callback != null)
				callback(result);			
		}, query);
	}
	/// <summary>
	/// load top score
	/// </summary>
	public void LoadTopScores()
	{
		if (FB.IsLoggedIn == false)
			return;
		
		// This reads the app-wide scores edge, and loadTopScoresCallback parses the reply.
		FB.API (FB.AppId + "/scores", HttpMethod.GET, loadTopScoresCallback, null); 
	}
	
    public virtual void AppRequestAccpeted(FBrequest theRequest)
	{
		
	}

	
	protected virtual void OnLoggedIn(OnFacebookLoggedIn callback = null)
	{
		// me.id is taken from the SDK before the profile fetch so that the picture URL can be
		// built at once; ParseMe later overwrites id and name.
		me.id		= FB.UserId;
        me.picture = "https://graph.facebook.com/" + me.id + "/picture?width=100&height=100";
        LoadFacebookMe(callback);
	}
	/// <summary>
	/// fb load profiles
	/// </summary>
	/// <param name="callback">Callback.</param>
	void LoadFacebookMe(OnFacebookLoggedIn callback = null) {
        FB.API("/me?fields=id,first_name,friends", HttpMethod.GET, delegate (FBResult result) {
			if (result.Error != null) {
                // API errors go only to the callback, and eventOnFacebookLoggedIn is not raised.
                if (callback != null)
                    callback(false);
				return;
			}
			
			// On success the static event fires before the per-call callback.
			if(FacebookParser.ParseMe(result.Text))
			{	
                if(eventOnFacebookLoggedIn != null)
                   eventOnFacebookLoggedIn(true);				
                if (callback != null)
                    callback(true);
				return;
			}
			// Reached when the JSON decodes but lacks id or first_name; ParseMe keeps the cached text.
			if(callback != null)
				callback(false);
		});
	}
	/// <summary>
	/// load app requests
	/// </summary>
	public void LoadRequests() {
		FB.API ("/me/apprequests", HttpMethod.GET, delegate (FBResult result) {
			if (result.Error != null) {
				// Errors are dropped silently, and eventRequestsLoaded does not fire.
				return;
			}
			FacebookParser.ParseRequests(result.Text);
			if(eventRequestsLoaded != null)
				eventRequestsLoaded();
		});
	}

	/// <summary>
	/// load cached data
	/// </summary>
	void Preload () {
		// This runs before FB.Init, so cached data is available before any reply arrives;
		// listeners attached after Awake miss a scores event fired here.
		if(me != null)
		{
			
			string cachedMe = string.Empty; 		
			cachedMe = PlayerPrefs.GetString("Social_FacebookMeCache");
			if(cachedMe != string.Empty)
			{
				FacebookParser.ParseMe(cachedMe);
			}
		}
		
		
		
		// Replaying the catalogue also calls loadMYAchievements, which sends a Graph request only
		// if the SDK already reports a login.
		if (achievements == null || achievements.Count <= 0) {
			string loadedText = string.Empty;
			loadedText = PlayerPrefs.GetString("loadAchievements");
			if(loadedText != string.Empty)
				FacebookParser.ParseFBAchievements(loadedText);
		}

		if (scores == null || scores.Count <= 0) {
			string loadedText = PlayerPrefs.GetString("loadTopScores");
			if(loadedText != string.Empty)
			{
				if(FacebookParser.ParseTopScores(loadedText))
					if(eventOnScoresLoaded != null)
						eventOnScoresLoaded(true);
			}
		}	
	}
	/// <summary>
	/// achievements
	/// </summary>
	public void LoadAchievements() {
		if (FB.IsLoggedIn == false)
			return;
		
		// With a catalogue present, the user's list is loaded directly. Otherwise the catalogue is
		// fetched first, and its parser chains into loadMYAchievements.
		if (achievements.Count > 0) {
			loadMYAchievements();
		} else {
			LoadFBAchievements();
		}
	}

    /// <summary>
	/// my achievements
	/// </summary>
	public void loadMYAchievements() {
		// The cached list is replayed before the live request, so eventOnAchievementsLoaded can
		// fire twice for one call.
		string loadedText = PlayerPrefs.GetString("loadMYAchievements");
		if(loadedText != string.Empty)
		{
			if(FacebookParser.ParseMYAchievements(loadedText))
				if(eventOnAchievementsLoaded != null)
					eventOnAchievementsLoaded();
		}
		
		if(FB.IsLoggedIn)
			FB.API (FB.UserId + "/achievements", HttpMethod.GET, OnMYAchievementsCallback);
	}
	
	/// <summary>
	/// all achievements
	/// </summary>
	void LoadFBAchievements() {	
		FB.API (FB.AppId + "/achievements", HttpMethod.GET, OnFBAchievementsCallback);
	}
	/// <summary>
	/// init facebook
	/// </summary>
	void SetInit() {
        initialized = true;

		// A session already active at startup runs the login path with no callback, raising
		// eventOnFacebookLoggedIn if the profile loads.
		if (FB.IsLoggedIn) {
			OnLoggedIn();
		}
	}
	void OnHideUnity(bool isGameShown) {
		
	}
	/// <summary>
	/// facebook 成就的回调函数
	/// </summary>
	/// <param name="result">Result.</param>
	void OnFBAchievementsCallback(FBResult result) {
		// Errors are ignored here, and no event fires.
		if (string.IsNullOrEmpty (result.Error)) {		
			FacebookParser.ParseFBAchievements(result.Text);
		}
	}
	/// <summary>
	/// 用户成就的回调函数
	/// </summary>
	/// <param name="result">Result.</param>
	void OnMYAchievementsCallback(FBResult result) {
		if (string.IsNullOrEmpty (result.Error)) {
			if(FacebookParser.ParseMYAchievements(result.Text))
				if(eventOnAchievementsLoaded != null)
					eventOnAchievementsLoaded();	
		}
	}
	/// <summary>
	/// load top scores callback
	/// </summary>
	/// <param name="result">Result.</param>
	void loadTopScoresCallback(FBResult result) {
		// A reply that fails to decode fires no event, while an API error fires the event with
		// false.
		if (string.IsNullOrEmpty (result.Error)) {
			if(FacebookParser.ParseTopScores(result.Text))
				if(eventOnScoresLoaded != null)
					eventOnScoresLoaded(true);			
		} else {
			if(eventOnScoresLoaded != null)
				eventOnScoresLoaded(false);
		}
	}
}
