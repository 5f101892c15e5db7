/*
 * Fills the events screen from God.eventsData: the title and description, a single-player progress
 * bar with four fixed reward slots, and a multiplayer table of ranking tiers cloned from a
 * template row. UpdateData runs startEventInfo, which either draws the event or falls back to the
 * not-logged-in view, and may then start the events tutorial. startEventInfo also resets
 * updateTime so that Update redraws the countdown, and it requests the player's ranking, whose
 * reply fills the score and position when it arrives. goToMatch hands a Match built from the same
 * event data to the player-select screen.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// parseRewardsSingle, parseRewardsMulti, both applyValues methods and InitRankingData read
/// God.eventsData directly, so they expect it to be set; startEventInfo calls the parse methods
/// only inside its non-null branch.
/// </summary>
public class UIEvents: BaseUI {


    [Header("Generals")]
    public Text eventTitle;
    /// <summary>
    /// Rewritten each second by Update, either with the countdown to the event's end or with the
    /// ended literal.
    /// </summary>
    public Text remainingTime;
    public Text eventDescription;
    /// <summary>
    /// eventActive and boxInfo are shown while an event is loaded and hidden in the not-logged-in
    /// view, where friendsActive is shown instead.
    /// </summary>
    public GameObject eventActive;
    public GameObject boxInfo;
    public GameObject friendsActive;


    [Header("Progression")]
    public GameObject progressBar;
    /// <summary>
    /// Moved along x by parseRewardsSingle; its anchored x runs from -230 with no reward reached up
    /// to 255 at the end of the last segment.
    /// </summary>
    public RectTransform sliderBar;
    /// <summary>
    /// Fixed slots for single-player rewards 0 to 3. Each slot needs the children Tick/Icon,
    /// Tick/Text, RewardSoft/Icon, RewardSoft/Text, RewardHard/Icon and RewardHard/Text, which are
    /// looked up by name.
    /// </summary>
    public GameObject reward1;
    public GameObject reward2;
    public GameObject reward3;
    public GameObject reward4;


    [Header("Multiplayer")]
    public GameObject ranksObj;
    /// <summary>
    /// Filled from the ranking reply in startEventInfo with the position, or with a dash when the
    /// position is zero or below.
    /// </summary>
    public Text rankNumber;
    public Text rankingTitle;
    /// <summary>
    /// Gets the score from the ranking reply in startEventInfo.
    /// </summary>
    public Text scoreTitle;

    /// <summary>
    /// Update enables this while the event's end is still in the future and disables it once the
    /// end has passed.
    /// </summary>
    public Button play;

    //inits
    float updateTime;
    /// <summary>
    /// Row clones for the ranking tiers, created on first fill and reused afterwards; the array
    /// grows when a later event has more tiers, and rows past a later event's tiers are hidden.
    /// </summary>
    GameObject[] ranksClones=null;

    /// <summary>
    /// Refreshes the event view, then may start the events tutorial. isEvents is set before any
    /// popup opens, so a second UpdateData while the popups are up does not queue them again.
    /// Offline, tutorial_15 is shown first and chains into tutorial_18; online, only tutorial_18 is
    /// shown. Either way, the last popup's callback clears isEvents, calls DoMagic again and marks
    /// the events tutorial complete.
    /// </summary>
    public override void UpdateData() {
        startEventInfo();
        if (God.instance.tutorial.ShouldShowEventsTutorial() && !God.instance.tutorial.isEvents) {
            God.instance.tutorial.isEvents = true;
            God.instance.tutorial.DoMagic();
            if (!ServerData.isCloudConnected()) {
                UIGenericPopup.Instance.ShowBoss(EditedMatch.PopupType.CoachPose1, "tutorial_15", "", delegate {
                    UIGenericPopup.Instance.ShowBoss(EditedMatch.PopupType.CoachPose2, "tutorial_18", "", delegate {
                        God.instance.tutorial.isEvents = false;
                        God.instance.tutorial.DoMagic();
                        God.instance.tutorial.CompleteEvents();
                    }, false);
                }, false);
            } else {
                UIGenericPopup.Instance.ShowBoss(EditedMatch.PopupType.CoachPose2, "tutorial_18", "", delegate {
                    God.instance.tutorial.isEvents = false;
                    God.instance.tutorial.DoMagic();
                    God.instance.tutorial.CompleteEvents();
                }, false);
            }
        }
    }

    /// <summary>
    /// Identifies this screen to the home navigation as the global events screen.
    /// </summary>
    public override EHomeSrcreen GetScreen() {
        return EHomeSrcreen.HS_GLOBAL_EVENTS;
    }

    /// <summary>
    /// Does nothing when no event is loaded. Otherwise it wraps the event's match data and its hard
    /// and soft award values in a new Match, puts the player-select screen into event mode with
    /// forFun off, plays the transition animations and hands over the match. The match is assigned
    /// before uiPlayerSelect.UpdateData so that the screen refreshes with it.
    /// </summary>
    public void goToMatch() {
        if (God.eventsData != null) {
            Match match = new Match();
            match.MatchData = God.eventsData.MatchData;
            match.HardReward = God.eventsData.awardHard;
            match.SoftReward = God.eventsData.awardSoft;

            UIPlayerSelect.gameType = MatchData.EGameType.Events;
            UIHome.Instance.animBody.Play("PlayerSelectIn");
            UIHome.Instance.animFooter.Play("FooterPlayerSelectIn");
            UIPlayerSelect.forFun = false;
            UIHome.Instance.uiPlayerSelect.match = match;
            UIHome.Instance.uiPlayerSelect.UpdateData();

            // The event's id is appended to the tracking label, e.g. ButtonSelect-7 for IDEvento
            // 7.
            Tracker.trackEventos("Screen", "ButtonSelect-" + God.eventsData.IDEvento);
        }
    }



    /// <summary>
    /// Fills one single-player reward slot for index rewardPos. RewardSoft takes the first non-zero
    /// reward in the order soft currency, hard currency, item, consumable, and type records which
    /// one it was. RewardHard then takes the next non-zero reward after it in the same order. For
    /// example, soft 500 and item 12 show soft currency first and the item's type text second,
    /// skipping hard because it is zero. All four reward arrays are read at rewardPos, so each must
    /// be at least that long.
    /// </summary>
    public void applyValuesSingle(int rewardPos, GameObject rewardUI) {
        
        MatchEvent evt = God.eventsData;
        // 1 soft, 2 hard, 3 item, 4 desechablee
        int type = 0;

        Image reward_soft_icon = rewardUI.transform.FindChild("RewardSoft").FindChild("Icon").GetComponent<Image>();
        Image reward_hard_icon = rewardUI.transform.FindChild("RewardHard").FindChild("Icon").GetComponent<Image>();
        Text reward_soft_text = rewardUI.transform.FindChild("RewardSoft").FindChild("Text").GetComponent<Text>();
        Text reward_hard_text = rewardUI.transform.FindChild("RewardHard").FindChild("Text").GetComponent<Text>();
        Text tick_text = rewardUI.transform.FindChild("Tick").FindChild("Text").GetComponent<Text>();

        // Score threshold at which this slot is reached, formatted for the locale.
        tick_text.text = "" + LocaleManager.formatNumber(evt.individualRanking[rewardPos]) + "";
        if (evt.awardSoft[rewardPos] != 0) {
            reward_soft_text.text = "" + LocaleManager.formatNumber(evt.awardSoft[rewardPos])+ "";
            reward_soft_icon.sprite = (Resources.Load("Icons/softCur", typeof(Sprite)) as Sprite);
            type = 1;
        } else if (evt.awardHard[rewardPos] != 0) {
            reward_soft_text.text = "" + LocaleManager.formatNumber(evt.awardHard[rewardPos]);
            reward_soft_icon.sprite = (Resources.Load("Icons/hardCur", typeof(Sprite)) as Sprite);
            type = 2;
        } else if (evt.idItemRewards[rewardPos] != 0) {
            reward_soft_text.text = God.itemCollection.findById(evt.idItemRewards[rewardPos]).GetItemTypeText();
            reward_soft_icon.sprite = (Resources.Load("Icons/giftShirt", typeof(Sprite)) as Sprite);
            type = 3;
        }else if(evt.idItemsDesechables[rewardPos] != 0){
            // Consumable ids are stored one above their EItemConsumable value, so 0 means none; a
            // stored 3 is shown as enum value 2.
            reward_soft_text.text = ItemConsumable.GetItemConsumableText((ItemConsumable.EItemConsumable)(evt.idItemsDesechables[rewardPos]-1));
            reward_soft_icon.sprite = (Resources.Load("Icons/giftCons", typeof(Sprite)) as Sprite);
            type = 4;
        }

        // Only types 1 to 3 can have a second reward, so RewardHard is shown for them (and hidden
        // below when there is none) and hidden for type 4 (consumable only) and 0 (nothing set).
        rewardUI.transform.FindChild("RewardHard").gameObject.SetActive(type >= 1 && type <= 3);
        // Second slot: each case looks only at the rewards after the one already shown in the
        // first slot, so nothing is shown twice. When no later reward remains, the slot is hidden
        // again.
        if (type <= 3) {
            switch (type) {
                case 1:
                    if (evt.awardHard[rewardPos] != 0) {
                        reward_hard_icon.sprite = (Resources.Load("Icons/hardCur", typeof(Sprite)) as Sprite);
                        reward_hard_text.text = "" + evt.awardHard[rewardPos];
                    } else if (evt.idItemRewards[rewardPos] != 0) {
                        reward_hard_icon.sprite = (Resources.Load("Icons/giftShirt", typeof(Sprite)) as Sprite);
                        reward_hard_text.text = God.itemCollection.findById(evt.idItemRewards[rewardPos]).GetItemTypeText();
                    } else if(evt.idItemsDesechables[rewardPos] != 0){
                        reward_hard_icon.sprite = (Resources.Load("Icons/giftCons", typeof(Sprite)) as Sprite);
                        reward_hard_text.text = ItemConsumable.GetItemConsumableText((ItemConsumable.EItemConsumable)(evt.idItemsDesechables[rewardPos]-1));
                    } else {
                        rewardUI.transform.FindChild("RewardHard").gameObject.SetActive(false);
                    }
                    break;
                case 2:
                    if (evt.idItemRewards[rewardPos] != 0) {
                        reward_hard_icon.sprite = (Resources.Load("Icons/giftShirt", typeof(Sprite)) as Sprite);
                        reward_hard_text.text = God.itemCollection.findById(evt.idItemRewards[rewardPos]).GetItemTypeText();
                    }else if(evt.idItemsDesechables[rewardPos] != 0){
                        reward_hard_icon.sprite = (Resources.Load("Icons/giftCons", typeof(Sprite)) as Sprite);
                        reward_hard_text.text = ItemConsumable.GetItemConsumableText((ItemConsumable.EItemConsumable)(evt.idItemsDesechables[rewardPos]-1));
                    } else {
                        rewardUI.transform.FindChild("RewardHard").gameObject.SetActive(false);
                    }
                    break;
                case 3:
                    if(evt.idItemsDesechables[rewardPos] != 0){
                        reward_hard_icon.sprite = (Resources.Load("Icons/giftCons", typeof(Sprite)) as Sprite);
                        reward_hard_text.text = ItemConsumable.GetItemConsumableText((ItemConsumable.EItemConsumable)(evt.idItemsDesechables[rewardPos]-1));
                    }
                    else {
                        rewardUI.transform.FindChild("RewardHard").gameObject.SetActive(false);
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Builds the rank label for a tier. init is the previous tier's last position, so it is
    /// incremented to become this tier's first position. With tiers [1, 10, 50]: tier 0 passes (0,
    /// 1) and shows Rank: 1, tier 1 passes (1, 10) and shows Rank: 2-10, and tier 2 passes (10, 50)
    /// and shows Rank: 11-50. A tier whose first and last positions match shows a single number.
    /// </summary>
    private string getRankingRangeText(int init,int end) {
        init++;
        if (init == end) {
            return LocaleManager.getLiteral("Rank") + ":  " + LocaleManager.formatNumber(init);
        } else {
            return LocaleManager.getLiteral("Rank") + ":  " + LocaleManager.formatNumber(init) + "-" + LocaleManager.formatNumber(end);
        }
            
    }

    /// <summary>
    /// Fills one ranking-tier row in the same way as applyValuesSingle, but from the multi arrays.
    /// It adds a fifth reward kind, a player card of rank 1 to 4, which is checked last. The tick
    /// shows the tier's position range, taken from rankingMultiRewards, and its background icon is
    /// lit only on the row whose index getMultirankingReward returns.
    /// </summary>
    public void applyValuesMulti(int rewardPos, GameObject rewardUI) {

        MatchEvent evt = God.eventsData;
        // 1 soft, 2 hard, 3 item, 4 desechable
        int type = 0;

        Image reward_soft_icon = rewardUI.transform.FindChild("RewardSoft").FindChild("Icon").GetComponent<Image>();
        Image reward_hard_icon = rewardUI.transform.FindChild("RewardHard").FindChild("Icon").GetComponent<Image>();
        Text reward_soft_text = rewardUI.transform.FindChild("RewardSoft").FindChild("Text").GetComponent<Text>();
        Text reward_hard_text = rewardUI.transform.FindChild("RewardHard").FindChild("Text").GetComponent<Text>();
        Text tick_text = rewardUI.transform.FindChild("Tick").FindChild("TextRank").GetComponent<Text>();
        // The first tier starts from position 0, so its range begins at rank 1.
        if (rewardPos == 0) {
            tick_text.text = getRankingRangeText(0, evt.rankingMultiRewards[rewardPos]);
        } else {
            tick_text.text = getRankingRangeText(evt.rankingMultiRewards[rewardPos - 1], evt.rankingMultiRewards[rewardPos]);
        }

        GameObject backgroundTick = rewardUI.transform.FindChild("Tick").FindChild("Icon").gameObject;
        if (evt.getMultirankingReward() == rewardPos) {
            backgroundTick.SetActive(true);
        } else {
            backgroundTick.SetActive(false);
        }

        // First slot: the first non-zero value among soft, hard, item, consumable and player card.
        if (evt.multiAwardSoft[rewardPos] != 0) {
            reward_soft_text.text = "" + LocaleManager.formatNumber(evt.multiAwardSoft[rewardPos]);
            reward_soft_icon.sprite = (Resources.Load("Icons/softCur", typeof(Sprite)) as Sprite);
            type = 1;
        } else if (evt.multiAwardHard[rewardPos] != 0) {
            reward_soft_text.text = "" + LocaleManager.formatNumber(evt.multiAwardHard[rewardPos]);
            reward_soft_icon.sprite = (Resources.Load("Icons/hardCur", typeof(Sprite)) as Sprite);
            type = 2;
        } else if (evt.multiIdItemRewards[rewardPos] != 0) {
            reward_soft_text.text = God.itemCollection.findById(evt.multiIdItemRewards[rewardPos]).GetItemTypeText();
            reward_soft_icon.sprite = (Resources.Load("Icons/giftShirt", typeof(Sprite)) as Sprite);
            type = 3;
        } else if(evt.multiIdItemsDesechables[rewardPos] != 0){
            reward_soft_text.text = "" + evt.multiIdItemsDesechables[rewardPos];
            reward_soft_text.text = ItemConsumable.GetItemConsumableText((ItemConsumable.EItemConsumable)(evt.multiIdItemsDesechables[rewardPos]-1));
            reward_soft_icon.sprite = (Resources.Load("Icons/giftCons", typeof(Sprite)) as Sprite);
            type = 4;
        } else if (evt.multiPlayerRewards[rewardPos] != 0) {
            // Player cards: 1 is bronze, 2 silver, 3 gold and 4 legend. Any other non-zero value
            // leaves the text and icon as they were but still sets type 5.
            switch (evt.multiPlayerRewards[rewardPos]) {
                case 1:
                    reward_soft_text.text = LocaleManager.getLiteral("bronzeRank");
                    reward_soft_icon.sprite = (Resources.Load("Icons/playerBronze", typeof(Sprite)) as Sprite);
                    break;
                case 2:
                    reward_soft_text.text = LocaleManager.getLiteral("silverRank");
                    reward_soft_icon.sprite = (Resources.Load("Icons/playerSilver", typeof(Sprite))as Sprite);
                    break;
                case 3:
                    reward_soft_text.text = LocaleManager.getLiteral("goldRank");
                    reward_soft_icon.sprite = (Resources.Load("Icons/playerGold", typeof(Sprite))as Sprite);
                    break;
                case 4:
                    reward_soft_text.text = LocaleManager.getLiteral("legendRank");
                    reward_soft_icon.sprite =(Resources.Load("Icons/playerLegend", typeof(Sprite))as Sprite);
                    break;
            }
            type = 5;
        } else {
            rewardUI.transform.FindChild("RewardHard").gameObject.SetActive(false);
        }

        // Types 1 to 3 can have a second reward, so RewardHard is shown for them (and hidden below
        // when there is none); for types 4, 5 (player card, last in the order) and 0 it is hidden.
        rewardUI.transform.FindChild("RewardHard").gameObject.SetActive(type >= 1 && type <= 3);
        // The second slot follows the same order as the first, starting after the first slot's
        // kind. Here a player card can also follow a soft, hard or item reward.
        if (type <= 4) {
            switch (type) {
                case 1:
                    if (evt.multiAwardHard[rewardPos] != 0) {
                        reward_hard_icon.sprite = (Resources.Load("Icons/hardCur",typeof(Sprite))as Sprite);
                        reward_hard_text.text = "" + evt.multiAwardHard[rewardPos];
                    } else if (evt.multiIdItemRewards[rewardPos] != 0) {
                        reward_hard_icon.sprite = (Resources.Load("Icons/giftShirt", typeof(Sprite)) as Sprite);
                        reward_hard_text.text = God.itemCollection.findById(evt.multiIdItemRewards[rewardPos]).GetItemTypeText();
                    }else if(evt.multiIdItemsDesechables[rewardPos] != 0){
                        reward_hard_icon.sprite = (Resources.Load("Icons/giftCons", typeof(Sprite)) as Sprite);
                        reward_hard_text.text = ItemConsumable.GetItemConsumableText((ItemConsumable.EItemConsumable)(evt.multiIdItemsDesechables[rewardPos]-1));
                    }else if (evt.multiPlayerRewards[rewardPos] != 0) {
                        switch (evt.multiPlayerRewards[rewardPos]) {
                            case 1:
                                reward_hard_text.text = LocaleManager.getLiteral("bronzeRank");
                                reward_hard_icon.sprite =(Resources.Load("Icons/playerBronze", typeof(Sprite))as Sprite);
                                break;
                            case 2:
                                reward_hard_text.text = LocaleManager.getLiteral("silverRank");
                                reward_hard_icon.sprite =(Resources.Load("Icons/playerSilver", typeof(Sprite))as Sprite);
                                break;
                            case 3:
                                reward_hard_text.text = LocaleManager.getLiteral("goldRank");
                                reward_hard_icon.sprite =(Resources.Load("Icons/playerGold", typeof(Sprite))as Sprite);
                                break;
                            case 4:
                                reward_hard_text.text = LocaleManager.getLiteral("legendRank");
                                reward_hard_icon.sprite =(Resources.Load("Icons/playerLegend", typeof(Sprite))as Sprite);
                                break;
                        }
                    } else {
                        rewardUI.transform.FindChild("RewardHard").gameObject.SetActive(false);
                    }
                    break;
                case 2:
                    if (evt.multiIdItemRewards[rewardPos] != 0) {
                        reward_hard_icon.sprite = (Resources.Load("Icons/giftShirt", typeof(Sprite)) as Sprite);
                        reward_hard_text.text = God.itemCollection.findById(evt.multiIdItemRewards[rewardPos]).GetItemTypeText();
                    }else if(evt.multiIdItemsDesechables[rewardPos] != 0){
                        reward_hard_icon.sprite = (Resources.Load("Icons/giftCons", typeof(Sprite)) as Sprite);
                        reward_hard_text.text = ItemConsumable.GetItemConsumableText((ItemConsumable.EItemConsumable)(evt.multiIdItemsDesechables[rewardPos]-1));
                    } else if (evt.multiPlayerRewards[rewardPos] != 0) {
                        switch (evt.multiPlayerRewards[rewardPos]) {
                            case 1:
                                reward_hard_text.text = LocaleManager.getLiteral("bronzeRank");
                                reward_hard_icon.sprite =(Resources.Load("Icons/playerBronze", typeof(Sprite))as Sprite);
                                break;
                            case 2:
                                reward_hard_text.text = LocaleManager.getLiteral("silverRank");
                                reward_hard_icon.sprite =(Resources.Load("Icons/playerSilver", typeof(Sprite))as Sprite);
                                break;
                            case 3:
                                reward_hard_text.text = LocaleManager.getLiteral("goldRank");
                                reward_hard_icon.sprite =(Resources.Load("Icons/playerGold", typeof(Sprite))as Sprite);
                                break;
                            case 4:
                                reward_hard_text.text = LocaleManager.getLiteral("legendRank");
                                reward_hard_icon.sprite =(Resources.Load("Icons/playerLegend", typeof(Sprite))as Sprite);
                                break;
                        }
                    }  else {
                        rewardUI.transform.FindChild("RewardHard").gameObject.SetActive(false);
                    }
                    break;
                case 3:
                    if(evt.multiIdItemsDesechables[rewardPos] != 0){
                        reward_hard_icon.sprite = (Resources.Load("Icons/giftCons", typeof(Sprite)) as Sprite);
                        reward_hard_text.text = ItemConsumable.GetItemConsumableText((ItemConsumable.EItemConsumable)(evt.multiIdItemsDesechables[rewardPos]-1));
                    } else if (evt.multiPlayerRewards[rewardPos] != 0) {
                        switch (evt.multiPlayerRewards[rewardPos]) {
                            case 1:
                                reward_hard_text.text = LocaleManager.getLiteral("bronzeRank");
                                reward_hard_icon.sprite = (Resources.Load("Icons/playerBronze", typeof(Sprite))as Sprite);
                                break;
                            case 2:
                                reward_hard_text.text = LocaleManager.getLiteral("silverRank");
                                reward_hard_icon.sprite = (Resources.Load("Icons/playerSilver", typeof(Sprite))as Sprite);
                                break;
                            case 3:
                                reward_hard_text.text = LocaleManager.getLiteral("goldRank");
                                reward_hard_icon.sprite = (Resources.Load("Icons/playerGold", typeof(Sprite))as Sprite);
                                break;
                            case 4:
                                reward_hard_text.text = LocaleManager.getLiteral("legendRank");
                                reward_hard_icon.sprite = (Resources.Load("Icons/playerLegend", typeof(Sprite))as Sprite);
                                break;
                        }
                    }  else {
                        rewardUI.transform.FindChild("RewardHard").gameObject.SetActive(false);
                    }
                    break;
            }
        }

    }

    /// <summary>
    /// Builds one row per entry of multiAwardSoft, whose length sets the tier count; the other
    /// multi arrays and rankingMultiRewards are read at the same indices. The template is activated
    /// first so that clones are made active. Each new clone is parented beside the template and
    /// placed 100 units lower per index: with the template at y 0, row 0 sits at 0, row 1 at -100
    /// and row 2 at -200. Rows that already exist are refilled in place rather than cloned again.
    /// </summary>
    public void parseRewardsMulti() {
        ranksObj.SetActive(true);
        // Array.Resize creates the array when it is null and keeps the existing clones when it
        // grows, so only the new slots start null and get cloned below.
        if (ranksClones == null || ranksClones.Length < God.eventsData.multiAwardSoft.Length) {
            System.Array.Resize(ref ranksClones, God.eventsData.multiAwardSoft.Length);
        }
        for (int i = 0; i < God.eventsData.multiAwardSoft.Length; i++) {
            if (ranksClones[i] == null) {
                ranksClones[i] = Instantiate(ranksObj) as GameObject;
                ranksClones[i].transform.SetParent(ranksObj.transform.parent);
                ranksClones[i].transform.localPosition = Vector3.zero;
                Vector3 pos = ranksObj.GetComponent<RectTransform>().anchoredPosition;
                pos.y -= 100 * i;
                ranksClones[i].GetComponent<RectTransform>().anchoredPosition = pos;
                // Rotation and scale are copied from the template after SetParent, which keeps
                // world transforms by default.
                ranksClones[i].GetComponent<RectTransform>().rotation = ranksObj.GetComponent<RectTransform>().rotation;
                ranksClones[i].GetComponent<RectTransform>().localScale = ranksObj.GetComponent<RectTransform>().localScale;
            }
            applyValuesMulti(i, ranksClones[i]);
            ranksClones[i].SetActive(true);
        }
        // Rows left from an event with more tiers are hidden.
        for (int i = God.eventsData.multiAwardSoft.Length; i < ranksClones.Length; i++) {
            ranksClones[i].SetActive(false);
        }
        // The template is hidden again so that only the clones show.
        ranksObj.SetActive(false);
    }

    /// <summary>
    /// Draws the single-player progress: the threshold labels, ticks on the reached rewards, the
    /// slider position and then the four reward slots. The value of getBestAchievedReward picks the
    /// slider segment. It also shows ticks on the first n slots for n from 1 to 3, and on all four
    /// for any value above 3.
    /// </summary>
    public void parseRewardsSingle() {

        // Labels are found by the names TextLvl1, TextLvl2 and so on, so the progress bar needs
        // one label per threshold.
        for (int i = 0; i < God.eventsData.individualRanking.Length; i++) {
            Text scoreText = progressBar.transform.FindChild("TextLvl" + (i + 1)).GetComponent<Text>() ;
            scoreText.text = "" + LocaleManager.formatNumber(God.eventsData.individualRanking[i]);

        }
        // Hide tick
        GameObject image1 = reward1.transform.FindChild("Tick").FindChild("Icon").gameObject;
        GameObject image2 = reward2.transform.FindChild("Tick").FindChild("Icon").gameObject;
        GameObject image3 = reward3.transform.FindChild("Tick").FindChild("Icon").gameObject;
        GameObject image4 = reward4.transform.FindChild("Tick").FindChild("Icon").gameObject;

        image1.SetActive(false);
        image2.SetActive(false);
        image3.SetActive(false);
        image4.SetActive(false);

        // Calculate next slider bar position percent
        int bestAchievedReward = God.eventsData.getBestAchievedReward();

        int baseAnchoredPosX;
        int amplitudeAnchoredPosX;

        // Segments: case 0 runs from -230 to -148 (length 82), case 1 from -139 to -41 (98), case
        // 2 from -30 to 88 (118) and case 3 from 102 to 255 (153). The default starts at 255 with
        // length 0, so the slider stays at the end.
        switch (bestAchievedReward) {
            case 0:
                baseAnchoredPosX = -230;
                amplitudeAnchoredPosX = -148 - baseAnchoredPosX;
                break;

            case 1:
                image1.SetActive(true);
                baseAnchoredPosX = -139;
                amplitudeAnchoredPosX = -41 - baseAnchoredPosX;
                break;

            case 2:
                image1.SetActive(true);
                image2.SetActive(true);
                baseAnchoredPosX = -30;
                amplitudeAnchoredPosX = 88 - baseAnchoredPosX;
                break;

            case 3:
                image1.SetActive(true);
                image2.SetActive(true);
                image3.SetActive(true);
                baseAnchoredPosX = 102;
                amplitudeAnchoredPosX = 255 - baseAnchoredPosX;
                break;            
            default:
                image1.SetActive(true);
                image2.SetActive(true);
                image3.SetActive(true);
                image4.SetActive(true);
                baseAnchoredPosX = 255;
                amplitudeAnchoredPosX = 255 - baseAnchoredPosX;
            break;
        }

        Vector2 newSliderPos = sliderBar.anchoredPosition;
        // When every threshold is reached, the slider sits at the segment's start. Otherwise the
        // score is placed in proportion between the last reached threshold and the next one.
        if (bestAchievedReward == God.eventsData.individualRanking.Length) {
            newSliderPos.x = baseAnchoredPosX;
        } else {
            double personalRankingScore = God.eventsData.individualScore;
            double nextLevelRankingScore = God.eventsData.individualRanking[bestAchievedReward];

            // Past the first reward, both values are measured from the last reached threshold, so
            // the ratio covers only the current segment.
            if (bestAchievedReward > 0) {
                personalRankingScore = personalRankingScore - God.eventsData.individualRanking[bestAchievedReward - 1];
                nextLevelRankingScore = nextLevelRankingScore - God.eventsData.individualRanking[bestAchievedReward - 1]; ;
            }

            // Example with thresholds [100, 300, 600, 1000], score 200 and best reward 1: progress
            // 100 over 200 gives 0.5, times 98 is 49, so x = -139 + 49 = -90. At best reward 0
            // nothing is subtracted, so a score of 50 against 100 gives -230 + 41 = -189. The
            // values are held as double so that the ratio is not truncated by integer division.
            newSliderPos.x = (float) (baseAnchoredPosX + (personalRankingScore / nextLevelRankingScore * amplitudeAnchoredPosX));
        }

        sliderBar.anchoredPosition = newSliderPos;

        // Fill rewards data
        for (int i = 0; i < God.eventsData.awardSoft.Length; i++) {
            GameObject reward = reward1;
            switch (i) {
                case 1: reward = reward2; break;
                case 2: reward = reward3; break;
                case 3: reward = reward4; break;
            }
            applyValuesSingle(i, reward);
        }
    }


    /// <summary>
    /// Requests the ranking for the event's real id; the callback here does nothing with the reply.
    /// It then tracks the button with the event's id.
    /// </summary>
    public void InitRankingData() {
        ServerData.getRanking(God.eventsData.getRealId(), delegate(string data, bool success) {
            
        });

        Tracker.trackEventos("Screen", "ButtonRanking-" + God.eventsData.IDEvento);
    }



    /// <summary>
    /// Once per second, while connected and with an event loaded, recomputes the time left from
    /// God.getNow and the parsed EndDate. While the end is in the future, it shows days plus
    /// zero-padded hours, minutes and seconds (1 day, 2 h, 3 min, 4 s becomes 1d 02h 03m 04s) and
    /// enables Play. Once the end has passed, it shows the ended literal and disables Play. Offline
    /// or with no event, the text and button are left as they are.
    /// </summary>
    void Update () {
        base.Update();
        if (ServerData.isCloudConnected() && God.eventsData != null) {
            // updateTime holds the time of the last refresh, so the text changes at most once per
            // second.
            if (Time.time - updateTime >= 1.0f) {
                updateTime = Time.time;
                MatchEvent evt= God.eventsData;
                System.DateTime now = God.getNow();
                System.DateTime endDate = GameStates.formatTime(evt.EndDate);
                if (endDate > now) {
                    System.TimeSpan dif = endDate - now;
                    remainingTime.text = string.Format("{0:0}d {1:00}h {2:00}m {3:00}s", dif.Days, dif.Hours, dif.Minutes, dif.Seconds);
                    this.play.interactable = true;
                } else {
                    remainingTime.text = LocaleManager.getLiteral("event_has_end");
                    this.play.interactable = false;
                }
            }
        }
    }

    /// <summary>
    /// Shows the not-logged-in view: the event panels are hidden and the friends panel is shown.
    /// Each reference is tested first, since an unassigned or destroyed Unity object evaluates to
    /// false.
    /// </summary>
    public void setEventToNotLogedIn() {
        if (eventActive)
            eventActive.SetActive(false);
        if (friendsActive)
            friendsActive.SetActive(true);
        if (boxInfo)
            boxInfo.SetActive(false);
    }

    /// <summary>
    /// With an event loaded, shows the event panels, fills the title and description, starts the
    /// ranking request and draws both reward views. Without an event, it falls back to the
    /// not-logged-in view.
    /// </summary>
    public void startEventInfo() {
        if (God.eventsData != null) {
            MatchEvent evt= God.eventsData;            
            eventActive.SetActive(true);
            friendsActive.SetActive(false);
            boxInfo.SetActive(true);
            // Reset so that Update redraws the countdown on its next check instead of waiting out
            // the previous second.
            updateTime = 0;

            eventTitle.text = LocaleManager.getLiteral(evt.EventName);
            // The description literal's placeholders n, t, c and b get the objective's
            // score.minimumScore, time.timeRestriction, shots.minimumShots and
            // intents.intentsRestriction values.
            eventDescription.text = LocaleManager.getLiteral(
                evt.EventDescription, new Dictionary<string, string> { 
                    { "n" , ""+evt.MatchData.Objectiu.objective.score.minimumScore},
                    { "t" , ""+evt.MatchData.Objectiu.objective.time.timeRestriction},
                    { "c" , ""+evt.MatchData.Objectiu.objective.shots.minimumShots},
                    { "b" , ""+evt.MatchData.Objectiu.objective.intents.intentsRestriction}
                });

            // The request key is evento_ followed by God.cloudEventID. The reply arrives later
            // through the callback; a null reply, or one that does not parse, leaves the score and
            // position texts unchanged.
            ServerData.getFullRanking("evento_" + God.cloudEventID, delegate(string data, bool success) {
                if (data != null) {
                    RankingData rankingData = God.gameStates.LoadStateFromJson<RankingData>(data);
                    if (rankingData != null) {
                        scoreTitle.text = "" + rankingData.score;
                        rankNumber.text = rankingData.pos > 0 ? rankingData.pos.ToString() : "-";
                    }
                }
            });

            // Both reward views are drawn right away, without waiting for the ranking reply.
            parseRewardsSingle();
            parseRewardsMulti();
        } else {
            setEventToNotLogedIn();
        }
    }

    /// <summary>
    /// Empty override, so nothing is drawn at Start; the content comes from UpdateData.
    /// </summary>
    public override void Start() {
        
    }


    /// <summary>
    /// Starts a Facebook login. Success reruns UpdateData, which draws the event and may start the
    /// tutorial; failure shows the not-logged-in view.
    /// </summary>
    public void OnButtonFB() {
        God.facebookSwipe.LoginFB(delegate(bool res) {
            if (res)
                UpdateData();
            else
                setEventToNotLogedIn();
        });
    }
}
