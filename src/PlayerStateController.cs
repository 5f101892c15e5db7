using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A player on the court: the state machine over EPlayerState that the game states step each
/// frame (StepUpdate), the ball in the hands, the shot and the score, and the match statistics.
/// The model child (PlayerModel, its Animator and PlayerAnimEvents) sends the animation events
/// back here.
/// </summary>
public class PlayerStateController : MonoBehaviour
{
    public static event Action<int> eOnScored;
    public static event Action eOnFail;
    public static event Action eOnDunk;
    public static event Action eOnConsecutiveShots;

    static readonly string[] triggers = {
        "anticipate_left_to_left", "anticipate_right_to_left", "anticipate_left_to_right", "anticipate_right_to_right",
        "defense", "jump_defense_left", "jump_defense_right", "jump_block", "standstill",
        "fall", "fall_back", "falldown", "dunk1", "faint_shot", "shoot", "waiting_to_shoot_idle",
        "run_bounce_right", "run_bounce_left", "run", "walk", "idle", "idle_noball", "loose2", "win"
    };

    /// <summary>
    /// Own balls of the shooting modes; the one on one ball and the three point racks are in Game.
    /// </summary>
    [Header("References")]
    public Ball[] balls;
    public Camera cameraEnd;
    // Found on this object or the model when not set.
    [HideInInspector] public Animator animator;
    [HideInInspector] public InputDetection input;
    [HideInInspector] public InputManager inputManager;
    [HideInInspector] public PowerStateController powerController;
    [HideInInspector] public Transform canasta;

    [Header("Movement")]
    public float MoveSpeed = 4f;
    public float RotationSpeed = 8f;
    public float walkSpeed = 1.5f;

    [HideInInspector] public Skills skills;
    [HideInInspector] public GhostData ghost = new GhostData();
    [HideInInspector] public iAVersusController iaController;
    [HideInInspector] public PositionData currentPos;
    /// <summary>
    /// For a defender, the attacker he guards.
    /// </summary>
    [HideInInspector] public PlayerStateController playerDefending;
    /// <summary>
    /// The ball of the current or last shot.
    /// </summary>
    [HideInInspector] public Ball ballShot;

    [HideInInspector] public EPlayerState currentStateEnum;
    [HideInInspector] public EPlayerState previousStateEnum;

    [HideInInspector] public int team;
    [HideInInspector] public bool isControlled;
    [HideInInspector] public bool bTeamMode;
    [HideInInspector] public int difficultyIA;
    [HideInInspector] public bool end;

    // Ball and one on one flags
    [HideInInspector] public bool hasBall;
    [HideInInspector] public bool inZone;
    [HideInInspector] public int handBouncing = 1;
    [HideInInspector] public int goToBasketDir = 1;
    [HideInInspector] public int numberMoves;
    [HideInInspector] public bool newPossession;
    [HideInInspector] public bool playerIsBouncing;
    [HideInInspector] public bool playerBounced;
    [HideInInspector] public bool shouldResetCoverJump;
    [HideInInspector] public bool isDunkMinigame;
    [HideInInspector] public bool dunkWillScore;
    [HideInInspector] public bool instantTransition;

    // Move set by GoTo
    [HideInInspector] public Vector3 DestinyPos;
    [HideInInspector] public Vector3 lookAt;
    [HideInInspector] public bool Instant;
    [HideInInspector] public bool goWalk;
    [HideInInspector] public bool goShoot;

    // Score and statistics
    [HideInInspector] public int score;
    [HideInInspector] public int shotsFired;
    [HideInInspector] public int shotsIn;
    [HideInInspector] public int shots2;
    [HideInInspector] public int shots3;
    [HideInInspector] public int num2Shots;
    [HideInInspector] public int num3Shots;
    [HideInInspector] public int numberFireBalls;
    [HideInInspector] public int numPowersUsed;
    [HideInInspector] public bool didError;
    [HideInInspector] public bool buzzBeater;
    /// <summary>
    /// Streak multiplier of the shooting modes, 1 to 10: half a point more for each basket, a whole
    /// one for a clean one; a miss puts it back to 1.
    /// </summary>
    [HideInInspector] public float multiplier = 1f;
    /// <summary>
    /// Score factor of the bonus power.
    /// </summary>
    [HideInInspector] public float multiplicadorPower = 1f;
    [HideInInspector] public int mumberConsecutiveClean;
    [HideInInspector] public int numberConsecutiveShots;
    [HideInInspector] public int numberPointsConsecutive;
    [HideInInspector] public int maxConsecutiveShots;
    [HideInInspector] public int maxConsecutivePoints;

    Dictionary<EPlayerState, BasePlayerState> states;
    BasePlayerState currentState;
    PlayerModel model;
    Ball currentBall;
    int nextBall;
    int shotCounter;
    int cartIndex;
    bool failNotified;
    bool ghostShotScores;
    PlayerModel[] ghostModels;
    int nextGhostModel;
    float lastGhostModelTime = -1000f;

    public BasePlayerState CurrentState
    {
        get { return currentState; }
    }

    /// <summary>
    /// The ball in this player's hands, or null.
    /// </summary>
    public Ball CurrentBall
    {
        get { return currentBall != null && currentBall.player == this ? currentBall : null; }
    }

    void Awake()
    {
        model = GetComponentInChildren<PlayerModel>();
        if (model != null)
        {
            model.playerController = this;
        }
    }

    /// <summary>
    /// Sets the player up for a match: team 1 is the user, team 2 the computer or the ghost. Reads
    /// the player's data from the match, builds the states and resets the statistics.
    /// </summary>
    public void Initialize(int _team, bool teamMode)
    {
        team = _team;
        bTeamMode = teamMode;
        isControlled = team == 1;
        canasta = Game.Instance.canasta;

        if (input == null) input = GetComponent<InputDetection>();
        if (inputManager == null) inputManager = GetComponent<InputManager>();
        if (powerController == null) powerController = GetComponent<PowerStateController>();

        MatchData md = Game.Instance.matchData;
        Player data = md == null ? null : (team == 1 ? md.ControllerPlayer : md.EnemyPlayer);

        CustomizePlayer custom = GetComponent<CustomizePlayer>();
        if (custom != null)
        {
            custom.Customize(data);
            model = custom.Model;
        }
        else if (model == null)
        {
            model = GetComponentInChildren<PlayerModel>();
        }
        if (model != null)
        {
            model.playerController = this;
            if (animator == null || custom != null) animator = model.animator;
        }
        if (animator == null) animator = GetComponentInChildren<Animator>();

        if (data == null || Game.Instance.gameType == Game.GAME_TYPE.RULETA)
            skills = new Skills(100, 100, 100, 100, 100);
        else
            skills = new Skills(data.getFullStatsTwoPoints(), data.getFullStatsThreePoints(), data.getFullStatsFreeThrow(), data.getFullStatsSpeed(), data.getFullStatsDefense());

        difficultyIA = data == null ? 10 : Mathf.Clamp(data.IAValue, 0, 100);
        iaController = new iAVersusController(this);
        powerController.InitPowers(this, data != null ? data : new Player());

        // Team 1 records its shooting match into the match data (sent as the ghost of a multiplayer
        // or ranking match), unless a rival is there to play back the ghost that came with it.
        ghost = new GhostData();
        if (md != null && !bTeamMode)
        {
            if (team == 1 && (md.Ghost == null || !md.Ghost.isFilled || Game.Instance.Team2.Length == 0))
                md.Ghost = ghost;
            else if (team != 1 && md.Ghost != null && md.Ghost.isFilled)
                ghost = md.Ghost;
        }

        score = shotsFired = shotsIn = shots2 = shots3 = num2Shots = num3Shots = 0;
        numberFireBalls = numPowersUsed = 0;
        mumberConsecutiveClean = numberConsecutiveShots = numberPointsConsecutive = 0;
        maxConsecutiveShots = maxConsecutivePoints = 0;
        multiplier = 1f;
        multiplicadorPower = 1f;
        if (HasItem(ItemConsumable.EItemConsumable.IC_SPEED))
            MoveSpeed *= 2f;
        didError = buzzBeater = end = false;
        hasBall = false;
        currentBall = null;
        cartIndex = 0;

        BuildStates();
    }

    /// <summary>
    /// A boost the user equipped on player select for this match (the precision one is read by
    /// InputDetection).
    /// </summary>
    bool HasItem(ItemConsumable.EItemConsumable item)
    {
        MatchData md = Game.Instance.matchData;
        return isControlled && md != null && md.Items != null && Array.IndexOf(md.Items, item) >= 0;
    }

    void BuildStates()
    {
        states = new Dictionary<EPlayerState, BasePlayerState>();
        states[EPlayerState.PS_WAITING_TO_SHOOT] = new PlayerWaitingState(this);
        states[EPlayerState.PS_SHOOTING] = bTeamMode ? (BasePlayerState)new PlayerTeamShootingState(this) : new PlayerShootingState(this);
        states[EPlayerState.PS_SHOOTING_WAIT] = bTeamMode ? (BasePlayerState)new PlayerTeamShootingWaitState(this) : new PlayerShootingWaitState(this);
        states[EPlayerState.PS_RUNNING] = new PlayerRunningState(this);
        states[EPlayerState.PS_3P_WAIT_GRAB_BALL] = new Player3PWaitGrabBallState(this);
        states[EPlayerState.PS_IDLE_NO_BALL] = new PlayerIdleNoBallState(this);
        states[EPlayerState.PS_TEAM_INTRO_ATTACK] = new PlayerStartAttackState(this);
        states[EPlayerState.PS_TEAM_INTRO_DEFENSE] = new PlayerStartDefenseState(this);
        states[EPlayerState.PS_TEAM_IDLE_BOUNCING] = new PlayerIdleBallBouncingState(this);
        states[EPlayerState.PS_TEAM_MODE_IDLE_BALL] = new PlayerIdleBallState(this);
        states[EPlayerState.PS_TEAM_ANTICIPATE_LEFT] = new PlayerAnticipateLeft(this);
        states[EPlayerState.PS_TEAM_ANTICIPATE_RIGHT] = new PlayerAnticipateRight(this);
        states[EPlayerState.PS_TEAM_MODE_GOTO_BASKET] = new PlayerGoToBasketState(this);
        states[EPlayerState.PS_TEAM_FAINT] = new PlayerFaintState(this);
        states[EPlayerState.PS_TEAM_DUNK] = new PlayerDunkState(this);
        states[EPlayerState.PS_TEAM_MODE_FIGHT_FOR_BALL] = new PlayerFightForBallState(this);
        states[EPlayerState.PS_COVERING] = new PlayerCoveringState(this);
        states[EPlayerState.PS_TEAM_HOLD] = new PlayerHoldPositionState(this);
        states[EPlayerState.PS_TEAM_MODE_JUMP_BLOCK] = new PlayerJumpBlockState(this);
        states[EPlayerState.PS_TEAM_MODE_HIT_AND_FALL] = new PlayerHitAndFallState(this);
        states[EPlayerState.PS_TEAM_FALL] = new PlayerFallState(this);
        states[EPlayerState.PS_TEAM_FALL_BACK] = new PlayerFallBackState(this);
        states[EPlayerState.PS_WIN_CELEBRATION] = new PlayerWinCelebrationState(this);
        states[EPlayerState.PS_LOOSE] = new PlayerLooseState(this);
        currentState = null;
        currentStateEnum = EPlayerState.PS_NONE;
    }

    public void ChangeState(EPlayerState newState)
    {
        if (states == null)
        {
            BuildStates();
        }
        BasePlayerState next;
        if (!states.TryGetValue(newState, out next))
        {
            return;
        }
        if (currentState != null)
        {
            currentState.OnExitState();
        }
        previousStateEnum = currentStateEnum;
        currentStateEnum = newState;
        currentState = next;
        currentState.OnEnterState();
    }

    /// <summary>
    /// One frame of the player, called by the game state.
    /// </summary>
    public void StepUpdate()
    {
        if (currentState == null)
        {
            return;
        }
        if (!isControlled && !end && !bTeamMode && ghost != null && ghost.isFilled)
        {
            UpdateGhost();
        }
        // The shot reports when its clip is nearly over; the controller then moves on.
        if (currentState is PlayerShootingState)
        {
            bool finished = false;
            currentState.OnUpdate(ref finished);
            if (finished && currentStateEnum == EPlayerState.PS_SHOOTING)
            {
                if (CurrentBall != null)
                {
                    // The clip had no release event.
                    OnAnimationEventRelaseBall();
                }
                ChangeState(end ? EPlayerState.PS_IDLE_NO_BALL : EPlayerState.PS_SHOOTING_WAIT);
            }
        }
        else
        {
            currentState.OnUpdate();
        }
    }

    /// <summary>
    /// Playback of a recorded opponent: each event is applied when the game clock reaches it.
    /// </summary>
    void UpdateGhost()
    {
        GhostEventData e;
        while ((e = ghost.NextEvent(Game.Instance.gameTime)) != null)
        {
            switch (e.type)
            {
                case GhostEventData.EGhostEventType.E_MOVE:
                    GoTo(e.pos, false, false, true, canasta.position);
                    break;
                case GhostEventData.EGhostEventType.E_SHOOT:
                    ghostShotScores = e.value > 0;
                    ChangeState(EPlayerState.PS_SHOOTING);
                    break;
                case GhostEventData.EGhostEventType.E_POWERUP:
                    powerController.AddPowerNow(e.power);
                    break;
            }
        }
    }

    void OnCollisionEnter(Collision c)
    {
        if (currentState != null)
        {
            currentState.Oncollision(c);
        }
    }

    public void ResetAllTriggers()
    {
        for (int i = 0; i < triggers.Length; i++)
        {
            animator.ResetTrigger(triggers[i]);
        }
    }

    public bool CanShoot()
    {
        if (!hasBall || end)
        {
            return false;
        }
        switch (currentStateEnum)
        {
            case EPlayerState.PS_WAITING_TO_SHOOT:
            case EPlayerState.PS_TEAM_IDLE_BOUNCING:
            case EPlayerState.PS_TEAM_MODE_IDLE_BALL:
            case EPlayerState.PS_TEAM_MODE_GOTO_BASKET:
                return true;
        }
        return false;
    }

    public bool CheckEndGame()
    {
        return Game.Instance.gameObjectives != null && Game.Instance.gameObjectives.CheckGameEnd(this);
    }

    /// <summary>
    /// The player is out of the match: he stops and drops the ball. A shot already started is
    /// finished first.
    /// </summary>
    public void EndGame()
    {
        if (end)
        {
            return;
        }
        end = true;
        if (isDunkMinigame)
        {
            isDunkMinigame = false;
            TimeManagement.SetTimeScale(1f);
        }
        if (currentStateEnum == EPlayerState.PS_SHOOTING && !bTeamMode)
        {
            return;
        }
        ChangeState(EPlayerState.PS_IDLE_NO_BALL);
    }

    public void setIdle()
    {
        ChangeState(EPlayerState.PS_IDLE_NO_BALL);
    }

    // ---------------------------------------------------------------- moves

    /// <summary>
    /// Runs (or walks) to destiny and turns to lookAtPos; instant places him there at once. With
    /// shoot he then waits to shoot; in the three point contest he goes to the rack.
    /// </summary>
    public void GoTo(Vector3 destiny, bool instant, bool walk, bool shoot, Vector3 lookAtPos)
    {
        DestinyPos = destiny;
        Instant = instant;
        goWalk = walk;
        goShoot = shoot;
        lookAt = lookAtPos;
        Vector3 d = destiny - transform.position;
        d.y = 0;
        if (d.magnitude < 0.05f)
        {
            // Already there: only the turn to lookAt is left.
            Instant = true;
        }
        ChangeState(EPlayerState.PS_RUNNING);
    }

    /// <summary>
    /// The next spot to shoot from: in the three point contest the spot of the current rack (the
    /// next one once it is empty); otherwise a random spot 2.5 to 7 m in front of the basket, on
    /// this player's half when there are two shooters; while the free throw power runs, his free-throw spot.
    /// </summary>
    public Vector3 GetNewCourtPosition()
    {
        if (Game.Instance.gameType == Game.GAME_TYPE.THREE_POINT)
        {
            return Get3PPosition();
        }
        if (powerController.Powers[(int)EPowerType.P_FREE_THROW].IsActive)
        {
            return (team != 1 ? Game.Instance.freeThrowPosition2 : Game.Instance.Team2.Length == 0 || Game.Instance.Team2[0] == null ? Game.Instance.freeThrowPositionCenter : Game.Instance.freeThrowPosition1).position;
        }
        Vector3 basket = canasta.position;
        basket.y = transform.position.y;
        Vector3 forward = canasta.forward;
        forward.y = 0;
        if (forward.sqrMagnitude < 0.0001f)
        {
            forward = StartSpot() - basket;
            forward.y = 0;
        }
        forward.Normalize();

        float minAngle = -70f, maxAngle = 70f;
        if (Game.Instance.Team2 != null && Game.Instance.Team2.Length > 0 && Game.Instance.Team2[0] != null)
        {
            Vector3 toStart = StartSpot() - basket;
            if (Vector3.Cross(forward, toStart).y >= 0)
                minAngle = 5f;
            else
                maxAngle = -5f;
        }

        Vector3 pos = transform.position;
        for (int i = 0; i < 10; i++)
        {
            pos = basket + Quaternion.Euler(0, UnityEngine.Random.Range(minAngle, maxAngle), 0) * forward * UnityEngine.Random.Range(2.5f, 7f);
            if (Vector3.Distance(pos, transform.position) >= 1.5f)
            {
                break;
            }
        }
        return pos;
    }

    Vector3 StartSpot()
    {
        return team == 2 ? Game.Instance.startingShoot2.transform.position : Game.Instance.startingShoot1.transform.position;
    }

    /// <summary>
    /// Puts an attacker on a court spot, facing the basket.
    /// </summary>
    public void SetToPosition(PositionData p)
    {
        currentPos = p;
        transform.position = p.transform.position;
        FaceTo(canasta.position);
    }

    /// <summary>
    /// Puts a defender between the attacker's spot and the basket, where covering keeps him, facing
    /// the attacker.
    /// </summary>
    public void SetToDefensePositionFromAttacker(PositionData attackerPos)
    {
        Vector3 basket = canasta.position;
        basket.y = attackerPos.transform.position.y;
        Vector3 d = attackerPos.transform.position - basket;
        d -= d.normalized;
        transform.position = basket + d * 0.9f;
        FaceTo(attackerPos.transform.position);
    }

    void FaceTo(Vector3 target)
    {
        Vector3 d = target - transform.position;
        d.y = 0;
        if (d.sqrMagnitude > 0.0001f)
        {
            transform.rotation = Quaternion.LookRotation(d.normalized);
        }
    }

    // ---------------------------------------------------------------- three point contest

    public BallCart CurrentCart
    {
        get
        {
            BallCart[] carts = Game.Instance.carts;
            return carts == null || cartIndex >= carts.Length ? null : carts[cartIndex];
        }
    }

    public bool IsAnyCartWithBalls()
    {
        BallCart[] carts = Game.Instance.carts;
        for (int i = 0; carts != null && i < carts.Length; i++)
        {
            if (!carts[i].isEmpty())
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// The start spot turned around the basket as far as the current rack is from the first one.
    /// </summary>
    Vector3 Get3PPosition()
    {
        BallCart[] carts = Game.Instance.carts;
        if (carts == null || carts.Length == 0)
        {
            return transform.position;
        }
        if (carts[cartIndex].isEmpty())
        {
            for (int i = 1; i < carts.Length; i++)
            {
                int c = (cartIndex + i) % carts.Length;
                if (!carts[c].isEmpty())
                {
                    cartIndex = c;
                    break;
                }
            }
        }
        Vector3 basket = canasta.position;
        Vector3 from = carts[0].transform.position - basket;
        from.y = 0;
        Vector3 to = carts[cartIndex].transform.position - basket;
        to.y = 0;
        float angle = Vector3.Angle(from, to) * (Vector3.Cross(from, to).y < 0 ? -1 : 1);
        Vector3 start = StartSpot();
        Vector3 rel = start - basket;
        rel.y = 0;
        Vector3 pos = basket + Quaternion.Euler(0, angle, 0) * rel;
        pos.y = start.y;
        return pos;
    }

    /// <summary>
    /// The user's view moves to the camera of the current rack.
    /// </summary>
    public void Set3PCam()
    {
        CameraStateController cc = Game.Instance.cameraController;
        if (!isControlled || cc == null)
        {
            return;
        }
        Camera[] points = { cc.cFirst, cc.cSecond, cc.cMiddle, cc.cFourth, cc.cLast };
        if (cartIndex >= points.Length || points[cartIndex] == null || cc.cCurrentTreePoint == points[cartIndex])
        {
            return;
        }
        if (cc.cCurrentTreePoint != null)
        {
            cc.cCurrentTreePoint.enabled = false;
        }
        cc.cCurrentTreePoint = points[cartIndex];
        cc.cCurrentTreePoint.enabled = true;
        cc.bCamera3PFollowPlayer = false;
        cc.camera.enabled = false;
    }

    /// <summary>
    /// Back from the rack cameras to the main camera.
    /// </summary>
    public void Restore3PCam()
    {
        CameraStateController cc = Game.Instance.cameraController;
        if (cc.cCurrentTreePoint != null)
        {
            cc.cCurrentTreePoint.enabled = false;
            cc.cCurrentTreePoint = null;
        }
        cc.bCamera3PFollowPlayer = false;
        cc.camera.enabled = true;
    }

    // ---------------------------------------------------------------- ball

    public Ball[] getBalls()
    {
        return balls;
    }

    /// <summary>
    /// Takes a ball unless one is already in the hands: from the current rack in the three point
    /// contest, otherwise the next of the player's own balls that is not in the air.
    /// </summary>
    public void GetBall()
    {
        if (CurrentBall != null)
        {
            return;
        }
        Ball b = null;
        if (Game.Instance.gameType == Game.GAME_TYPE.THREE_POINT)
        {
            BallCart cart = CurrentCart;
            if (cart != null)
            {
                b = cart.GetBall();
            }
        }
        else if (balls != null && balls.Length > 0)
        {
            for (int i = 0; i < balls.Length && b == null; i++)
            {
                Ball candidate = balls[(nextBall + i) % balls.Length];
                if (candidate != null && !candidate.bUpInTheAir && candidate.player == null)
                {
                    b = candidate;
                    nextBall = (nextBall + i + 1) % balls.Length;
                }
            }
            if (b == null)
            {
                b = balls[nextBall];
                nextBall = (nextBall + 1) % balls.Length;
            }
        }
        if (b != null)
        {
            GiveBall(b);
        }
    }

    /// <summary>
    /// Puts the ball in this player's hands (the model's "Ball" bone) and readies it for a shot.
    /// </summary>
    public void GiveBall(Ball b)
    {
        if (b == null)
        {
            return;
        }
        b.gameObject.SetActive(true);
        b.player = this;
        Transform hand = model != null ? model.GetBallBone() : null;
        if (hand != null)
        {
            b.transform.SetParent(hand);
            b.transform.localPosition = Vector3.zero;
        }
        else
        {
            b.transform.SetParent(transform);
            b.transform.localPosition = new Vector3(0, 1.2f, 0.6f);
        }
        b.rigidbody.velocity = Vector3.zero;
        b.Reset();
        b.shotId = ++shotCounter;
        currentBall = b;
        ballShot = b;
        hasBall = true;
    }

    Ball ReleaseBall()
    {
        Ball b = CurrentBall;
        hasBall = false;
        currentBall = null;
        if (b == null)
        {
            return null;
        }
        b.player = null;
        b.transform.SetParent(null);
        b.rigidbody.isKinematic = false;
        return b;
    }

    /// <summary>
    /// Lets the ball fall from the hands.
    /// </summary>
    public void DropBall()
    {
        Ball b = ReleaseBall();
        if (b != null)
        {
            b.bUpInTheAir = false;
            b.rigidbody.velocity = transform.forward + Vector3.up;
        }
    }

    /// <summary>
    /// Animation event of the shot: throws the ball at the basket. The speed factor comes from the
    /// shot bar (1 in the green zone; 0.9 to 1.1 outside it, which misses); a ghost repeats the
    /// outcome of the recorded shot.
    /// </summary>
    public void OnAnimationEventRelaseBall()
    {
        Ball b = CurrentBall;
        if (currentStateEnum != EPlayerState.PS_SHOOTING || b == null)
        {
            return;
        }
        float speed;
        if (!isControlled && ghost != null && ghost.isFilled)
            speed = ghostShotScores ? 1f : (UnityEngine.Random.Range(0, 2) == 0 ? 0.9f : 1.1f);
        else
            speed = input.calculateSpeed(this);

        ReleaseBall();
        b.rigidbody.velocity = GetShotVelocity(b.transform.position, canasta.position, speed);
        LaunchedBall(b);

        if (bTeamMode)
        {
            ChangeState(EPlayerState.PS_SHOOTING_WAIT);
        }
    }

    void LaunchedBall(Ball b)
    {
        b.playerShot = this;
        b.bUpInTheAir = true;
        b.multPower = multiplicadorPower;
        ballShot = b;
        shotsFired++;
        failNotified = false;
        if (bTeamMode)
        {
            Game.Instance.posessionShot = true;
            Game.Instance.isCountingPenaltyFiveSecond = false;
        }
    }

    /// <summary>
    /// Launch velocity that carries the ball from "from" through "to" (55 degrees up, steeper
    /// close to the basket), scaled by speedFactor.
    /// </summary>
    static Vector3 GetShotVelocity(Vector3 from, Vector3 to, float speedFactor)
    {
        float g = -Physics.gravity.y;
        if (g <= 0)
        {
            g = 9.81f;
        }
        Vector3 flat = to - from;
        flat.y = 0;
        float d = flat.magnitude;
        float h = to.y - from.y;
        float angle = (d < 2f ? 68f : 55f) * Mathf.Deg2Rad;
        float cos = Mathf.Cos(angle);
        float denom = 2f * cos * cos * (d * Mathf.Tan(angle) - h);
        if (d < 0.05f || denom <= 0)
        {
            return Vector3.up * Mathf.Sqrt(2f * g * (Mathf.Max(h, 0) + 0.5f)) * speedFactor;
        }
        float v = Mathf.Sqrt(g * d * d / denom) * speedFactor;
        return flat.normalized * v * cos + Vector3.up * v * Mathf.Sin(angle);
    }

    /// <summary>
    /// Animation event of the dunk: a controlled player gets the slow-motion swipe (a swipe down
    /// ends it, see PlayerDunkState).
    /// </summary>
    public void StartDunkMinigame()
    {
        if (!isControlled || currentStateEnum != EPlayerState.PS_TEAM_DUNK)
        {
            return;
        }
        isDunkMinigame = true;
        TimeManagement.SetTimeScale(0.3f);
    }

    /// <summary>
    /// Animation event of the dunk: the ball goes down through the hoop (off the rim when the dunk
    /// will not score).
    /// </summary>
    public void DropBallFromDunk()
    {
        if (isDunkMinigame)
        {
            isDunkMinigame = false;
            TimeManagement.SetTimeScale(1f);
        }
        Ball b = ReleaseBall();
        if (b == null)
        {
            return;
        }
        Vector3 hoop = canasta.position;
        if (dunkWillScore)
        {
            b.transform.position = hoop + Vector3.up * 0.25f;
            b.rigidbody.velocity = Vector3.down * 4f;
        }
        else
        {
            Vector3 away = transform.position - hoop;
            away.y = 0;
            b.rigidbody.velocity = away.normalized * 2f + Vector3.up * 2f;
        }
        LaunchedBall(b);
    }

    // ---------------------------------------------------------------- score

    /// <summary>
    /// A basket by this player (from the hoop trigger). In one on one the replay follows and then
    /// the other team attacks.
    /// </summary>
    public void AddScoreToTeam(Ball b)
    {
        // The streak multiplier and the bonus power count in the shooting modes, not in one on one
        // or the three point contest.
        bool multiplied = !bTeamMode && Game.Instance.gameType != Game.GAME_TYPE.THREE_POINT;
        int points = b.points;
        if (multiplied)
        {
            points = Mathf.RoundToInt(b.points * Mathf.RoundToInt(multiplier) * b.multPower);
        }
        if (HasItem(ItemConsumable.EItemConsumable.IC_2X))
            points *= 2;
        score += points;
        shotsIn++;
        if (b.points == 2)
            num2Shots++;
        else if (b.points == 3)
            num3Shots++;

        numberConsecutiveShots++;
        numberPointsConsecutive += points;
        if (b.neta)
            mumberConsecutiveClean++;
        maxConsecutiveShots = Mathf.Max(maxConsecutiveShots, numberConsecutiveShots);
        maxConsecutivePoints = Mathf.Max(maxConsecutivePoints, numberPointsConsecutive);
        if (multiplied)
            multiplier = Mathf.Min(10f, multiplier + (b.neta ? 1f : 0.5f));
        if (end)
            buzzBeater = true;
        if (ghost != null)
            ghost.SetShotScore(b.shotId, points);

        if (eOnScored != null)
            eOnScored(points);
        if (currentStateEnum == EPlayerState.PS_TEAM_DUNK && eOnDunk != null)
            eOnDunk();
        if (numberConsecutiveShots % 3 == 0 && eOnConsecutiveShots != null)
            eOnConsecutiveShots();

        if (bTeamMode)
        {
            TeamGameState tgs = Game.Instance.gameStateController.currentState as TeamGameState;
            if (tgs != null)
                tgs.PlayerReplayDelayed(1.5f);
        }
    }

    /// <summary>
    /// A missed shot (the ball reached the floor); told once per shot.
    /// </summary>
    public void ShotFail()
    {
        if (failNotified)
        {
            return;
        }
        failNotified = true;
        if (eOnFail != null)
            eOnFail();
    }

    /// <summary>
    /// One on one: the loose ball was caught by a player of this team, who starts a new possession.
    /// </summary>
    public void ResetStateTeam(int _team)
    {
        TeamGameState tgs = Game.Instance.gameStateController.currentState as TeamGameState;
        if (tgs != null)
            tgs.SetInitialState(_team);
    }

    // ---------------------------------------------------------------- looks

    /// <summary>
    /// Leaves an after-image of the player that fades in the given seconds (speed power); up to
    /// three at a time.
    /// </summary>
    public void SetOneGhostModel(float time)
    {
        if (model == null || Time.time - lastGhostModelTime < time / 3f)
        {
            return;
        }
        lastGhostModelTime = Time.time;
        if (ghostModels == null)
        {
            ghostModels = new PlayerModel[3];
            for (int i = 0; i < ghostModels.Length; i++)
            {
                GameObject copy = Instantiate(model.gameObject) as GameObject;
                foreach (PlayerAnimEvents e in copy.GetComponentsInChildren<PlayerAnimEvents>())
                    Destroy(e);
                foreach (Ball b in copy.GetComponentsInChildren<Ball>())
                    Destroy(b.gameObject);
                ghostModels[i] = copy.GetComponent<PlayerModel>();
                ghostModels[i].Init(animator);
            }
        }
        ghostModels[nextGhostModel].SetGhostEffect(time);
        nextGhostModel = (nextGhostModel + 1) % ghostModels.Length;
    }
}
