/*
 * Runs a single popup panel that survives scene loads, and it also controls the game's audio. Most
 * Show methods set the header, play the "PopupShow" animation, turn every content box off through
 * DisableAllBoxes, then turn on and fill one box with texts and a callback that the box calls when
 * a button is pressed. Newly unlocked clothing items get their own reward popup, shown after a
 * delay through Invoke. Update plays a click sound for buttons and switches between the menu
 * soundtrack and one playground ambient. The AudioListener is paused or resumed from the stored
 * sound preference.
 */
using System;
using UnityEngine;

using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UIGenericPopup : MonoBehaviour {

	/// <summary>
	/// Resolves the singleton lazily: if Awake has not cached an instance yet, or the cached one
	/// was destroyed (Unity's == null is true then), it searches the loaded scene, and it can still
	/// return null.
	/// </summary>
	public static UIGenericPopup Instance {
		get {			
			if (_instance == null)
				_instance = GameObject.FindObjectOfType<UIGenericPopup>();

			return _instance;
		}
	}
	
	/// <summary>
	/// Reapplies the stored sound preference on every pause and resume, whatever the pause flag
	/// says; "sound_enabled" defaults to 1, so audio plays unless a different value was stored.
	/// </summary>
	void OnApplicationPause( bool pause ) {
		if ( PlayerPrefs.GetInt("sound_enabled", 1) == 1) {
			AudioListener.pause = (false);
		}else{
			AudioListener.pause = (true);
		}
	}

	/// <summary>
	/// Starts the menu music and silences every ambient before the singleton check, so a duplicate
	/// also runs these steps before it is removed.
	/// </summary>
	void Awake() {
        popupTorneo.SetActive(false);
		if ( PlayerPrefs.GetInt("sound_enabled", 1) == 1) {
			AudioListener.pause = (false);
		}else{
			AudioListener.pause = (true);
		}
		menu_soundtrack.enabled = ( true ); 
		menu_soundtrack.Play();
		for(int i = 0; i < game_ambients.Length; ++i)
			game_ambients[ i ].enabled = false;
		game_ambients_enabled = false;
		
		// The first popup to wake becomes the singleton and is kept across scene loads; a later
		// copy destroys its GameObject, but Destroy is deferred, so the rest of this Awake still
		// runs on it.
		if ( _instance == null ) {
			_instance = this;
			DontDestroyOnLoad( this );
		}
		else if( this != _instance )
			Destroy( this.gameObject );
		
		// Starts with the shop off and the panel already in its hidden animation state.
		shop.gameObject.SetActive(false);
		animator.Play("PopupHidden");
		visible = false;

		audio_button_click = (AudioClip)Resources.Load("Audios/boto_clic");
		audio_regal = (AudioClip)Resources.Load("Audios/estrelles");
	}
    public void showPopoupTorneo(string name)
    {
        popupTorneoLabel.text = name;
        popupTorneo.SetActive(true);
    }
    public void hidePopoupTorneo()
    {
        popupTorneo.SetActive(false);
    }
    
    // INTERFAZ PUBLICA GENERAL
	#region GENERIC
    public void ShowIAPsLoading(){
		// Shows the panel with only the in-app loading box active.
		visible = true;
		
		textTtitle.text = LocaleManager.getLiteral("inapp_purchase_title");
		
		// Passing layer 0 and time 0 restarts the show animation from the start, even if it is
		// already playing.
		this.animator.Play("PopupShow", 0, 0.0f);
		
		// Clears every box first so that only the one enabled next is visible.
		DisableAllBoxes();
		
		boxInappLoading.gameObject.SetActive(true);
		boxInappLoading.Fill();
	}

	/// <summary>
	/// With confirmation true the box shows a cancel button; the callback gets true for OK and
	/// false for Cancel.
	/// </summary>
	public void ShowGeneric( string title, string description, bool confirmation, UIGenericPopupBox.Delegate_OnButton callback ){
		visible = true;
		
		animator.Play("PopupShow", 0, 0.0f);
		
		DisableAllBoxes();
		
		boxGeneric.gameObject.SetActive( true );
		
		textTtitle.text = title;
		
		boxGeneric.Fill( description, confirmation, callback );
	}
	
	public void ShowPopupPurchaseShow( string title, string desc, StoreValues.Price price, UIGenericPurchasePopupBox.Delegate_OnButton callback ){
		
		visible = true;
		
		animator.Play("PopupShow", 0, 0.0f);
		
		DisableAllBoxes();
		
		boxPurchase.gameObject.SetActive( true );
		
		textTtitle.text = title;
		
		// Soft coin uses currecy_icons[0] and any other coin type uses [1], so the array needs at
		// least two sprites.
		Sprite s; 
		if( price.type == StoreValues.CoinType.SoftCoin )
			s = currecy_icons[0];
		else
			s = currecy_icons[1];
		
		boxPurchase.Fill( desc, s, LocaleManager.formatNumber(price.val), price.type, callback );
	}
	public void ShowPopupPurchaseConversion( string title, 
		int soft,
		int hard,
		UIGenericConversionPopupBox.Delegate_OnButton callback ){
		
		visible = true;
		
		animator.Play("PopupShow", 0, 0.0f);
		
		DisableAllBoxes();
		
		boxPurchaseConversion.gameObject.SetActive( true );
		
		textTtitle.text = title;
		
		// The description is always the fixed localized conversion text; only the two amounts come
		// from the caller, formatted by LocaleManager.
		boxPurchaseConversion.Fill(	LocaleManager.getLiteral("_not_enough_soft_currency_conversion"), 
									LocaleManager.formatNumber(soft),
									LocaleManager.formatNumber(hard),
									callback );
	}

	public void ShowPopupRankShow( string title, string desc, 
		StoreValues.Price price, 
		Player.playerRank rankFrom, Player.playerRank rankTo, 
		UIGenericPopupRankupBox.Delegate_OnButton callback ){
		
		visible = true;
		
		animator.Play("PopupShow", 0, 0.0f);
		
		DisableAllBoxes();
		
		rankUp.gameObject.SetActive( true );
		
		textTtitle.text = title;
		
		Sprite s; 
		if( price.type == StoreValues.CoinType.SoftCoin )
			s = currecy_icons[0];
		else
			s = currecy_icons[1];
		
		// Rank sprites are indexed by the enum's integer value, so rank_icons must follow
		// Player.playerRank's order; a rank with value 2 uses rank_icons[2].
		Sprite fromRank = rank_icons[(int)rankFrom];
		Sprite toRank = rank_icons[(int)rankTo];
		
		// The integer rankFrom goes to the box, which uses it in its tracking label.
		rankUp.Fill( desc, (int)rankFrom, s, LocaleManager.formatNumber(price.val), fromRank, toRank,  callback );
	}
	
    public void ShowPopupDeletePlayer(string title, string desc, UIGenericPopupDeletePlayerBox.Delegate_OnButton callback)
    {
        visible = true;

        animator.Play("PopupShow");

        DisableAllBoxes();

        boxDeletePlayer.gameObject.SetActive(true);

        // The header is always a fixed localized literal; the title argument goes into the box's
        // own title text.
        textTtitle.text = LocaleManager.getLiteral("_delete_player_popup_title");

        boxDeletePlayer.Fill(title, desc, callback);
    }
	
	/// <summary>
	/// Plays no panel animation and sets no header; DisableAllBoxes does not turn boxFriends off.
	/// </summary>
	public void ShowPopupFriends(bool onlyOneCanBeSelected, UIFriendsPopup.PopupFriendsCallback callback) { 
		visible = true;

		DisableAllBoxes();		
		
		boxFriends.gameObject.SetActive( true );
		boxFriends.Show(onlyOneCanBeSelected, callback);
	}
	
    public void showPopupLifes(string title, string des, string cost, UIGenericPopupLifes.Delegate_OnButton callback)
    {
        visible = true;

        animator.Play("PopupShow");

        DisableAllBoxes();

        boxLifes.gameObject.SetActive(true);

        // The title is written both to the panel header and to the lives box.
        textTtitle.text = title;

        boxLifes.Fill(title, des, cost, callback);
    }
    public void ShowPopupRateApp()
    {
        // The popup is shown only while the reviewed flag is 0; choosing GOOD stores 1, so it is
        // not offered again.
        if (PlayerPrefs.GetInt("swipe2-userhasreviewed", 0) == 0)
        {
            // GOOD opens the store page and sets the flag, BAD opens the contact screen, and any
            // other answer leaves the flag at 0 so the popup can appear later.
            boxRateApp.Fill(new UIGenericPopupRate.Delegate_OnButton(delegate (UIGenericPopupRate.ActionType res)
            {
                if (res.Equals(UIGenericPopupRate.ActionType.GOOD))
                {
                    mobileIntegration.OpenMarketSite();
                    PlayerPrefs.SetInt("swipe2-userhasreviewed", 1);
                }
                else if (res.Equals(UIGenericPopupRate.ActionType.BAD))
                {
                    God.web.loadContact();
                }
                else
                {
                    // lo deja para la proxima
                }
            }));
            // The box is filled before DisableAllBoxes; that only changes active state, so the
            // filled content remains.
            DisableAllBoxes();

            boxRateApp.gameObject.SetActive(true);

            animator.Play("PopupShow");
        }
    }
    public void ShowPopupAlertAchievement(Logro log)
    {
        // Achievement alerts use their own box and change neither the panel animation nor visible.
        boxAlertAchievement.ShowAlert(log.title, log.description);
    }


	public void ShowBoss ( EditedMatch.PopupType type, string literal, string name, UIBoss.Delegate_OnClose callbackClose = null, bool intrusive = true) {

		// A NONE type shows nothing; otherwise the close callback and the intrusive flag are
		// passed to the boss view.
		if(type == EditedMatch.PopupType.NONE){
			return;
		}

		boss.gameObject.SetActive(true);
		boss.Show(type, literal, name, callbackClose, intrusive);
	}

	public void ShowShop() {
		// The shop opens without the panel animation.
		visible = true;
		
		shop.gameObject.SetActive(true);
		shop.Show();
	}
	
	public void HideShop() {
		shop.Hide();
		visible = false;
	}

	public delegate void Delegate_OnHid();
	Delegate_OnHid callback;
	/// <summary>
	/// Runs the callback stored by the latest Hide; if there is none, nothing happens.
	/// </summary>
	void OnHid(){
		if( callback != null ){
			callback();
		}
	}

	public void Hide(Delegate_OnHid _callback = null) {
		// Each Hide replaces the stored callback, and calling it without an argument clears it.
		callback = _callback;
		visible = false;
		
		animator.Play("PopupHide");
	}

	public void ShowLoading() {
		visible = true;
		goLoading.SetActive(true);
        // Showing the loading overlay also requests an interstitial for the navigation key point.
        InterstialManager.showInterstitial(InterstialManager.KeyPoint.InterNavigationScreen);
	}
	
	public void HideLoading() {
		visible = false;
		goLoading.SetActive(false);
	}
	
	/// <summary>
	/// Looks only at the objects in popupList, using activeSelf (which ignores parent state), not
	/// at visible; an empty list gives false.
	/// </summary>
	public bool IsVisible() {
		
		foreach (GameObject go in popupList ) {
			if ( go.activeSelf == true )
			{
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Turns off the boxes listed below; boss, boxFriends, goLoading, the item reward and the
	/// tournament popup are left as they are. It also resets visible.
	/// </summary>
	public void DisableAllBoxes() {
		rankUp.gameObject.SetActive( false );
		boxPurchase.gameObject.SetActive( false );
		boxGeneric.gameObject.SetActive( false );
        boxDeletePlayer.gameObject.SetActive(false);
        shop.gameObject.SetActive( false );
        boxInappLoading.gameObject.SetActive(false);
		boxPurchaseConversion.gameObject.SetActive(false);
        boxLifes.gameObject.SetActive(false);
        boxRateApp.gameObject.SetActive(false);
		
		visible = false; 
	}
	#endregion

	#region REWARDED
	public void closeItemRewarded(){
		newItemRewarded.Play("ItemUnlockedBye");
		// Invoke finds the method by its name string, so renaming disableItemRewarded breaks this
		// one-second delayed hide.
		Invoke("disableItemRewarded", 1.0f);
	}

	/// <summary>
	/// Hides the reward at once; only in the scene named scene_loteria does it set the camera flag,
	/// show loading and load LoadingScreen, which then goes to main_menu.
	/// </summary>
	public void equipItemRewarded(){
		disableItemRewarded();

		if(Application.loadedLevelName == "scene_loteria"){
			CameraMainController.vullAnarATemEdit = true;
			Instance.ShowLoading();
			LoadingController.sceneToLoad = "main_menu";
			Application.LoadLevel("LoadingScreen");
		}
	}

	private void disableItemRewarded()
	{
		visible = false;
		newItemRewarded.gameObject.SetActive(false);
	}

	public void checkItemRewardedLevel(Player player)
	{
		// Asks for the item unlocked at the player's level for this avatar; a result schedules the
		// popup two seconds later.
		ItemClothing newClothing = God.itemCollection.getUnlockedItem(player.avatar.isMale, player.avatar.isBlack, player.level);
		if (newClothing != null)
		{
			unlocked_item = newClothing;
			Invoke("showPopupItemUnlocked", 2.0f);
		}
	}
	public void checkItemRewardedItem(ItemClothing item)
	{
		if (item != null) {
			unlocked_item = item;
			Invoke ("showPopupItemUnlocked", 2.0f);
		}
	}

	/// <summary>
	/// Reads unlocked_item when the Invoke fires, so a second check within the two seconds makes
	/// both pending calls show the newer item.
	/// </summary>
	private void showPopupItemUnlocked()
	{
		if (unlocked_item != null)
		{
			visible = true;
			string tipoObjeto = string.Empty;
			tipoObjeto = unlocked_item.GetItemTypeText();

			// The description is the item type text, a space, then the benefit text.
			Instance.showItemRewarded(LocaleManager.getLiteral("_new_item_rewarded"), tipoObjeto + " " + unlocked_item.getBenefitText(String.Empty), unlocked_item.itemType);
			AudioSource.PlayClipAtPoint(audio_regal, Vector3.zero);
		}
	}

	public void showItemRewarded(string title, string desc, ItemClothing.ItemType type)
	{
		newItemRewarded.gameObject.SetActive(true); 
		newItemRewarded.Play("ItemUnlocked");
		newItemRewarded_title.text = title;
		newItemRewarded_desc.text = desc;
		
		// Turns all icons off before turning on the matching one; Shirt uses entries 0 and 1,
		// types not listed here show no icon, and the array needs at least nine entries.
		for(int i = 0; i < newItemRewarded_items.Length; i++){
			newItemRewarded_items[i].SetActive(false);
		}
		switch(type){
			case ItemClothing.ItemType.Arms:{
				newItemRewarded_items[2].SetActive(true);
				break;
			}
			case ItemClothing.ItemType.Balls:{
				newItemRewarded_items[3].SetActive(true);
				break;
			}
			case ItemClothing.ItemType.Bands:{
				newItemRewarded_items[4].SetActive(true);
				break;
			}
			case ItemClothing.ItemType.Shirt:{
				newItemRewarded_items[0].SetActive(true);
				newItemRewarded_items[1].SetActive(true);
                break;
			}
            case ItemClothing.ItemType.Shoes:
                {
                    newItemRewarded_items[5].SetActive(true);
                    break;
                }
            case ItemClothing.ItemType.Eyes:
                {
                    newItemRewarded_items[6].SetActive(true);
                    break;
                }
            case ItemClothing.ItemType.Mouth:
                {
                    newItemRewarded_items[7].SetActive(true);
                    break;
                }
            case ItemClothing.ItemType.Hair:
                {
                    newItemRewarded_items[8].SetActive(true);
                    break;
                }
        }

		visible = true;
	}
    #endregion
    void Update(){
		// Gestion GENERAL DEL AUDIO 
		if ( Input.GetMouseButtonUp(0)){
			if ( EventSystem.current != null && EventSystem.current.currentSelectedGameObject && 
				EventSystem.current.currentSelectedGameObject.GetComponent<Button>() != null)
				AudioSource.PlayClipAtPoint( audio_button_click, transform.position);
		}
		
		// A null Game.Instance means the menu; the soundtrack's enabled flag makes this branch run
		// once each time the menu is reached.
		if ( Game.Instance == null &&
			menu_soundtrack.enabled == false ){
			// MENÚ PRINCIPAL
			
			// EMPIEZA LA SONGA
			menu_soundtrack.enabled = ( true ); 
			menu_soundtrack.Play();
			
			// APAGA LAS AMBIENTS
			for(int i = 0; i < game_ambients.Length; ++i)
				game_ambients[ i ].enabled = false;
			game_ambients_enabled = false;
		}else if( Game.Instance != null &&
			game_ambients_enabled == false &&
		    Application.loadedLevelName != "scene_loteria" ){
			// DENTRO DEL JUEGO 
			
			// APAGA EL MENÚ
			menu_soundtrack.enabled = ( false ); 
			
			// EMPIEZA LAS AMBIENTS 
			int type = Game.getPlaygroundType();
			// Clamps the playground type to 1..Length and then indexes from zero; with three
			// ambients, type 0 becomes index 0 and type 7 becomes index 2.
			type = Mathf.Clamp( type, 1, game_ambients.Length); 
				
			game_ambients[ type-1 ].enabled = true;
			game_ambients[ type-1 ].Play();
			game_ambients_enabled = true;
		}
	}

	public static void playAudio(string audio)
	{
		// Loads the clip from Audios on every call and plays it at the world origin.
		var clip = (AudioClip)Resources.Load("Audios/"+audio);
		AudioSource.PlayClipAtPoint(clip, Vector3.zero);
	}

	public GameObject popupTorneo;
    public Text popupTorneoLabel;

	public Text textTtitle;
	public Animator animator;
	public Button boxItemButtonEquip;
	public RectTransform boxItemButtonContinue;
	
	public UIGenericPopupBox boxGeneric;
	public UIGenericPurchasePopupBox boxPurchase; 
	public UIGenericConversionPopupBox boxPurchaseConversion; 
	public UIGenericPopupRankupBox rankUp;
    public UIGenericPopupDeletePlayerBox boxDeletePlayer;
    public UIGenericPopupRate boxRateApp;
	public UIGenericPopupLifes boxLifes;
	public UIFriendsPopup boxFriends;
    public UIAlertAchievement boxAlertAchievement;
	public UICurrencyShop shop;
	public UIGenericPopupInAppLoad boxInappLoading;
	
	public UIBoss boss;

    public UICrossPromoPopup boxCrossPromo;
	
	public GameObject goLoading;
	public Animator newItemRewarded;
	public Text newItemRewarded_title;
	public Text newItemRewarded_desc;
	/// <summary>
	/// Reward icons, indexed by item type in showItemRewarded.
	/// </summary>
	public GameObject[] newItemRewarded_items;

	
	/// <summary>
	/// Soft coin sprite first, the other coin type second.
	/// </summary>
	public Sprite[] currecy_icons;
	public Sprite[] rank_icons;

	/// <summary>
	/// The objects that IsVisible checks.
	/// </summary>
	public GameObject[] popupList;

	private static UIGenericPopup _instance; 
	
	/// <summary>
	/// Set true by the show methods; set false by the hide methods and by DisableAllBoxes.
	/// </summary>
	private bool visible;
	
	// SONIDOS Y HISTERIA 
	private AudioClip audio_button_click;
	public AudioSource menu_soundtrack;
	public AudioSource[] game_ambients;
	private AudioClip audio_regal;
	
	/// <summary>
	/// True once an in-game ambient has started; the menu branch in Update sets it back to false.
	/// </summary>
	private bool game_ambients_enabled;

	/// <summary>
	/// The item waiting for the delayed unlock popup.
	/// </summary>
	private ItemClothing unlocked_item;
}
