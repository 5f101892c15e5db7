using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Missions footer; its alert icon shows while the player holds any wheel balls.
/// </summary>
public class UIFooMissions : BaseUI {
    //inits
    public GameObject alertIcon;

    public override void UpdateData() {
        if (God.usuari.BadRouletteBalls > 0 || God.usuari.GoodRouletteBalls > 0) {
            alertIcon.SetActive(true);
        } else {
            alertIcon.SetActive(false);
        }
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
