/*
 * Runs the player-draft screen, which offers one bronze, one silver and one gold player for
 * purchase. showPossibleBuys shows a loading popup and defers showBuys, which generates the three
 * candidates and their textures and pushes them into the Player1 to Player3 CustomizePlayer
 * children with prices from StoreValues.PURCHASE_PLAYER indices 0 to 2. Each buy handler spends
 * currency and adds its candidate to the team. On success it leaves the draft through the same
 * deferred pattern, and hideBuys clears stored files, re-saves team avatars and destroys the
 * candidate models.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPlayerDraft : BaseUI
{
    public TutorialDraft tutorial;
    public GameObject possibleBuys;
    public GameObject teamManager;
    public GameObject myTeam;
    /// <summary>
    /// These hold the components filled by showBuys so that hideBuys can destroy their models. They
    /// are null until the first show.
    /// </summary>
    private CustomizePlayer buys1;
    private CustomizePlayer buys2;
    private CustomizePlayer buys3;
    public Text costBronzePlayer;
    public Text costSilverPlayer;
    public Text costGoldPlayer;

    public Text bronzeMastery;
    public Text silverMastery;
    public Text goldMastery;

    public Text bronzeLevel;
    public Text silverLevel;
    public Text goldLevel;

    /// <summary>
    /// Index 0 is bronze, 1 silver and 2 gold. The buy handlers read these, and each showBuys
    /// replaces them.
    /// </summary>
    Player[] possiblePlayers = new Player[3];

    void Update()
    {
        base.Update();
    }

    public override void UpdateData()
    {
    }

    public override EHomeSrcreen GetScreen()
    {
        return EHomeSrcreen.HS_PLAYER_DRAFT;
    }

    public void initPossibleBuys()
    {
        UIGenericPopup.Instance.ShowLoading();
        // The 0.1 s Invoke lets the loading popup appear before the heavy work starts. The method
        // is named as a string, so renaming showBuys breaks this call.
        Invoke("showBuys", 0.1f);
    }

    private void showBuys()
    {
        possiblePlayers[0] = new Player().createBronzePlayer();
        possiblePlayers[0].createTextures();
        possiblePlayers[1] = new Player().createSilverPlayer();
        possiblePlayers[1].createTextures();
        possiblePlayers[2] = new Player().createGoldPlayer();
        possiblePlayers[2].createTextures();

        CustomizePlayer ap1 = possibleBuys.transform.FindChild("Player1").GetComponent<CustomizePlayer>();
        ap1.Customize(possiblePlayers[0]);
        CustomizePlayer ap2 = possibleBuys.transform.FindChild("Player2").GetComponent<CustomizePlayer>();
        ap2.Customize(possiblePlayers[1]);
        CustomizePlayer ap3 = possibleBuys.transform.FindChild("Player3").GetComponent<CustomizePlayer>();
        ap3.Customize(possiblePlayers[2]);
        buys1 = ap1;
        buys2 = ap2;
        buys3 = ap3;
        costBronzePlayer.text = "" + StoreValues.PURCHASE_PLAYER[0].val;
        costSilverPlayer.text = "" + StoreValues.PURCHASE_PLAYER[1].val;
        costGoldPlayer.text = "" + StoreValues.PURCHASE_PLAYER[2].val;

        bronzeLevel.text = possiblePlayers[0].avatar.name;
        silverLevel.text = possiblePlayers[1].avatar.name;
        goldLevel.text = possiblePlayers[2].avatar.name;

        // The max levels 10, 20 and 30 and the powerup counts are fixed text here, not read from
        // the generated players.
        bronzeMastery.text = LocaleManager.getLiteral("_level_and_max", "lev", "1", "max", "10") + "\n" + LocaleManager.getLiteral("_one_powerup");
        silverMastery.text = LocaleManager.getLiteral("_level_and_max", "lev", "1", "max", "20") + "\n" + LocaleManager.getLiteral("_num_powerups", "num", "2");
        goldMastery.text = LocaleManager.getLiteral("_level_and_max", "lev", "1", "max", "30") + "\n" + LocaleManager.getLiteral("_num_powerups", "num", "3");

        tutorial.ThisScreenVisible();

        UIGenericPopup.Instance.HideLoading();
    }

    public void hidePossibleBuys()
    {
        UIGenericPopup.Instance.ShowLoading();
        Invoke("hideBuys", 0.1f);
    }

    private void hideBuys()
    {
        // Deletes every file at the top level of persistentDataPath; subdirectories are untouched.
        // The loop then reapplies and saves the avatar of each non-null team player, so only the
        // team's files are written back.
        System.IO.DirectoryInfo localPath = new System.IO.DirectoryInfo(Application.persistentDataPath + "/");
        foreach (System.IO.FileInfo file in localPath.GetFiles())
        {
            file.Delete();
        }

        foreach (Player pje in God.usuari.userTeam.players)
        {
            if (pje != null)
            {
                God.avatarController.applyEdit(pje.avatar);
                God.avatarController.save();
            }
        }

        // The models are destroyed only when all three components are set, that is, after showBuys
        // has run at least once. After that the avatar controller is released and unused assets
        // are unloaded.
        if (buys1 != null && buys2 != null && buys3 != null)
        {
            if (buys1.Model != null && buys1.Model.gameObject != null)
                Destroy(buys1.Model.gameObject);
            if (buys2.Model != null && buys2.Model.gameObject != null)
                Destroy(buys2.Model.gameObject);
            if (buys3.Model != null && buys3.Model.gameObject != null)
                Destroy(buys3.Model.gameObject);

            God.avatarController.Release();
            Resources.UnloadUnusedAssets();
        }

        possibleBuys.SetActive(false);

        UIGenericPopup.Instance.HideLoading();
    }

    public void showPossibleBuys()
    {
        // initPossibleBuys defers the fill, so the panel becomes active before the candidates
        // appear.
        initPossibleBuys();
        possibleBuys.SetActive(true);
    }

    public void buyBronzePlayer()
    {
        // The team, animations and panel change only when spendCurrency reports ok and addPlayer
        // accepts the candidate.
        God.store.spendCurrency(StoreValues.PURCHASE_PLAYER[0], delegate (bool ok) {
            if (ok)
            {
                if (God.usuari.userTeam.addPlayer(possiblePlayers[0]))
                {
                    // Only the bronze purchase notifies the tutorial.
                    tutorial.UserBoughtBronze();
                    Animator animBody = God.UIActual.GetComponent<UIHome>().animBody;
                    Animator animFooter = God.UIActual.GetComponent<UIHome>().animFooter;
                    animBody.SetTrigger("FromPlayerDraft");
                    animFooter.SetTrigger("FromPlayerDraft");
                    hidePossibleBuys();
                    teamManager.GetComponent<UITeamManager>().showMyPlayers();
                    myTeam.SetActive(true);

                    Tracker.trackTeamManager("BuyChar", "Bronze", StoreValues.PURCHASE_PLAYER[0].val);
                    // The event name carries the team size after the addition; for example, a
                    // fourth player gives "Char-4".
                    Tracker.trackTeamManager("Char-" + God.usuari.userTeam.countPlayers(), "Bronze", StoreValues.PURCHASE_PLAYER[0].val);
                }
            }
        }
        );
    }

    public void buySilverPlayer()
    {
        // Same flow as the bronze purchase, using index 1, without the tutorial step.
        God.store.spendCurrency(StoreValues.PURCHASE_PLAYER[1], delegate (bool ok) {
            if (ok)
            {
                if (God.usuari.userTeam.addPlayer(possiblePlayers[1]))
                {
                    Animator animBody = God.UIActual.GetComponent<UIHome>().animBody;
                    Animator animFooter = God.UIActual.GetComponent<UIHome>().animFooter;
                    animBody.SetTrigger("FromPlayerDraft");
                    animFooter.SetTrigger("FromPlayerDraft");
                    hidePossibleBuys();
                    teamManager.GetComponent<UITeamManager>().showMyPlayers();
                    myTeam.SetActive(true);

                    Tracker.trackTeamManager("BuyChar", "Silver", StoreValues.PURCHASE_PLAYER[1].val);
                    Tracker.trackTeamManager("Char-" + God.usuari.userTeam.countPlayers(), "Silver", StoreValues.PURCHASE_PLAYER[1].val);
                }
            }
        }
        );
    }

    public void buyGoldPlayer()
    {
        // Same flow as the bronze purchase, using index 2, without the tutorial step.
        God.store.spendCurrency(StoreValues.PURCHASE_PLAYER[2], delegate (bool ok) {
            if (ok)
            {
                if (God.usuari.userTeam.addPlayer(possiblePlayers[2]))
                {
                    Animator animBody = God.UIActual.GetComponent<UIHome>().animBody;
                    Animator animFooter = God.UIActual.GetComponent<UIHome>().animFooter;
                    animBody.SetTrigger("FromPlayerDraft");
                    animFooter.SetTrigger("FromPlayerDraft");
                    hidePossibleBuys();
                    teamManager.GetComponent<UITeamManager>().showMyPlayers();
                    myTeam.SetActive(true);

                    Tracker.trackTeamManager("BuyChar", "Gold", StoreValues.PURCHASE_PLAYER[2].val);
                    Tracker.trackTeamManager("Char-" + God.usuari.userTeam.countPlayers(), "Gold", StoreValues.PURCHASE_PLAYER[2].val);
                }
            }
        }
        );
    }

    public override void Start()
    {
    }

}
