/*
 * Shows a tapping hand over the continue area of the item box at step 6 of T_FASE3. Like the other
 * tutorial components, it registers once in lTutorials on enable and rebuilds its state in
 * SetState.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialBoxItem : MonoBehaviour,ITutorial 
{
	public Button buttonEquip;

	public RectTransform rectContinue;

	public GameObject prefabMano;
	GameObject goMano;

	void OnEnable()
	{
		if(!God.instance.tutorial.lTutorials.Contains(this))
			God.instance.tutorial.lTutorials.Add(this);

		SetState();
	}
		
	public void SetState()
	{
		// The previous hand instance is destroyed first, so repeated SetState calls leave at most
		// one.
		if(goMano)
			Destroy(goMano);
		
		buttonEquip.interactable = true;
		
		if(God.instance.tutorial.status == Tutorial.ETutorialState.T_FASE3)
		{
			if(God.instance.tutorial.step == 6)
			{
				goMano = (GameObject)Instantiate(prefabMano);
				// Parenting with worldPositionStays false makes the local position set below
				// relative to rectContinue.
				goMano.transform.SetParent(rectContinue,false);
				goMano.transform.GetChild(0).GetComponent<Animator>().Play("ManoTutTapLvlSelect");
				goMano.GetComponent<RectTransform>().localPosition = new Vector3(50,0,-1);
			}
		}
		else if(God.instance.tutorial.status == Tutorial.ETutorialState.T_FASE4_ITEM)
		{

		}
		else if(God.instance.tutorial.status == Tutorial.ETutorialState.T_FASE5)
		{
			
		}
		else if(God.instance.tutorial.status == Tutorial.ETutorialState.T_FASE6_BOSS)
		{
			
		}
		else if(God.instance.tutorial.status == Tutorial.ETutorialState.T_FASE7_NEW_MEMBER)
		{
			
		}
	}
}
