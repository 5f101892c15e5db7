/*
 * Shows how many silver (BadRouletteBalls) and gold (GoodRouletteBalls) wheel balls the player
 * holds. For each colour with none left, the main count label shows that ball's purchase price
 * from StoreValues and the buy icon replaces the normal one. The active count label still shows
 * the plain count. Start fills the view and tracks the screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIFooRuleta : BaseUI {
    //inits
    public Text numSilverBalls;
    public Text numGoldBalls;
    public Text numActiveSilverBalls;
    public Text numActiveGoldBalls;
    public GameObject iconNormalSilverBall;
    public GameObject iconBuySilverBall;
    public GameObject iconNormalGoldBall;
    public GameObject iconBuyGoldBall;

    public override void UpdateData() {
        numSilverBalls.text = "" + God.usuari.BadRouletteBalls;
        numActiveSilverBalls.text = "" + God.usuari.BadRouletteBalls;
        numGoldBalls.text = "" + God.usuari.GoodRouletteBalls;
        numActiveGoldBalls.text = "" + God.usuari.GoodRouletteBalls;
        // A count of zero or below counts as none; the price then overwrites the count written
        // just above.
        if (God.usuari.BadRouletteBalls <= 0) {
            numSilverBalls.text = "" + StoreValues.PURCHASE_SILVER_ROULETTE.val;
            iconNormalSilverBall.SetActive(false);
            iconBuySilverBall.SetActive(true);
        } else {
            iconNormalSilverBall.SetActive(true);
            iconBuySilverBall.SetActive(false);
        }
        if (God.usuari.GoodRouletteBalls <= 0) {
            numGoldBalls.text = "" + StoreValues.PURCHASE_GOLD_ROULETTE.val;
            iconNormalGoldBall.SetActive(false);
            iconBuyGoldBall.SetActive(true);
        } else {
            iconNormalGoldBall.SetActive(true);
            iconBuyGoldBall.SetActive(false);
        }
    }

    /// <summary>
    /// Returns to the main menu scene behind the loading popup.
    /// </summary>
    public void onButtonBack() {
        UIGenericPopup.Instance.ShowLoading();
        Application.LoadLevel("main_menu");
    }

    public override EHomeSrcreen GetScreen() {
        return EHomeSrcreen.HS_UNKNOWN;
    }

    void Update () {
        base.Update();
    }

    public override void Start() {
        UpdateData();
        Tracker.trackGUI("DailyMissions", "WheelOfFortune");
    }
}
