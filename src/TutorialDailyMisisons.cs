/*
 * Starts and drives the mission tutorial on the daily missions screen. ThisScreenVisible sets
 * isMission, resets step to 0 and calls DoMagic. SetState then shows a coach popup at step 0,
 * whose callback calls DoMagicStep, and a hand over the wheel at step 1.
 */
using System;
using UnityEngine;


public class TutorialDailyMisisons : MonoBehaviour,ITutorial 
{
	public GameObject prefabMano;
	GameObject goMano;

	public RectTransform rectWheel;

	Animator anim;

	void OnEnable()
	{
		if(!God.instance.tutorial.lTutorials.Contains(this))
			God.instance.tutorial.lTutorials.Add(this);
		
		SetState();
	}

	public void ThisScreenVisible()
	{
		// The isMission check stops this from restarting the mission tutorial once it is already
		// running.
		if(God.instance.tutorial.ShouldShowMisisonTutorial() && !God.instance.tutorial.isMission)
		{
			God.instance.tutorial.isMission = true;

			God.instance.tutorial.step = 0;
			
			God.instance.tutorial.DoMagic();
		}
	}

	public void SetState()
	{
		if(goMano)
			Destroy(goMano);

		if(God.instance.tutorial.isMission)
		{
			if(God.instance.tutorial.step == 0)
			{
				UIGenericPopup.Instance.ShowBoss(EditedMatch.PopupType.CoachPose1, "tutorial_28", string.Empty,()=>
                {
                    God.instance.tutorial.DoMagicStep();
                }, false);
			}
			else if(God.instance.tutorial.step == 1)
			{
				goMano = (GameObject)Instantiate(prefabMano);
				goMano.transform.SetParent(rectWheel,false);
				goMano.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(30,-20,-1);
				anim = goMano.transform.GetChild(0).GetComponent<Animator>();
				// Playing from normalized time 0 on layer 0 restarts the animation each time
				// SetState builds a hand.
				anim.Play("ManoTutTapLvlSelect",0,0);
			}
		}
	}
}
