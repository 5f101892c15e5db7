/*
 * Gates buttons on several screens by tutorial phase and step. SetState first makes every listed
 * button interactable, then the status chain and the isPWChange or isMission checks turn a few of
 * them off or back on. On enable the component registers once in lTutorials, so the tutorial can
 * call SetState again when its state changes.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class TutorialFooter : MonoBehaviour,ITutorial 
{
	[Header("Arcade")]
	public Button butMailArcade;
	public Button butShopArcade;
	[Header("Glory")]
	public Button butBackGlory;
	[Header("PlayerSelect")]
	public Button butBackSelect;
	public Button butPWSSelect;
	public Button butItemsSelect;
	public Button butPlaySelect;
	[Header("TeamM")]
	public Button buttonBackTeam;
	public Button buttonLegendary;
	[Header("PlayerEdit")]
	public Button buttonBackEdit;
	public Button buttonPWSEdit;
	public Button buttonObjsEdit;
	public Button buttonBuyEdit;
	public Button buttonEquipEdit;
	public Button buttonUnlockEdit;
	[Header("Mission")]
	public Button buttonBackMission;
	public Button buttonRuletaMission;
	[Header("Draft")]
	public Button buttonBackDraft;

	void OnEnable()
	{
		if(!God.instance.tutorial.lTutorials.Contains(this))
			God.instance.tutorial.lTutorials.Add(this);

		SetState();
	}
		
	public void SetState()
	{
		//Main
		butPlaySelect.interactable = true;

		//arcade
		butMailArcade.interactable = true;
		butShopArcade.interactable = true;

		//glory
		butBackGlory.interactable = true;

		//PlayerSelect
		butBackSelect.interactable = true;
		butPWSSelect.interactable = true;
		butItemsSelect.interactable = true;


		//TeamM
		buttonBackTeam.interactable = true;
		buttonLegendary.interactable = true;

		//PlayerEdit
		buttonBackEdit.interactable = true;
		buttonPWSEdit.interactable = true;
		buttonObjsEdit.interactable = true;
		buttonBuyEdit.interactable = true;
		buttonEquipEdit.interactable = true;
		buttonUnlockEdit.interactable = true;

		//Mission
		buttonBackMission.interactable = true;
		buttonRuletaMission.interactable = true;

		//Draft
		buttonBackDraft.interactable = true;



		// Only the T_FASE4_ITEM and T_FASE7_NEW_MEMBER branches turn a button off; the other
		// branches set buttons to true, which they already are.
		if(God.instance.tutorial.status == Tutorial.ETutorialState.T_FASE1)
		{
		}
		else if(God.instance.tutorial.status == Tutorial.ETutorialState.T_FASE2_ARCADE)//Arcade
        {
            butPlaySelect.interactable = true;

            if (God.instance.tutorial.step <= 4)
            {
            }
		}
		else if(God.instance.tutorial.status == Tutorial.ETutorialState.T_FASE3)//Super
		{
			butPlaySelect.interactable = true;

			if(God.instance.tutorial.step <= 3)
            {
            }

			if(God.instance.tutorial.step == 3)
			{
				butPWSSelect.interactable = true;
			}
		}
		else if(God.instance.tutorial.status == Tutorial.ETutorialState.T_FASE4_ITEM)//Item
		{
			// Equip stays locked through the item phase except at step 8, where it is turned back
			// on together with the buy button.
			buttonEquipEdit.interactable = false;

			if(God.instance.tutorial.step == 2)
			{
				butBackGlory.interactable = true;
			}
			else if(God.instance.tutorial.step == 8)
			{
				buttonEquipEdit.interactable = true;
				buttonBuyEdit.interactable = true;
			}
			else if(God.instance.tutorial.step == 9)
			{
				buttonBackEdit.interactable = true;
			}
			else if(God.instance.tutorial.step == 10)
			{
				buttonBackTeam.interactable = true;
			}
		}
		else if(God.instance.tutorial.status == Tutorial.ETutorialState.T_FASE5)
		{
			
		}
		else if(God.instance.tutorial.status == Tutorial.ETutorialState.T_FASE6_BOSS)//Boss
		{
			
		}
		else if(God.instance.tutorial.status == Tutorial.ETutorialState.T_FASE7_NEW_MEMBER)//new member
		{
			// In the new-member phase equip is locked at every step; the branches below only set
			// back buttons on.
			buttonEquipEdit.interactable = false;

			if(God.instance.tutorial.step == 3)
			{
				butBackGlory.interactable = true;
			}
			else if(God.instance.tutorial.step == 7)
			{
				buttonBackDraft.interactable = true;
			}
		}

		// This check runs after the status chain, so whenever isPWChange is set it forces equip to
		// false whichever phase branch ran; at step 2 the PWS edit button is set on.
		if(God.instance.tutorial.isPWChange)
		{
			buttonEquipEdit.interactable = false;

			if(God.instance.tutorial.step == 2)
			{
				buttonPWSEdit.interactable = true;
			}
		}
		else if(God.instance.tutorial.isMission && God.instance.tutorial.step == 1 )
		{
			buttonRuletaMission.interactable = true;
		}

	}
}
