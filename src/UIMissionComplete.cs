/*
 * Runs the screen shown when a match ends. Fill sets up the score, the medal and sound timeline,
 * the retry cost, the win or lose poses and saved progress, then sends the score to the server
 * when connected and passes the result code to the reward panel and SceneJumper. The integer
 * result (0 none, 1 to 3 medal tier, -1 for an event that ended with nothing to give) is shared by
 * Fill, reward.Init, AdvanceTutorial and the continue and retry buttons. The state and
 * awaitingEventReward fields control the flow: Update slides the footer in only after the reward
 * panel ends and no event reward is pending, and OnButtonContinue first switches to the social
 * view before a second press ends the game. FillSocial and OnButtonConnectFB build the ranking
 * rows from match.MatchRanking, which the server callbacks replace.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

public class UIMissionComplete : BaseUI {
    public Text textMissionName;

    public Text textLabelScore;
    /// <summary>
    /// PScore is switched on by PlayAnimationScore 0.2 s into Fill; BgScore and textScoreNumber
    /// appear at 2 s. The medal animators below are switched on at 2.5, 3.0 and 3.5 s.
    /// </summary>
    public GameObject PScore;
    public GameObject BgScore;
    public Text textScoreNumber;
    public Animator medallaBronze;
    public Animator medallaSilver;
    public Animator medallaGold;

    /// <summary>
    /// Shows the avatar of the ranking entry just above the player, or is hidden when there is
    /// none; the server callbacks set it.
    /// </summary>
    public GameObject imageRetry;

    /// <summary>
    /// Fill shows this loss banner by default. It is hidden for friendly multiplayer, for any other
    /// non-multiplayer match with a nonzero result, and for a multiplayer match the player won.
    /// </summary>
    public GameObject goYouLoose;
    public GameObject boxRewards;

    /// <summary>
    /// Uses the states "MCFooterDisabled", "MCFooterIn" and "MCFooterIn2"; Fill resets it to
    /// disabled and Update plays it in.
    /// </summary>
    public Animator animatorFooter;

    public Button buttonRetrySmall;
    public Button buttonContinue;
    public Button buttonChallenge;
    /// <summary>
    /// Life-cost badges on the retry buttons; Fill hides them, shows them without a count, or adds
    /// an "x" count depending on lives consumed.
    /// </summary>
    public GameObject costRetry;
    public GameObject costRetrySmall;
    public Text textCostRetry;
    public Text textCostRetrySmall;

    public Text textLabelShareIt;
    public GameObject goButtonFB;
    public GameObject goButtonGoogle;
    public GameObject buttonConnectFB;

    /// <summary>
    /// Ranking rows filled in order by FillSocial; Fill hides all of them until the ranking is
    /// known.
    /// </summary>
    public UIMCFriend[] uiFriends;
    public UIHeader header;
    public UIMCAchievment achievement;
    /// <summary>
    /// Init(result) starts the reward display, Begin runs it, and Ended() is polled each frame by
    /// Update.
    /// </summary>
    public UIMCReward reward;
    public AnimationCurve fadeCurve;
    /// <summary>
    /// Its "ToSocial" state switches from the result view to the ranking view.
    /// </summary>
    public Animator animator;
    /// <summary>
    /// True while an event reward or server answer is still pending; while it is set, Update keeps
    /// the footer hidden.
    /// </summary>
    public bool awaitingEventReward;

    /// <summary>
    /// Filled from the event score response with the rival entry the server returns.
    /// </summary>
    MatchData rivalMD = null;
    int rivalMatchID;

    /// <summary>
    /// Set once Continue has ended the game, so later presses cannot call SceneJumper.EndGame
    /// again.
    /// </summary>
    bool continueClicked = false;

    // 0 none 1 bronze 2 silver 3 gold
    [HideInInspector]
    public int result = 0;
    /// <summary>
    /// 0 means the result view is showing and 1 the social view; OnButtonContinue and the auto-skip
    /// in Fill move it to 1.
    /// </summary>
    int state = 0;

    /// <summary>
    /// Clips are loaded by path from Resources in Start.
    /// </summary>
    AudioClip audio_bronze;
    AudioClip audio_silver;
    AudioClip audio_gold;
    AudioClip audio_points;

    AudioClip audio_victoria;
    AudioClip audio_derrota;

    AudioClip audio_victoria_man;
    AudioClip audio_derrota_man;

    AudioClip audio_victoria_woman;
    AudioClip audio_derrota_woman;

    public bool showPopupNewPlayer;

    /// <summary>
    /// The footer is played only while it sits in "MCFooterDisabled". That state is left as soon as
    /// "MCFooterIn" starts, so the slide-in runs once per Fill even though this check repeats every
    /// frame.
    /// </summary>
    void Update() {
        base.Update();
        header.UpdateData();
        if (reward.Ended() && !awaitingEventReward) {
            if (animatorFooter.GetCurrentAnimatorStateInfo(0).IsName("MCFooterDisabled")) {
                animatorFooter.Play("MCFooterIn");
            }
        }
    }

    public override void UpdateData() {

    }

    /// <summary>
    /// Identifies this screen to the home-screen navigation.
    /// </summary>
    public override EHomeSrcreen GetScreen() {
        return EHomeSrcreen.HS_MISSION_COMPLETE;
    }

    /// <summary>
    /// Tracks the share with world and mission numbers, then posts a feed entry with the localized
    /// score. A successful post that was not cancelled pays 50 soft currency, but only the first
    /// time ever, because a PlayerPrefs flag is set to 1 after the payment.
    /// </summary>
    public void OnButtonFBClicked() {
        int nworld = 0;
        int nmission = 0;
        God.instance.FindCurrentWorldAndMissionByMAtchNumber(Game.Instance.match.NumeroMissio, ref nworld, ref nmission);
        Tracker.trackArcade("Share", "Facebook-" + nworld + "-" + nmission);

        string titol = LocaleManager.getLiteral("end_game_facebook_title");
        string body = LocaleManager.getLiteral("end_game_facebook_body", "score", LocaleManager.formatNumber(Game.Instance.Team1[0].score));

        God.facebookSwipe.feed(titol, body, delegate(string text, bool success) {
            if (success && !text.Contains("{\"cancelled\":true}")) {
                if (PlayerPrefs.GetInt("Swipe2-Faceboook-share-endgame-pay", 0) < 1) {
                    God.store.awardCurrency(false, 50);
                    PlayerPrefs.SetInt("Swipe2-Faceboook-share-endgame-pay", 1);
                }
            }
        });
    }
    /// <summary>
    /// Same tracking as the feed share, but hands the text to the platform share intent through
    /// mobileIntegration instead of posting directly.
    /// </summary>
    public void OnButtonGPlusClicked() {
        int nworld = 0;
        int nmission = 0;
        God.instance.FindCurrentWorldAndMissionByMAtchNumber(Game.Instance.match.NumeroMissio, ref nworld, ref nmission);
        Tracker.trackArcade("Share", "GooglePlus-" + nworld + "-" + nmission);

        string text = LocaleManager.getLiteral("end_game_share_title");
        string ext = LocaleManager.getLiteral("end_game_share_body", "score", LocaleManager.formatNumber(Game.Instance.Team1[0].score)) + " http://bit.ly/1ClOT8Q";
        string subject = LocaleManager.getLiteral("end_game_share_label");

        mobileIntegration.shareIntent(text, ext, subject);
    }

    /// <summary>
    /// Loads every clip this screen plays; the Play* helpers and Fill read these fields.
    /// </summary>
    public override void Start() {
        audio_bronze = (AudioClip)Resources.Load("Audios/medalla_bronze");
        audio_silver = (AudioClip)Resources.Load("Audios/medalla_plata");
        audio_gold = (AudioClip)Resources.Load("Audios/medalla_or");
        audio_points = (AudioClip)Resources.Load("Audios/puntos_campana");
        audio_victoria = (AudioClip)Resources.Load("Audios/victoria");
        audio_derrota = (AudioClip)Resources.Load("Audios/derota");
        audio_victoria_man = (AudioClip)Resources.Load("Audios/celebracio_noi");
        audio_derrota_man = (AudioClip)Resources.Load("Audios/derota_noi");
        audio_victoria_woman = (AudioClip)Resources.Load("Audios/celebracio_noia");
        audio_derrota_woman = (AudioClip)Resources.Load("Audios/derota_noia");
    }

    /// <summary>
    /// The Play* helpers are started by name through Invoke in Fill, so renaming one without also
    /// changing its string leaves that step silently unplayed.
    /// </summary>
    void PlayAnimationScore() {
        PScore.gameObject.SetActive(true);
    }

    void PlayTextScore() {
        AudioSource.PlayClipAtPoint(audio_points, transform.position);
        BgScore.gameObject.SetActive(true);
        textScoreNumber.gameObject.SetActive(true);
    }

    void PlayMedallaBronze() {
        AudioSource.PlayClipAtPoint(audio_bronze, transform.position);
        medallaBronze.gameObject.SetActive(true);
    }

    void PlayMedallaSilver() {
        AudioSource.PlayClipAtPoint(audio_silver, transform.position);
        medallaSilver.gameObject.SetActive(true);
    }

    void PlayMedallaGold() {
        AudioSource.PlayClipAtPoint(audio_gold, transform.position);
        medallaGold.gameObject.SetActive(true);
    }

    /// <summary>
    /// Called once when a match ends. The order matters: time scale and counters are reset, the HUD
    /// is hidden, result is computed, poses and progress are applied, scores are sent, and only
    /// then is result given to reward.Init, SaveMatchResult and AdvanceTutorial.
    /// </summary>
    public void Fill() {
        // Invoke delays run on scaled time, so the time scale is restored to 1 to let the 0.2 to
        // 3.5 s timeline below run at normal speed.
        TimeManagement.SetTimeScale(1.0f);

        Game.Instance.uiGame.gameObject.GetComponent<TutorialGame>().OnEnd();

        continueClicked = false;

        // Moves the first tutorial phase forward when this screen is reached at its step 8.
        if (God.instance.tutorial.status == Tutorial.ETutorialState.T_FASE1 && God.instance.tutorial.step == 8) {
            God.instance.tutorial.DoMagicStep();
        }

        // Starts in the result view with the reward treated as pending; awaitingEventReward is
        // cleared again further down once the non-event paths are known.
        state = 0;
        awaitingEventReward = true;

        // Hiding the footer here is what lets Update play "MCFooterIn" once the reward panel ends.
        animatorFooter.Play("MCFooterDisabled");
        goYouLoose.SetActive(true);
        boxRewards.SetActive(true);

        buttonChallenge.gameObject.SetActive(false);
        
            // World and mission numbers feed the tracker labels and the per-mission
            // PlayerPrefsEncrypted keys used below.
            int nworld = 0;
            int nmission = 0;
            God.instance.FindCurrentWorldAndMissionByMAtchNumber(Game.Instance.match.NumeroMissio, ref nworld, ref nmission);

        // Multiplayer matches have no small retry button, and friendly matches also hide the loss
        // banner and the reward box.
        if (Game.Instance.matchData.GameType == MatchData.EGameType.Multiplayer) {
            buttonRetrySmall.gameObject.SetActive(false);

            if (((MatchMulti)Game.Instance.match).Entry.tipo == MultiplayerEntry.friendly_new) {
                goYouLoose.SetActive(false);
                boxRewards.SetActive(false);
            }
        } else {
            // Retry cost badge: 0 lives hides it, 1 life shows the icon with no text, and more
            // shows a count, e.g. 3 lives gives "x3".
            int lifes_consumed = God.GetConsumedLifesForMatch(Game.Instance.match);
            if (lifes_consumed == 0) {
                costRetry.SetActive(false);
                costRetrySmall.SetActive(false);
            } else if (lifes_consumed == 1) {
                costRetry.SetActive(true);
                costRetrySmall.SetActive(true);
                textCostRetry.text = string.Empty;
                textCostRetrySmall.text = string.Empty;
            } else {
                costRetry.SetActive(true);
                costRetrySmall.SetActive(true);
                textCostRetry.text = "x" + lifes_consumed;
                textCostRetrySmall.text = "x" + lifes_consumed;
            }
            buttonRetrySmall.gameObject.SetActive(true);
        }

        // Hides the in-match HUD so it does not overlap this screen.
        Game.Instance.uiGame.multiplier.gameObject.SetActive(false);
        Game.Instance.uiGame.scoreText.gameObject.SetActive(false);
        Game.Instance.uiGame.bar.gameObject.SetActive(false);
        Game.Instance.uiGame.header.gameObject.SetActive(false);
        Game.Instance.uiGame.powers.gameObject.SetActive(false);
        Game.Instance.uiGame.possessionFive.gameObject.SetActive(false);

        // Events show the event name instead of the match name.
        textMissionName.text = LocaleManager.getLiteral(God.matchToPlay.Name);
        if (God.matchToPlay.MatchData.GameType == MatchData.EGameType.Events) {
            textMissionName.text = LocaleManager.getLiteral(God.eventsData.EventName);
        }

        textScoreNumber.text = LocaleManager.formatNumber(Game.Instance.Team1[0].score);

        // Score panel at 0.2 s, then the number with its sound at 2 s.
        Invoke("PlayAnimationScore", 0.2f);
        Invoke("PlayTextScore", 2f);

        bool isgameFriendly = false;
        // Medals come from the match objectives only for modes other than multiplayer and events.
        // Example: result 2 schedules bronze at 2.5 s and silver at 3.0 s but no gold; each tier
        // also logs a reward and a level-complete event.
        if (Game.Instance.matchData.GameType != MatchData.EGameType.Multiplayer) {
            if (Game.Instance.matchData.GameType != MatchData.EGameType.Events) {                                                                
                result = Game.Instance.gameObjectives.CheckObjective();
                if (result > 0) {
                    Invoke("PlayMedallaBronze", 2.5f);
                }
                if (result > 1) {
                    Invoke("PlayMedallaSilver", 3.0f);
                }
                if (result > 2) {
                    Invoke("PlayMedallaGold", 3.5f);
                }
                if (result == 1) {
                    Tracker.trackArcade("Reward", "Bronze-" + nworld + "-" + nmission);
                    Tracker.trackArcade("LevelComplete", "Level-" + nworld + "-" + nmission);
                }
                else if (result == 2) {
                    Tracker.trackArcade("Reward", "Silver-" + nworld + "-" + nmission);
                    Tracker.trackArcade("LevelComplete", "Level-" + nworld + "-" + nmission);
                }
                else if (result == 3) {
                    Tracker.trackArcade("Reward", "Gold-" + nworld + "-" + nmission);
                    Tracker.trackArcade("LevelComplete", "Level-" + nworld + "-" + nmission);
                }
            }
        } else {
            MatchMulti matchMulti = (MatchMulti)Game.Instance.match;
            isgameFriendly = matchMulti.Entry.tipo == MultiplayerEntry.friendly_new;

            if (!isgameFriendly) {
                // A win over the opponent raises the stored win streak. Achievements trigger only
                // on exact counts, so the 5th, 10th and 15th straight wins award them and the 16th
                // awards nothing new.
                if (Game.Instance.Team1[0].score > Game.Instance.Team2[0].score) {
                    int victories = PlayerPrefs.GetInt("CONSEC_WINS_MULTIPLAYER", 0);

                    victories++;
                    PlayerPrefs.SetInt("CONSEC_WINS_MULTIPLAYER", victories);
                    if (victories == 5) {
                        God.logros.CompletarLogro(Logros.BestFriends5);
                    }
                    if (victories == 10) {
                        God.logros.CompletarLogro(Logros.BestFriends10);
                    }
                    if (victories == 15) {
                        God.logros.CompletarLogro(Logros.BestFriends15);
                    }

                    // The payout currency follows the bronze entry's coin type for every entry
                    // kind: soft coin puts the entry reward in SoftReward, otherwise it goes to
                    // HardReward.
                    if (StoreValues.ENTER_MULTIPLAYER_BRONZE.type == StoreValues.CoinType.SoftCoin) {
                        Game.Instance.match.SoftReward[0] = matchMulti.Entry.reward;
                        Game.Instance.match.HardReward[0] = 0;
                    } else {
                        Game.Instance.match.SoftReward[0] = 0;
                        Game.Instance.match.HardReward[0] = matchMulti.Entry.reward;
                    }

                    // A multiplayer win counts as result 1 for the reward panel and
                    // SaveMatchResult.
                    result = 1;

                    if (matchMulti.Entry.tipo == MultiplayerEntry.rand_new) {
                        Tracker.trackMultiplayer("Glory", "Win-" + matchMulti.Entry.patidoNivel);
                    }

                    Game.Instance.match.ExpReward[0] = 100;
                } else {
                    // Any non-friendly loss or draw resets the win streak to 0.
                    int victories = PlayerPrefs.GetInt("CONSEC_WINS_MULTIPLAYER", 0);
                    victories = 0;
                    PlayerPrefs.SetInt("CONSEC_WINS_MULTIPLAYER", victories);
                    if (matchMulti.Entry.tipo == MultiplayerEntry.rand_new) {
                        Tracker.trackMultiplayer("Glory", "Lose-" + matchMulti.Entry.patidoNivel);
                    }
                }

                // Only random-opponent matches count toward this mission, whether won or lost.
                if (matchMulti.Entry.tipo == MultiplayerEntry.rand_new) {
                    God.UpdateMission(Mission.EMissionType.ChallengeAnnonymusForGloryOverall, 1);
                }
            } else {
                // Friendly matches count toward this mission whatever the score.
                God.UpdateMission(Mission.EMissionType.ChallengeFriendAndWinOverall, 1);
            }

            UIPlayerSelect.multiEntryGlory = null;
        }

        // For events, the result is the reward tier from hasToGiveReward, or -1 when nothing is
        // due; eventRewardCompleted is passed as the callback that clears awaitingEventReward.
        if (Game.Instance.matchData.GameType == MatchData.EGameType.Events) {
            int rew = 0;
            bool giveReward = God.eventsData.hasToGiveReward(ref rew, eventRewardCompleted);
            if (giveReward) {
                result = rew;
            } else {
                result = -1; //ended but nothing to give
            }

        }

        // Switches rendering from the main camera to the player's end-of-match camera.
        Camera.main.enabled = false;
        Game.Instance.Team1[0].cameraEnd.enabled = true;

        // Only a non-friendly multiplayer loss sets this to false; every other mode counts as a
        // victory here.
        bool resultVictory = true;
        if (Game.Instance.matchData.GameType == MatchData.EGameType.Multiplayer && !isgameFriendly) {
            resultVictory = Game.Instance.Team1[0].score > Game.Instance.Team2[0].score;
        }

        // Friendly multiplayer skips the poses, sounds and progress updates below.
        if (!isgameFriendly) {
            Game.Instance.Team1[0].end = false;
            if (Game.Instance.Team2 != null && Game.Instance.Team2.Length > 0) {
                Game.Instance.Team2[0].end = false;
            }

            // Defeat branch for non-event matches that either scored no medal outside multiplayer
            // or lost in multiplayer. Example: arcade with result 0 is a defeat, multiplayer 3 to
            // 5 is a defeat, and any event match takes the victory branch.
            if (((Game.Instance.matchData.GameType != MatchData.EGameType.Multiplayer && result == 0) || !resultVictory) && Game.Instance.matchData.GameType != MatchData.EGameType.Events) {
                if (Game.Instance.matchData.ControllerPlayer.avatar.isMale) {
                    AudioSource.PlayClipAtPoint(audio_derrota_man, Vector3.zero);
                } else {
                    AudioSource.PlayClipAtPoint(audio_derrota_woman, Vector3.zero);
                }
                AudioSource.PlayClipAtPoint(audio_derrota, Vector3.zero);

                // Team1 stands 0.3 units forward of the origin and Team2 0.3 units behind, both
                // facing negative x, so they appear side by side in the end camera.
                Game.Instance.Team1[0].transform.position = Vector3.zero + Vector3.forward * 0.3f;
                Game.Instance.Team1[0].transform.rotation = Quaternion.LookRotation(-Vector3.right);
                Game.Instance.Team1[0].ChangeState(EPlayerState.PS_LOOSE);

                // Team2 is posed only in these two game types.
                if(Game.Instance.gameType == Game.GAME_TYPE.TEAM_ONE_VS_ONE || Game.Instance.gameType == Game.GAME_TYPE.VS_COMPUTER_THROW)
                {
                    Game.Instance.Team2[0].transform.position = Vector3.zero - Vector3.forward * 0.3f;
                    Game.Instance.Team2[0].transform.rotation = Quaternion.LookRotation(-Vector3.right);
                    Game.Instance.Team2[0].ChangeState(EPlayerState.PS_WIN_CELEBRATION);
                }

                // Arcade losses add one to the retry counter for this world and mission; the
                // victory branch resets it to 0.
                if (Game.Instance.matchData.GameType == MatchData.EGameType.Arcade) {
                    int retries = PlayerPrefsEncrypted.GetInt("num-retries-w" + nworld + "-m-" + nmission, 0);
                    PlayerPrefsEncrypted.SetInt("num-retries-w" + nworld + "-m-" + nmission, retries + 1);

                }
            } else {
                if (Game.Instance.matchData.ControllerPlayer.avatar.isMale) {
                    AudioSource.PlayClipAtPoint(audio_victoria_man, Vector3.zero);
                } else {
                    AudioSource.PlayClipAtPoint(audio_victoria_woman, Vector3.zero);
                }
                AudioSource.PlayClipAtPoint(audio_victoria, Vector3.zero);

                Game.Instance.Team1[0].transform.position = Vector3.zero + Vector3.forward * 0.3f;
                Game.Instance.Team1[0].transform.rotation = Quaternion.LookRotation(-Vector3.right);
                Game.Instance.Team1[0].ChangeState(EPlayerState.PS_WIN_CELEBRATION);

                if(Game.Instance.gameType == Game.GAME_TYPE.TEAM_ONE_VS_ONE || Game.Instance.gameType == Game.GAME_TYPE.VS_COMPUTER_THROW)
                {
                    Game.Instance.Team2[0].transform.position = Vector3.zero - Vector3.forward * 0.3f;
                    Game.Instance.Team2[0].transform.rotation = Quaternion.LookRotation(-Vector3.right);
                    Game.Instance.Team2[0].ChangeState(EPlayerState.PS_LOOSE);
                }

                if (Game.Instance.matchData.GameType == MatchData.EGameType.Arcade) {
                    PlayerPrefsEncrypted.SetInt("num-retries-w" + nworld + "-m-" + nmission, 0);
                }

                // First completion of mission 5 in worlds 0, 2, 5 and 9 raises team level to at
                // least 2, 3, 4 and 5 and refills player energy. The new-player popup is flagged
                // only when the level now equals that value, i.e. it was not already higher. World
                // 14 refills energy on every completion.
                if (nmission == 5) {
                    int endMission = PlayerPrefsEncrypted.GetInt("mission-complete-w" + nworld + "-m-" + nmission, 0);
                    if (nworld == 0 && endMission == 0) {
                        God.usuari.userTeam.teamLevel = Mathf.Max(2, God.usuari.userTeam.teamLevel);
                        foreach (Player p in God.usuari.userTeam.players) {
                            if (p != null) {
                                p.refillEnergy();
                            }
                        }
                        if (God.usuari.userTeam.teamLevel == 2) {
                            SceneJumper.showPopupNewPlayer = true;
                        }
                    } else if (nworld == 2 && endMission == 0) {
                        God.usuari.userTeam.teamLevel = Mathf.Max(3, God.usuari.userTeam.teamLevel);
                        foreach (Player p in God.usuari.userTeam.players) {
                            if (p != null) {
                                p.refillEnergy();
                            }
                        }
                        if (God.usuari.userTeam.teamLevel == 3) {
                            SceneJumper.showPopupNewPlayer = true;
                        }
                    }
                    else if(nworld == 5 && endMission == 0)
                    {
                        God.usuari.userTeam.teamLevel = Mathf.Max(4, God.usuari.userTeam.teamLevel);
                        foreach(Player p in God.usuari.userTeam.players)
                        {
                            if(p != null)
                            {
                                p.refillEnergy();
                            }
                        }
                        if(God.usuari.userTeam.teamLevel == 4)
                        {
                            SceneJumper.showPopupNewPlayer = true;
                        }
                    }
                    else if(nworld == 9 && endMission == 0)
                    {
                        God.usuari.userTeam.teamLevel = Mathf.Max(5, God.usuari.userTeam.teamLevel);
                        foreach(Player p in God.usuari.userTeam.players)
                        {
                            if(p != null)
                            {
                                p.refillEnergy();
                            }
                        }
                        if(God.usuari.userTeam.teamLevel == 5)
                        {
                            SceneJumper.showPopupNewPlayer = true;
                        }
                    }
                    else if(nworld == 14)
                    {
                        foreach (Player p in God.usuari.userTeam.players)
                        {
                            if (p != null)
                            {
                                p.refillEnergy();
                            }
                        }
                    }

                    // Marks mission 5 of any world as completed, so the level-up blocks above run
                    // only once per world.
                    PlayerPrefsEncrypted.SetInt("mission-complete-w" + nworld + "-m-" + nmission, 1);
                }
            }
        }

        // Ranking id used for the score upload.
        string id_back = Game.Instance.match.getRealId();
        if (Game.Instance.matchData.GameType == MatchData.EGameType.Arcade) {
            id_back = Game.Instance.match.getRealId();
        }


        // Cleared before the uploads; the events path sets it again while its reward is pending.
        awaitingEventReward = false;

        // The uploaded value follows the objective: a score objective sends the score, minimum or
        // beat-opponent shot objectives send shots made, and a consecutive-shots objective sends
        // the best streak.
        if (ServerData.isCloudConnected()) {
            string score = string.Empty;
            if (Game.Instance.gameObjectives.objective.score.type != GameObjective.ScoreObjective.EScoreObjective.NONE) {
                score = LocaleManager.formatNumber(Game.Instance.Team1[0].score);
            } else if (Game.Instance.gameObjectives.objective.shots.type == GameObjective.ShotsObjective.EShotsObjective.MINIMUM || Game.Instance.gameObjectives.objective.shots.type == GameObjective.ShotsObjective.EShotsObjective.GEATER_THAN_OPONENT) {
                score = LocaleManager.formatNumber(Game.Instance.Team1[0].shotsIn);
            } else if (Game.Instance.gameObjectives.objective.shots.type == GameObjective.ShotsObjective.EShotsObjective.CONSECUTIVE_SHOTS) {
                score = LocaleManager.formatNumber(Game.Instance.Team1[0].maxConsecutiveShots);
            }

            // Event scores add up: this match's value is added to the stored individual score and
            // the total is sent. The response replaces the ranking and records the rival entry.
            if (Game.Instance.matchData.GameType == MatchData.EGameType.Events) {
                awaitingEventReward = true;
                MatchEvent eventMatch = God.eventsData;
                eventMatch.individualScore += double.Parse(score);

                ServerData.sendEventScore(God.cloudEventID.ToString(), eventMatch.individualScore.ToString(), delegate(string datos, bool success) {
                    if (success && datos != null) {
                        RankingData rankingData = God.gameStates.LoadStateFromJson<RankingData>(datos);
                        if (rankingData != null) {
                            Game.Instance.match.MatchRanking = rankingData.ranking;
                            rivalMD = rankingData.vsMatchData;
                            rivalMatchID = rankingData.vsMatchIndex;
                        }
                    }
                });

                // Medals for an event: rew 0 shows bronze, rew 1 or 2 shows bronze and silver, and
                // a value above 2 adds gold. Begin then starts the reward panel.
                int rew = 0;
                bool giveReward = eventMatch.hasToGiveReward(ref rew, eventRewardCompleted);
                if (!giveReward) {
                    awaitingEventReward = false;
                } else {
                    God.logros.CompletarLogro(Logros.MasterEvent);
                    if (rew >= 0) {
                        Invoke("PlayMedallaBronze", 2.5f);
                    }
                    if (rew >= 1) {
                        Invoke("PlayMedallaSilver", 3f);
                    }
                    if (rew > 2) {
                        Invoke("PlayMedallaGold", 3.5f);
                    }

                    Begin();
                }
            
            } else if (Game.Instance.matchData.GameType != MatchData.EGameType.Multiplayer) {
                awaitingEventReward = false;
                string dadesMatch = string.Empty;
                // Shoot contests also upload match data. The JSON round trip builds a separate
                // object, so removing items, result, enemy, clothing and powers and packing the
                // ghost does not touch the live matchData.
                if (Game.Instance.matchData.matchType == MatchData.MatchType.ShootContest) {
                    MatchData md = God.gameStates.LoadStateFromJson<MatchData>(God.gameStates.GetAsString(Game.Instance.matchData));
                    md.Items = null;
                    md.Result = null;
                    md.EnemyPlayer = null;
                    md.ControllerPlayer.clothingPurchases = new Dictionary<int, int>();
                    md.ControllerPlayer.activePowers = new PowerUp[0];
                    if (md.Ghost != null) {
                        md.Ghost.PackData();
                    }
                    dadesMatch = God.gameStates.GetAsString(md);
                }
                ServerData.sendScore(id_back, Game.Instance.Team1[0].score + string.Empty, Game.Instance.matchData.ControllerPlayer.level + string.Empty, dadesMatch, delegate(string datos, bool success) {
                    if (success && datos != null) {
                        RankingData rankingData = God.gameStates.LoadStateFromJson<RankingData>(datos);
                        if (rankingData != null && rankingData.ranking != null) {
                            // Beating the server's stored score in a match flagged buzzBeater
                            // unlocks the BuzzerBeater achievement.
                            if (Game.Instance.Team1[0].score > rankingData.score && Game.Instance.Team1[0].buzzBeater)
                                God.logros.CompletarLogro(Logros.BuzzerBeater);
                            Game.Instance.match.MatchRanking = rankingData.ranking;
                            // The search starts at index 1 and keeps the index before the
                            // player's. Example: player at index 3 gives myPos 2, so ranking[2]'s
                            // avatar is fetched. A player at index 0 or absent leaves -1 and hides
                            // the image.
                            int myPos = -1;
                            for (int i = 1; i < rankingData.ranking.Count; i++) {
                                if (rankingData.ranking[i].FacebookID.Equals(God.usuari.Perfil.FacebookID)) {
                                    myPos = i - 1;
                                    break;
                                }
                            }

                            if (myPos > -1) {
                                God.connection.fetchImage(rankingData.ranking[myPos].Image, delegate(Texture2D tex, bool success2) {
                                    if (tex != null) {
                                        // Sprite spans the whole texture with a bottom-left pivot
                                        // at 128 pixels per unit.
                                        Sprite avatar = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0, 0), 128.0f);
                                        imageRetry.GetComponent<Image>().sprite = avatar;
                                        imageRetry.SetActive(true);
                                    } else {
                                        imageRetry.GetComponent<Image>().sprite = null;
                                    }
                                });
                            } else {
                                imageRetry.SetActive(false);
                            }
                        }
                    }
                });
                
            }
        }

        // Rows stay hidden until FillSocial fills them from the ranking.
        for (int i = 0; i < Game.Instance.uiGame.missionComplete.uiFriends.Length; ++i) {
            Game.Instance.uiGame.missionComplete.uiFriends[i].gameObject.SetActive(false);
        }

        // Outside multiplayer the banner follows result alone: 0 shows it and any other value,
        // including -1, hides it. In multiplayer only a win hides it.
        if (Game.Instance.matchData.GameType != MatchData.EGameType.Multiplayer) {
            if (result == 0) {
                goYouLoose.SetActive(true);
            } else {
                goYouLoose.SetActive(false);
            }
            
        } else {
          if (Game.Instance.Team2.Length != 0 && Game.Instance.Team2[0] != null && Game.Instance.Team1[0].score > Game.Instance.Team2[0].score) {
                goYouLoose.SetActive(false);
            }
        }

        

        // When reward.Init returns false for a medal outside multiplayer, the screen jumps
        // straight to the social view, and the next Continue press ends the game.
        if (!reward.Init(result) && Game.Instance.matchData.GameType != MatchData.EGameType.Multiplayer && result > 0) {
            state = 1;
            awaitingEventReward = true;
            buttonRetrySmall.gameObject.SetActive(false);
            animator.Play("ToSocial");
            animatorFooter.Play("MCFooterIn2");
        }

        // Losing the boss tutorial match jumps the tutorial to step 49.
        if (God.instance.tutorial.status == Tutorial.ETutorialState.T_FASE6_BOSS && result == 0) {
            God.instance.tutorial.step = 49;
            God.instance.tutorial.DoMagic();

        }

        // Saved after all branches above have set their final result.
        SceneJumper.SaveMatchResult(Game.Instance.match, result);

        

        AdvanceTutorial();
    }

    /// <summary>
    /// Passed to hasToGiveReward; whatever the outcome, it lets Update slide the footer in.
    /// </summary>
    public void eventRewardCompleted(string data, bool success) {
        awaitingEventReward = false;
    }

    public void Begin() {
        reward.Begin();
    }

    /// <summary>
    /// Ignored while the new-item popup is open or after the game has already been ended. The first
    /// press outside multiplayer switches to the social view; later presses, or any press in
    /// multiplayer, save the player and end the game. Both paths schedule an interstitial after 1
    /// s.
    /// </summary>
    public void OnButtonContinue() {
        if(UIGenericPopup.Instance.newItemRewarded.gameObject.activeSelf || continueClicked)
            return;

        if (state == 0 && Game.Instance.matchData.GameType != MatchData.EGameType.Multiplayer) {
            goYouLoose.SetActive (false);
            state = 1;
            animator.Play ("ToSocial");
            animatorFooter.Play ("MCFooterIn2");

            // Shows the coach popup the first time the challenge tutorial is due and marks it
            // done.
            if (God.instance.tutorial.ShouldShowChallengeTutorial ()) {
                God.instance.tutorial.CompleteChellenge ();

                UIGenericPopup.Instance.ShowBoss (EditedMatch.PopupType.CoachPose1, "tutorial_14", string.Empty, delegate() {
                }, false);
            }
        } else {
            continueClicked = true;
            God.gameStates.savePlayer (Game.Instance.matchData.ControllerPlayer);
            SceneJumper.EndGame (Game.Instance.match, result);
        }

        Invoke ("showInterstitial", 1.0f);
    }

    void showInterstitial() {
        InterstialManager.showInterstitial(InterstialManager.KeyPoint.PostGame);
    }

    /// <summary>
    /// Same save and end as Continue, but the extra true argument asks SceneJumper for a retry; it
    /// is blocked only by the new-item popup.
    /// </summary>
    public void Onbuttonretry() {
        if(UIGenericPopup.Instance.newItemRewarded.gameObject.activeSelf)
            return;

        God.gameStates.savePlayer(Game.Instance.matchData.ControllerPlayer);
        SceneJumper.EndGame(Game.Instance.match, result, true);

        int nworld = 0;
        int nmission = 0;
        God.instance.GetPlayerCurrentWorldAndMission(ref nworld, ref nmission);
    }

    /// <summary>
    /// When connected and the ranking has a first entry, the challenge button replaces retry and
    /// the connect button hides. If the player turns out to be the top entry, retry comes back.
    /// When offline, only retry and the connect button are shown.
    /// </summary>
    public void FillSocial() {
        if (ServerData.isCloudConnected()) {
            if (Game.Instance.match.MatchRanking.Count > 0 && Game.Instance.match.MatchRanking[0] != null) {
                buttonRetrySmall.gameObject.SetActive(false);
                buttonChallenge.gameObject.SetActive(true);
                buttonConnectFB.SetActive(false);
            }
            int i = 0;
            // Row i matches ranking index i; entries past the last row are not shown. A null entry
            // leaves its row as it was.
            for (; i < Game.Instance.match.MatchRanking.Count && i < Game.Instance.uiGame.missionComplete.uiFriends.Length; i++) {
                if (Game.Instance.match.MatchRanking[i] == null)
                    continue;
                Game.Instance.uiGame.missionComplete.uiFriends[i].Fill(Game.Instance.match.MatchRanking[i], MatchResult.TypeResult.Gold);
                Game.Instance.uiGame.missionComplete.uiFriends[i].gameObject.SetActive(true);
                if (Game.Instance.match.MatchRanking[i].FacebookID.Equals(God.usuari.Perfil.FacebookID)) {
                    Game.Instance.uiGame.missionComplete.uiFriends[i].me.SetActive(true);
                    // The rival marker shows on the player's row only when someone ranks above
                    // them (i > 0).
                    Game.Instance.uiGame.missionComplete.uiFriends[i].rival.SetActive(i > 0 ? true : false);
                    if (i == 0) {
                        buttonRetrySmall.gameObject.SetActive(true);
                        buttonChallenge.gameObject.SetActive(false);
                    }
                } else {
                    Game.Instance.uiGame.missionComplete.uiFriends[i].me.SetActive(false);
                    Game.Instance.uiGame.missionComplete.uiFriends[i].rival.SetActive(false);
                }
            }
            // Hides rows beyond the ranking length so rows from an earlier fill are not left on
            // screen.
            while (i < Game.Instance.uiGame.missionComplete.uiFriends.Length) {
                Game.Instance.uiGame.missionComplete.uiFriends[i].gameObject.SetActive(false);
                i++;
            }

        } else {
            buttonRetrySmall.gameObject.SetActive(true);
            buttonChallenge.gameObject.SetActive(false);
            buttonConnectFB.SetActive(true);

        }
    }

    /// <summary>
    /// Replays the same match with the same player and items after spending its life cost; nothing
    /// happens if God.CanPlay refuses.
    /// </summary>
    public void OnButtonRival() {

        if(UIGenericPopup.Instance.newItemRewarded.gameObject.activeSelf)
            return;

        if (God.CanPlay(Game.Instance.match)) {
            God.usuari.SpendLife (God.GetConsumedLifesForMatch (Game.Instance.match));
            SceneJumper.PrepareAndLoadMatch(Game.Instance.match, Game.Instance.matchData.ControllerPlayer, Game.Instance.matchData.Items);
        }
    }

    /// <summary>
    /// After a match with a medal or event tier (result &gt; 0), moves the tutorial one phase on
    /// from phases 1, 2, 3, 5 and 6; every other phase, and any result of 0 or -1, leaves it
    /// unchanged.
    /// </summary>
    void AdvanceTutorial() {

        if (God.instance.tutorial.status == Tutorial.ETutorialState.T_FASE1 && result > 0) {
            God.instance.tutorial.SetState(Tutorial.ETutorialState.T_FASE2_ARCADE);
        } else if (God.instance.tutorial.status == Tutorial.ETutorialState.T_FASE2_ARCADE && result > 0) {
            
            God.instance.tutorial.SetState(Tutorial.ETutorialState.T_FASE3);
        } else if (God.instance.tutorial.status == Tutorial.ETutorialState.T_FASE3 && result > 0) {
            God.instance.tutorial.SetState(Tutorial.ETutorialState.T_FASE4_ITEM);
        } else if (God.instance.tutorial.status == Tutorial.ETutorialState.T_FASE5 && result > 0) {
            God.instance.tutorial.SetState(Tutorial.ETutorialState.T_FASE6_BOSS);
        } else if (God.instance.tutorial.status == Tutorial.ETutorialState.T_FASE6_BOSS && result > 0) {
            God.instance.tutorial.SetState(Tutorial.ETutorialState.T_FASE7_NEW_MEMBER);
        }
    }

    /// <summary>
    /// After a successful login, fetches this match's ranking, applies the same avatar search as
    /// the score upload, and rebuilds the rows with FillSocial; a failed login or empty response
    /// changes nothing.
    /// </summary>
    public void OnButtonConnectFB() {

        God.facebookSwipe.LoginFB(delegate(bool res) {
            if(res) {
                ServerData.getRanking(Game.Instance.match.getRealId(), delegate(string data, bool success) {
                    if(success && data != null) {
                        RankingData rankingData = God.gameStates.LoadStateFromJson<RankingData>(data);
                        if(rankingData != null && rankingData.ranking != null) {
                            Game.Instance.match.MatchRanking = rankingData.ranking;
                            int myPos = -1;
                            for(int i = 1; i < rankingData.ranking.Count; i++) {
                                if(rankingData.ranking[i].FacebookID.Equals(God.usuari.Perfil.FacebookID)) {
                                    myPos = i - 1;
                                    break;
                                }
                            }
                            
                            if(myPos > -1) {
                                God.connection.fetchImage(rankingData.ranking[myPos].Image, delegate(Texture2D tex, bool success2) {
                                    if(tex != null) {
                                        Sprite avatar = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0, 0), 128.0f);
                                        imageRetry.GetComponent<Image>().sprite = avatar;
                                        imageRetry.SetActive(true);
                                    } else {
                                        imageRetry.GetComponent<Image>().sprite = null;
                                    }
                                });
                            }
                            else {
                                imageRetry.SetActive(false);
                            }
                        }
                        FillSocial();
                    }
                });
            }
        });
    }
}
