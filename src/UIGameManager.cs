using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// The match HUD (Game.uiGame; TutorialGame sits on the same object). It sets up and steps the
/// shot bar, the multiplier badge, the pause screen and the goal bubble, shows the score, the
/// user's power slots and the possession clock, and fills the mission-complete panel once an end
/// state shows it.
/// </summary>
public class UIGameManager : MonoBehaviour
{
	public UIMissionComplete missionComplete;
	public UIGameBubbleBox bubbleBox;
	public UIGameBar bar;
	public UIMultiplier multiplier;
	public UIPause pause;
	public UIHeader header;
	public Text scoreText;
	public Text possessionFive;
	public GameObject powers;
	/// <summary>
	/// One label per power slot of the user, under powers: the power the slot spins through, then
	/// the running power with its seconds left.
	/// </summary>
	public Text[] powerSlots;
	public TutorialGame tutorial;

	private bool missionFilled;

	void Start()
	{
		bar.Init();
		multiplier.Init();
		pause.Init();
		bubbleBox.Init();
		possessionFive.gameObject.SetActive(Game.Instance.gameType == Game.GAME_TYPE.TEAM_ONE_VS_ONE);
	}

	void Update()
	{
		if (Game.Instance.gameStateController.currentState == null)
			return;
		if (missionComplete.gameObject.activeSelf)
		{
			if (!missionFilled)
			{
				missionFilled = true;
				StartCoroutine(FillMissionComplete());
			}
			return;
		}

		PlayerStateController player = Game.Instance.Team1.Length > 0 ? Game.Instance.Team1[0] : null;
		bar.StepUpdate(player);
		multiplier.StepUpdate(player);
		if (player != null)
		{
			ShowPowers(player.powerController);
			string score = LocaleManager.formatNumber(player.score);
			if (Game.Instance.Team2.Length > 0 && Game.Instance.Team2[0] != null)
				score += " - " + LocaleManager.formatNumber(Game.Instance.Team2[0].score);
			scoreText.text = score;
		}
		possessionFive.text = Mathf.CeilToInt(Game.Instance.possessionTime).ToString();
	}

	void ShowPowers(PowerStateController pc)
	{
		for (int i = 0; i < powerSlots.Length; i++)
		{
			PowerStateController.Slot slot = pc.Slots != null && i < pc.Slots.Count ? pc.Slots[i] : null;
			powerSlots[i].gameObject.SetActive(slot != null);
			if (slot == null)
				continue;
			if (slot.isGenerating)
				powerSlots[i].text = slot.iPowerGenerating >= 0 ? pc.Powers[slot.iPowerGenerating].ToString() + " ?" : "?";
			else if (slot.power != null && slot.power.IsActive)
				powerSlots[i].text = slot.power.ToString() + " " + Mathf.CeilToInt(slot.power.TimeRemaining);
			else
				powerSlots[i].text = string.Empty;
		}
	}

	/// <summary>
	/// Fills the panel a frame after it was shown, once its own Start has loaded its sounds.
	/// </summary>
	IEnumerator FillMissionComplete()
	{
		yield return null;
		missionComplete.Fill();
	}

	/// <summary>
	/// The pause button.
	/// </summary>
	public void OnButtonPause()
	{
		if (!Game.Instance.isPaused)
			SetPause(true);
	}

	/// <summary>
	/// Pausing freezes the match and the goal bubble and opens the pause screen. Unpausing lets the
	/// bubble run again; play itself resumes with the state's StartGame (UIPause calls it at once,
	/// or the resume countdown does at its end).
	/// </summary>
	public void SetPause(bool paused)
	{
		bubbleBox.animator.speed = paused ? 0f : 1f;
		if (paused)
		{
			Game.Instance.SetPaused(true);
			pause.Fill();
		}
	}
}
