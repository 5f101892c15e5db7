/*
 * Sets a player model into a fixed selection pose and then back. PositionToSelect saves the
 * model's position, rotation and animator state and pauses its iTween motion. ResumFromSelection
 * restores these, so it must follow PositionToSelect.
 */
using UnityEngine;

public class PlayerArcadeMenuController : MonoBehaviour {
    private Vector3 lastPos;
    private Quaternion lastRot;

    public Transform trPlayerSelect;
    public CustomizePlayer customizer;

    private bool wasactive;
    private int lastState;

    public void Initialize()
    {
        customizer.Customize(God.usuari.userTeam.players[MainArcadeController.iCurrentPlayer]);
    }

    public void PositionToSelect(bool wasActive)
    {
        this.wasactive = wasActive;
        iTween.Pause(this.gameObject);
        lastPos = transform.position;
        lastRot = transform.rotation;
        // Only layer 0's state hash is saved, and it is replayed when ResumFromSelection runs.
        lastState = customizer.Model.animator.GetCurrentAnimatorStateInfo(0).nameHash;
        transform.position = trPlayerSelect.position;
        transform.rotation = trPlayerSelect.rotation;
        customizer.Model.animator.Play("idle");
    }

    public void ResumFromSelection()
    {
        transform.position = lastPos;
        transform.rotation = lastRot;
        iTween.Resume(this.gameObject);
        customizer.Model.animator.Play(lastState);
        // Uses the flag passed to PositionToSelect: an object that was inactive before the pose is
        // hidden again.
        if (!wasactive)
        {
            this.gameObject.SetActive(false);
        }
    }

	private void OnCompleteRun()
	{
		if (this.gameObject == null || customizer == null || customizer.Model == null) 
		{
			return ;
		}
		customizer.Model.animator.SetTrigger ("idle_noball");
		transform.rotation = Quaternion.LookRotation (Vector3.right + Vector3.up * 0.7f);
    }
}
