/*
 * Guides the new-member phase of the tutorial on the draft screen. While the tutorial is not
 * finished, all three buy buttons are locked. During T_FASE7_NEW_MEMBER, step 6 opens only the
 * first buy button with a hand over it, and step 7 moves the hand to rectBack. ThisScreenVisible
 * and UserBoughtBronze advance the step through DoMagicStep.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialDraft : MonoBehaviour,ITutorial 
{
	public GameObject prefabMano;

	public RectTransform rectBack;

	GameObject goMano;

	public Button buttonBuy1;
	public Button buttonBuy2;
	public Button buttonBuy3;

	void OnEnable()
	{
		if(!God.instance.tutorial.lTutorials.Contains(this))
			God.instance.tutorial.lTutorials.Add(this);
		
		SetState();
	}

	public void ThisScreenVisible()
	{
		if(God.instance.tutorial.status == Tutorial.ETutorialState.T_FASE7_NEW_MEMBER && God.instance.tutorial.step == 5)
		{
			// Counts the non-null slots in the user team. With more than one filled slot, step is
			// forced to 6 and UserBoughtBronze advances it; with one or none, DoMagicStep is
			// called directly.
			int cont = 0;
			for(int i = 0; i < God.usuari.userTeam.players.Length; i++)
			{
				if(God.usuari.userTeam.players[i]!=null)
				{
					cont++;
				}
			}

			if(cont > 1)
			{
				God.instance.tutorial.step = 6;
				UserBoughtBronze();
			}
			else
				God.instance.tutorial.DoMagicStep();

		}
	}

	public void UserBoughtBronze()
	{
		// Advances only at exactly step 6 of the new-member phase; calls at any other time do
		// nothing.
		if(God.instance.tutorial.status == Tutorial.ETutorialState.T_FASE7_NEW_MEMBER && God.instance.tutorial.step == 6)
		{
			God.instance.tutorial.DoMagicStep();
		}
	}

	public void SetState()
	{
		if(goMano)
			Destroy(goMano);

		buttonBuy1.interactable = true;
		buttonBuy2.interactable = true;
		buttonBuy3.interactable = true;

		// Any status other than T_FINISHED locks all three buy buttons; the new-member block below
		// can unlock only the first.
		if(God.instance.tutorial.status != Tutorial.ETutorialState.T_FINISHED)
		{
			buttonBuy1.interactable = false;
			buttonBuy2.interactable = false;
			buttonBuy3.interactable = false;
		}

		if(God.instance.tutorial.status == Tutorial.ETutorialState.T_FASE7_NEW_MEMBER)
		{
			buttonBuy1.interactable = false;
			buttonBuy2.interactable = false;
			buttonBuy3.interactable = false;

			if(God.instance.tutorial.step == 6)
			{
				buttonBuy1.interactable = true;

				goMano = (GameObject)Instantiate(prefabMano);
				goMano.transform.SetParent(buttonBuy1.transform,false);
				goMano.transform.GetChild(0).GetComponent<Animator>().Play("ManoTutTapLvlSelect");
				goMano.GetComponent<RectTransform>().localPosition = new Vector3(50,0,-1);
			}
			else if(God.instance.tutorial.step == 7)
			{
				goMano = (GameObject)Instantiate(prefabMano);
				goMano.transform.SetParent(rectBack.transform,false);
				goMano.transform.GetChild(0).GetComponent<Animator>().Play("ManoTutTapLvlSelect");
				goMano.GetComponent<RectTransform>().localPosition = new Vector3(20,0,-1);
			}
		}
	}
}
