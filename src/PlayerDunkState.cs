using UnityEngine;

/// <summary>
/// Slides the attacker to a fixed spot by the basket while the dunk animation plays, and sets up
/// scoring, camera and replay.
/// </summary>
public class PlayerDunkState : BasePlayerState
{
    private float time;
    private float lerp;
    private Vector3 initialPos, canastaPos;
    private AudioClip audio_jump_dunk;
    Vector3 wantedPos;
    float distanceToWanted;

    public PlayerDunkState(PlayerStateController pc) : base(pc) { audio_jump_dunk = (AudioClip)Resources.Load("Audios/atacant salta per mate"); }

    override public void OnEnterState()
    {
        AudioSource.PlayClipAtPoint(audio_jump_dunk, playerController.transform.position);

        // Whatever dunk to siapprove God tutorial
        God.instance.tutorial.freeze = false;

        playerController.ResetAllTriggers();
        // Random.Range with ints excludes the top value, so dunkn is 0, 1 or 2.
        playerController.animator.SetInteger("dunkn", Random.Range(0, 3));
        playerController.animator.SetTrigger("dunk1");

        // Destiny coordinates

        // Saves data from particular dunk
        canastaPos = Game.Instance.canasta.transform.position;
        canastaPos.y = 0.0f;

        // This points from the player toward the basket, so the spot is 1.65 m
        // short of the basket on the player's side.
        Vector3 playerToBasket = (canastaPos - playerController.transform.position).normalized;

        wantedPos = canastaPos - playerToBasket * 1.65f;
        distanceToWanted = (wantedPos - playerController.transform.position).magnitude;

        playerController.transform.rotation = Quaternion.LookRotation(playerToBasket);

        // Prepare lerp from current position to decided position
        initialPos = playerController.transform.position;
        lerp = 0.0f;

        Game.Instance.ball.points = 2;
        Game.Instance.ball.playerShot = playerController;

        Game.Instance.cameraController.ChangeState(ECameraState.CS_TEAM_DUNK);
        Game.Instance.replay.StartRecording();

        playerController.isDunkMinigame = false;
        // The dunk is always marked to score and the swipe minigame starts off.
        playerController.dunkWillScore = true;
    }

    override public void OnExitState()
    {
    }

    void UpdateControlled()
    {
        InputManager.INPUT action = playerController.inputManager.DetectSwipe();

        switch (action)
        {
            case InputManager.INPUT.SWIPE_DOWN:
                if (playerController.isDunkMinigame)
                {
                    // Hide tutorial info
                    Game.Instance.uiGame.tutorial.OnEnd();

                    // Update current dunk minigame
                    playerController.isDunkMinigame = false;

                    // Update time to normal time
                    TimeManagement.SetTimeScale(1.0f);
                }

                break;
        }
    }

    override public void OnUpdate()
    {
        base.OnUpdate();

        // Update lerp between current pos and decided pos
        playerController.transform.position = Vector3.Lerp(initialPos, wantedPos, lerp);

        // At 4 per second the slide takes 0.25 seconds; Vector3.Lerp clamps past 1, so the player
        // then stays at the spot.
        lerp += Time.deltaTime * 4.0f;

        if (playerController.isControlled)
        {
            UpdateControlled();
        }
    }
}
