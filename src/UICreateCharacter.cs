/*
 * Runs the first-time character creator: it builds a bronze player, mirrors sex, skin, name and
 * number edits onto the player and its avatar, keeps the 3D preview and selection colors in step,
 * and finally saves the player as the team's first member. The PlayerPrefs flag
 * first_player_created marks completion, and when it is already 1, Start sets nothing up. Each
 * edit pushes the avatar through God.avatarController.applyEdit.
 */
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

    private Player player;

    /// <summary>
    /// The preview's y angle at Start, the pose that the name editor turns the model back to.
    /// </summary>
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

        player = new Player();
        // The returned player replaces the blank one just created.
        player = player.createBronzePlayer();

        God.avatarController.applyEdit(player.avatar);

        playerClosetCustom.Customize(player);
        playerClosetCustom.setRenderTextures();

        setButtons();
        start_rotation = playerClosetCustom.transform.rotation.eulerAngles.y;
    }

    void setButtons()
    {
        if (player.avatar.isMale)
        {
            buttonMale.color = selectedColor;
            buttonFemale.color = unselectedColor;
        }
        else
        {
            buttonMale.color = unselectedColor;
            buttonFemale.color = selectedColor;
        }

        if (player.avatar.isBlack)
        {
            
            // ColorBlock is a struct, so the copy is edited and then assigned back for the change
            // to take effect.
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

        playerName.text = player.name;
        playerNumber.text = player.numero;

        playerMastery.text = LocaleManager.getLiteral(player.masteryToText());
    }

    void customize()
    {
        // Rerolls mastery and face and takes the avatar's name, so any name typed earlier is
        // replaced on every sex or skin change.
        player.giveMeRandomMastery();
        player.avatar.generateNewFace();
        player.name = player.avatar.name;

        God.avatarController.applyEdit(player.avatar);

        playerClosetCustom.Customize(player);
        playerClosetCustom.setRenderTextures();
    }

    public void changeSex(bool isMale)
    {
        // The value is set before customize and setButtons, which both read the avatar.
        player.avatar.isMale = isMale;
        customize();
        setButtons();
    }
    
    public void changeSkin(bool isWhite)
    {
        player.avatar.isBlack = !isWhite;
        customize();
        setButtons();
    }
    
    public void nameChange()
    {
        player.name = playerName.text;
        player.avatar.name = playerName.text;
        God.avatarController.applyEdit(player.avatar);
    }

    public void nameEndEdit()
    {
        nameChange();

        iTween.RotateTo(playerClosetCustom.gameObject, iTween.Hash("rotation", new Vector3(0, start_rotation, 0), "time", .75f, "delay", .5f));
    }
    public void nameClick()
    {
        // Turns the model half round only when it faces close to 0 local degrees, so repeated
        // clicks don't keep adding 180; nameEndEdit turns it back to start_rotation after the same
        // 0.5 s delay.
        if(Mathf.Abs(playerClosetCustom.transform.localRotation.eulerAngles.y) < 1)
            iTween.RotateTo(playerClosetCustom.gameObject, iTween.Hash("rotation", new Vector3(0, start_rotation + 180, 0), "time", .75f, "delay", .5f));

        playerName.ActivateInputField();
        playerName.Select();
        playerName.MoveTextEnd(false);
    }

    public void numberChange()
    {
        player.numero = playerNumber.text;
        player.avatar.number = playerNumber.text;
        God.avatarController.applyEdit(player.avatar);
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
        // Slot 0 of the user's team is overwritten with the new player before the avatar and the
        // user are saved.
        God.usuari.userTeam.players[0] = player;

        God.avatarController.applyEdit(player.avatar);
        playerClosetCustom.Customize(player);
        God.avatarController.save();

        God.gameStates.saveUser();

        UIGenericPopup.Instance.ShowLoading();

        // Setting the flag makes Start skip setup on later visits.
        PlayerPrefs.SetInt("first_player_created", 1);
        Application.LoadLevel("main_menu");
    }

    public void loginFacebookClick()
    {
        // The callback runs whatever result it receives, marking creation as done and loading
        // main_menu without storing the player built here.
        God.facebookSwipe.LoginFB(delegate (bool res)
        {
            UIGenericPopup.Instance.ShowLoading();
            PlayerPrefs.SetInt("first_player_created", 1);
            Application.LoadLevel("main_menu");
        });
    }
}
