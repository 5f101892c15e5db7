/*
 * Gates camera input during the tutorial with four public flags: whether the player may shoot,
 * swipe, or swipe left or right. SetState recomputes them from the shared tutorial's status and
 * step each time the component is enabled. DidSwipe locks all input after the scripted swipe
 * steps. OnBackFromGlory advances the item phase from step 2.
 */
using UnityEngine;

public class TutorialMainCamera : MonoBehaviour, ITutorial {

	public bool canSwipe;
	public bool canShoot;
	public bool canSwipeLeft;
	public bool canSwipeRight;

	void OnEnable()
	{
		// The Contains check stops repeated enables from adding this component to lTutorials more
		// than once.
		if(!God.instance.tutorial.lTutorials.Contains(this))
			God.instance.tutorial.lTutorials.Add(this);
		SetState();
	}

	public void OnBackFromGlory()
	{
		// This only acts in the item phase at step 2; returning at any other point leaves the
		// tutorial where it is.
		if(God.instance.tutorial.status == Tutorial.ETutorialState.T_FASE4_ITEM && God.instance.tutorial.step == 2)
		{
			God.instance.tutorial.DoMagicStep();
		}
	}

	public void DidSwipe()
	{
		// The swipes handled here are the ones SetState opens up: item steps 3 and 10, and
		// new-member step 4. Each of them freezes all input until SetState runs again.
		if(God.instance.tutorial.status == Tutorial.ETutorialState.T_FASE4_ITEM)
		{
			if(God.instance.tutorial.step == 3)
			{
				canSwipe      = false;
				canShoot      = false;
				canSwipeLeft  = false;
				canSwipeRight = false;
			}
			else if(God.instance.tutorial.step == 10)
			{
				canSwipe      = false;
				canShoot      = false;
				canSwipeLeft  = false;
				canSwipeRight = false;
			}
		}
		else if(God.instance.tutorial.status == Tutorial.ETutorialState.T_FASE7_NEW_MEMBER && God.instance.tutorial.step == 4)
		{
			canSwipe      = false;
			canShoot      = false;
			canSwipeLeft  = false;
			canSwipeRight = false;
		}
	}

	public void SetState()
	{
		// Everything starts allowed, and each case only removes or re-grants flags. A status with
		// no case therefore keeps full input, unless the side-tutorial check below applies.
		canShoot      = true;
		canSwipe      = true;
		canSwipeLeft  = true;
		canSwipeRight = true;

		switch(God.instance.tutorial.status)
		{
		// Every step of this phase ends shoot-only.
		case Tutorial.ETutorialState.T_FASE1: 
			canSwipeLeft  = false;
			canSwipeRight = false;
			canSwipe = false;
			
			if(God.instance.tutorial.step == 0)
			{
				canShoot = true;
				canSwipe = false;
			}
			break;
		case Tutorial.ETutorialState.T_FASE2_ARCADE: 
			canSwipeLeft  = false;
			canSwipeRight = false;
			canSwipe = false;
			
			if(God.instance.tutorial.step == 0)
			{
				canShoot = true;
			}
			break;
		case Tutorial.ETutorialState.T_FASE3: 
			canSwipeLeft  = false;
			canSwipeRight = false;
			canSwipe = false;
			
			if(God.instance.tutorial.step == 0)
			{
				canShoot = true;
			}
			break;
		// Step 3 allows only a left swipe, step 10 only a right swipe, and step 4 blocks
		// everything. Any other step allows shooting only.
		case Tutorial.ETutorialState.T_FASE4_ITEM:
			canSwipe      = false;
			canSwipeLeft  = false;
			canSwipeRight = false;
			
			if(God.instance.tutorial.step == 3)
			{
				canShoot     = false;
				canSwipeLeft = true;
				canSwipe = false;
			}
			else if(God.instance.tutorial.step == 4)
			{
				canShoot     = false;
			}
			else if(God.instance.tutorial.step == 10)
			{
				canShoot      = false;
				canSwipeRight = true;
				canSwipeLeft  = false;
			}
			break;
		case Tutorial.ETutorialState.T_FASE5:
			canSwipe      = false;
			canSwipeLeft  = false;
			canSwipeRight = false;
			
			if(God.instance.tutorial.step == 0)
			{
				canShoot = true;
			}
			break;
		// Shoot-only at every step, including 0 and 8.
		case Tutorial.ETutorialState.T_FASE6_BOSS:
			canSwipe      = false;
			canSwipeLeft  = false;
			canSwipeRight = false;
			
			if(God.instance.tutorial.step == 0)
			{
				canShoot = true;
			}
			else if(God.instance.tutorial.step == 8)
			{
				canShoot = true;
			}
			break;
		// Step 4 allows a left swipe and no shooting; other steps are shoot-only.
		case Tutorial.ETutorialState.T_FASE7_NEW_MEMBER:
			canSwipe      = false;
			canSwipeLeft  = false;
			canSwipeRight = false;

			if(God.instance.tutorial.step == 0)
			{
				canShoot = true;
			}
			else if(God.instance.tutorial.step == 4)
			{
				canShoot      = false;
				canSwipeLeft  = true;
			}
			break;
		}

		// This runs after the switch, so these side tutorials cancel any swipe a phase granted,
		// while canShoot keeps its phase value.
		if(God.instance.tutorial.isMultiplayer ||
		   God.instance.tutorial.isEvents ||
		   God.instance.tutorial.isPWChange ||
		   God.instance.tutorial.isMission)
		{
			canSwipe      = false;
			canSwipeLeft  = false;
			canSwipeRight = false;
		}
	}
}
