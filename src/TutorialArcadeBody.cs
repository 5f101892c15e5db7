using UnityEngine;

/// <summary>
/// Tutorial flash icon on the home screen: it shows while the main tutorial is not finished and
/// no side tutorial is running.
/// </summary>
public class TutorialArcadeBody : MonoBehaviour, ITutorial {

	public GameObject flashIcon;

	void OnEnable()
	{
		if(!God.instance.tutorial.lTutorials.Contains(this))
			God.instance.tutorial.lTutorials.Add(this);
		SetState();
	}

	public void SetState()
	{
		OnMainArcade();
	}

	public void OnMainArcade()
	{
		flashIcon.SetActive(God.instance.tutorial.status != Tutorial.ETutorialState.T_FINISHED &&
		                    !God.instance.tutorial.isMultiplayer &&
		                    !God.instance.tutorial.isEvents &&
		                    !God.instance.tutorial.isPWChange &&
		                    !God.instance.tutorial.isMission);
	}
}
