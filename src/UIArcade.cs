/*
 * Drives the arcade main menu: it lights a shop alert when any power-up upgrade is affordable, and
 * once per second it refreshes the event countdown, the mission alert icon and the multiplayer
 * label from cloud data. Start seeds a random minute offset and runs the alert check. Update
 * throttles its work against updateTime and falls back to a connect prompt when there is no cloud
 * connection or no event data. The button handlers only report the tap to Tracker.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

public class UIArcade : BaseUI
{
    public TutorialArcadeBody tutorial;


    public Image imageEventsTime;
    public Text textEventsTime;
    public GameObject missionsIcon;

    public Image imageMultiplayerTime;
    public Text textMultiplayerTime;

    public Image shopAlert;


    /// <summary>
    /// Random whole number from 0 to 9, subtracted from the minutes left when the event-ending
    /// notification is scheduled.
    /// </summary>
    float rndTime;
    /// <summary>
    /// Time.time of the last countdown refresh, which keeps Update's work to at most once per
    /// second.
    /// </summary>
    float updateTime;
    public override void UpdateData()
    {
        // Hide or show the Tutorial Flash Icon
        tutorial.OnMainArcade();

        // Check to lower the notification
        int coinsPower = God.usuari.SoftCurrency;        

        // Account for the DRS
        coinsPower -= StoreValues.PURCHASE_PLAYER[0].val;

        bool lowerSomething = false;

        // Prepare the power ups
        List<StoreValues.Price[]> powerupPrices = new List<StoreValues.Price[]>();
        // The order of these price lists must match the powerups array below, because both are
        // read with the same index.
        powerupPrices.Add(StoreValues.POWERUP_UPGRADE_PRECISION);
        powerupPrices.Add(StoreValues.POWERUP_UPGRADE_FREE_THROWS);
        powerupPrices.Add(StoreValues.POWERUP_UPGRADE_BONUS_POINTS);
        powerupPrices.Add(StoreValues.POWERUP_UPGRADE_BULLET_TIME);
        powerupPrices.Add(StoreValues.POWERUP_UPGRADE_TELEPORT);
        powerupPrices.Add(StoreValues.POWERUP_UPGRADE_RAMPAGE);
        
        // Check if there is something to upgrade
        EPowerType[] powerups = new EPowerType[] { EPowerType.P_PRECISION, EPowerType.P_FREE_THROW, EPowerType.P_BONUS_SCORE, EPowerType.P_BULLETTIME, EPowerType.P_TELETRANSPORT, EPowerType.P_RAMPAGE };
        for (int idx = 0; idx < 6; ++idx) {
            // Levels are stored in PowerUpData.powerUps order, so the slot is found by type, and
            // each listed type must appear there. Levels 0 to 3 index the price table; level 4
            // counts as maxed, with nothing to buy.
            int powerupActualLevel = God.usuari.powerupLevels[Array.FindIndex(PowerUpData.powerUps, p => p.powerType == powerups[idx])];
            if (powerupActualLevel < 4) {
                int price = powerupPrices[idx][powerupActualLevel].val;


                // Can it be upgraded?
                if (price < coinsPower) {
                    lowerSomething = true;
                }
            }
        }
        
        if (lowerSomething)
        {
            shopAlert.gameObject.SetActive(true);
        } else {
            shopAlert.gameObject.SetActive(false);
        }


    }
    
    public override EHomeSrcreen GetScreen()
    {
        return EHomeSrcreen.HS_ARCADE;
    }

    public override void Start()
    {
        updateTime = 0.0f;
        rndTime = UnityEngine.Random.Range(0, 10);
        UpdateData();
    }

    private bool checkMissionsIcon() {
        // Returns true as soon as one mission is completed with its reward unclaimed; offline or
        // with no mission data it returns false.
        if (ServerData.isCloudConnected() && God.missionsData != null)
        {
            foreach (Mission mission in God.missionsData)
            {
                if (mission.isCompleted && !mission.claimedReward)
                {
                    return true;
                }
            }
        }
        return false;
    }

    void Update()
    {
        base.Update();
        if (ServerData.isCloudConnected() && God.eventsData != null)
        {
            // Skips frames until a second has passed since the last refresh; updateTime starts at
            // 0, so the first refresh runs once Time.time reaches 1.
            if (Time.time - updateTime < 1.0f)
            {
                return;
            }
            missionsIcon.SetActive(checkMissionsIcon());
            updateTime = Time.time;
            MatchEvent eventData = God.eventsData;
            DateTime now = God.getNow();
            DateTime end = GameStates.formatTime(eventData.EndDate);
            if ( end > now)
            {
                TimeSpan t = end - now;
                
                // With 1 day, 2 hours, 3 minutes and 4 seconds left, this gives "1d 02h 03m 04s".
                string timeToEvent = string.Format("{0:0}d {1:00}h {2:00}m {3:00}s", t.Days, t.Hours, (t.Minutes), (t.Seconds));

                // The notification is rescheduled on every one-second refresh; with 300.5 minutes
                // left and rndTime 7, it passes 293.
                Notifications.createNotificationEventEnding((int)(t.TotalMinutes - rndTime));

                // The panel turns red at four hours or less and green above that.
                if(t.TotalMinutes <= 240)//If less than 4 hours
                {
                    imageEventsTime.color = new Color32(221, 71, 57, 255);
                }else
                    imageEventsTime.color = new Color32(74, 227, 128, 255);

                textEventsTime.text = timeToEvent;
            }
            else
            {
                imageEventsTime.color = new Color32(255, 255, 255, 255);
                textEventsTime.text = LocaleManager.getLiteral("event_has_end");
            }
            imageMultiplayerTime.color = new Color32(255, 255, 255, 255);
            textMultiplayerTime.text = LocaleManager.getLiteral("with_your_friends");
        }
        else
        {
            // Without a cloud connection or event data, both panels show the connect_with_fb
            // literal.
            imageEventsTime.color = new Color32(76, 104, 161, 255);
            textEventsTime.text = LocaleManager.getLiteral("connect_with_fb");

            imageMultiplayerTime.color = new Color32(76, 104, 161, 255);
            textMultiplayerTime.text = LocaleManager.getLiteral("connect_with_fb");
        }
    }

    public void buttonPlay() {
        // Each button handler only logs the tap under MainMenu; the screen change itself does not
        // happen here.
        Tracker.trackGUI("MainMenu", "Play");
    }

    public void buttonMultiplayer() {
        Tracker.trackGUI("MainMenu", "Multiplayer");
    }

    public void buttonEvents() {
        Tracker.trackGUI("MainMenu", "Events");
    }
    public void buttonTeam() {
        Tracker.trackGUI("MainMenu", "Team");
    }

    public void buttonAlertMission() {
        Tracker.trackGUI("MainMenu", "AlertMission");
    }

    public void buttonLeaderboard() {
        Tracker.trackGUI("MainMenu", "Leaderboard");
    }

    public void buttonMissions() {
        Tracker.trackGUI("MainMenu", "Missions");
    }

    public void buttonAchievements() {
        Tracker.trackGUI("MainMenu", "Achievements");
    }

    public void buttonOptions() {
        Tracker.trackGUI("MainMenu", "Options");
    }
    
    public void buttonMailbox() {
        Tracker.trackGUI("MainMenu", "Mailbox");
    }

    public void buttonShop() {
        Tracker.trackGUI("MainMenu", "Shop");
    }

    public void buttonCorporative() {
        Tracker.trackGUI("MainMenu", "Corporative");
    }

    public void buttonFriends() {
        Tracker.trackGUI("MainMenu", "Friends");
    }
}
