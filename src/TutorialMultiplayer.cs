/*
 * Drives the multiplayer tutorial through steps held in the shared tutorial object.
 * ThisScreenVisible starts it at step 0 when the tutorial says it should and it isn't already
 * running. SetState then branches on the step. At step 0 it advances by DoMagicStep when the cloud
 * is not connected, and jumps to step 2 when it is. Steps 1 and 2 show one-time coach popups,
 * guarded by PlayerPrefs keys, before clearing isMultiplayer and calling DoMagic.
 */
using UnityEngine;

public class TutorialMultiplayer : MonoBehaviour, ITutorial {

	bool nextStep = false;
	float nextStepTime = 0;
	
	void OnEnable()
	{
		if(!God.instance.tutorial.lTutorials.Contains(this))
			God.instance.tutorial.lTutorials.Add(this);
		SetState();
	}
	
	public void ThisScreenVisible() {
		// The isMultiplayer check keeps a repeat visit from restarting the sequence at step 0
		// while it is in progress.
		if(God.instance.tutorial.ShouldShowMultiplayerTutorial() && !God.instance.tutorial.isMultiplayer) {
			God.instance.tutorial.isMultiplayer = true;
			God.instance.tutorial.step = 0;
			God.instance.tutorial.DoMagic();
		}
	}
	
	public void SetState()
	{
		if(God.instance.tutorial.isMultiplayer)
		{
			if(God.instance.tutorial.step == 0)
			{
				if (!ServerData.isCloudConnected())
					God.instance.tutorial.DoMagicStep();
				else {
					God.instance.tutorial.step = 2;
					God.instance.tutorial.DoMagic();
				}
			}
			else if(God.instance.tutorial.step == 1)
			{
				// The key is stored before the popup opens, so tutorial_15 appears at most once
				// per saved preferences. Later passes skip straight to clearing the flag.
				if (PlayerPrefs.GetInt("TUTORIAL_DID_SHOW_POPUP_CONNECT_FB", 0) == 0) {
					PlayerPrefs.SetInt("TUTORIAL_DID_SHOW_POPUP_CONNECT_FB", 1);
					
					UIGenericPopup.Instance.ShowBoss(EditedMatch.PopupType.CoachPose1, "tutorial_15", string.Empty, () => {
						// Cuando engarga de leer hacemos lo de siempre
						God.instance.tutorial.isMultiplayer = false;
						God.instance.tutorial.DoMagic();
					}, false);
				}
				else {
					// Como va a intentar conectarse de nuevo, dejamos el tutorial en el mismo estado
					God.instance.tutorial.isMultiplayer = false;
					God.instance.tutorial.DoMagic();
				}
			}
			else if(God.instance.tutorial.step == 2)
			{
				// Two popups are chained, tutorial_16 then tutorial_17. CompleteMultiplayer runs
				// only after the second is dismissed, or right away if the pair was already shown.
				if (PlayerPrefs.GetInt("TUTORIAL_DID_SHOW_POPUP_16", 0) == 0) {
					PlayerPrefs.SetInt("TUTORIAL_DID_SHOW_POPUP_16", 1);
					
					UIGenericPopup.Instance.ShowBoss(EditedMatch.PopupType.CoachPose1, "tutorial_16", string.Empty, () => {
						UIGenericPopup.Instance.ShowBoss(EditedMatch.PopupType.CoachPose1, "tutorial_17", string.Empty, () => {
							// Cuando engarga de leer hacemos lo de siempre
							God.instance.tutorial.CompleteMultiplayer();
							God.instance.tutorial.isMultiplayer = false;
							God.instance.tutorial.DoMagic();
						}, false);
					}, false);
				}
				else {
					God.instance.tutorial.CompleteMultiplayer();
					God.instance.tutorial.isMultiplayer = false;
					God.instance.tutorial.DoMagic();
				}
			}
		}
	}
	
	void Update() {
		// This counts nextStepTime down by frame time and fires DoMagicStep once. The flag is
		// cleared first so the step does not repeat on the next frame.
		if (nextStep) {
			nextStepTime -= Time.deltaTime;
			if (nextStepTime <= 0) {
				nextStep = false;
				God.instance.tutorial.DoMagicStep();
			}
		}
	}
}
