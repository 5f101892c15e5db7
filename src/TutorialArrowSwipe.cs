/*
 * Keeps the two arrow buttons in step with the shared tutorial state on God.instance.tutorial. On
 * enable the component registers itself once in that tutorial's lTutorials list and then calls
 * SetState, which is public so the tutorial can call it again whenever its status or step changes.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class TutorialArrowSwipe : MonoBehaviour,ITutorial 
{
	public Button butArrowLeft;
	public Button butArrowRight;

	void OnEnable()
	{
		// The Contains check keeps repeated enables from adding this component to the list twice.
		if(!God.instance.tutorial.lTutorials.Contains(this))
			God.instance.tutorial.lTutorials.Add(this);
		
		SetState();

	}

	public void SetState()
	{
		// Both arrows are reset to interactable before any status or step branch is checked.
		butArrowLeft.interactable = true;
		butArrowRight.interactable = true;

		if(God.instance.tutorial.status == Tutorial.ETutorialState.T_FASE1)
		{
			if(God.instance.tutorial.step == 0){}
		}
		else if(God.instance.tutorial.status == Tutorial.ETutorialState.T_FASE2_ARCADE){}
		else if(God.instance.tutorial.status == Tutorial.ETutorialState.T_FASE3){}
		else if(God.instance.tutorial.status == Tutorial.ETutorialState.T_FASE4_ITEM)
		{
			if(God.instance.tutorial.step == 3){butArrowLeft.interactable = true;}
			else if(God.instance.tutorial.step == 10){butArrowRight.interactable = true;}
		}
		else if(God.instance.tutorial.status == Tutorial.ETutorialState.T_FASE5){}
		else if(God.instance.tutorial.status == Tutorial.ETutorialState.T_FASE6_BOSS){}
		else if(God.instance.tutorial.status == Tutorial.ETutorialState.T_FASE7_NEW_MEMBER)
		{
			if(God.instance.tutorial.step == 4){butArrowLeft.interactable = true;}
		}

		if(!God.instance.tutorial.isPWChange && God.instance.tutorial.isMission)
		{
		}
	}
}
