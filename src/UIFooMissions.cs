using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Missions footer: the day's missions with their progress, the claim of a completed one's wheel
/// ball, and the alert icon, which shows while the player holds any wheel balls.
/// </summary>
public class UIFooMissions : BaseUI {
    //inits
    public GameObject alertIcon;
    public Text[] textMissions;
    public Button[] buttonsClaim;

    public override void UpdateData() {
        if (God.usuari.BadRouletteBalls > 0 || God.usuari.GoodRouletteBalls > 0) {
            alertIcon.SetActive(true);
        } else {
            alertIcon.SetActive(false);
        }
        for (int i = 0; i < textMissions.Length; i++) {
            Mission mission = God.missionsData != null && i < God.missionsData.Count ? God.missionsData[i] : null;
            textMissions[i].text = mission == null ? string.Empty : LocaleManager.getLiteral(mission.missionName) + ": "
                + LocaleManager.getLiteral(mission.missionDescription) + " " + mission.currentValue + "/" + Mathf.FloorToInt(mission.valueToComplete);
            buttonsClaim[i].gameObject.SetActive(mission != null && mission.isCompleted && !mission.claimedReward);
        }
    }

    /// <summary>
    /// A completed mission's reward, once: a gold wheel ball for a gold mission, else a silver one.
    /// </summary>
    public void claimMission(int i) {
        Mission mission = God.missionsData[i];
        if (!mission.isCompleted || mission.claimedReward) {
            return;
        }
        mission.claimedReward = true;
        if (mission.isGold) {
            God.usuari.GoodRouletteBalls++;
        } else {
            God.usuari.BadRouletteBalls++;
        }
        God.gameStates.saveMissions();
        God.gameStates.saveUser();
        ServerData.achieveDailyMission(mission.missionID.ToString(), null);
        UpdateData();
        UIHome.Instance.uiHeader.UpdateData();
    }

    public override EHomeSrcreen GetScreen() {
        return EHomeSrcreen.HS_UNKNOWN;
    }

    public override void Start() {
        UpdateData();
    }

    void Update () {
        base.Update();
    }

    /// <summary>
    /// Shows the loading popup before the wheel scene loads synchronously.
    /// </summary>
    public void goToWheel() {
        UIGenericPopup.Instance.ShowLoading();
        Application.LoadLevel("scene_loteria");
    }
}
