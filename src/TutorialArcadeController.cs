using UnityEngine;

/// <summary>
/// Tutorial gate for swiping between campaigns on the arcade road (MainArcadeController).
/// Swiping is off during the tutorial phases except at the steps that ask for a swipe, and
/// while a side tutorial runs.
/// </summary>
public class TutorialArcadeController : MonoBehaviour, ITutorial {

	public bool canSwipe;

	void OnEnable()
	{
		if(!God.instance.tutorial.lTutorials.Contains(this))
			God.instance.tutorial.lTutorials.Add(this);
		SetState();
	}

	public void SetState()
	{
		canSwipe = true;

		switch(God.instance.tutorial.status)
		{
		case Tutorial.ETutorialState.T_FASE2_ARCADE:
		case Tutorial.ETutorialState.T_FASE3:
		case Tutorial.ETutorialState.T_FASE5:
		case Tutorial.ETutorialState.T_FASE6_BOSS:
			canSwipe = false;
			break;
		case Tutorial.ETutorialState.T_FASE4_ITEM:
			canSwipe = God.instance.tutorial.step == 3 || God.instance.tutorial.step == 10;
			break;
		case Tutorial.ETutorialState.T_FASE7_NEW_MEMBER:
			canSwipe = God.instance.tutorial.step == 4;
			break;
		}

		if(God.instance.tutorial.isMultiplayer ||
		   God.instance.tutorial.isEvents ||
		   God.instance.tutorial.isPWChange ||
		   God.instance.tutorial.isMission)
		{
			canSwipe = false;
		}
	}
}
