/*
 * On enable, joins the shared tutorial list once and makes both header buttons clickable whatever
 * the tutorial state.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialHeader : MonoBehaviour, ITutorial {

	public Button butUplay, butMenu;
	void OnEnable()
	{
		if(!God.instance.tutorial.lTutorials.Contains(this))
			God.instance.tutorial.lTutorials.Add(this);
		SetState();
	}

	public void SetState()
	{
		butUplay.interactable = true;
		butMenu.interactable = true;
	}
}
