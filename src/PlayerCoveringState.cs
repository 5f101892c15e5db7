/*
 * Drives a defender covering the attacker it guards. Each update moves it toward a spot on the
 * line from the basket to the attacker and turns it to face the attacker. It then hands input to a
 * swipe handler for a human player or to randomized, difficulty-weighted decisions for a computer
 * player. A jump is a burst of speed that decays toward the attacker's speed. The attacker's feint
 * states set shouldResetCoverJump so a new feint clears that jump. Several exits leave the state:
 * losing the ball to nobody, a scored dunk, a block jump, a hold, or a hit-and-fall.
 */
using UnityEngine;

public class PlayerCoveringState : BasePlayerState
{
    /// <summary>
    /// Movement phase: -1 means at the target, 0 means just started moving and 2 means moving; 0
    /// turns into 2 on the same update.
    /// </summary>
    private int state;
    private Vector3 destiny;
    private Quaternion rFinal;
    private Vector3 dirMove;
    private float acceleration;
    private float currentV;

    /// <summary>
    /// timeAttackerShootStart and timeAttackerMoveStart use negative values as markers; Jump sets
    /// timeAttackerMoveStart to -2.1, which arms the later hold check that needs a value below -2.
    /// </summary>
    float timeAttackerShootStart, timeAttackerMoveStart, timeInFrontJump, timeAlmostFell;
    bool jump;

    /// <summary>
    /// Set when a jump happens while the player is controlled, so it marks a human reacting to a
    /// feint.
    /// </summary>
    public bool didJumpcorrect;

    public PlayerCoveringState(PlayerStateController pc) : base(pc)
    {
    }

    override public void OnEnterState()
    {
        jump = false;
        didJumpcorrect = false;
        playerController.ResetAllTriggers();
        playerController.animator.SetFloat("defense_speed", 0);
        if (playerController.instantTransition)
        {
            // An instant transition jumps straight into the defense_move animation from its start
            // instead of blending through the defense trigger, and the flag is cleared so it
            // applies only once.
            playerController.animator.Play("defense_move", 0, 0f);
            playerController.instantTransition = false;
        }
        else
        {
            playerController.animator.SetTrigger("defense");
        }

        state = -1;

        timeAttackerShootStart = -1.0f;
        timeAttackerMoveStart = -1.0f;

        // Normal acceleration is 70 percent of own MoveSpeed per second; with MoveSpeed 5 that is
        // 3.5, reaching top speed in about 1.43 s.
        acceleration = playerController.MoveSpeed * 0.7f;
        currentV = 0;
        timeInFrontJump = 0;
    }

    override public void OnExitState() { }

    override public void OnUpdate()
    {
        base.OnUpdate();

        // Once a dunk by the attacker has scored, the defender drops out to idle without the ball.
        if (playerController.playerDefending != null && playerController.playerDefending.currentStateEnum == EPlayerState.PS_TEAM_DUNK && Game.Instance.possessionScored)
        {
            playerController.ChangeState(EPlayerState.PS_IDLE_NO_BALL);
            return;
        }

        // The animation speed decays toward zero every frame, slower during a jump (rate 2) than
        // otherwise (rate 10); the moving phase below then pulls it back toward currentV.
        playerController.animator.SetFloat("defense_speed", Mathf.Lerp(playerController.animator.GetFloat("defense_speed"), 0, Time.deltaTime * (jump ? 2 : 10)));

        if (playerController.shouldResetCoverJump)
        {
            // Clearing the flag first makes the reset happen once per feint, returning jump,
            // speed, the jump timer and the hold marker to their entry values.
            playerController.shouldResetCoverJump = false;

            jump = false;
            didJumpcorrect = false;
            currentV = 0;
            timeAttackerMoveStart = -1.0f;
            timeInFrontJump = 0;

            playerController.ResetAllTriggers();
            playerController.animator.SetTrigger("defense");
        }


        // With no one holding the ball, covering ends and the defender chases the ball.
        if (Game.Instance.ball.player == null)
        {
            currentV = 0;
            playerController.ChangeState(EPlayerState.PS_TEAM_MODE_FIGHT_FOR_BALL);
            return;
        }

        // While the attacker dunks but has not scored, the defender plays idle and skips movement
        // and input.
        if (playerController.playerDefending.currentStateEnum == EPlayerState.PS_TEAM_DUNK)
        {
            playerController.animator.SetTrigger("idle");
            return;
        }

        destiny = GetIdealPosition();

        Vector3 dirToOtherPlayer = playerController.playerDefending.transform.position - playerController.transform.position;

        dirToOtherPlayer.y = 0;

        Vector3 dirToCovering = destiny - playerController.transform.position;
        dirToCovering.y = 0;
        // Both directions are flattened so movement and facing stay on the ground plane.
        dirMove = dirToCovering.normalized;

        rFinal = Quaternion.LookRotation(dirToOtherPlayer.normalized);

        float distance = Vector3.Distance(playerController.transform.position, destiny);
        float distToBasket = Vector3.Distance(playerController.transform.position, new Vector3(Game.Instance.canasta.position.x, 0,
                                                Game.Instance.canasta.position.z));

        // The defender always turns to face the attacker, not the direction of travel, so it
        // slides sideways toward its spot.
        playerController.transform.rotation = Quaternion.Slerp(playerController.transform.rotation, rFinal, 20 * Time.deltaTime);

        // The 0.05 m threshold switches between resting at the spot and moving toward it.
        if (state == -1 && distance >= 0.05f)
        {
            state = 0;
        }
        else if (state != -1 && distance < 0.05f)
        {
            state = -1;
        }

        if (state == 0)
        {
            state = 2;
        }
        else if (state == 2)
        {
            if (jump)
            {
                // Decelerate in jump
                currentV -= acceleration * 40.0f * Time.deltaTime;
                // A jump decays by 40 times the normal acceleration per second but never drops
                // below the attacker's MoveSpeed, so the defender keeps pace while the jump lasts.
                currentV = Mathf.Clamp(currentV, playerController.playerDefending.MoveSpeed, 100);
            }
            else
            {
                // Accelerate normal
                currentV += acceleration * Time.deltaTime;
                currentV = Mathf.Clamp(currentV, 0, playerController.MoveSpeed);
            }

            playerController.animator.SetFloat("defense_speed", Mathf.Lerp(playerController.animator.GetFloat("defense_speed"), currentV, Time.deltaTime * 10));

            // Moves by TimeManagement.GetDT rather than Time.deltaTime, so the step follows that
            // clock.
            Vector3 move = dirMove.normalized * currentV * TimeManagement.GetDT();

            float distanceToMove = move.magnitude;
            float distanceToDestination = Vector2.Distance(new Vector2(playerController.transform.position.x, playerController.transform.position.z),
                                                        new Vector2(destiny.x, destiny.z));


            // If this frame's step would reach or overshoot the spot, the defender snaps onto it
            // and returns to the resting phase.
            if (distanceToDestination <= distanceToMove)
            {
                playerController.transform.position = destiny;
                state = -1;
            }
            else
            {
                playerController.transform.position += move;
            }
        }

        //==========NON SPECIFIC CODE==============
        if (jump)
        {
            // Counts time spent jumping; the computer's hold check needs at least 0.3 s of it.
            timeInFrontJump += Time.deltaTime;
        }

        if (playerController.isControlled)
        {
            // During the T_FASE6_BOSS tutorial phase, input and AI decisions run only at step 48.
            if (God.instance.tutorial.status != Tutorial.ETutorialState.T_FASE6_BOSS || God.instance.tutorial.step == 48)
                UpdateControlled();
        }
        else
        {
            if (God.instance.tutorial.status != Tutorial.ETutorialState.T_FASE6_BOSS || God.instance.tutorial.step == 48)
                UpdateIA();
        }
    }

    /// <summary>
    /// Reads one swipe per update and maps it to the defender's reactions.
    /// </summary>
    void UpdateControlled()
    {
        switch (playerController.inputManager.DetectSwipe())
        {
            case InputManager.INPUT.SWIPE_LEFT:
                // A side swipe only counts while the attacker is mid-feint and the defender is not
                // already jumping; otherwise it does nothing.
                if (!jump)
                {
                    if (playerController.playerDefending.currentStateEnum == EPlayerState.PS_TEAM_ANTICIPATE_LEFT || playerController.playerDefending.currentStateEnum == EPlayerState.PS_TEAM_ANTICIPATE_RIGHT)
                    {
                        // Swiping left against a feint to the right is the correct read: normal
                        // time returns and the defender jumps at three times the attacker's speed.
                        if (playerController.playerDefending.currentStateEnum == EPlayerState.PS_TEAM_ANTICIPATE_RIGHT)
                        {
                            TimeManagement.SetTimeScale(1.0f); // Reset time
                            currentV = playerController.playerDefending.MoveSpeed * 3.0f;
                            jump = true;
                            didJumpcorrect = true;
                            playerController.ResetAllTriggers();
                            playerController.animator.SetTrigger("jump_defense_left");
                        }
                        else   // Selecciono manigueta
                        {
                            // Swiping toward the same side as the feint sends the defender into
                            // the hit-and-fall state.
                            TimeManagement.SetTimeScale(1.0f); // Reset time
                            playerController.ChangeState(EPlayerState.PS_TEAM_MODE_HIT_AND_FALL);
                        }
                    }
                }

                break;
            case InputManager.INPUT.SWIPE_RIGHT:
                if (!jump)
                {
                    if (playerController.playerDefending.currentStateEnum == EPlayerState.PS_TEAM_ANTICIPATE_LEFT || playerController.playerDefending.currentStateEnum == EPlayerState.PS_TEAM_ANTICIPATE_RIGHT)
                    {
                        if (playerController.playerDefending.currentStateEnum == EPlayerState.PS_TEAM_ANTICIPATE_LEFT)
                        {
                            TimeManagement.SetTimeScale(1.0f); // Reset time
                            currentV = playerController.playerDefending.MoveSpeed * 3.0f;
                            jump = true;
                            didJumpcorrect = true;
                            playerController.ResetAllTriggers();
                            playerController.animator.SetTrigger("jump_defense_right");
                        }
                        else
                        {
                            TimeManagement.SetTimeScale(1.0f); // Reset time
                            playerController.ChangeState(EPlayerState.PS_TEAM_MODE_HIT_AND_FALL);       // If I click mid state it's because human failed. He should lose the control
                        }
                    }
                }

                break;

            case InputManager.INPUT.SWIPE_UP:
                // An upward swipe always tries a block jump, regardless of jump or feint state.
                playerController.ChangeState(EPlayerState.PS_TEAM_MODE_JUMP_BLOCK);
               
                break;

            case InputManager.INPUT.SWIPE_DOWN:

                {
                    // A downward swipe always switches to the hold state.
                    playerController.ChangeState(EPlayerState.PS_TEAM_HOLD);

                }



                break;

            default:


                break;
        }
    }

    /// <summary>
    /// Places the cover spot on the line from the basket to the attacker at ground height.
    /// </summary>
    Vector3 GetIdealPosition()
    {
        Vector3 finalPos;
        Vector3 idealPos = playerController.playerDefending.transform.position - Game.Instance.canasta.position;
        idealPos.y = 0;
        // Shortens the basket-to-attacker vector by one metre before scaling.
        idealPos -= idealPos.normalized; // Reduce 1 m, to get the relative destiny of the position

        float multiplyFactor;
        // A ball carrier is covered closer to themselves; an attacker 6 m out gives (6 - 1) * 0.9
        // = 4.5 m from the basket with the ball, and (6 - 1) * 0.4 = 2 m without it.
        if (playerController.playerDefending.hasBall) multiplyFactor = 0.9f;
        else multiplyFactor = 0.4f;

        finalPos = new Vector3(Game.Instance.canasta.position.x, 0,
                               Game.Instance.canasta.position.z) + idealPos * multiplyFactor;

        // Debug draw
        Debug.DrawRay(finalPos, Vector3.up, Color.blue);

        return finalPos;
    }

    public override void Oncollision(Collision c)
    {
        base.Oncollision(c);
    }
    private void UpdateIA()
    {
        // Records the moment the attacker starts a shot or shot fake, only if no moment is already
        // pending.
        if (timeAttackerShootStart < 0)
        {
            if (playerController.playerDefending.currentStateEnum == EPlayerState.PS_SHOOTING ||
                playerController.playerDefending.currentStateEnum == EPlayerState.PS_TEAM_FAINT)
            {
                timeAttackerShootStart = Time.time;
            }
        }

        // The reaction delay is 0.25 s plus a random part scaled by how far difficulty is below
        // 100; at difficulty 60 that is 0.25 to 0.45 s.
        if (timeAttackerShootStart > 0 && Time.time - timeAttackerShootStart >= 0.25f + Random.Range(-0.0f, 0.5f) * (100 - playerController.difficultyIA) / 100)
        {
            timeAttackerShootStart = -1.0f;
            // Against a real shot, an integer from 0 to 149 at or below difficulty triggers a
            // block, so higher difficulty blocks more often.
            if (playerController.playerDefending.currentStateEnum == EPlayerState.PS_SHOOTING && Random.Range(0, 150) <= playerController.difficultyIA)
            {
                playerController.ChangeState(EPlayerState.PS_TEAM_MODE_JUMP_BLOCK);
                return;
            }
            else if (playerController.playerDefending.currentStateEnum == EPlayerState.PS_TEAM_FAINT && Random.Range(0, 140) > playerController.difficultyIA)
            {
                playerController.ChangeState(EPlayerState.PS_TEAM_MODE_JUMP_BLOCK);
                return;
            }
        }

        if (playerController.playerDefending != null)
        {
            bool jumped = false;

            // The jump roll succeeds when a number from 0 to 99 is below difficulty; it then needs
            // the attacker mid-feint, or difficulty above 50.
            if (!jump && Random.Range(0, 100) < playerController.difficultyIA && Time.time - timeAttackerMoveStart >= 0.3f * ((100 - playerController.difficultyIA) / 100))
            {
                // Just simulating he's thinking of jumping to block movement
                if (playerController.playerDefending.currentStateEnum == EPlayerState.PS_TEAM_ANTICIPATE_LEFT ||
                    playerController.playerDefending.currentStateEnum == EPlayerState.PS_TEAM_ANTICIPATE_RIGHT ||
                    playerController.difficultyIA > 50)
                {
                    Jump();
                    jumped = true;
                }
            }

            // At most once per second while the attacker feints, the computer may fall for it: the
            // first roll passes less often as difficulty rises, and the second passes for 0 or 1
            // out of 0 to 9.
            if (!jumped && Time.time - timeAlmostFell > 1.0f)
            {
                if (playerController.playerDefending.currentStateEnum == EPlayerState.PS_TEAM_ANTICIPATE_LEFT ||
                    playerController.playerDefending.currentStateEnum == EPlayerState.PS_TEAM_ANTICIPATE_RIGHT)
                {
                    timeAlmostFell = Time.time;
                    if (Random.Range(0, 105) > playerController.difficultyIA && Random.Range(0, 10) <= 1)
                    {
                        playerController.ChangeState(EPlayerState.PS_TEAM_MODE_HIT_AND_FALL);
                    }
                }
            }
        }

        //==========NON SPECIFIC CODE==============
        bool inFront = IsAttackInFront(0.0f, 0.6f, 1);
        bool towards = IsAttackerGoingTowardsDefenfer();

        // A hold needs the attacker in front and approaching, 0.3 s of jumping, a prior Jump call,
        // the attacker heading to the basket, and a distanceToBasket of 1.
        if (inFront && towards && timeInFrontJump >= 0.3f && playerController.playerDefending.currentStateEnum == EPlayerState.PS_TEAM_MODE_GOTO_BASKET
            && timeAttackerMoveStart < -2.0f && playerController.playerDefending.currentPos.distanceToBasket == 1)
        {
            // The jump timer restarts whether or not the roll below succeeds.
            timeInFrontJump = 0;

            if (Random.Range(0, 110) < playerController.difficultyIA && inFront && towards && playerController.playerDefending.currentStateEnum == EPlayerState.PS_TEAM_MODE_GOTO_BASKET)
            {
                playerController.ChangeState(EPlayerState.PS_TEAM_HOLD);
            }
        }
    }

    /// <summary>
    /// Starts a defensive jump at three times own MoveSpeed and arms the hold check through
    /// timeAttackerMoveStart.
    /// </summary>
    public void Jump()
    {
        timeAttackerMoveStart = -2.1f;
        currentV = playerController.MoveSpeed * 3.0f;
        jump = true;
        if (playerController.isControlled)
        {
            didJumpcorrect = true;
        }
    }
}
