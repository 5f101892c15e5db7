/*
 * Controls the pre-game bubble. StartCountDown plays the intro and fills in the objective text.
 * SetCountInt shows the count, and EventStartGame hides the bubble and starts the current game
 * state.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIGameBubbleBox : MonoBehaviour {

	public Animator animator;
	public UnityEngine.UI.Text textCount;
	public UnityEngine.UI.Text textInfo;
	
	public void Init()
	{
		animator.Play("BBDisabled");
		textInfo.text = string.Empty;
	}

	public void StartCountDown()
	{
		animator.Play("BBIntroGo");
		// Arcade uses the match description and Events uses the event description, both filled
		// with the score (n), time (t), shots (c) and intents (b) values. Multiplayer clears the
		// text, and other types leave it as it is.
		if (Game.Instance.matchData.GameType == MatchData.EGameType.Arcade)
			textInfo.text = LocaleManager.getLiteral(Game.Instance.match.Description,
			                                         new Dictionary<string, string>{
				{"n",string.Empty+Game.Instance.matchData.Objectiu.objective.score.minimumScore},
				{"t",string.Empty+Game.Instance.matchData.Objectiu.objective.time.timeRestriction},
				{"c",string.Empty+Game.Instance.matchData.Objectiu.objective.shots.minimumShots},
				{"b",string.Empty+Game.Instance.matchData.Objectiu.objective.intents.intentsRestriction}
			});
		else if (Game.Instance.matchData.GameType == MatchData.EGameType.Events)
			textInfo.text = LocaleManager.getLiteral(God.eventsData.EventDescription,
                                                          new Dictionary<string, string>{
				{"n",string.Empty+Game.Instance.matchData.Objectiu.objective.score.minimumScore},
				{"t",string.Empty+Game.Instance.matchData.Objectiu.objective.time.timeRestriction},
				{"c",string.Empty+Game.Instance.matchData.Objectiu.objective.shots.minimumShots},
				{"b",string.Empty+Game.Instance.matchData.Objectiu.objective.intents.intentsRestriction}
			});
		else if (Game.Instance.matchData.GameType == MatchData.EGameType.Multiplayer)
			textInfo.text = string.Empty;
	}

	public void SetCountInt(int n)
	{
		textCount.text = n.ToString();
	}

	public void EventStartGame()
	{
		animator.Play("BBDisabled");
		textInfo.text = string.Empty;
		// The bubble is hidden and its text cleared before the current state is told to start.
		Game.Instance.gameStateController.currentState.StartGame();
	}

	public void EventEndGame()
	{
	}
}
