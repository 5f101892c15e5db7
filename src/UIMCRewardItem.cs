/*
 * Shows one post-match reward entry: soft currency ('s'), hard currency ('h') or experience ('x'),
 * as chosen by the character passed to Init. Init must run before Play, the transfer methods or
 * the XP gain. Play starts that type's entry animation after a delay. The currency paths credit
 * the amount and fly coin images to a header icon, while the XP path adds experience frame by
 * frame in Update, levelling the player up and stopping at a rank-up. The awarded flag is checked
 * by the transfers, PlayXPGain and AwardInstant so that a credited reward is not paid again, and
 * end tells callers the entry has finished.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIMCRewardItem : MonoBehaviour
{
	[HideInInspector]
	public bool end=false;
	public Sprite sprtieGold;
	public Sprite spriteSilver;
	public Sprite spriteBronze;
	
	/// <summary>
	/// Coin images that PlaySoftTransfer flies to iconSoft, each starting 0.1 s after the previous
	/// one; hardImgs do the same for iconHard.
	/// </summary>
	public Image[] softImgs;
	public Image[] hardImgs;

	[SpaceAttribute(2)]
	[HeaderAttribute("XP")]
	public GameObject goXP;
	public Image xpImgIcon;
	public Image xpImgBar;
	public GameObject particleBarXp;
	public Text xpPrevLvl;
	public Text xpNextLvl;
	public Text xpGain;

	public GameObject xgGOSlide;
	public GameObject xpGORankUp;
	public GameObject xpGOLevelUp;
	public RectTransform rectParticles;
	public Text unlockedItemText;

	[SpaceAttribute(2)]
	[HeaderAttribute("Soft")]
	public GameObject goSoft;
	public Text sText;

	[SpaceAttribute(2)]
	[HeaderAttribute("Hard")]
	public GameObject goHard;
	public Text hText;
	
	private Animator animator;

	/// <summary>
	/// xpToGain is the XP this entry grants, and xpAdd counts how much of it Update has already
	/// added, so AwardInstant can add only the rest. currencyToGain is the soft or hard amount.
	/// </summary>
	private int xpToGain, xpAdd, currencyToGain;
	/// <summary>
	/// bEXPGain switches on the per-frame gain in Update. Once awarded is set, the transfers,
	/// PlayXPGain and AwardInstant return early.
	/// </summary>
	private bool bEXPGain=false, awarded=false;

	[HideInInspector]
	public char typ;

	AudioClip audio_experience;

    public GameObject iconSoft;
    public GameObject iconHard;
    public GameObject pCurrecySoft;
    public GameObject pCurrecyHard;
    /// <summary>
    /// Set by the transfers so delayProcess knows which currency particle object to show.
    /// </summary>
    bool softTransferred;
    bool hardTransferred;
	void Start()
	{
		animator = GetComponent<Animator>();

		audio_experience=((AudioClip)Resources.Load("Audios/barra_nivell_puja"));

	}

	/// <summary>
	/// Resets the per-use state and fills the label for type t with amount n. For XP it also picks
	/// the rank icon and draws the bar from the player's current progress.
	/// </summary>
	public void Init(char t, int n)
	{
		unlockedItemText.text = string.Empty;

		typ = t;
		end = false;
		awarded = false;
		bEXPGain = false;
		xpAdd = 0;
		
		if (t == 's')
		{
			sText.text = "+ " + LocaleManager.formatNumber(n);
			currencyToGain = n;
		}
		else if (t == 'h')
		{
			hText.text = "+ " + LocaleManager.formatNumber(n);
			currencyToGain = n;
		}
		else if (t == 'x')
		{

			int currentXP = Game.Instance.match.MatchData.ControllerPlayer.experience;

            int xpRequired = Player.GetXPRequiredToLevelUp(Game.Instance.match.MatchData.ControllerPlayer.level);
			
			xpGORankUp.SetActive(false);
			xpGOLevelUp.SetActive(false);
			
			if (Game.Instance.match.MatchData.ControllerPlayer.rank == Player.playerRank.Gold)
			{
				xpImgIcon.sprite = sprtieGold;
			}
			else if (Game.Instance.match.MatchData.ControllerPlayer.rank == Player.playerRank.Silver)
			{
				xpImgIcon.sprite = spriteSilver;
			}
			else
			{
				xpImgIcon.sprite = spriteBronze;
			}

			// During tutorial phase T_FASE3 the gain is raised to exactly reach the next level.
			// For example, with 300 required, 120 current and n = 50: 170 < 300, so n becomes 50 +
			// 130 = 180.
			if (God.instance.tutorial.status == Tutorial.ETutorialState.T_FASE3 && Game.Instance.match.MatchData.ControllerPlayer.experience + n < xpRequired)
			{
				n += xpRequired - (Game.Instance.match.MatchData.ControllerPlayer.experience + n);
			}

			xpToGain = n;
			xpGain.text = "+ " + LocaleManager.formatNumber(n) + " XP";
			xpPrevLvl.text = Game.Instance.match.MatchData.ControllerPlayer.level.ToString();
			xpNextLvl.text = (Game.Instance.match.MatchData.ControllerPlayer.level + 1).ToString();
			SetFillXP((float)currentXP / (float)xpRequired);
		}
	}

	void PlaySoft()
	{
		animator.Play("softIn");
	}
	
	void PlayHard()
	{
		animator.Play("HardIn");
	}
	
	void PlayXP()
	{
		animator.Play("XPIn");
	} 
	
	public void Play(float delay)
	{
		if (typ == 's')
		{
			// Invoke calls by method name, so PlaySoft, PlayHard and PlayXP must keep these names.
			Invoke("PlaySoft", delay);
		}
		else if (typ == 'h')
		{
			Invoke("PlayHard", delay);
		}
		else if (typ == 'x')
		{
			Invoke("PlayXP", delay);
		}
	}

	public void PlaySoftTransfer()
	{
		if (awarded)
		{
			return;
		}
		awarded = true;
		// The currency is credited before the animation starts (false selects soft). Each image
		// moves and shrinks to 0.6 over 0.32 s, then calls OnCompleteGive on this object with
		// itself as the parameter.
		God.store.awardCurrency(false, currencyToGain);
		for (int i = 0; i < softImgs.Length; i++)
		{
			softImgs[i].gameObject.SetActive(true);
			softImgs[i].transform.position = transform.position;
			iTween.MoveTo(softImgs[i].gameObject, iTween.Hash("position", iconSoft.transform.position, "time", 0.32f, "delay", (i) * 0.1f, "oncompletetarget", gameObject, "oncomplete", "OnCompleteGive", "oncompleteparams", softImgs[i]));
			iTween.ScaleTo(softImgs[i].gameObject, iTween.Hash("scale", new Vector3(0.6f, 0.6f, 1.0f), "time", 0.32f, "delay", (i) * 0.1f));
		}
        softTransferred = true;	
	}

	public void PlayHardTransfer()
	{
		if (awarded)
		{
			return;
		}
		awarded = true;
		// true selects hard currency; otherwise this mirrors the soft transfer.
		God.store.awardCurrency(true, currencyToGain);
		for (int i = 0; i < hardImgs.Length; i++)
		{
			hardImgs[i].gameObject.SetActive(true);
			hardImgs[i].transform.position = transform.position;
			iTween.MoveTo(hardImgs[i].gameObject, iTween.Hash("position", iconHard.transform.position, "time", 0.32f, "delay", (i) * 0.1f, "oncompletetarget", gameObject, "oncomplete", "OnCompleteGive", "oncompleteparams", hardImgs[i]));
			iTween.ScaleTo(hardImgs[i].gameObject, iTween.Hash("scale", new Vector3(0.6f, 0.6f, 1.0f), "time", 0.32f, "delay", (i) * 0.1f));
		}
        hardTransferred = true;
	}
	
	void SetFillXP(float percent)
	{
		particleBarXp.gameObject.SetActive(false);
		// Maps progress 0..1 onto a fill of 0.207..0.786. For example, 0.5 gives 0.579 * 0.5 +
		// 0.207 = 0.4965.
		xpImgBar.fillAmount = 0.579f * percent + 0.207f;
		
	}

	/// <summary>
	/// Skip path: for XP it stops the per-frame gain and adds only what that has not yet added
	/// (xpToGain - xpAdd), so nothing is counted twice; it does not handle level-ups.
	/// </summary>
	public void AwardInstant()
	{
		if (awarded)
		{
			return;
		}
		if (typ == 's')
		{
			awarded = true;
			God.store.awardCurrency(false, currencyToGain);
		}
		else if (typ == 'h')
		{
			awarded = true;
			God.store.awardCurrency(true, currencyToGain);
		}
		else if (typ == 'x')
		{
            // For example, with xpToGain 250 and xpAdd 60 already added, this adds 190.
            Game.Instance.match.MatchData.ControllerPlayer.experience += xpToGain - xpAdd;
			awarded = true;
			bEXPGain = false;
		}
	}
	
	void Update()
	{
		if (bEXPGain)
		{
			int xpRequired = Player.GetXPRequiredToLevelUp(Game.Instance.match.MatchData.ControllerPlayer.level);
			
			// Each frame adds 1% of the gain, clamped to 1..100. For example, 250 gives 2 per
			// frame, 50 gives 0 raised to 1, and 20000 gives 200 capped at 100.
			int add = xpToGain / 100;
            add = Mathf.Clamp(add, 1, 100);

			xpAdd += add;
			
			// On overshoot the last step is trimmed to the remainder. For example, with xpToGain
			// 350 and step 3, xpAdd goes from 348 to 351, so add becomes 350 - 348 = 2.
			if (xpAdd > xpToGain)
			{
				bEXPGain = false;
				add = xpToGain - (xpAdd - add);
				end = true;
				awarded = true;
			}
            Game.Instance.match.MatchData.ControllerPlayer.experience += add;
			
			if (Game.Instance.match.MatchData.ControllerPlayer.experience >= xpRequired)
			{
				int xpDif = Game.Instance.match.MatchData.ControllerPlayer.experience - xpRequired;
				bool rankup=false;
                // LevelUp reports through the ref flag whether this level needs a rank-up instead
                // of an ordinary level change.
                Game.Instance.match.MatchData.ControllerPlayer.LevelUp(ref rankup);
				
				if (!rankup)
				{
                    // The overflow carries into the new level. For example, with 300 required and
                    // experience 320, the new level starts at 20.
                    Game.Instance.match.MatchData.ControllerPlayer.experience = xpDif;
					xpRequired = Player.GetXPRequiredToLevelUp(Game.Instance.match.MatchData.ControllerPlayer.level);
					
					xpPrevLvl.text = Game.Instance.match.MatchData.ControllerPlayer.level.ToString();
					xpNextLvl.text = (Game.Instance.match.MatchData.ControllerPlayer.level + 1).ToString();
					
					xpGOLevelUp.SetActive(true);

                    // Looks up the clothing item unlocked at the new level for this avatar's
                    // flags; null means nothing is unlocked.
                    ItemClothing newitem = God.itemCollection.getUnlockedItem(Game.Instance.match.MatchData.ControllerPlayer.avatar.isMale, Game.Instance.match.MatchData.ControllerPlayer.avatar.isBlack, Game.Instance.match.MatchData.ControllerPlayer.level);

                    if (newitem!=null)
                    {
                        unlockedItemText.text = LocaleManager.getLiteral("new_item_unlocked") + "\n" + newitem.GetItemTypeText() + " " + newitem.getBenefitText(string.Empty);
                    }
				}
				else
				{
                    // At a rank-up, experience is pinned at the requirement so the bar shows full,
                    // and the gain stops until OnButtonRankUp completes the rank-up.
                    Game.Instance.match.MatchData.ControllerPlayer.experience = xpRequired;
					end = true;
					bEXPGain = false;
					
					xpGORankUp.SetActive(true);
                    animator.Play("MCRewardItemXPWaitingForRankUp");

					if (God.instance.tutorial.ShouldShowRankUpTutorial())
					{
						God.instance.tutorial.CompleteRankUp();
						// The second tutorial popup is shown from the first one's callback.
						UIGenericPopup.Instance.ShowBoss(EditedMatch.PopupType.CoachPose1,
						                                 "tutorial_26",
						                                 string.Empty,
						                                 delegate()
            		    		{
									UIGenericPopup.Instance.ShowBoss(EditedMatch.PopupType.CoachPose1, "tutorial_27", string.Empty);
            		                               });
					}
				}
			}
            // Redrawn every gain frame against the current level's requirement, which may be the
            // new level's after a level-up.
            SetFillXP((float)Game.Instance.match.MatchData.ControllerPlayer.experience / (float)xpRequired);
		}
	}
	
	/// <summary>
	/// Restarts the count from zero and plays the clip loaded in Start; it does nothing once the
	/// reward is awarded.
	/// </summary>
	public void PlayXPGain()
	{
		if (awarded)
		{
			return;
		}
		xpAdd = 0;
		bEXPGain = true;
		AudioSource.PlayClipAtPoint(audio_experience,Vector3.zero);
	}

	public void OnButtonRankUp()
	{
		// The price and title follow the current rank: Bronze uses the silver price, any other
		// rank the gold price, and the target rank is rank + 1. The rank-up and its animation
		// happen only if the player confirms and spendCurrency reports success.
		UIGenericPopup.Instance.ShowPopupRankShow( LocaleManager.getLiteral("rank_up_popup_title"),
		                                          LocaleManager.getLiteral(Game.Instance.matchData.ControllerPlayer.rank == Player.playerRank.Bronze ? "rank_up_popup_bronze_title" : "rank_up_popup_silver_title"),
		                                          Game.Instance.matchData.ControllerPlayer.rank == Player.playerRank.Bronze ? StoreValues.RANK_UP_TO_SILVER : StoreValues.RANK_UP_TO_GOLD, 
		                                          Game.Instance.matchData.ControllerPlayer.rank, 
		                                          Game.Instance.matchData.ControllerPlayer.rank + 1, 
		                                          delegate(bool ok) 
				{
					UIGenericPopup.Instance.Hide();
			                                          if (ok)
					{
						God.store.spendCurrency(Game.Instance.matchData.ControllerPlayer.rank == Player.playerRank.Bronze ? StoreValues.RANK_UP_TO_SILVER : StoreValues.RANK_UP_TO_GOLD,
			                            delegate(bool ok2) 
					{
							if (ok2)
							{									
							Game.Instance.matchData.ControllerPlayer.RankUp();
                            animator.Play("MCRewardItemXPRankUp");
                            UIGenericPopup.Instance.checkItemRewardedLevel(Game.Instance.match.MatchData.ControllerPlayer);
							}
						});
					}
				});	
	}

    /// <summary>
    /// Redraws the icon, level labels and bar from the player's current state, as Init does for XP,
    /// without touching xpToGain or the gain flags.
    /// </summary>
    public void OnFillRankup()
    {
        int currentXP = Game.Instance.match.MatchData.ControllerPlayer.experience;
        int xpRequired = Player.GetXPRequiredToLevelUp(Game.Instance.match.MatchData.ControllerPlayer.level);

        xpGORankUp.SetActive(false);
        xpGOLevelUp.SetActive(false);

        if (Game.Instance.match.MatchData.ControllerPlayer.rank == Player.playerRank.Gold)
        {
            xpImgIcon.sprite = sprtieGold;
        }
        else if (Game.Instance.match.MatchData.ControllerPlayer.rank == Player.playerRank.Silver)
        {
            xpImgIcon.sprite = spriteSilver;
        }
        else
        {
            xpImgIcon.sprite = spriteBronze;
        }

        xpPrevLvl.text = Game.Instance.match.MatchData.ControllerPlayer.level.ToString();
        xpNextLvl.text = (Game.Instance.match.MatchData.ControllerPlayer.level + 1).ToString();
        SetFillXP((float)currentXP / (float)xpRequired);
    }

    void delayProcess()
    {
        // Shows the particle object of each currency that was transferred.
        if (softTransferred)
        {
            pCurrecySoft.gameObject.SetActive(true);
        }

        if (hardTransferred)
        {
            pCurrecyHard.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Runs once per arriving coin image: it hides the image, marks the entry ended and shows the
    /// particles 0.02 s later.
    /// </summary>
    void OnCompleteGive(Image img)
    {
        Invoke("delayProcess", 0.02f);

        img.gameObject.SetActive(false);
        end = true;
    }
}
