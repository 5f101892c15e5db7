/*
 * Shows a popup for every mission that has an unseen reward when the menu starts, then does three
 * separate jobs on each frame. The first asks whether to replace the local save with a cloud save.
 * The second runs a one-time re-sync whenever the shared God.hasToUpdateUser flag is set. The
 * third steps through the rate-the-app prompts. The re-sync takes missions, events and campaign
 * data from God.tempServerData, loads the interstitial rules and then requests the daily data. Its
 * callback updates the missions, timing, lives, event, mail and user, or stores a pending
 * save-replace in fields that Update picks up later. All lasting state sits in static God members
 * and PlayerPrefs.
 */
using UnityEngine;
using System;
using System.Collections;
using UnityEngine.EventSystems;
using System.Collections.Generic;

/// <summary>
/// On return to the menu, applies server data and drives the missions, save-replace and
/// rate-the-app popups.
/// </summary>
public class MainMenuController : MonoBehaviour {

    /// <summary>
    /// The whole second of Time.timeSinceLevelLoad at which the rate-app checks last ran. It starts
    /// at 0, so the first check happens once a full second has passed.
    /// </summary>
    private int lastupdatesecond;
    /// <summary>
    /// Copy of the "swipe2-userReviewState" value. It is read again from PlayerPrefs before each
    /// check, so the value Start loads is only the first one.
    /// </summary>
    private int reviewAppState;
    /// <summary>
    /// Set by the daily-data callback and cleared in Update when the save-replace question is
    /// shown. The three fields below are filled with it and are only read while it is true.
    /// </summary>
    private bool shouldShowLoadFromFB;
    private ServerDataUpdates pendingUpdate;
    private string pendingLevelCount;
    private string pendingPlural;

    void Start()
    {
        shouldShowLoadFromFB = false;
        // Reward popups are requested before the review state is read, so a later popup in Update
        // waits for them through IsVisible.
        checkMissionsPopup();
        reviewAppState = PlayerPrefs.GetInt("swipe2-userReviewState", 0);
    }

    /// <summary>
    /// Every mission flagged in the loop gets its own ShowGeneric call. Pressing OK also slides in
    /// the daily missions body and footer, and either answer hides the popup.
    /// </summary>
    private void checkMissionsPopup()
    {
        // No missions have been loaded yet, so there is nothing to announce.
        if (God.missionsData == null)
        {
            return;
        }

        foreach (Mission mission in God.missionsData)
        {
            if (mission != null && mission.hasToShowReward)
            {
                // The flag is cleared before the popup is shown, so the same reward is not
                // announced again the next time the menu starts.
                mission.hasToShowReward = false;
                UIGenericPopup.Instance.ShowGeneric(LocaleManager.getLiteral("_mission_complete"), LocaleManager.getLiteral("_mission_complete_desc"), true, (bool ok) =>
                {
                    if (ok)
                    {
                        UIHome.Instance.animBody.Play("DailyMissionsIn");
                        UIHome.Instance.animFooter.Play("FooterDailyMissionsIn");
                    }
                    UIGenericPopup.Instance.Hide(null);
                });
            }
        }
    }

    void Update()
    {
        // The cloud-save question is deferred to here from the server callback and waits until no
        // other popup is showing.
        if (shouldShowLoadFromFB && !UIGenericPopup.Instance.IsVisible())
        {
            // The flag is cleared at once because Update runs every frame, which keeps the popup
            // from being requested twice.
            shouldShowLoadFromFB = false;
            UIGenericPopup.Instance.ShowGeneric(LocaleManager.getLiteral("_facebook_save_game_replace"), LocaleManager.getLiteral("_facebook_save_game_replace_text", "numLevels", pendingLevelCount, "s", pendingPlural), true, (bool ok) =>
            {
                UIGenericPopup.Instance.Hide(null);
                if (ok)
                {
                    // Uses the user from the update the callback saved, not whatever
                    // God.tempServerData holds now.
                    replaceUser(pendingUpdate.usuario);
                }
                else
                {
                    // Declining passes null to updateUserData instead of replacing the local user.
                    ServerData.updateUserData(null);
                }
            });
        }

        // Set elsewhere when the menu must re-sync; the whole block runs once and then clears the
        // flag.
        if (God.hasToUpdateUser)
        {
            // The event and multiplayer panels first go back to the logged-out look. The
            // daily-data callback turns them back on only when the cloud is connected and an event
            // arrives.
            God.UIActual.GetComponent<UIHome>().uiEvents.setEventToNotLogedIn();
            God.UIActual.GetComponent<UIHome>().uiMultiplayer.setMultiToNotLogedIn();

            // A missions list replaces the local one together with its hash, and the arcade path
            // below does the same. When the server sent nothing, the local data and hashes stay as
            // they are.
            if (God.tempServerData != null && God.tempServerData.misiones != null)
            {
                God.completeMissionsData = God.tempServerData.misiones;
                God.gameStates.setMisionsHash(God.tempServerData.hm);
            }

            if (God.tempServerData != null && !string.IsNullOrEmpty(God.tempServerData.he))
            {
                God.gameStates.setEventsHash(God.tempServerData.he);
            }

            if (God.tempServerData != null && God.tempServerData.camino != null)
            {
                God.arcadeData = God.tempServerData.camino;
                God.gameStates.setArcadeHash(God.tempServerData.hc);
            }

            // Runs after God.arcadeData may have been replaced, so the user's results are copied
            // onto the new matches.
            actualitzaCampanya();
            God.logros.updateLogrosState();

            // A bad interstitial config only logs a warning. Order of use: server config (also
            // cached), then cached config, then the bundled "interstitials" text file.
            try
            {
                if (God.tempServerData != null && !string.IsNullOrEmpty(God.tempServerData.inter))
                {
                    InterstialManager.LoadConditionList(God.tempServerData.inter);
                    PlayerPrefs.SetString("interstitial_config", God.tempServerData.inter);
                }
                else
                {
                    string storedConfig = PlayerPrefs.GetString("interstitial_config", string.Empty);
                    // An empty string means no configuration has been cached yet.
                    if (storedConfig != string.Empty)
                    {
                        InterstialManager.LoadConditionList(storedConfig);
                    }
                    else
                    {
                        string defaultConfig = GameStates.GetTextFile("interstitials");
                        InterstialManager.LoadConditionList(defaultConfig);
                    }
                }
            }
            catch (Exception e)
            {
                Debug.LogWarning(e.ToString());
                Debug.LogWarning(e.StackTrace);
            }

            ServerData.getDailyData((string data, bool success) =>
            {
                // A failed request, or data that loadServerUpdate throws on or returns null for,
                // ends the callback with no change.
                if (!success)
                {
                    return;
                }

                ServerDataUpdates update = null;
                try
                {
                    update = God.gameStates.loadServerUpdate(data);
                }
                catch (Exception e)
                {
                    Debug.Log(e.Message);
                    Debug.Log(e.StackTrace);
                }

                if (update == null)
                {
                    return;
                }

                if (ServerData.isCloudConnected())
                {
                    // An update with no event gives a null dataEvent, which skips the event setup
                    // but still lets the user and mail step run.
                    DataEvent dataEvent = update.evento != null ? update.evento.evento : null;
                    if (dataEvent != null && God.tempServerData != null)
                    {
                        God.eventsData = new MatchEvent();
                        // The event definition is looked up by id in God.tempServerData. The
                        // player's own score, claim flags, multiplayer rank and dates from the
                        // update are then written over it.
                        God.eventsData = God.tempServerData.getEventFromID(update.evento.evento.id);
                        // IndividualScore goes through parseShitData with the "double" type tag
                        // and the result is unboxed to double.
                        God.eventsData.individualScore = (double)GameStates.parseShitData(dataEvent.IndividualScore, "double");
                        God.eventsData.claimedReward = dataEvent.claimedReward;
                        God.eventsData.rankingMultiPosition = dataEvent.posMulti;
                        God.eventsData.claimedMultiReward = dataEvent.claimedMultiReward;
                        God.eventsData.StartDate = dataEvent.iniDate;
                        God.eventsData.EndDate = dataEvent.endDate;

                        UIHome home = God.UIActual.GetComponent<UIHome>();
                        if (home != null)
                        {
                            home.uiEvents.startEventInfo();
                            home.uiMultiplayer.setMultiLogedIn();
                        }
                    }

                    // Mail is refreshed only when the update carries both a user and messages.
                    if (update.usuario != null && update.mensajes != null)
                    {
                        // A newer save under another save name asks the player before overwriting;
                        // a newer one under the same name replaces the local user silently.
                        if (God.usuari.saveName != update.usuario.saveName && update.usuario.versionNumber > God.usuari.versionNumber)
                        {
                            // The number of campaign results in the downloaded save fills the
                            // numLevels part of the question text.
                            string levelCount = update.usuario.CampaignResults.Count.ToString();
                            // For example, 1 level gives "", 3 levels give "s".
                            string plural = levelCount != "1" ? "s" : string.Empty;
                            pendingLevelCount = levelCount;
                            pendingPlural = plural;
                            pendingUpdate = update;
                            // From here Update shows the question on the first frame when no other
                            // popup is visible.
                            shouldShowLoadFromFB = true;
                            Debug.Log("shouldShowLoadFromFB");
                        }
                        else if (update.usuario.versionNumber > God.usuari.versionNumber)
                        {
                            replaceUser(update.usuario);
                        }

                        God.mensajes = update.mensajes;
                        if (UIHome.Instance.uiMail != null)
                        {
                            UIHome.Instance.uiMail.UpdateData();
                        }
                    }

                    if (update.evento != null)
                    {
                        // The cloud event id comes as a string and is stored as an int.
                        God.cloudEventID = int.Parse(update.evento.id);
                    }
                }

                // A new day id, or no missions yet, rebuilds the three daily missions from the full
                // list (the server's when it sent one). On the same day only unclaimed ones take the
                // server's paid flag, so a local claim is never undone.
                if (God.missionsData == null || God.missionDayID != update.dailyId)
                {
                    God.missionsData = new List<Mission>(3);
                    for (int i = 0; i < 3; i++)
                    {
                        // missionID is turned into a string by concatenation, so it can be
                        // compared with the daily entry's string id. The list is indexed 0 to 2,
                        // so update.daily is read at those three positions.
                        God.missionsData.Insert(i, God.completeMissionsData.Find(m => "" + m.missionID == update.daily[i].id));
                        God.missionsData[i].claimedReward = update.daily[i].paid;
                    }
                }
                else
                {
                    for (int i = 0; i < 3; i++)
                    {
                        if (!God.missionsData[i].claimedReward)
                        {
                            God.missionsData[i].claimedReward = update.daily[i].paid;
                        }
                    }
                }

                // The day id is stored after the comparison above, so the next update with the
                // same id takes the same-day branch.
                God.missionDayID = update.dailyId;
                God.missionsEndTime = update.dailyEnd;
                God.usuari.thisTimeCheckin = update.thisTimeCheckin;
                // Local minus server check-in time, in seconds.
                God.localTimeOffset = (int)DateTime.Now.Subtract(GameStates.formatTime(God.usuari.thisTimeCheckin)).TotalSeconds;

                // When Items has no entry at the IC_MAX_LIFE index, the count is taken as 0
                // instead of indexing past the end.
                int extraLifeItems = God.usuari.Items.Count > (int)ItemConsumable.EItemConsumable.IC_MAX_LIFE ? God.usuari.Items[(int)ItemConsumable.EItemConsumable.IC_MAX_LIFE].Quantity : 0;
                // Each extra-life item (inventory slot 4) adds 5 lives, at most 4 items: 3 items
                // give startingLifes + 15, and 7 give startingLifes + 20.
                God.maxLifes = God.startingLifes + 5 * (extraLifeItems <= 4 ? extraLifeItems : 4);
                PlayerPrefs.SetInt("missionsID", update.dailyId);
                // Runs after thisTimeCheckin and maxLifes have been updated in this callback.
                God.usuari.initTiming();

                if (God.usuari != null && God.usuari.userTeam.players != null)
                {
                    foreach (Player teamPlayer in God.usuari.userTeam.players)
                    {
                        if (teamPlayer != null)
                        {
                            // Every non-null team player gets a new id through assignNewId on each
                            // daily update.
                            teamPlayer.assignNewId();
                        }
                    }
                }

                UIHome homeUI = God.UIActual.GetComponent<UIHome>();
                if (homeUI != null)
                {
                    homeUI.uiHeader.UpdateData();
                }
            });

            God.gameStates.saveArcade();
            God.gameStates.saveMissions();
            // Clearing the flag last means the whole re-sync runs once each time it is set. The
            // daily-data callback does not read this flag.
            God.hasToUpdateUser = false;
        }

        // Rate-app checks run at most once per whole second since scene load.
        if ((int)Time.timeSinceLevelLoad > lastupdatesecond)
        {
            // Skipped while the user counts as reviewed or a popup is showing, but
            // lastupdatesecond still moves forward below.
            if (PlayerPrefs.GetInt("swipe2-userhasreviewed", 0) == 0 && !UIGenericPopup.Instance.IsVisible())
            {
                // Read again on each check, so a state written elsewhere is picked up.
                reviewAppState = PlayerPrefs.GetInt("swipe2-userReviewState", 0);
                // State 0 to 1 after 720 units of total play time, 1 to 2 after 2880; state 2
                // saves a time two days ahead and, once it has passed, the checks end.
                if (reviewAppState == 0 && God.gameTotalSpentTime > 720)
                {
                    UIGenericPopup.Instance.ShowPopupRateApp();
                    reviewAppState = 1;
                    PlayerPrefs.SetInt("swipe2-userReviewState", reviewAppState);
                }
                else if (reviewAppState == 1 && God.gameTotalSpentTime > 2880)
                {
                    UIGenericPopup.Instance.ShowPopupRateApp();
                    reviewAppState = 2;
                    PlayerPrefs.SetInt("swipe2-userReviewState", reviewAppState);
                    // The time two days ahead is converted with GameStates.toTime and stored as a
                    // string, which the state 2 branch parses back with long.Parse.
                    PlayerPrefs.SetString("swipe2-userReviewPlus2Days", GameStates.toTime(DateTime.Now.AddDays(2d)) + "");
                }
                else if (reviewAppState == 2)
                {
                    // If the key is missing, the default "0" is parsed.
                    long reviewDate = long.Parse(PlayerPrefs.GetString("swipe2-userReviewPlus2Days", "0"));
                    if (GameStates.formatTime(reviewDate) < DateTime.Now)
                    {
                        // Moving from state 2 to 3 and setting "swipe2-userhasreviewed" to 1 makes
                        // the check above skip all later runs.
                        reviewAppState++;
                        PlayerPrefs.SetInt("swipe2-userReviewState", reviewAppState);
                        PlayerPrefs.SetInt("swipe2-userhasreviewed", 1);
                    }
                }
            }
            // For example, a run at 3.7 seconds stores 3, so the next run happens once the value
            // reaches 4.0.
            lastupdatesecond = (int)Time.timeSinceLevelLoad;
        }
    }

    /// <summary>
    /// Applying a downloaded save also resets the tutorial step, re-applies every player's avatar
    /// and refills team slots 0-4 in array order.
    /// </summary>
    private void replaceUser(UserData usu)
    {
        // The downloaded save becomes God.usuari and is saved before any UI is updated. Campaign
        // results and achievements are refreshed last, using the new user.
        God.usuari = usu;
        God.instance.tutorial.status = usu.tutorialState;
        God.instance.tutorial.step = 0;
        God.instance.tutorial.DoMagic();
        God.gameStates.saveUser();

        // slot also counts null entries, so each player's panel matches its position in the array.
        // Players at position 5 or later get their avatar applied but match no panel.
        int slot = 0;
        foreach (Player teamPlayer in God.usuari.userTeam.players)
        {
            if (teamPlayer != null)
            {
                // The avatar is applied and saved for each player in turn, and the header and team
                // view are refreshed inside the loop for each one.
                God.avatarController.applyEdit(teamPlayer.avatar);
                God.avatarController.save();
                God.UIActual.GetComponent<UIHome>().uiHeader.UpdateData();
                switch (slot)
                {
                    case 0:
                        God.UIActual.GetComponent<UIHome>().uiTeamManager.player1.GetComponent<CustomizePlayer>().Customize(teamPlayer);
                        break;
                    case 1:
                        God.UIActual.GetComponent<UIHome>().uiTeamManager.player2.GetComponent<CustomizePlayer>().Customize(teamPlayer);
                        break;
                    case 2:
                        God.UIActual.GetComponent<UIHome>().uiTeamManager.player3.GetComponent<CustomizePlayer>().Customize(teamPlayer);
                        break;
                    case 3:
                        God.UIActual.GetComponent<UIHome>().uiTeamManager.player4.GetComponent<CustomizePlayer>().Customize(teamPlayer);
                        break;
                    case 4:
                        God.UIActual.GetComponent<UIHome>().uiTeamManager.player5.GetComponent<CustomizePlayer>().Customize(teamPlayer);
                        break;
                }
                God.UIActual.GetComponent<UIHome>().uiTeamManager.showMyTeam();
            }
            slot++;
        }

        actualitzaCampanya();
        God.logros.updateLogrosState();
    }

    /// <summary>
    /// Copies the user's positive campaign results onto matching campaign matches by mission
    /// number; entries that are null, missing or not above zero are skipped.
    /// </summary>
    public static void actualitzaCampanya()
    {
        // Needs God.arcadeData and each entry's Matches to be non-null. Null arcade entries are
        // skipped.
        for (int i = 0; i < God.arcadeData.Count; i++)
        {
            if (God.arcadeData[i] == null)
            {
                continue;
            }

            for (int j = 0; j < God.arcadeData[i].Matches.Count; j++)
            {
                Match match = God.arcadeData[i].Matches[j];
                // For example, a result with mission number 7 whose result casts to 2 is copied
                // onto the match. One that casts to 0 is skipped, and the match keeps the Result
                // it had.
                if (God.usuari != null && God.usuari.CampaignResults != null && match != null
                    && God.usuari.CampaignResults.ContainsKey(match.NumeroMissio)
                    && God.usuari.CampaignResults[match.NumeroMissio] != null
                    && (int)God.usuari.CampaignResults[match.NumeroMissio].result > 0)
                {
                    match.MatchData.Result = God.usuari.CampaignResults[match.NumeroMissio];
                }
            }
        }
    }
}
