/*
 * Drives a ball-carrying player from its current court position to a nearby target position, using
 * the public `state` field as a step counter. OnEnterState picks the target PositionData from
 * distanceToBasket, the gap to the current spot and goToBasketDir. It stores that target back into
 * playerController.currentPos and sets an opening heading turned away from the canasta or from the
 * target. OnUpdate then runs step 1 (turn to that heading), step 2 (run straight), step 3 (steer
 * onto the target) and step 4 (face the canasta), and then hands over to PS_TEAM_IDLE_BOUNCING.
 * During any step, input or AI may leave the state early, and bumping into a holding player causes
 * a turnover.
 */
using UnityEngine;

public class PlayerGoToBasketState : BasePlayerState
{
    private Vector3 destinyPos;
    private Quaternion rFinal;
    private Quaternion rStart;
    private Vector3 dirMove;
    private float lerp;
    private float timeAI;
    private float lastTimeAI;
    private bool backwards;
    private float acumul;
    private bool straight;
    private float speed;
    public int state;

    public PlayerGoToBasketState(PlayerStateController pc) : base(pc)
    {

    }

    public override void OnEnterState()
    {
        // Counts chained moves. UpdateControlled only accepts a new direction swipe while
        // numberMoves is at most 2, and FinishedGoTo resets it to 0.
        playerController.numberMoves++;
        timeAI = 0.1f;
        acumul = 0;

        speed = playerController.MoveSpeed;
        PositionData endPos;
        Vector3 heading;

        Vector3 posPlayer = playerController.currentPos.transform.position;
        float dist = Vector3.Distance(posPlayer, playerController.transform.position);

        // At distanceToBasket 7 the player always steps to the side neighbour (goToBasketDir 1
        // gives nextRight, any other value gives nextLeft). At 1.5 units or more from its spot, it
        // returns to that spot or, when nearer than 7, goes to position entry 1 or 3. Closer than
        // 1.5 to its spot, it steps to the side neighbour.
        if (playerController.currentPos.distanceToBasket == 7)
        {
            if (playerController.goToBasketDir == 1)
            {
                endPos = playerController.currentPos.nextRight;
            }
            else
            {
                endPos = playerController.currentPos.nextLeft;
            }
        }
        else if (dist >= 1.5f )
        {
            if (playerController.currentPos.distanceToBasket < 7)
            {
                // Example: away from spot "3" with goToBasketDir -1, the target is positions[1],
                // while direction 1 keeps spot "3". From any other inner spot the roles flip:
                // direction 1 gives positions[3] and -1 keeps the current spot.
                if (playerController.currentPos.name == "3")
                {
                    if (playerController.goToBasketDir == 1)
                    {
                        endPos = playerController.currentPos;
                    }
                    else
                    {
                        endPos = Game.Instance.positionsData.positions[1];
                    }
                }
                else
                {
                    if (playerController.goToBasketDir == 1)
                    {
                        endPos = Game.Instance.positionsData.positions[3];
                    }
                    else
                    {
                        endPos = playerController.currentPos;
                    }
                }
            }
            else
            {
                endPos = playerController.currentPos;
            }
        }
        else
        {
            if (playerController.goToBasketDir == 1)
            {
                endPos = playerController.currentPos.nextRight;
            }
            else
            {
                endPos = playerController.currentPos.nextLeft;
            }
        }

        Vector3 basketPos = Game.Instance.canasta.transform.position;
        // Flattened to the floor so the heading toward the canasta has no vertical tilt.
        basketPos.y = 0;

        // The target becomes the controller's current position at once, so the next target choice
        // starts from it even if this move is interrupted.
        playerController.currentPos = endPos;
        destinyPos = endPos.transform.position;

        playerController.playerBounced = true;
        playerController.playerIsBouncing = true;

        playerController.ResetAllTriggers();

        if (playerController.handBouncing == 1)
        {
            playerController.animator.SetTrigger("run_bounce_right");
        }
        else
        {
            playerController.animator.SetTrigger("run_bounce_left");
        }

        // Inner targets aim at the canasta turned sideways: by 40 degrees by default, 55 when a
        // defender in front is within 1 unit, and 10 with no defender in front; direction 1 uses
        // positive yaw. Outer targets aim at the target itself, turned 35 degrees with the
        // opposite sign.
        if (endPos.distanceToBasket < 7)
        {
            float baseAng = 40;
            if (IsDefenderInFront())
            {
                float distance = GetDistanceFromDefender();
                if (distance <= 1)
                {
                    baseAng = 55;
                }
            }
            else
            {
                baseAng = 10;
            }
            heading = Quaternion.Euler(0, (playerController.goToBasketDir == 1) ? baseAng : -baseAng, 0) *
                   (basketPos - playerController.transform.position).normalized;

        }
        else
        {
            heading = Quaternion.Euler(0, (playerController.goToBasketDir == 1) ? -35f : 35f, 0) *
                   (destinyPos - playerController.transform.position).normalized;
        }

        dirMove = heading.normalized;

        // rStart is what step 1 turns toward; the dirMove set here is overwritten by steps 2 and
        // 3.
        rStart = Quaternion.LookRotation(heading.normalized);

        lerp = 0;

        state = 1;

        lastTimeAI = -1;

        straight = false;
        // Within 1.5 units of the target, the turn and straight run are skipped: step 3 with
        // straight set walks directly at the target without steering.
        if (Vector3.Distance(playerController.transform.position, destinyPos) < 1.5F)
        {
            straight = true;
            state = 3;
        }
    }

    public override void OnExitState()
    {
        state = 0;
    }

    public override void OnUpdate()
    {
        base.OnUpdate();

        // speed drives the run animation blend: MoveSpeed while moving, 0 in step 4.
        playerController.animator.SetFloat("attack_speed", speed);
        
        if (state == 1) // Rotate initial target
        {
            // A factor of deltaTime*30 closes most of the gap in a few frames. Within 2 degrees
            // the rotation snaps to rStart, so the run starts exactly on that heading.
            playerController.transform.rotation = Quaternion.Lerp(playerController.transform.rotation, rStart, Time.deltaTime * 30);

            float ang = Quaternion.Angle(playerController.transform.rotation, rStart);
            if (ang <= 2)
            {
                playerController.transform.rotation = rStart;
                state = 2;
            }
        }
        else if (state == 2)// move forward to bounce target
        {
            // Accumulates distance travelled and switches to step 3 once acumul reaches 35 percent
            // of the distance still left, measured again each frame. Example, heading straight at
            // a target 4 units away in 1-unit steps: frame one moves (1 < 1.4); frame two switches
            // (2 >= 1.05) and returns without moving.
            float remainingDist = Vector3.Distance(destinyPos, playerController.transform.position);
            dirMove = playerController.transform.forward;
            dirMove.y = 0;

            Vector3 dMove = dirMove * playerController.MoveSpeed * Time.deltaTime;

            float dMoveMag = dMove.magnitude;
            acumul += dMoveMag;

            speed = playerController.MoveSpeed;

            if (acumul >= remainingDist * 0.35f)
            {
                state = 3;
                return;
            }
            else
            {
                playerController.transform.position += dMove;
            }
        }
        else if (state == 3) // move to side target
        {
            // Measured on the floor plane only, so a height difference between player and spot
            // cannot block the arrival check.
            float remainingDist = Vector2.Distance(new Vector2(playerController.transform.position.x, playerController.transform.position.z), new Vector2(destinyPos.x, destinyPos.z));
            Quaternion desiredQ = UpdateDirection();
            // Straight mode walks along the raw vector to the target without rotating. Otherwise
            // the body turns toward the target, with factor 25 instead of 5 inside 2 units, and
            // movement follows the facing.
            if (straight)
            {
                dirMove = destinyPos - playerController.transform.position;
            }
            else
            {
                playerController.transform.rotation = Quaternion.Lerp(playerController.transform.rotation, desiredQ, Time.deltaTime * (Vector3.Distance(playerController.transform.position, destinyPos) < 2 ? 25 : 5));
                dirMove = playerController.transform.forward;
            }
            dirMove.y = 0;
            // Normalising keeps the step at MoveSpeed*deltaTime even though the straight vector
            // spans the whole remaining distance.
            Vector3 dMove = dirMove.normalized * playerController.MoveSpeed * Time.deltaTime;

            float dMoveMag = dMove.magnitude;
            speed = playerController.MoveSpeed;

            // Arrives when this frame's step would reach or pass the target. It snaps onto
            // destinyPos so it cannot overshoot, then sets rFinal to face the canasta on the floor
            // plane.
            if (remainingDist <= dMoveMag)
            {
                playerController.transform.position = destinyPos;
                Vector3 finalDir = Game.Instance.canasta.position - playerController.transform.position;
                finalDir.y = 0;
                rFinal = Quaternion.LookRotation(finalDir.normalized);
                state = 4;
            }
            else
            {
                playerController.transform.position += dMove;
            }
        }
        else if (state == 4) // continue to turn
        {
            speed = 0;
            // Slerps at twice RotationSpeed and leaves within 10 degrees, so the final facing can
            // differ from rFinal by up to that much.
            playerController.transform.rotation = Quaternion.Slerp(playerController.transform.rotation, rFinal, playerController.RotationSpeed * 2 * Time.deltaTime);

            float ang = Quaternion.Angle(playerController.transform.rotation, rFinal);
            if (ang < 10)
            {
                FinishedGoTo();
            }
        }

        // Input or AI is checked every frame after movement, so any step can be cut short. During
        // the T_FASE6_BOSS tutorial this only happens at step 48.
        if (playerController.isControlled)
        {
            if (God.instance.tutorial.status != Tutorial.ETutorialState.T_FASE6_BOSS || God.instance.tutorial.step == 48)
            {
                UpdateControlled();
            }
        }
        else
        {
            if (God.instance.tutorial.status != Tutorial.ETutorialState.T_FASE6_BOSS || God.instance.tutorial.step == 48)
            {
                UpdateIA();
            }
        }
    }

    private void UpdateControlled()
    {
        if (playerController.input.DetectInput(playerController))
        {
            // A shot input becomes a dunk when no defender is in front and the player is under 3
            // floor units from the canasta; otherwise it is a normal shot.
            float distToBasket = Vector3.Distance(playerController.transform.position, new Vector3(Game.Instance.canasta.position.x, 0, Game.Instance.canasta.position.z));
            if (!IsDefenderInFront() && distToBasket < 3f)
            {
                playerController.ChangeState(EPlayerState.PS_TEAM_DUNK);
            }
            else
            {
                playerController.ChangeState(EPlayerState.PS_SHOOTING);
            }
            return;
        }
        switch (playerController.inputManager.DetectSwipe())
        {

            case InputManager.INPUT.SWIPE_LEFT:
                // Swipes after the second chained move are ignored, but they still end this
                // frame's handling.
                if (playerController.numberMoves <= 2)
                {
                    playerController.goToBasketDir = -1;
                    playerController.ChangeState(EPlayerState.PS_TEAM_ANTICIPATE_LEFT);
                }
                return;

            case InputManager.INPUT.SWIPE_RIGHT:
                if (playerController.numberMoves <= 2)
                {
                    playerController.goToBasketDir = 1;
                    playerController.ChangeState(EPlayerState.PS_TEAM_ANTICIPATE_RIGHT);
                }
                return;
            case InputManager.INPUT.TAP:
                playerController.ChangeState(EPlayerState.PS_TEAM_FAINT);
                return;
        }
    }

    private void UpdateIA()
    {
        playerController.iaController.iaAttackAction();
    }

    private Quaternion UpdateDirection()
    {
        // Ignores height so the body only turns about the vertical axis.
        Vector3 aux = destinyPos - playerController.transform.position;
        aux.y = 0;
        return Quaternion.LookRotation(aux.normalized);
    }

    private void FinishedGoTo()
    {
        state = 0;
        // Resets the chain so the next move sequence counts from zero.
        playerController.numberMoves = 0;
        playerController.ChangeState(EPlayerState.PS_TEAM_IDLE_BOUNCING);
    }

    public override void Oncollision(Collision c)
    {
        base.Oncollision(c);
        // Bumping a player in PlayerHoldPositionState costs possession: that player falls back,
        // this carrier drops the ball and goes idle without it, and possession is switched with an
        // argument of 1.5.
        if (c.collider.tag == "Player")
        {
            PlayerStateController playerController = c.collider.GetComponent<PlayerStateController>();
            // A contact with the carrier's own controller is ignored; the local variable hides the
            // field, so this.playerController names the carrier below.
            if (playerController == this.playerController)
            {
                return;
            }
            if (playerController.CurrentState is PlayerHoldPositionState)
            {
                playerController.ChangeState(EPlayerState.PS_TEAM_FALL_BACK);
                this.playerController.DropBall();
                this.playerController.ChangeState(EPlayerState.PS_IDLE_NO_BALL);
                (Game.Instance.gameStateController.currentState as TeamGameState).SwithPossession(1.5f);
            }
        }
    }
}
