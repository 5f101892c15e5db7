/*
 * Runs the screen for editing one team player: it shows the player's avatar, name, number, XP and
 * powerup slots, lets the user step through cosmetic items per category, buy or equip them, and
 * reroll powerups. startPlayerEdit must run first, because it sets currentPlayer, stores a copy of
 * the player through God.gameStates.savePlayer and fills the item arrays that every later handler
 * indexes. Browsing writes item IDs straight into the live player's avatar as a preview.
 * equipButtonClicked and the name and number end handlers persist it with savePlayer,
 * avatarController.save and saveUser; cancelEdit instead replaces the player with
 * God.gameStates.loadPlayer() to drop unsaved changes. selectItem decides whether the equip,
 * purchase or unlock button shows for the item on display. A powerup reroll goes from
 * changePowerupN (popup) to popupPurchase (payment and random power) to a delayed
 * changePowerupNFinish that redraws the slot.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class UIPlayerEdit : BaseUI {

	/// <summary>
	/// Categories the switcher can browse; currentItem holds one, and while it is still None
	/// MoveLeft and MoveRight reach their default case and return without touching the avatar.
	/// </summary>
	public enum PlayerEditableItem
	{
		None,
		Hair,
		Eyes,
		Shirt,
		Mouth,
		HeadBand,
		Arm,
		Shoes,
		Ball
	}

	public TutorialPlayerEdit tutorial;

	public Animator camera_anim;
	public Animator popup_anim;

	// DOWNER TABS COMPONENTS
	public Button purchaseButton;//purchase_maybe
	public Text purchaseButtonText;//purchase_maybe
	public Button equipButton;
	public Button unlockButton;
	public GameObject itemSwitcherPanel;
	//UPPER INFO COMPONENTS
	public InputField playerName;//name
	public InputField number;//number
	public Text skillName;
	public Text skillIncrement;
	public UIXP uixp;
	public Button levelUp;
	///My FIELDS

	public Button editName;
	public GameObject editNameObj;
	public GameObject editNameLockObj;
	public GameObject editNumberObj;
	public GameObject editNumberLockObj;
	//BUTTONS CUSTOMIZABLE ITEMS
	public Image hairButton;
	public Image eyesButton;
	public Image shirtButton;
	public Image mouthButton;
	public Image headBandButton;
	public Image armButton;
	public Image shoesButton;
	public Image ballButton;
	public Image lockedIcon;

	public Color selectedButtonColor;
	public Color defaultButtonColor;

	public CustomizePlayer playerClosetCustom;
	public FXTeamAuraParticles auraParticles;

	/// <summary>
	/// Objects hidden while the avatar is turned around for name entry and shown again one second
	/// after the name is committed.
	/// </summary>
	public GameObject[] panel_disables;

	//INTERNAL
	private int currentPlayer=0;
	/// <summary>
	/// Set by selectItemType; chooses which array and which current_* index MoveLeft and MoveRight
	/// step through.
	/// </summary>
	private PlayerEditableItem currentItem;
	/// <summary>
	/// Item lists per category from God.itemCollection. allowVisualCustomization fills all eight;
	/// lockVisualCustomization for Legend players fills only balls.
	/// </summary>
	private ItemClothing[] hairs;
	private ItemClothing[] bands;
	private ItemClothing[] eyes;
	private ItemClothing[] mouths;
	private ItemClothing[] shirts;
	private ItemClothing[] arms;
	private ItemClothing[] shoes;
	private ItemClothing[] balls;
	/// <summary>
	/// Positions of the shown item inside the matching array, found by findIDInCollection, so -1
	/// means the avatar's ID is not in the list. Only arms uses -1 as a real "no item" state.
	/// </summary>
	private int current_hairs=0;
	private int current_bands=0;
	private int current_eyes=0;
	private int current_mouths=0;
	private int current_shirts=0;
	private int current_arms=0;
	private int current_shoes=0;
	private int current_ball=0;

	/// <summary>
	/// Face item IDs at open time or at the last equip. selectItem and purchaseCustomization charge
	/// the rank-based customize price only when the shown hair, eyes or mouth differs from these.
	/// </summary>
	private int initial_hairs=0;
	private int initial_eyes=0;
	private int initial_mouths=0;
	//PAINT PlayePOWERUPS
	public Image[] powerupBackgrounds;
	public Image[] powerupImages;
	public Image[] powerupImagesBackup;
	public Animator[] powerupImagesAnim;
	public Text[] powerupLabels;
	public Text[] powerupLevels;
	public Button[] powerupButtons;

	public Button[] objectButtons;
	public Button[] lockedObjectButtons;

	public Color powerupColorUnlocked;
	public Color powerupColorLocked;

	public Sprite[] powerupIcons;
	public GameObject[] advertencia_icons;

	//PAINT CURRENCY KIND
	public Sprite[] currencyIcons;
	public Image purchaseCurrencyIcon;//purchase_maybe

	//Hat
	private Quaternion default_rotation;

	/// <summary>
	/// Player name when the screen opened, refreshed after a name is committed.
	/// </summary>
	private string default_name;

	/// <summary>
	/// Item last passed to selectItem; null when the arm slot is stepped to "no arm". The purchase
	/// and equip handlers act on this item.
	/// </summary>
	private ItemClothing currentClothingItem;

	public Text equipButtonText;

	//POPUP POWERUP
	public Image[] popupPowerupIcons;
	public Image[] popupPowerupSlots;
	public Text[] popupPowerupNames;
	public Text popupPowerupCoins;

	public override void UpdateData()
	{

	}

	public override EHomeSrcreen GetScreen ()
	{
		return EHomeSrcreen.HS_PLAYER_EDIT;
	}

	/// <summary>
	/// Y angle of the closet model at open time; editNameClick compares the current angle to it and
	/// playerNameChangedEnd rotates back to it.
	/// </summary>
	private float start_rotation;
	private GameObject current_ball_object;
	private AudioClip audio_equip_item;
	/// <summary>
	/// One-based powerup slot chosen in changePowerup; popupPurchase subtracts one to index the
	/// slot arrays and appends it unchanged to build the Invoke method name.
	/// </summary>
	private int current_powerup;

	/// <summary>
	/// Opens the editor for slot arrayPos and returns with nothing changed if that slot is null.
	/// Cameras are switched on, the player is stored, visuals and powerups are drawn and the ball
	/// preview is built.
	/// </summary>
	public void startPlayerEdit(int arrayPos)
	{
		if (God.usuari.userTeam.players[arrayPos] == null) {
			return;
		}

		tutorial.ThisScreenVisible();

		//Fixup the players for legend down
		God.usuari.updatePlayerPowerups();

		//When a player edit screen starts the player cameras have to turn on, until it is saved>>then they must turn off
		God.avatarController.cameraShirt.camera.enabled = true;
		God.avatarController.cameraSkin.camera.enabled = true;
		currentPlayer = arrayPos;
		default_name = God.usuari.userTeam.players [arrayPos].name;
		default_rotation = playerClosetCustom.transform.rotation;

		//My data
		playerName.text = God.usuari.userTeam.players[arrayPos].avatar.name;
		number.text = God.usuari.userTeam.players [arrayPos].avatar.number;
		// This stored copy is what cancelEdit brings back through God.gameStates.loadPlayer(), so
		// edits not equipped or committed are rolled back to the state at this moment.
		God.gameStates.savePlayer ( God.usuari.userTeam.players [arrayPos] );

		uixp.Fill(God.usuari.userTeam.players[currentPlayer]);

		itemSwitcherPanel.SetActive(false);

		//Enable the powerups for this player

		Player player = God.usuari.userTeam.players[currentPlayer];
		// Unlocked slot count by rank: Bronze 1, Silver 2, Gold and Legend 3, any other rank 0.
		// Example: Silver fills slots 0 and 1 from activePowers and the second loop locks slot 2,
		// so activePowers needs at least as many entries as the count.
		int number_of_powerus = 0;
		if (player.rank == Player.playerRank.Bronze)
		{
			number_of_powerus = 1;
		}
		else if (player.rank == Player.playerRank.Silver)
		{
			number_of_powerus = 2;
		}
		else if (player.rank == Player.playerRank.Gold || player.rank == Player.playerRank.Legend)
		{
			number_of_powerus = 3;
		}

		for (int i = 0; i < number_of_powerus; ++i) 
		{
			powerupBackgrounds[i].color = powerupColorUnlocked;
			powerupImages[i].sprite = powerupIcons[(int)player.activePowers[i].powerType];
			powerupImages[i].gameObject.SetActive(true);
			powerupLabels[i].text = LocaleManager.getLiteral(player.activePowers[i].PowerToText());
			powerupLevels[i].text = LocaleManager.getLiteral("level_short") + " " + player.activePowers[i].level;
			powerupButtons[i].gameObject.SetActive(true);
		}

		// The remaining slots up to the fixed three are shown as locked, with empty texts and
		// hidden buttons.
		for (int i = number_of_powerus; i < 3; ++i) 
		{
			powerupBackgrounds[i].color = powerupColorLocked;
			powerupImages[i].gameObject.SetActive(false);
			powerupLabels[i].text = string.Empty;
			powerupLevels[i].text = string.Empty;
			powerupButtons[i].gameObject.SetActive(false);
		}

		//If you are going to access a legendary player block all the items
		if (God.usuari.userTeam.players [currentPlayer].rank != Player.playerRank.Legend) 
		{
			allowVisualCustomization ();
		} 
		else 
		{
			lockVisualCustomization ();
		}

		lockedIcon.gameObject.SetActive (false);

		// Must follow the branch above, because InstantiateBall indexes balls[current_ball] and
		// both branches are what fill balls and current_ball.
		InstantiateBall ();

		for (int i = 0; i < advertencia_icons.Length; ++i) 
		{
			advertencia_icons [i].SetActive (false);
		}

		// Baseline for the 1-degree check in editNameClick and the rotate-back target in
		// playerNameChangedEnd.
		start_rotation = playerClosetCustom.transform.rotation.eulerAngles.y;

		// Loaded on every open and played by equipButtonClicked.
		audio_equip_item = (AudioClip)Resources.Load ("Audios/powerup_nou objecte personatge");
	}

	/// <summary>
	/// Shows the locked versions of the item buttons, disables both input fields and their edit
	/// icons, and loads only the ball list so the ball preview can still be built.
	/// </summary>
	private void lockVisualCustomization()
	{
		foreach (var item in objectButtons) 
		{
			item.gameObject.SetActive (false);
		}

		foreach (var item in lockedObjectButtons) 
		{
			item.gameObject.SetActive (true);
		}

		playerName.interactable = false;
		number.interactable = false;
		playerName.enabled = false;
		number.enabled = false;

		editNameObj.SetActive (false);
		editNameLockObj.SetActive (true);
		editNumberObj.SetActive (false);
		editNumberLockObj.SetActive (true);

		// The only list a Legend player gets; other arrays and indices keep whatever an earlier
		// open left in them.
		balls = God.itemCollection.getItemListByType(ItemClothing.ItemType.Balls, God.usuari.userTeam.players[currentPlayer]);
		current_ball = findIDInCollection(balls, God.usuari.userTeam.players[currentPlayer].avatar.ball);
	}

	/// <summary>
	/// Shows the editable item buttons, enables name and number input, redraws the avatar and
	/// closet textures, then loads every category list and locates the equipped item in each.
	/// </summary>
	private void allowVisualCustomization()
	{
		foreach (var item in objectButtons) 
		{
			item.gameObject.SetActive (true);
		}

		foreach (var item in lockedObjectButtons) 
		{
			item.gameObject.SetActive (false);
		}

		playerName.interactable = true;
		number.interactable = true;
		playerName.enabled = true;
		number.enabled = true;

		editNameObj.SetActive (true);
		editNameLockObj.SetActive (false);
		editNumberObj.SetActive (true);
		editNumberLockObj.SetActive (false);

		God.avatarController.applyEdit(God.usuari.userTeam.players[currentPlayer].avatar);
		playerClosetCustom.setRenderTextures();

		// The action buttons stay hidden until a category is chosen through selectItemType.
		purchaseButton.gameObject.SetActive(false);//purchase_maybe
		equipButton.gameObject.SetActive(false);
		unlockButton.gameObject.SetActive(false);

		//Get my items
		hairs 	= God.itemCollection.getItemListByType(ItemClothing.ItemType.Hair	, God.usuari.userTeam.players[currentPlayer]);
		bands 	= God.itemCollection.getItemListByType(ItemClothing.ItemType.Bands	, God.usuari.userTeam.players[currentPlayer]);
		eyes 	= God.itemCollection.getItemListByType(ItemClothing.ItemType.Eyes	, God.usuari.userTeam.players[currentPlayer]);
		mouths 	= God.itemCollection.getItemListByType(ItemClothing.ItemType.Mouth	, God.usuari.userTeam.players[currentPlayer]);
		shirts 	= God.itemCollection.getItemListByType(ItemClothing.ItemType.Shirt	, God.usuari.userTeam.players[currentPlayer]);
		arms 	= God.itemCollection.getItemListByType(ItemClothing.ItemType.Arms	, God.usuari.userTeam.players[currentPlayer]);
		shoes 	= God.itemCollection.getItemListByType(ItemClothing.ItemType.Shoes	, God.usuari.userTeam.players[currentPlayer]);
		balls 	= God.itemCollection.getItemListByType(ItemClothing.ItemType.Balls	, God.usuari.userTeam.players[currentPlayer]);

		//Look for the equipped item in each array (if there is none, -1)
		current_hairs	= findIDInCollection(hairs	, God.usuari.userTeam.players[currentPlayer].avatar.hair				);
		current_bands	= findIDInCollection(bands	, God.usuari.userTeam.players[currentPlayer].avatar.band			);
		current_eyes	= findIDInCollection(eyes	, God.usuari.userTeam.players[currentPlayer].avatar.eyes				);
		current_mouths	= findIDInCollection(mouths	, God.usuari.userTeam.players[currentPlayer].avatar.mouth			);
		current_shirts	= findIDInCollection(shirts	, God.usuari.userTeam.players[currentPlayer].avatar.shirtNumber		);
		current_arms	= findIDInCollection(arms	, God.usuari.userTeam.players[currentPlayer].avatar.armNumber		);
		current_shoes	= findIDInCollection(shoes	, God.usuari.userTeam.players[currentPlayer].avatar.shoes			);
		current_ball	= findIDInCollection(balls	, God.usuari.userTeam.players[currentPlayer].avatar.ball			);

		// Face baselines taken from the avatar now, so the currently worn hair, eyes and mouth are
		// treated as free to keep.
		initial_hairs	= God.usuari.userTeam.players[currentPlayer].avatar.hair;
		initial_eyes	= God.usuari.userTeam.players[currentPlayer].avatar.eyes;
		initial_mouths	= God.usuari.userTeam.players[currentPlayer].avatar.mouth;
	}

	/// <summary>
	/// Replaces the ball preview. It destroys the previous object, loads "Prefabs/Balls/" plus the
	/// name of balls[current_ball] and spawns it, so current_ball must be a valid index here.
	/// </summary>
	private void InstantiateBall()
	{
		if (current_ball_object != null) 
		{
			Destroy (current_ball_object);
		}

		GameObject prefab = (GameObject)Resources.Load("Prefabs/Balls/" + balls[current_ball].Name);
		current_ball_object = (GameObject)GameObject.Instantiate(prefab, playerClosetCustom.gameObject.transform.position + new Vector3(0.53f, 0.22f, 0.66f), Quaternion.Euler(310, 38, 239));

		// The preview is made kinematic and its Ball component disabled so it is not moved by
		// physics or run by the ball script.
		current_ball_object.rigidbody.isKinematic = true;

		Ball ball = current_ball_object.GetComponent<Ball>();
		if (ball != null) 
		{
			ball.enabled = false;
		}

		// This world position replaces the one passed to Instantiate; only the rotation from that
		// call stays.
		current_ball_object.transform.position = new Vector3 (-4.6f, 1, -1);
	}

	/// <summary>
	/// Linear search that returns the first index whose ItemID equals id, or -1 when the list is
	/// empty or has no match.
	/// </summary>
	private int findIDInCollection(ItemClothing[] list, int id)
	{
		for(int i = 0; i < list.Length; ++i)
		{
			if(list[i].ItemID == id)
			{
				return i;
			}

		}
		return -1;
	}

	/// <summary>
	/// Steps forward with wrap-around. Example with 3 items: 2 becomes 0, and -1 becomes 0.
	/// </summary>
	private int nextIndexInList(ItemClothing[] list, int index)
	{
		index++;

		if(index >= list.Length)
		{
			index = 0;
		}

		return index;
	}

	/// <summary>
	/// Steps backward with wrap-around. Example with 3 items: 0 becomes 2, and -1 becomes -2 and
	/// then also 2.
	/// </summary>
	private int prevIndexInList(ItemClothing[] list, int index)
	{
		index--;

		if(index < 0)
		{
			index = list.Length-1;
		}

		return index;
	}

	// Use this for initialization
	public override void Start () {
	
	}

	/// <summary>
	/// Returns all category buttons to the default colour and hides the switcher, leaving no
	/// category highlighted.
	/// </summary>
	private void disableAllButtons()
	{
		hairButton.color = defaultButtonColor;
		eyesButton.color = defaultButtonColor;
		shirtButton.color = defaultButtonColor;
		mouthButton.color = defaultButtonColor;
		headBandButton.color = defaultButtonColor;
		armButton.color = defaultButtonColor;
		shoesButton.color = defaultButtonColor;
		ballButton.color = defaultButtonColor;

		itemSwitcherPanel.SetActive(false);
	}

	private void setActivePanel(bool active)
	{
		for (int i = 0; i < panel_disables.Length; ++i) 
		{
			panel_disables[i].SetActive (active);
		}
	}

	/// <summary>
	/// Shared by the Select* handlers. It reverts unsaved previews through cancelEdit(true), then
	/// highlights the button, sets currentItem, shows the switcher with the category name and
	/// benefit text, and shows the equip button.
	/// </summary>
	private void selectItemType(Image but, PlayerEditableItem it, string skillname, string benefit)
	{
		tutorial.SelectedItem(it);

		//Cancel all edits in progress
		cancelEdit(true);


		// Turned back on because cancelEdit(true) just switched both cameras off for non-Legend
		// players.
		God.avatarController.cameraShirt.camera.enabled = true;
		God.avatarController.cameraSkin.camera.enabled = true;

		but.color = selectedButtonColor;
		currentItem = it;
		itemSwitcherPanel.SetActive(true);
		skillName.text = skillname.ToUpper();
		skillIncrement.text = benefit.ToUpper(); //"+0.03"

		equipButtonText.text = LocaleManager.getLiteral("equip_item");
		equipButton.gameObject.SetActive(true);
		purchaseButton.gameObject.SetActive(false);//purchase_maybe
		unlockButton.gameObject.SetActive(false);

		lockedIcon.gameObject.SetActive (false);
	}

	/// <summary>
	/// Ends browsing after an equip: no category highlighted, switcher and all action buttons
	/// hidden, avatar cameras kept running.
	/// </summary>
	private void selectItemTypeNone()
	{
		disableAllButtons();

		God.avatarController.cameraShirt.camera.enabled = true;
		God.avatarController.cameraSkin.camera.enabled = true;

		itemSwitcherPanel.SetActive(false);
		equipButton.gameObject.SetActive(false);
		purchaseButton.gameObject.SetActive(false);
		unlockButton.gameObject.SetActive(false);
	}

	public void SelectHair()
	{
		// The benefit text is read at the current index before selectItemType reverts anything, so
		// current_hairs must be 0 or more here; the same holds for the other Select* handlers
		// apart from SelectArm.
		selectItemType(hairButton,PlayerEditableItem.Hair,LocaleManager.getLiteral("hair").ToUpper(),hairs[current_hairs].getBenefitText(LocaleManager.getLiteral("no_benefit")));
	}

	public void SelectEyes()
	{
		selectItemType(eyesButton,PlayerEditableItem.Eyes,LocaleManager.getLiteral("eyes").ToUpper(),eyes[current_eyes].getBenefitText(LocaleManager.getLiteral("no_benefit")));
	}

	public void SelectShirt()
	{
		selectItemType(shirtButton,PlayerEditableItem.Shirt,LocaleManager.getLiteral("shirt").ToUpper(),shirts[current_shirts].getBenefitText(LocaleManager.getLiteral("no_benefit")));
	}

	public void SelectHeadBand()
	{
		selectItemType(headBandButton,PlayerEditableItem.HeadBand,LocaleManager.getLiteral("head_band").ToUpper(),bands[current_bands].getBenefitText(LocaleManager.getLiteral("no_benefit")));
	}

	public void SelectMouth()
	{
		selectItemType(mouthButton,PlayerEditableItem.Mouth,LocaleManager.getLiteral("mouth").ToUpper(),mouths[current_mouths].getBenefitText(LocaleManager.getLiteral("no_benefit")));
	}
	
	public void SelectArm()
	{
		// Arms is the only category that may be empty on the avatar, so index -1 shows the
		// "no_benefit" text instead of reading the array.
		selectItemType(armButton,PlayerEditableItem.Arm,LocaleManager.getLiteral("arm").ToUpper(),(current_arms == -1)?LocaleManager.getLiteral("no_benefit"):arms[current_arms].getBenefitText(LocaleManager.getLiteral("no_benefit")));
	}

	public void SelectShoes()
	{
		selectItemType(shoesButton,PlayerEditableItem.Shoes,LocaleManager.getLiteral("shoes").ToUpper(),shoes[current_shoes].getBenefitText(LocaleManager.getLiteral("no_benefit")));
	}

	public void SelectBall()
	{
		selectItemType(ballButton,PlayerEditableItem.Ball,LocaleManager.getLiteral("ball").ToUpper(),balls[current_ball].getBenefitText(LocaleManager.getLiteral("no_benefit")));
	}

	/// <summary>
	/// Steps the current category one item back and writes its ItemID into the live avatar as an
	/// unsaved preview. After the switch, applyEdit redraws the avatar and selectItem picks the
	/// action button for the new item.
	/// </summary>
	public void MoveLeft()
	{
		ItemClothing itemSelected = null;
		switch(currentItem)
		{
			case PlayerEditableItem.Arm:	
				// Arm cycle includes -1 as "no arm". Example with 3 arms stepping left: 2, 1, 0,
				// -1, then -1 is set to 3 and decremented to 2.
				if(current_arms<0)
				{
					current_arms = arms.Length;
				}
				current_arms--;
				if (current_arms<0)
				{
					current_arms = -1;
				}
				if(current_arms == -1)
				{
					// An armNumber of -1 clears the arm and leaves itemSelected null, so
					// selectItem shows a plain equip button.
					God.usuari.userTeam.players[currentPlayer].avatar.armNumber = -1;
					skillIncrement.text = LocaleManager.getLiteral("no_benefit");
					itemSelected = null;
				}
				else
				{
					God.usuari.userTeam.players[currentPlayer].avatar.armNumber = arms[current_arms].ItemID;
					skillIncrement.text = arms[current_arms].getBenefitText(LocaleManager.getLiteral("no_benefit"));
					itemSelected = arms[current_arms];
				}

			break;

			case PlayerEditableItem.Eyes:	
				
				current_eyes = prevIndexInList(eyes,current_eyes);
				God.usuari.userTeam.players[currentPlayer].avatar.eyes = eyes[current_eyes].ItemID;
				skillIncrement.text = eyes[current_eyes].getBenefitText(LocaleManager.getLiteral("no_benefit"));
				itemSelected = eyes[current_eyes];

			break;

			case PlayerEditableItem.Hair:	
				
				current_hairs = prevIndexInList(hairs,current_hairs);
				God.usuari.userTeam.players[currentPlayer].avatar.hair = hairs[current_hairs].ItemID;
				// Hair is the one category that also updates the closet model directly through
				// CustomizeHair, in addition to applyEdit below.
				playerClosetCustom.CustomizeHair (God.usuari.userTeam.players [currentPlayer]);
				skillIncrement.text = hairs[current_hairs].getBenefitText(LocaleManager.getLiteral("no_benefit"));
				itemSelected = hairs[current_hairs];

			break;

			case PlayerEditableItem.HeadBand:	
				
				current_bands = prevIndexInList(bands,current_bands);
				God.usuari.userTeam.players[currentPlayer].avatar.band = bands[current_bands].ItemID;
				skillIncrement.text = bands[current_bands].getBenefitText(LocaleManager.getLiteral("no_benefit"));
				itemSelected = bands[current_bands];

			break;

			case PlayerEditableItem.Mouth:	
				
				current_mouths = prevIndexInList(mouths,current_mouths);
				God.usuari.userTeam.players[currentPlayer].avatar.mouth = mouths[current_mouths].ItemID;
				skillIncrement.text = mouths[current_mouths].getBenefitText(LocaleManager.getLiteral("no_benefit"));
				itemSelected = mouths[current_mouths];
				
			break;

			case PlayerEditableItem.Shirt:	
				
				current_shirts = prevIndexInList(shirts,current_shirts);
				God.usuari.userTeam.players[currentPlayer].avatar.shirtNumber = shirts[current_shirts].ItemID;
				skillIncrement.text = shirts[current_shirts].getBenefitText(LocaleManager.getLiteral("no_benefit"));
				itemSelected = shirts[current_shirts];
				
			break;

			case PlayerEditableItem.Shoes:	
				
				current_shoes = prevIndexInList(shoes,current_shoes);
				God.usuari.userTeam.players[currentPlayer].avatar.shoes = shoes[current_shoes].ItemID;
				skillIncrement.text = shoes[current_shoes].getBenefitText(LocaleManager.getLiteral("no_benefit"));
				itemSelected = shoes[current_shoes];
				
			break;

			case PlayerEditableItem.Ball:	
				
				current_ball = prevIndexInList(balls,current_ball);
				God.usuari.userTeam.players[currentPlayer].avatar.ball = balls[current_ball].ItemID;
				skillIncrement.text = balls[current_ball].getBenefitText(LocaleManager.getLiteral("no_benefit"));
				itemSelected = balls[current_ball];
				// Changing the ball rebuilds the 3D preview for the new prefab.
				InstantiateBall();

			break;

			default:
				// No category selected, so nothing changed and nothing needs redrawing or
				// re-evaluating.
				return;
		}

		God.avatarController.applyEdit (God.usuari.userTeam.players [currentPlayer].avatar);

		selectItem (itemSelected);

	}

	/// <summary>
	/// Mirror of MoveLeft that steps one item forward, using the same preview, redraw and button
	/// rules.
	/// </summary>
	public void MoveRight()
	{
		ItemClothing itemSelected = null;
		switch(currentItem)
		{
			case PlayerEditableItem.Arm:	
				// Forward arm cycle with 3 arms: 0, 1, 2, -1, 0; reaching the array length becomes
				// the "no arm" state.
				current_arms++;
				if(current_arms>=arms.Length)
				{
					current_arms = -1;
				}
				if(current_arms == -1)
				{
					God.usuari.userTeam.players[currentPlayer].avatar.armNumber = -1;
					skillIncrement.text = LocaleManager.getLiteral("no_benefit");
					itemSelected = null;
				}
				else
				{
					God.usuari.userTeam.players[currentPlayer].avatar.armNumber = arms[current_arms].ItemID;
					skillIncrement.text = arms[current_arms].getBenefitText(LocaleManager.getLiteral("no_benefit"));
					itemSelected = arms[current_arms];
				}


			break;

			case PlayerEditableItem.Eyes:	
				
				current_eyes = nextIndexInList(eyes,current_eyes);
				God.usuari.userTeam.players[currentPlayer].avatar.eyes = eyes[current_eyes].ItemID;
				skillIncrement.text = eyes[current_eyes].getBenefitText(LocaleManager.getLiteral("no_benefit"));
				itemSelected = eyes[current_eyes];
				
			break;

			case PlayerEditableItem.Hair:	
				
				current_hairs = nextIndexInList(hairs,current_hairs);
				God.usuari.userTeam.players[currentPlayer].avatar.hair = hairs[current_hairs].ItemID;

				playerClosetCustom.CustomizeHair (God.usuari.userTeam.players [currentPlayer]);

				skillIncrement.text = hairs[current_hairs].getBenefitText(LocaleManager.getLiteral("no_benefit"));
				itemSelected = hairs[current_hairs];
				
			break;

			case PlayerEditableItem.HeadBand:	
				
				current_bands = nextIndexInList(bands,current_bands);
				God.usuari.userTeam.players[currentPlayer].avatar.band = bands[current_bands].ItemID;
				skillIncrement.text = bands[current_bands].getBenefitText(LocaleManager.getLiteral("no_benefit"));
				itemSelected = bands[current_bands];
				
			break;

			case PlayerEditableItem.Mouth:	
				
				current_mouths = nextIndexInList(mouths,current_mouths);
				God.usuari.userTeam.players[currentPlayer].avatar.mouth = mouths[current_mouths].ItemID;
				skillIncrement.text = mouths[current_mouths].getBenefitText(LocaleManager.getLiteral("no_benefit"));
				itemSelected = mouths[current_mouths];

			break;

			case PlayerEditableItem.Shirt:	
				
				current_shirts = nextIndexInList(shirts,current_shirts);
				God.usuari.userTeam.players[currentPlayer].avatar.shirtNumber = shirts[current_shirts].ItemID;
				skillIncrement.text = shirts[current_shirts].getBenefitText(LocaleManager.getLiteral("no_benefit"));
				itemSelected = shirts[current_shirts];

			break;

			case PlayerEditableItem.Shoes:	
				
				current_shoes = nextIndexInList(shoes,current_shoes);
				God.usuari.userTeam.players[currentPlayer].avatar.shoes = shoes[current_shoes].ItemID;
				skillIncrement.text = shoes[current_shoes].getBenefitText(LocaleManager.getLiteral("no_benefit"));
				itemSelected = shoes[current_shoes];

			break;

			case PlayerEditableItem.Ball:	
				
				current_ball = nextIndexInList(balls,current_ball);
				God.usuari.userTeam.players[currentPlayer].avatar.ball = balls[current_ball].ItemID;
				skillIncrement.text = balls[current_ball].getBenefitText(LocaleManager.getLiteral("no_benefit"));
				itemSelected = balls[current_ball];
				InstantiateBall();

			break;

			default:
				return;
		}

		God.avatarController.applyEdit (God.usuari.userTeam.players [currentPlayer].avatar);

		selectItem (itemSelected);
	}//purchase_maybe

	/// <summary>
	/// Hair, eyes and mouth are priced by player rank through StoreValues instead of the item's own
	/// costs; null returns false, so the null check in selectItem stays first.
	/// </summary>
	private bool isFaceCustomization(ItemClothing item)
	{
		if (item == null)
			return false;

        return item.itemType == ItemClothing.ItemType.Eyes ||
               item.itemType == ItemClothing.ItemType.Hair ||
               item.itemType == ItemClothing.ItemType.Mouth;
	}

	//ITEM STATUS PANEL INTERATION
	private void selectItem(ItemClothing item)
	{
		tutorial.CurrentItem(item);

		currentClothingItem = item;
		lockedIcon.gameObject.SetActive (false);
		// Null comes from the "no arm" step, so the user can equip an empty arm slot.
		if (item == null) //This is because i want to unselect the item
		{
			equipButtonText.text = LocaleManager.getLiteral("equip_item");
			equipButton.gameObject.SetActive(true);//purchase_maybe
			purchaseButton.gameObject.SetActive(false);
			unlockButton.gameObject.SetActive(false);
		}
		else if(isFaceCustomization(item))
		{
			if(item.itemType == ItemClothing.ItemType.Hair)
			{
				if(item.ItemID == initial_hairs)
				{
					equipButtonText.text = LocaleManager.getLiteral("equip_item");
					equipButton.gameObject.SetActive(true);
					purchaseButton.gameObject.SetActive(false);
					unlockButton.gameObject.SetActive(false);
				}
				else
				{
					equipButton.gameObject.SetActive(false);
					purchaseButton.gameObject.SetActive(true);
					unlockButton.gameObject.SetActive(false);
					// Price picked from a per-rank table using (int)rank; icon 0 is shown for
					// SoftCoin prices and icon 1 for any other coin type.
					purchaseButtonText.text = string.Empty + StoreValues.CUSTOMIZE_HAIR[(int)God.usuari.userTeam.players[currentPlayer].rank].val;
					if(StoreValues.CUSTOMIZE_HAIR[(int)God.usuari.userTeam.players[currentPlayer].rank].type == StoreValues.CoinType.SoftCoin)
					{
						purchaseCurrencyIcon.sprite = currencyIcons[0];
					}
					else
					{
						purchaseCurrencyIcon.sprite = currencyIcons[1];
					}
				}
			}
			else if(item.itemType == ItemClothing.ItemType.Eyes)
			{
				if(item.ItemID == initial_eyes)
				{
					equipButtonText.text = LocaleManager.getLiteral("equip_item");
					equipButton.gameObject.SetActive(true);
					purchaseButton.gameObject.SetActive(false);
					unlockButton.gameObject.SetActive(false);
				}
				else
				{
					equipButton.gameObject.SetActive(false);
					purchaseButton.gameObject.SetActive(true);
					unlockButton.gameObject.SetActive(false);
					purchaseButtonText.text = string.Empty + StoreValues.CUSTOMIZE_EYES[(int)God.usuari.userTeam.players[currentPlayer].rank].val;
					if(StoreValues.CUSTOMIZE_EYES[(int)God.usuari.userTeam.players[currentPlayer].rank].type == StoreValues.CoinType.SoftCoin)
					{
						purchaseCurrencyIcon.sprite = currencyIcons[0];
					}
					else
					{
						purchaseCurrencyIcon.sprite = currencyIcons[1];
					}
				}
			}
			else if(item.itemType == ItemClothing.ItemType.Mouth)
			{
				if(item.ItemID == initial_mouths)
				{
					equipButtonText.text = LocaleManager.getLiteral("equip_item");
					equipButton.gameObject.SetActive(true);
					purchaseButton.gameObject.SetActive(false);
					unlockButton.gameObject.SetActive(false);
				}
				else
				{
					equipButton.gameObject.SetActive(false);
					purchaseButton.gameObject.SetActive(true);
					unlockButton.gameObject.SetActive(false);
					purchaseButtonText.text = string.Empty + StoreValues.CUSTOMIZE_MOUTH[(int)God.usuari.userTeam.players[currentPlayer].rank].val;
					if(StoreValues.CUSTOMIZE_MOUTH[(int)God.usuari.userTeam.players[currentPlayer].rank].type == StoreValues.CoinType.SoftCoin)
					{
						purchaseCurrencyIcon.sprite = currencyIcons[0];
					}
					else
					{
						purchaseCurrencyIcon.sprite = currencyIcons[1];
					}
				}
			}
		}
		else if (God.usuari.userTeam.players[currentPlayer].clothingPurchases.ContainsKey(item.ItemID)) //If it is inside the purchases already
		{
			equipButtonText.text = LocaleManager.getLiteral("equip_item");
			equipButton.gameObject.SetActive(true);//purchase_maybe
			purchaseButton.gameObject.SetActive(false);
			unlockButton.gameObject.SetActive(false);
		}
		else if (God.usuari.hasRewardedItem(item.ItemID))//Rewareded items
		{
			equipButtonText.text = LocaleManager.getLiteral("assign_item");
			equipButton.gameObject.SetActive(true);//purchase_maybe
			purchaseButton.gameObject.SetActive(false);
			unlockButton.gameObject.SetActive(false);
		}
		else if (God.usuari.userTeam.players[currentPlayer].level < item.condititionMinumumLevel)
		{
			equipButton.gameObject.SetActive(false);//purchase_maybe
			purchaseButton.gameObject.SetActive(false);
			unlockButton.gameObject.SetActive(true);
			lockedIcon.gameObject.SetActive (true);
		}
		else if (item.SoftCost > 0 || item.HardCost > 0)
		{
			equipButton.gameObject.SetActive(false);
			purchaseButton.gameObject.SetActive(true);//purchase_maybe
			unlockButton.gameObject.SetActive(false);
			purchaseButtonText.text = string.Empty + item.SoftCost;
			purchaseCurrencyIcon.sprite = currencyIcons[0];//purchase_maybe
		}
		else
		{
			equipButtonText.text = LocaleManager.getLiteral("equip_item");
			equipButton.gameObject.SetActive(true);//purchase_maybe
			purchaseButton.gameObject.SetActive(false);
			unlockButton.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Full teardown when leaving the screen. It destroys the closet model, releases the avatar
	/// controller and unloads unused assets, then runs the shared revert with isInternal false so
	/// the ball preview is destroyed too.
	/// </summary>
	public void cancelEdit()
	{
		if (playerClosetCustom != null &&
			playerClosetCustom.Model != null) {

			Destroy (playerClosetCustom.Model.gameObject);
		}

		God.avatarController.Release ();
		Resources.UnloadUnusedAssets ();

		cancelEdit (false);
	}

	/// <summary>
	/// Reverts unsaved edits. isInternal is true when selectItemType calls it while the screen
	/// stays open, and then the ball preview is rebuilt at the end. Nothing is reloaded if this
	/// object is inactive.
	/// </summary>
	public void cancelEdit(bool isInternal)
	{
		if (!isInternal) {
			Destroy(current_ball_object);
		}

		if (!gameObject.activeSelf)
			return;

		//Reload default avatar
		if (God.usuari.userTeam.players [currentPlayer].rank == Player.playerRank.Legend) 
		{
			God.usuari.userTeam.players [currentPlayer] = God.gameStates.loadPlayer ();

			current_ball = findIDInCollection(balls,	 God.usuari.userTeam.players[currentPlayer].avatar.ball);
			return;
		} 
		else 
		{
			disableAllButtons();

			// The reloaded object replaces the entry in the team array, so every line after this
			// reads the stored copy and not the edited one.
			God.usuari.userTeam.players [currentPlayer] = God.gameStates.loadPlayer ();
			God.avatarController.applyEdit (God.usuari.userTeam.players [currentPlayer].avatar);
			playerClosetCustom.CustomizeHair (God.usuari.userTeam.players [currentPlayer]);

			// Cameras go off here; selectItemType switches them back on when browsing continues.
			God.avatarController.cameraShirt.camera.enabled = false;
			God.avatarController.cameraSkin.camera.enabled = false;

			//Reset
			current_hairs	= findIDInCollection(hairs	, God.usuari.userTeam.players[currentPlayer].avatar.hair				);
			current_bands	= findIDInCollection(bands	, God.usuari.userTeam.players[currentPlayer].avatar.band			);
			current_eyes	= findIDInCollection(eyes	, God.usuari.userTeam.players[currentPlayer].avatar.eyes				);
			current_mouths	= findIDInCollection(mouths	, God.usuari.userTeam.players[currentPlayer].avatar.mouth			);
			current_shirts	= findIDInCollection(shirts	, God.usuari.userTeam.players[currentPlayer].avatar.shirtNumber		);
			current_arms	= findIDInCollection(arms	, God.usuari.userTeam.players[currentPlayer].avatar.armNumber		);
			current_shoes	= findIDInCollection(shoes	, God.usuari.userTeam.players[currentPlayer].avatar.shoes			);
			current_ball	= findIDInCollection(balls	, God.usuari.userTeam.players[currentPlayer].avatar.ball			);

			initial_hairs 	= God.usuari.userTeam.players[currentPlayer].avatar.hair;
			initial_eyes 	= God.usuari.userTeam.players[currentPlayer].avatar.eyes;
			initial_mouths 	= God.usuari.userTeam.players[currentPlayer].avatar.mouth;
		}

		if (isInternal)
		{
			InstantiateBall ();
		}
	}


	//Window savings
	public void purchaseCustomization()
	{
		if (God.instance.tutorial.status == Tutorial.ETutorialState.T_FASE4_ITEM && God.instance.tutorial.step == 8) {
			equipButtonClicked ();
			return;
		}

		if (isFaceCustomization(currentClothingItem))//Same as price
		{
			StoreValues.Price priceFace = null;
			//Check the current face customizations compared to the default ones, if it is different it has a cost
			if(currentClothingItem.itemType == ItemClothing.ItemType.Hair && currentClothingItem.ItemID != initial_hairs)
			{
				priceFace	= StoreValues.CUSTOMIZE_HAIR[(int)God.usuari.userTeam.players[currentPlayer].rank];
			}
			else if(currentClothingItem.itemType == ItemClothing.ItemType.Eyes && currentClothingItem.ItemID != initial_eyes)
			{
				priceFace	= StoreValues.CUSTOMIZE_EYES[(int)God.usuari.userTeam.players[currentPlayer].rank];
			}
			else if(currentClothingItem.itemType == ItemClothing.ItemType.Mouth && currentClothingItem.ItemID != initial_mouths)
			{
				priceFace	= StoreValues.CUSTOMIZE_MOUTH[(int)God.usuari.userTeam.players[currentPlayer].rank];
			}
			// A null price means the face item matches the baseline, so it is equipped for free.
			if(priceFace != null)
			{
				God.store.spendCurrency(priceFace, delegate (bool ok) {
					if (ok) {
						equipButtonClicked ();
					}
				});
			}
			else//If the values are equal it is free
			{
				equipButtonClicked ();
			}
		}
		else if (currentClothingItem.SoftCost > 0)
		{
			God.store.spendCurrency(false, currentClothingItem.SoftCost, delegate (bool ok) {
				if (ok) {
					//Add it to purchases
					God.usuari.userTeam.players[currentPlayer].clothingPurchases[currentClothingItem.ItemID] = 1;
					equipButtonClicked();
				}
			});
		}
		else if (currentClothingItem.HardCost > 0)
		{
			God.store.spendCurrency(true, currentClothingItem.HardCost, delegate (bool ok) {
				if (ok) {
					//Add it to purchases
					God.usuari.userTeam.players[currentPlayer].clothingPurchases[currentClothingItem.ItemID] = 1;
					equipButtonClicked();
				}
			});
		}

		// Tracked as soon as the request is made, before the spendCurrency callback returns. The
		// price is SoftCost when above 0, otherwise HardCost: SoftCost 0 and HardCost 5 tracks 5.
		string item_purchased_name = "Buy-" + currentClothingItem.ItemID;
		long item_price = currentClothingItem.SoftCost > 0 ? currentClothingItem.SoftCost : currentClothingItem.HardCost;
		Tracker.trackTeamManager("Char-Edit-" + currentPlayer, item_purchased_name, item_price);
	}

	/// <summary>
	/// Commits the current preview and returns at once when no item is shown. A rewarded item not
	/// yet bought becomes a purchase and its reward is consumed, then the selection is cleared, the
	/// player, avatar and user are saved, the aura plays and the equip sound plays.
	/// </summary>
	public void equipButtonClicked()
	{
		if (currentClothingItem == null)
			return;

		tutorial.EquippedItem();

		if(!God.usuari.userTeam.players[currentPlayer].clothingPurchases.ContainsKey(currentClothingItem.ItemID) 
		   && God.usuari.hasRewardedItem(currentClothingItem.ItemID))
		{
			God.usuari.userTeam.players[currentPlayer].clothingPurchases[currentClothingItem.ItemID] = 1;
			God.usuari.ConsumeRewardedItem(currentClothingItem.ItemID);
		}

		selectItemTypeNone();
		God.gameStates.savePlayer (God.usuari.userTeam.players [currentPlayer]);
		God.avatarController.save();
		God.gameStates.saveUser ();
		auraParticles.Play ();

		//When I finish modifying the player, his customization should become the final one
		initial_hairs	= God.usuari.userTeam.players[currentPlayer].avatar.hair;
		initial_eyes 	= God.usuari.userTeam.players[currentPlayer].avatar.eyes;
		initial_mouths 	= God.usuari.userTeam.players[currentPlayer].avatar.mouth;

		AudioSource.PlayClipAtPoint (audio_equip_item, Vector3.zero);
	}

	public void unlockButtonClicked()
	{
	}

	//Apply changes to the name while it is being taped but without storing it yet
	public void playerNameChanged()
	{
		God.usuari.userTeam.players [currentPlayer].name = playerName.text;
		God.usuari.userTeam.players [currentPlayer].avatar.name = playerName.text;
		God.avatarController.applyEdit (God.usuari.userTeam.players [currentPlayer].avatar);
	}

	//Apply changes to the name, store it and rotate the avatar back to the screen camera
	public void playerNameChangedEnd()
	{
		playerNameChanged ();
		iTween.RotateTo(playerClosetCustom.gameObject,iTween.Hash("rotation",new Vector3(0f,start_rotation,0f),"time",0.75f, "delay", 0.5f));
		Invoke ("setActivePanelTrue", 1f);
		camera_anim.Play ("cam_main_team_zoom_out");

		God.gameStates.savePlayer (God.usuari.userTeam.players [currentPlayer]);
		God.avatarController.save();
		God.gameStates.saveUser ();

		default_name = God.usuari.userTeam.players [currentPlayer].name;
		Tracker.trackTeamManager ("Char-Edit-" + currentPlayer, "Name", 1);
	}

	private void setActivePanelTrue()
	{
		setActivePanel (true);
	}

	/// <summary>
	/// Focuses the name field for non-Legend players. The avatar turns 180 degrees and the panels
	/// hide only when it is within 1 degree of start_rotation, so a second click while it is
	/// already turned does not spin it again.
	/// </summary>
	public void editNameClick()
	{

		if (God.usuari.userTeam.players [currentPlayer].rank == Player.playerRank.Legend) 
		{
			return;
		}

		if (Mathf.Abs (playerClosetCustom.transform.rotation.eulerAngles.y - start_rotation) < 1f) 
		{				
			camera_anim.Play ("cam_main_team_zoom_in");
			iTween.RotateTo (playerClosetCustom.gameObject, iTween.Hash ("rotation", 
			                                                            new Vector3 (0f, start_rotation + 180f, 0f), "time", 0.75f, "delay", 0.5f));
			setActivePanel (false);
		}

		playerName.ActivateInputField ();
		playerName.Select ();
		playerName.MoveTextEnd (false);
	}

	//Delegates just for the number
	public void playerNumberChanged()
	{
		God.usuari.userTeam.players [currentPlayer].numero = number.text;
		God.usuari.userTeam.players [currentPlayer].avatar.number = number.text;
		God.avatarController.applyEdit (God.usuari.userTeam.players [currentPlayer].avatar);
	}

	/// <summary>
	/// Commits the number: applies it once more, saves the player, avatar and user, and tracks the
	/// edit.
	/// </summary>
	public void playerNumberChangedEnd()
	{
		playerNumberChanged ();

		God.gameStates.savePlayer (God.usuari.userTeam.players [currentPlayer]);
		God.avatarController.save();
		God.gameStates.saveUser ();
		Tracker.trackTeamManager ("Char-Edit-" + currentPlayer, "Number", 1);		
	}

	/// <summary>
	/// Focuses the number field and puts the cursor at the end; Legend players are ignored.
	/// </summary>
	public void editNumberClick()
	{
		if (God.usuari.userTeam.players [currentPlayer].rank == Player.playerRank.Legend) 
		{
			return;
		}

		number.ActivateInputField ();
		number.Select ();
		number.MoveTextEnd (false);
	}

	//PowerUps mechanism
	public void popupPurchase()
	{
		StoreValues.Price priceFace	= StoreValues.SHUFFLE_POWERUP[(int)God.usuari.userTeam.players[currentPlayer].rank];

		God.store.spendCurrency(priceFace, delegate (bool ok) {
			if (ok) {
				if(popup_anim != null){popup_anim.Play("PopupHide");}
				PowerUp power = null;
				try {
					power = PowerUpData.getRandomPower(
						PowerUp.powerRankFromPlayerRank(God.usuari.userTeam.players[currentPlayer].rank),
						God.usuari.userTeam.players[currentPlayer].activePowers);
				} catch (System.Exception exception) 
				{
					Debug.LogError ("Edit player,popupPurchase,PowerUpData: " + exception.Message);
					Debug.LogError (exception.StackTrace);
				}

				// With no power returned, the slot, the saves and the tracking are all skipped.
				if(power != null)
				{
					try {
						// The new icon goes into the backup image first; the visible slot keeps
						// its old icon until the change animation ends and the Finish method
						// copies it over.
						powerupImagesBackup[current_powerup-1].sprite = powerupIcons[(int)power.powerType];
						God.usuari.userTeam.players[currentPlayer].activePowers[current_powerup-1] = power;

						powerupImagesAnim[current_powerup-1].Play("PowerupChange");
						// Method name built from the one-based slot: current_powerup 2 invokes
						// "changePowerup2Finish" after 2.7 s, which redraws slot index 1.
						Invoke("changePowerup"+current_powerup+"Finish",2.7f);
					} catch (System.Exception exception) 
					{
						Debug.LogError ("Edit player,popupPurchase,changePowerup: " + exception.Message);
						Debug.LogError (exception.StackTrace);
					}	
					try {
						God.gameStates.savePlayer (God.usuari.userTeam.players [currentPlayer]);
						God.avatarController.save();
						God.gameStates.saveUser ();
					} catch (System.Exception exception) 
					{
						Debug.LogError ("Edit player,popupPurchase,saveUser: " + exception.Message);
						Debug.LogError (exception.StackTrace);
					}					
					try {
						Tracker.trackTeamManager ("Char-Edit-" + currentPlayer, "Power-up-" +
						                          God.usuari.userTeam.players [currentPlayer].rank, 
						                          priceFace.val);
					} catch (System.Exception exception) 
					{
						Debug.LogError ("Edit player,popupPurchase,trackTeamManager: " + exception.Message);
						Debug.LogError (exception.StackTrace);
					}
				}
			}
		});
	}
	
	/// <summary>
	/// Opens the reroll popup for one-based slot num and ignores slots above the rank's unlocked
	/// count, so a Bronze player's slots 2 and 3 do nothing. It shows the price and up to three
	/// candidate powers, then checks the two charged achievements.
	/// </summary>
	public void changePowerup(int num)
	{
		Player player = God.usuari.userTeam.players[currentPlayer];
		int number_of_powers = 0;
		if (player.rank == Player.playerRank.Bronze)
		{
			number_of_powers = 1;
		}
		else if (player.rank == Player.playerRank.Silver)
		{
			number_of_powers = 2;
		}
		else if (player.rank == Player.playerRank.Gold || player.rank == Player.playerRank.Legend)
		{
			number_of_powers = 3;
		}

		if (num > number_of_powers)
		{
			return;
		}

		current_powerup = num;

		popupPowerupCoins.text = string.Empty+StoreValues.SHUFFLE_POWERUP[(int)God.usuari.userTeam.players[currentPlayer].rank].val;

		List<PowerUp> candidates = PowerUpData.getRandomPowerCandidates(PowerUp.powerRankFromPlayerRank(God.usuari.userTeam.players[currentPlayer].rank),God.usuari.userTeam.players[currentPlayer].activePowers);

		// The popup has three slots, so candidates must not exceed three; unused slots are shown
		// as locked and empty.
		for(int i=0;i<candidates.Count;i++)
		{
			popupPowerupSlots[i].color = powerupColorUnlocked;
			popupPowerupIcons[i].enabled = true;
			popupPowerupIcons[i].sprite = powerupIcons[(int)candidates[i].powerType];
			popupPowerupNames[i].text = LocaleManager.getLiteral(candidates[i].PowerToText());
		}
		for(int i= candidates.Count;i<3;i++)
		{
			popupPowerupSlots[i].color = powerupColorLocked;
			popupPowerupIcons[i].enabled = false;
			popupPowerupNames[i].text = string.Empty;
		}
		popup_anim.Play("PopupShow");

		// God.IsCharged(false) and God.IsCharged(true) each complete their own achievement
		// whenever this popup opens.
		if (God.IsCharged(false)) 
		{
			God.logros.CompletarLogro(Logros.Charged);
		}

		if (God.IsCharged(true)) 
		{
			God.logros.CompletarLogro(Logros.SuperCharged);
		}
	}
	
	/// <summary>
	/// num is zero-based. It copies the backed-up icon into the visible slot, plays the start
	/// animation, then redraws every slot with the same rank rule as startPlayerEdit.
	/// </summary>
	private void changePowerupFinish(int num)
	{
		powerupImages[num].sprite = powerupImagesBackup[num].sprite;
		powerupImagesAnim[num].Play("PowerupChangeStart");
		powerupLabels[num].text = LocaleManager.getLiteral(God.usuari.userTeam.players[currentPlayer].activePowers[num].PowerToText());
		
		Player player = God.usuari.userTeam.players[currentPlayer];
		
		int number_of_powerus = 0;
		if (player.rank == Player.playerRank.Bronze)
		{
			number_of_powerus = 1;
		}
		else if (player.rank == Player.playerRank.Silver)
		{
			number_of_powerus = 2;
		}
		else if (player.rank == Player.playerRank.Gold || player.rank == Player.playerRank.Legend)
		{
			number_of_powerus = 3;
		}
		
		for (int i = 0; i < number_of_powerus; ++i) 
		{
			powerupBackgrounds[i].color = powerupColorUnlocked;
			powerupImages[i].sprite = powerupIcons[(int)player.activePowers[i].powerType];
			powerupImages[i].gameObject.SetActive(true);
			powerupLabels[i].text = LocaleManager.getLiteral(player.activePowers[i].PowerToText());
			powerupLevels[i].text = LocaleManager.getLiteral("level_short") + " " + player.activePowers[i].level;
			powerupButtons[i].gameObject.SetActive(true);
		}
		
		for (int i = number_of_powerus; i < 3; ++i) 
		{
			powerupBackgrounds[i].color = powerupColorLocked;
			powerupImages[i].gameObject.SetActive(false);
			powerupLabels[i].text = string.Empty;
			powerupLevels[i].text = string.Empty;
			powerupButtons[i].gameObject.SetActive(false);
		}
	}



	/// <summary>
	/// Button entry points pass one-based slot numbers; the private Finish methods are targets of
	/// Invoke by name and map them to zero-based indices.
	/// </summary>
	public void changePowerup1()
	{
		changePowerup (1);
	}
	
	private void changePowerup1Finish()
	{
		changePowerupFinish (0);
	}

	public void changePowerup2()
	{
		changePowerup (2);
	}
	
	private void changePowerup2Finish()
	{
		changePowerupFinish (1);
	}

	public void changePowerup3()
	{
		changePowerup (3);
	}
	
	private void changePowerup3Finish()
	{
		changePowerupFinish (2);
	}

	// Update is called once per frame
	private void Update () {
		base.Update();
	}
}
