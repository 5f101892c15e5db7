/*
 * Backs the options screen. UpdateData runs on every enable, reads the stored sound and hand
 * preferences, the quality setting and the two login states, and sets the toggles and labels to
 * match. The change handlers write values back through PlayerPrefs or God and report to Tracker.
 * Games-services sign-in completes outside this class, so the click handler only raises
 * check_gplus, and Update polls each frame until the login state differs from the one shown. The
 * promo-code handler posts the code, checks the reply against an MD5 hash and grants the reward
 * the reply encodes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIOptions : BaseUI {

    public Text fb_button_text;
    public Text gplus_button_text;

	public GameObject gplus_button;
	public Button fb_button;
	public InputField promo_code;

	public Toggle sound_toggle;

    public Toggle graphics_toggle;

    public Text textQuality;

    public Toggle graphics_toggleOff;

    public Text textHand;
    public GameObject goToggleHandOn;
    public GameObject gotoggleHandOff;
    public Sprite[] toggle_background;
	public Image sound_checkmark;
	public float[] checkmark_positions;

    /// <summary>
    /// Set by gplusButtonClick and cleared by Update once the polled login state differs from
    /// gplus_connected.
    /// </summary>
    bool check_gplus = false;
    /// <summary>
    /// Records the login state the games button label currently shows; Update compares against it.
    /// </summary>
    bool gplus_connected = false;

    public GameObject buttonRestore_iOS;

    public override void Start(){
	}

	// Update is called once per frame
	void Update () {
        base.Update();

		// If the login state never changes, check_gplus stays true and polling goes on every
		// frame.
		if(check_gplus)
        {
            if(!gplus_connected && GameServicesBase.isLoggedGames())
            {
                gplus_button_text.text = LocaleManager.getLiteral("_gplus_logout");
                gplus_connected = true;
                check_gplus = false;
            }
            else if(gplus_connected && !GameServicesBase.isLoggedGames())
            {
                gplus_button_text.text = LocaleManager.getLiteral("_gplus_login");
                gplus_connected = false;
                check_gplus = false;
            }
        }        
	}

	void OnEnable(){
		UpdateData();
	}

	public override void UpdateData(){
        buttonRestore_iOS.SetActive(false);

        gplus_button.SetActive(true);

        if(GameServicesBase.isLoggedGames())
        {
            gplus_button_text.text = LocaleManager.getLiteral("_gplus_logout");
            gplus_connected = true;
        }
        else
        {
            gplus_button_text.text = LocaleManager.getLiteral("_gplus_login");
            gplus_connected = false;
        }

		if(FB.IsLoggedIn){
			fb_button_text.text = LocaleManager.getLiteral("_fb_logout");
			// While logged in, the button is not interactable, so fbButtonClick is reached only
			// while logged out.
			fb_button.interactable = false;
		}else{
			fb_button_text.text = LocaleManager.getLiteral("_fb_login");
			fb_button.interactable = true;
		}

		// A missing key defaults to 1, so sound starts on.
		if(PlayerPrefs.GetInt("sound_enabled", 1) == 1)
			sound_toggle.isOn = true;
		else
			sound_toggle.isOn = false;

        // Only a quality value of 1 counts as high; any other value shows the low toggle and
        // label. Exactly one of the two toggle objects is active.
        if (God.GetQualitySettings() == 1)
        {
            graphics_toggle.gameObject.SetActive(true);
            graphics_toggleOff.gameObject.SetActive(false);
            textQuality.text = LocaleManager.getLiteral("_high_quality");
        }
        else
        {
            graphics_toggleOff.gameObject.SetActive(true);
            graphics_toggle.gameObject.SetActive(false);
            textQuality.text = LocaleManager.getLiteral("_low_quality");
        }

        // A value of 1, which is also the default when the key is unset, shows the On toggle and
        // the right-handed label. Any other value shows the left-handed state. ToggleHandChange
        // writes the same 1/0 encoding.
        int iHandAxisRev = PlayerPrefs.GetInt("hand_isleft", 1);

        if (iHandAxisRev == 1)
        {
            gotoggleHandOff.SetActive(false);
            goToggleHandOn.SetActive(true);
            textHand.text = LocaleManager.getLiteral("right_handed");
        }
        else
        {
            gotoggleHandOff.SetActive(true);
            goToggleHandOn.SetActive(false);
            textHand.text = LocaleManager.getLiteral("left_handed");
        }
    }

	public override EHomeSrcreen GetScreen(){
		return EHomeSrcreen.HS_OPTIONS;
	}

    public void OnRestore_iOS()
    {
    }

	public void fbButtonClick(){
		if(!FB.IsLoggedIn){
            God.facebookSwipe.LoginFB((bool res) =>
            {
				if(res){
					fb_button_text.text = LocaleManager.getLiteral("_fb_logout");
					fb_button.interactable = false;
				}else{
					fb_button_text.text = LocaleManager.getLiteral("_fb_login");
					fb_button.interactable = true;
				}
			});
			Tracker.trackGUI("Settings", "UseFacebook");
		}
	}

	public void gplusButtonClick(){
        if (!GameServicesBase.isLoggedGames())
        {
            GameServicesBase.signInGames();
            Tracker.trackGUI("Settings", "UseGoogle");
        }
        else
            GameServicesBase.signOutGames();

        // This is set after both sign-in and sign-out, so Update relabels the button once either
        // finishes.
        check_gplus = true;
    }

	public void toggleSoundChange(bool toggle){
        // Stored as 1 or 0 so that UpdateData can restore the toggle. AudioListener.pause silences
        // all audio globally.
        PlayerPrefs.SetInt("sound_enabled", toggle? 1 : 0);

        if (toggle)
        {
            AudioListener.pause = false;
            Tracker.trackGUI("Settings", "Sound-On");
        }
        else
        {
            AudioListener.pause = true;
            Tracker.trackGUI("Settings", "Sound-Off");
        }
    }

    public void ToggleHandChange(bool toggle)
    {
        PlayerPrefs.SetInt("hand_isleft", toggle ? 1 : 0);

        if (toggle)
            textHand.text = LocaleManager.getLiteral("right_handed");
        else
            textHand.text = LocaleManager.getLiteral("left_handed");
    }

    public void toggleQualityChange(bool toggle)
    {
        // The 1/0 passed here is what God.GetQualitySettings is compared against in UpdateData.
        God.SetGraphicsQuality(toggle ? 1 : 0);
        if (toggle)
        {
            textQuality.text = LocaleManager.getLiteral("_high_quality");
        }
        else
        {
            textQuality.text = LocaleManager.getLiteral("_low_quality");
        }

        Tracker.trackGUI("Settings", "Quality-" + (toggle ? "High" : "Low"));
    }

	public void creditsButtonClick(){
		Tracker.trackGUI("Settings", "About");
	}

	public void promoCodeButtonClick(){
        string secret = "PROMO_CODE_SECRET_PLACEHOLDER";

        Dictionary<string, string> data = new Dictionary<string, string>();
        data.Add("game", "swipe2");
        data.Add("code", promo_code.text);
        data.Add("device", SystemInfo.deviceUniqueIdentifier);

        // A valid reply starts with "1" and has '#'-separated fields. Field 1 is a base64 UTF-8
        // payload, and field 2 must equal the MD5 of the payload followed by the secret. A failed
        // request, another prefix or a hash mismatch leaves right false.
        God.connection.postUrl(Connection.swipe2Url + "consume_promocode.php", data, (data2, success) =>
        {
            bool right = false;
            if (success)
            {
                if (data2.StartsWith("1"))
                {
                    string[] paramsServer = data2.Split('#');

                    string dataDecode = System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(paramsServer[1]));
                    string hash = Connection.Md5Sum(dataDecode + secret);
                    if (hash == paramsServer[2])
                    {
                        right = true;
                        // Everything from the last '|' onward is dropped, so the payload "X_5|abc"
                        // becomes "X_5".
                        dataDecode = dataDecode.Substring(0, dataDecode.LastIndexOf("|"));

                        string extra = dataDecode;
                        int amount = 0;

                        // extra keeps the text through the last '_' and amount is parsed from what
                        // follows, so "X_5" gives extra "X_" and amount 5. With no '_', extra is
                        // the whole text and amount stays 0.
                        int separator = dataDecode.LastIndexOf("_");
                        if (separator >= 0)
                        {
                            extra = dataDecode.Substring(0, separator + 1);
                            amount = (int)GameStates.parseShitData(dataDecode.Replace(extra, string.Empty), "int");
                        }

                        // The reward checks run in order and the first match wins, using Contains
                        // rather than equality. For consumables, amount - 1 is turned into text
                        // and parsed with Enum.Parse, which accepts numeric strings, so amount 3
                        // selects the member with value 2.
                        if (extra.Contains(Mensaje.REGALO_SOFT)) // soft currency
                            God.store.awardCurrency(false, amount);
                        else if (extra.Contains(Mensaje.REGALO_HARD)) // hard currency
                            God.store.awardCurrency(true, amount);
                        else if (extra.Contains(Mensaje.REGALO_CONSUMIBLE)) // powerups
                            God.usuari.AddConsumableItem((ItemConsumable.EItemConsumable)((int)Enum.Parse(typeof(ItemConsumable.EItemConsumable), (amount - 1) + string.Empty)));
                        else if (extra.Contains(Mensaje.REGALO_ITEM)) // gift mystery items
                            God.usuari.RewardNewItem(amount);
                        else if (extra.Contains(Mensaje.REGALO_PLAYER)) // gift mystery legendary players
                            God.usuari.RewardNewLegendaryPlayer(amount);
                        else if (extra.Contains(Mensaje.REGALO_VIDA)) // lives
                            God.usuari.Lifes++;
       
                        // "Right" is tracked whenever the hash matches, even if no reward branch
                        // matched.
                        Tracker.trackPopUps("PromoCode", "Right", 1);
                    }
                    else
                        Tracker.trackPopUps("PromoCode", "Wrong", 1);
                }
                else
                    Tracker.trackPopUps("PromoCode", "Wrong", 1);
            }

            // One error popup covers every failure case; its OK button only hides it.
            if (!right)
            {
                UIGenericPopup.Instance.ShowGeneric(LocaleManager.getLiteral("_promocode_error_title"), LocaleManager.getLiteral("_promocode_error_desc"), true, (bool ok) =>
                {
                    UIGenericPopup.Instance.Hide();
                });
            }
        });
    }
}
