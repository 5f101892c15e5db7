using UnityEngine;
using UnityEngine.UI;

public class UICreateCharacter : BaseUI
{
    public CustomizePlayer playerClosetCustom;

    public Image buttonMale;
    public Image buttonFemale;

    public Button buttonWhite;
    public Button buttonBlack;

    public InputField playerName;
    public Text playerMastery;
    public InputField playerNumber;

    public Color unselectedColor;
    public Color selectedColor;

    private Player p;

    private float start_rotation;

    public override void UpdateData()
    {
    }
    void Update()
    {
        base.Update();
    }

    public override EHomeSrcreen GetScreen()
    {
        return EHomeSrcreen.HS_CHARACTER_CREATION;
    }

    public override void Start()
    {
        if (PlayerPrefs.GetInt("first_player_created", 0) == 1)
        {
            return;
        }

        UIGenericPopup.Instance.ShowBoss(EditedMatch.PopupType.CoachPose2, "_tutorial_start_game", string.Empty);
        UIGenericPopup.Instance.HideLoading();

        p = new Player();
        p = p.createBronzePlayer();

        God.avatarController.applyEdit(p.avatar);

        playerClosetCustom.Customize(p);
        playerClosetCustom.setRenderTextures();

        setButtons();
        start_rotation = playerClosetCustom.transform.rotation.eulerAngles.y;
    }

    void setButtons()
    {
        if (p.avatar.isMale)
        {
            buttonMale.color = selectedColor;
            buttonFemale.color = unselectedColor;
        }
        else
        {
            buttonMale.color = unselectedColor;
            buttonFemale.color = selectedColor;
        }

        if (p.avatar.isBlack)
        {
            
            ColorBlock w = buttonWhite.colors;
            w.normalColor = unselectedColor;
            buttonWhite.colors = w;
            
            
            ColorBlock b = buttonBlack.colors;
            b.normalColor = selectedColor;
            buttonBlack.colors = b;
        }
        else {
            
            ColorBlock w = buttonWhite.colors;
            w.normalColor = selectedColor;
            buttonWhite.colors = w;
            

            ColorBlock b = buttonBlack.colors;
            b.normalColor = unselectedColor;            
            buttonBlack.colors = b;
        }

        playerName.text = p.name;
        playerNumber.text = p.numero;

        playerMastery.text = LocaleManager.getLiteral(p.masteryToText());
    }

    void customize()
    {
        p.giveMeRandomMastery();
        p.avatar.generateNewFace();
        p.name = p.avatar.name;

        God.avatarController.applyEdit(p.avatar);

        playerClosetCustom.Customize(p);
        playerClosetCustom.setRenderTextures();
    }

    public void changeSex(bool isMale)
    {
        p.avatar.isMale = isMale;
        customize();
        setButtons();
    }
    
    public void changeSkin(bool isWhite)
    {
        p.avatar.isBlack = !isWhite;
        customize();
        setButtons();
    }
    
    public void nameChange()
    {
        p.name = playerName.text;
        p.avatar.name = playerName.text;
        God.avatarController.applyEdit(p.avatar);
    }

    public void nameEndEdit()
    {
        nameChange();

        iTween.RotateTo(playerClosetCustom.gameObject, iTween.Hash("rotation", new Vector3(0, start_rotation, 0), "time", .75f, "delay", .5f));
    }
    public void nameClick()
    {
        if(Mathf.Abs(playerClosetCustom.transform.localRotation.eulerAngles.y) < 1)
            iTween.RotateTo(playerClosetCustom.gameObject, iTween.Hash("rotation", new Vector3(0, start_rotation + 180, 0), "time", .75f, "delay", .5f));

        playerName.ActivateInputField();
        playerName.Select();
        playerName.MoveTextEnd(false);
    }

    public void numberChange()
    {
        p.numero = playerNumber.text;
        p.avatar.number = playerNumber.text;
        God.avatarController.applyEdit(p.avatar);
    }
    
    public void numberEndEdit()
    {
        numberChange();
    }
    
    public void numberClick()
    {
        playerNumber.ActivateInputField();
        playerNumber.Select();
        playerNumber.MoveTextEnd(false);
    }

    public void continueButton()
    {
        God.usuari.userTeam.players[0] = p;

        God.avatarController.applyEdit(p.avatar);
        playerClosetCustom.Customize(p);
        God.avatarController.save();

        God.gameStates.saveUser();

        UIGenericPopup.Instance.ShowLoading();

        PlayerPrefs.SetInt("first_player_created", 1);
        Application.LoadLevel("main_menu");
    }

    public void loginFacebookClick()
    {
        God.facebookSwipe.LoginFB(delegate (bool res)
        {
            UIGenericPopup.Instance.ShowLoading();
            PlayerPrefs.SetInt("first_player_created", 1);
            Application.LoadLevel("main_menu");
        });
    }
}
