/*
 * Runs the in-match pause screen. Fill hides or shows retry and the life cost, sets the mission
 * texts for the game type, plays the in-animation and refreshes the header. The buttons continue,
 * retry or ask to exit; once exit is confirmed, wantstoExit makes every button return early.
 * OnEventStartResumCountDown unpauses and either starts the game state or runs the resume
 * countdown.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPause : MonoBehaviour
{
    public Animator animator;
    public Text textMissionName;
    public Text textMissionDes;
    public GameObject buttonRetry;
    public UIHeader header;
	public GameObject goCostLifes;
	public Text textCostLifes;
	
	/// <summary>
	/// Set when the player confirms exit; only Init clears it.
	/// </summary>
	private bool wantstoExit;
	
    public void Init()
    {
        animator.Play("PauseDisabled");
		wantstoExit=false;
    }

    public void Fill()
    {
		goCostLifes.SetActive(false);
		
        if (Game.Instance.matchData.GameType == MatchData.EGameType.Multiplayer)
        {
            buttonRetry.SetActive(false);

        }
        else
        {
            buttonRetry.SetActive(true);
			
			int lifesConsumed = God.GetConsumedLifesForMatch(Game.Instance.match);
			
			// A cost of one life shows the cost object without a number; more lives show a count
			// such as "x3".
			if (lifesConsumed == 1)
			{
				goCostLifes.SetActive(true);
				textCostLifes.text = string.Empty;
			}
			else if (lifesConsumed > 1)
			{
				goCostLifes.SetActive(true);
				textCostLifes.text = "x" + lifesConsumed;
			}
        }

        if (Game.Instance.matchData.GameType == MatchData.EGameType.Arcade)
        {
			textMissionName.text = LocaleManager.getLiteral(Game.Instance.match.Name);
			// The localized description's placeholders n, t, c and b are filled with the
			// objective's minimum score, time limit, minimum shots and attempt limit.
			textMissionDes.text = LocaleManager.getLiteral(Game.Instance.match.Description, new System.Collections.Generic.Dictionary<string, string>()
             {
                { "n", string.Empty + Game.Instance.matchData.Objectiu.objective.score.minimumScore},
                { "t" , string.Empty + Game.Instance.matchData.Objectiu.objective.time.timeRestriction},
                { "c", string.Empty + Game.Instance.matchData.Objectiu.objective.shots.minimumShots},
               	{ "b", string.Empty + Game.Instance.matchData.Objectiu.objective.intents.intentsRestriction}
             });
        }
        else if (Game.Instance.matchData.GameType == MatchData.EGameType.Events)
        {
			textMissionName.text = LocaleManager.getLiteral(God.eventsData.EventName);
			textMissionDes.text = LocaleManager.getLiteral(God.eventsData.EventDescription, new System.Collections.Generic.Dictionary<string, string>()
             {
                { "n", string.Empty + Game.Instance.matchData.Objectiu.objective.score.minimumScore},
                { "t" , string.Empty + Game.Instance.matchData.Objectiu.objective.time.timeRestriction},
                { "c", string.Empty + Game.Instance.matchData.Objectiu.objective.shots.minimumShots},
               	{ "b", string.Empty + Game.Instance.matchData.Objectiu.objective.intents.intentsRestriction}
             });
        }
        else if (Game.Instance.matchData.GameType == MatchData.EGameType.Multiplayer)
        {
			textMissionName.text = LocaleManager.getLiteral("_multiplayer_min");
			if (UIPlayerSelect.forFun)
			{
				textMissionDes.text = LocaleManager.getLiteral("multiplayer_fun_des");
			}
			else
			{
				textMissionDes.text = LocaleManager.getLiteral("multiplayer_glory_des");
			}
        }

        animator.Play("PauseIn");

		header.UpdateData();

		InterstialManager.showInterstitial(InterstialManager.KeyPoint.PauseScreenWait);
    }

    public void OnButtonContinue()
    {
		if (wantstoExit)
		{
			return;
		}
        animator.Play("PauseOut");
		InterstialManager.showInterstitial(InterstialManager.KeyPoint.PauseScreenContinue);
    }

    public void OnbuttonRetry()
    {
		if (wantstoExit)
		{
			return;
		}
		// Only if the match can be played: it spends the lives this match consumes, then reloads
		// the same match with the same controller player; otherwise the button does nothing.
		if (God.CanPlay(Game.Instance.match))
        {
            God.usuari.SpendLife(God.GetConsumedLifesForMatch(Game.Instance.match));
            SceneJumper.PrepareAndLoadMatch(Game.Instance.match, Game.Instance.matchData.ControllerPlayer);
        }
    }

    public void OnButtonExit()
    {
		if (wantstoExit)
		{
			return;
		}
		// The exit popup's callback hides the popup; on confirmation it locks the other buttons
		// and schedules the jump to the main menu.
		UIGenericPopup.Instance.ShowGeneric(LocaleManager.getLiteral("pause_title_exit"),LocaleManager.getLiteral("pause_des_exit"), true, delegate(bool ok) 
		                                    {
			UIGenericPopup.Instance.Hide();
			if (ok)
			{
				wantstoExit=true;
				
				if (Game.Instance.matchData.GameType == MatchData.EGameType.Multiplayer)
				{
                    MatchMulti match = (MatchMulti)Game.Instance.match;
					MultiplayerEntry entry = match.Entry;
					// A pending friendly multiplayer match is answered on the server with "0". The
					// callback flags a return to the multiplayer screen and schedules SceneJump
					// again.
					if (entry.tipo == MultiplayerEntry.friendly_pending)
					{
						ServerData.respondFriendMatch(entry.idMultiplayer, "0", delegate(string datos, bool success) 
						{
							UIMultiplayer.goToMultiplayer = true;
							Invoke("SceneJump", 0.8f);
						});
					}
				}
				
				Invoke("SceneJump", 0.8f);
			}
		});
    }

    

    /// <summary>
    /// Shows the exit interstitial and loading popup, then loads the loading scene with the main
    /// menu as its target.
    /// </summary>
    void SceneJump()
    {
        InterstialManager.showInterstitial(InterstialManager.KeyPoint.PauseScreenExitGame);
        UIGenericPopup.Instance.ShowLoading();
        LoadingController.sceneToLoad = "main_menu";
        Application.LoadLevel("LoadingScreen");
    }

    public void OnEventStartResumCountDown()
    {
        Game.Instance.uiGame.SetPause(false);
        // If the current state has not started, it is started now; otherwise play resumes through
        // the bubble countdown.
        if (!Game.Instance.gameStateController.currentState.start)
        {
            Game.Instance.gameStateController.currentState.StartGame();

        }
        else
        {
            Game.Instance.uiGame.bubbleBox.StartCountDown();
        }
    }

    
}
