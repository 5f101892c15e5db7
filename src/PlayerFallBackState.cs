/*
 * Plays the fall sound and starts the fall_back animation; this class only handles entry.
 */
using UnityEngine;

public class PlayerFallBackState : BasePlayerState
{
    private float time;
    private AudioClip audio_fall;
    public PlayerFallBackState(PlayerStateController pc) : base(pc) { audio_fall = (AudioClip)Resources.Load("Audios/defensa cau al terra"); }

    override public void OnEnterState()
    {
        base.OnEnterState();
        AudioSource.PlayClipAtPoint(audio_fall, playerController.transform.position);

        playerController.ResetAllTriggers();

        playerController.animator.SetTrigger("fall_back");

    }

}
