/*
 * Drives the tutorial's on-screen guidance for several phases, reading the shared status and step
 * from God.instance.tutorial. Each SetState call rebuilds the layout for the current step: it
 * resets button interactability, spawns at most one goMano prompt from prefabMano and, for some
 * steps, freezes the tutorial, shows a coach popup or scripts a player's state. Update runs every
 * unpaused frame. It shows a prompt while the Team1 rampage power is active, and in T_FASE6_BOSS
 * it rewinds stalled steps, counts down two timers and matches swipe or tap input to the current
 * step. Each accepted input and each expired next-action timer calls DoMagicStep on the shared
 * tutorial.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Registers itself in the shared tutorial's lTutorials list when enabled. It owns at most one
/// goMano at a time: SetState destroys the previous one before creating another, and Update creates
/// one only when none exists.
/// </summary>
public class TutorialGame : MonoBehaviour, ITutorial
{
    public Button buttonPause;
    public UIGameManager uiGame;
    public Button buttonRetry1;
    public Button buttonRetry2;
    public RectTransform rectContinueMissionCompleted;
    public GameObject prefabMano;
    /// <summary>
    /// Unity's overloaded bool conversion makes the if (goMano) checks false both when nothing was
    /// spawned and after Destroy has taken effect, so the same checks cover both cases.
    /// </summary>
    private GameObject goMano;
    /// <summary>
    /// Reassigned each time goMano is spawned, so it always refers to the Animator inside the
    /// current prompt instance.
    /// </summary>
    private Animator animatorMano;
    /// <summary>
    /// While true, Update counts player2JumpDelayTime down by frame time in T_FASE6_BOSS. Once it
    /// reaches zero or below, Team2 jumps and a 1.1 second next action is scheduled.
    /// </summary>
    private bool player2JumpDelayed = false;
    private float player2JumpDelayTime = 0;
    /// <summary>
    /// A single pending call to NextAction. Setting nextActionTime again while it is pending
    /// replaces the earlier countdown instead of queueing a second call. At 60 fps, a 0.1 second
    /// wait expires after about six frames.
    /// </summary>
    private bool nextActionDelayed = false;
    private float nextActionTime = 0;

    public void OnEnd()
    {
        // Only the prompt object is removed here; pending timers and button interactability are
        // left as they are.
        if (goMano)
            Destroy(goMano);
    }

    private void OnEnable()
    {
        // The Contains check keeps repeated enable cycles from adding this component to lTutorials
        // more than once.
        if (!God.instance.tutorial.lTutorials.Contains(this))
            God.instance.tutorial.lTutorials.Add(this);

        // Running SetState on every enable makes the layout match whatever status and step the
        // shared tutorial holds at that moment.
        SetState();
    }

    public void OnScoredFire()
    {
        // When ShouldShowFireTutorial returns false, nothing in the tutorial state changes.
        if (God.instance.tutorial.ShouldShowFireTutorial())
        {
            // Freezing and stopping the 1v1 clock hold play while the popup is open. The callback
            // lifts both only after CompleteFireBall, so the tutorial stays frozen until the
            // popup's callback runs.
            God.instance.tutorial.freeze = true;
            God.instance.tutorial.shouldCountTime1v1 = false;
            UIGenericPopup.Instance.ShowBoss(EditedMatch.PopupType.CoachPose1, "tutorial_21", string.Empty, delegate {
                God.instance.tutorial.CompleteFireBall();
                God.instance.tutorial.freeze = false;
                God.instance.tutorial.shouldCountTime1v1 = true;
            }, false);
        }
    }
    // Script to change layout based on tutorial step
    public void SetState()
    {
        // Destroying first means each call leaves at most one prompt, and a step with no prompt
        // branch ends with none on screen.
        if (goMano)
            Destroy(goMano);

        // Every call starts with all four buttons enabled, so a lock from an earlier step never
        // carries over. The branches below only disable what their own step needs.
        buttonRetry1.interactable = true;
        buttonRetry2.interactable = true;
        buttonPause.interactable = true;
        rectContinueMissionCompleted.gameObject.GetComponent<Button>().interactable = true;

        if (God.instance.tutorial.status == Tutorial.ETutorialState.T_FASE1)
        {
            // Throughout T_FASE1 the pause button stays disabled, whatever the step.
            buttonPause.interactable = false;

            // Steps 5, 7 and 8 keep the defaults, apart from the disabled pause button.
            if (God.instance.tutorial.step == 5)
            {

            }
            else if (God.instance.tutorial.step == 6)
            {
                // SetParent with false keeps the prefab's local layout instead of preserving its
                // world position. That makes the anchoredPosition3D set below relative to this
                // object's RectTransform.
                goMano = Instantiate(prefabMano) as GameObject;
                goMano.transform.SetParent(transform, false);
                animatorMano = goMano.GetComponentInChildren<Animator>();
                animatorMano.Play("ManoTutSwipeInicio");
                // Every prompt made in SetState uses a z of -1; the rampage prompt in Update uses
                // 0.
                goMano.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 150, -1);
            }
            else if (God.instance.tutorial.step == 7)
            {

            }
            else if (God.instance.tutorial.step == 8)
            {

            }
            else if (God.instance.tutorial.step == 9)
            {
                goMano = Instantiate(prefabMano) as GameObject;
                // Parenting to rectContinueMissionCompleted makes the (120, 0) offset relative to
                // that button's rect, so the prompt follows the button.
                goMano.transform.SetParent(rectContinueMissionCompleted, false);
                animatorMano = goMano.GetComponentInChildren<Animator>();
                animatorMano.Play("ManoTutTapLvlSelect");
                goMano.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(120, 0, -1);
            }
        }
        else if (God.instance.tutorial.status == Tutorial.ETutorialState.T_FASE5)
        {
            // In T_FASE5, only step 4 changes anything beyond the defaults.
            if (God.instance.tutorial.step == 4)
            {
                goMano = Instantiate(prefabMano) as GameObject;
                goMano.transform.SetParent(transform, false);
                animatorMano = goMano.GetComponentInChildren<Animator>();
                animatorMano.Play("ManoTutTapLvlSelect");
                goMano.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(50, -400, -1);
            }
        }
        else if (God.instance.tutorial.status == Tutorial.ETutorialState.T_FASE6_BOSS)
        {
            // T_FASE6_BOSS steps follow three patterns. Popup steps freeze play and call
            // DoMagicStep from the popup callback. Prompt steps freeze play, show goMano and wait
            // for the matching gesture in Update. Scripted steps change a player's state and arm
            // the nextAction timer. Steps 8, 11, 14, 17, 21, 26, 31, 34, 38, 42 and 46 have no
            // branch and only get the reset defaults.
            if (God.instance.tutorial.step == 6)
            {
                God.instance.tutorial.shouldCountTime1v1 = false;
                God.instance.tutorial.freeze = true;
                // This callback leaves freeze and shouldCountTime1v1 as set just above. In this
                // class they are lifted by the accepted gestures in Update and by step 48.
                UIGenericPopup.Instance.ShowBoss(EditedMatch.PopupType.CoachPose1, "tutorial_1v1_1", string.Empty, delegate {
                    God.instance.tutorial.DoMagicStep();                    
                }, false);
            }
            else if (God.instance.tutorial.step == 7)
            {
                // Step 7 is answered by the SWIPE_LEFT branch in Update. That branch unfreezes
                // play, which this branch does not set itself.
                goMano = Instantiate(prefabMano) as GameObject;
                goMano.transform.SetParent(transform, false);
                animatorMano = goMano.GetComponentInChildren<Animator>();
                goMano.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, -100, -1);
                animatorMano.Play("ManoTutSwipeLateral2");
            }
            else if (God.instance.tutorial.step == 9)
            {
                // No popup at step 9: the tutorial is frozen and handed on through DoMagicStep
                // immediately.
                God.instance.tutorial.shouldCountTime1v1 = false;
                God.instance.tutorial.freeze = true;
                God.instance.tutorial.DoMagicStep();
            }
            else if (God.instance.tutorial.step == 10)
            {
                // Step 10 is answered by the SWIPE_RIGHT branch in Update.
                goMano = Instantiate(prefabMano) as GameObject;
                goMano.transform.SetParent(transform, false);
                animatorMano = goMano.GetComponentInChildren<Animator>();
                goMano.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, -100, -1);
                animatorMano.Play("ManoTutSwipeLateral");
            }
            else if (God.instance.tutorial.step == 12)
            {
                God.instance.tutorial.shouldCountTime1v1 = false;
                God.instance.tutorial.freeze = true;
                UIGenericPopup.Instance.ShowBoss(EditedMatch.PopupType.CoachPose1, "tutorial_1v1_3", string.Empty, delegate
                {
                    God.instance.tutorial.DoMagicStep();                    
                }, false);
            }
            else if (God.instance.tutorial.step == 13)
            {
                // Step 13 is answered by the TAP branch in Update.
                God.instance.tutorial.shouldCountTime1v1 = false;
                God.instance.tutorial.freeze = true;
                goMano = Instantiate(prefabMano) as GameObject;
                goMano.transform.SetParent(transform, false);
                animatorMano = goMano.GetComponentInChildren<Animator>();
                goMano.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, -100, -1);
                animatorMano.Play("ManoTutTapLvlSelect");
            }
            else if (God.instance.tutorial.step == 15)
            {
                God.instance.tutorial.shouldCountTime1v1 = false;
                God.instance.tutorial.freeze = true;
                UIGenericPopup.Instance.ShowBoss(EditedMatch.PopupType.CoachPose1, "tutorial_1v1_4", string.Empty, delegate
                {
                    God.instance.tutorial.DoMagicStep();                    
                }, false);
            }
            else if (God.instance.tutorial.step == 16)
            {
                // Step 16 is answered by the DetectInput check at the end of Update, not by the
                // swipe switch.
                God.instance.tutorial.shouldCountTime1v1 = false;
                God.instance.tutorial.freeze = true;
                goMano = Instantiate(prefabMano) as GameObject;
                goMano.transform.SetParent(transform, false);
                animatorMano = goMano.GetComponentInChildren<Animator>();
                goMano.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 0, -1);
                animatorMano.Play("ManoTutSwipeInicio");
            }
            else if (God.instance.tutorial.step == 18)
            {
                // goToBasketDir is paired with the matching anticipate state: 1 with RIGHT here,
                // -1 with LEFT at steps 23 and 39. Update's swipe handling uses the same pairing
                // for Team1.
                Game.Instance.Team2[0].goToBasketDir = 1;
                Game.Instance.Team2[0].ChangeState(EPlayerState.PS_TEAM_ANTICIPATE_RIGHT);
                // After 0.1 seconds, Update's countdown calls NextAction.
                nextActionDelayed = true;
                nextActionTime = 0.1f;
            }
            else if (God.instance.tutorial.step == 19)
            {
                God.instance.tutorial.shouldCountTime1v1 = false;
                God.instance.tutorial.freeze = true;
                UIGenericPopup.Instance.ShowBoss(EditedMatch.PopupType.CoachPose1, "tutorial_1v1_5", string.Empty, delegate {
                    God.instance.tutorial.DoMagicStep();                    
                }, false);
            }
            else if (God.instance.tutorial.step == 20)
            {
                God.instance.tutorial.shouldCountTime1v1 = false;
                God.instance.tutorial.freeze = true;
                // Step 20 is answered by SWIPE_LEFT in Update, which only unfreezes play and arms
                // a 0.1 second timer.
                goMano = Instantiate(prefabMano) as GameObject;
                goMano.transform.SetParent(transform, false);
                animatorMano = goMano.GetComponentInChildren<Animator>();
                goMano.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 0, -1);
                animatorMano.Play("ManoTutSwipeLateral2");
            }
            else if (God.instance.tutorial.step == 22)
            {
                (Game.Instance.Team1[0].CurrentState as PlayerCoveringState).Jump();
                // Steps 22, 27 and 43 script a Team1 defensive jump. All triggers are cleared
                // before the side-specific trigger is set. The waits are 0.8, 0.8 and 1.0 seconds.
                Game.Instance.Team1[0].ResetAllTriggers();
                Game.Instance.Team1[0].animator.SetTrigger("jump_defense_right");
                nextActionDelayed = true;
                nextActionTime = 0.8f;
            }
            else if (God.instance.tutorial.step == 23)
            {
                // Mirrors step 18 on the other side: -1 goes with the LEFT anticipate state.
                Game.Instance.Team2[0].goToBasketDir = -1;
                Game.Instance.Team2[0].ChangeState(EPlayerState.PS_TEAM_ANTICIPATE_LEFT);
                nextActionDelayed = true;
                nextActionTime = 0.1f;
            }
            else if (God.instance.tutorial.step == 24)
            {
                // As at step 9, play is frozen and handed on at once, with no popup.
                God.instance.tutorial.shouldCountTime1v1 = false;
                God.instance.tutorial.freeze = true;
                God.instance.tutorial.DoMagicStep();
            }
            else if (God.instance.tutorial.step == 25)
            {
                God.instance.tutorial.shouldCountTime1v1 = false;
                God.instance.tutorial.freeze = true;
                // Step 25 is answered by SWIPE_RIGHT in Update.
                goMano = Instantiate(prefabMano) as GameObject;
                goMano.transform.SetParent(transform, false);
                animatorMano = goMano.GetComponentInChildren<Animator>();
                goMano.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 0, -1);
                animatorMano.Play("ManoTutSwipeLateral");
            }
            else if (God.instance.tutorial.step == 27)
            {
                (Game.Instance.Team1[0].CurrentState as PlayerCoveringState).Jump();
                Game.Instance.Team1[0].ResetAllTriggers();
                Game.Instance.Team1[0].animator.SetTrigger("jump_defense_left");
                nextActionDelayed = true;
                nextActionTime = 0.8f;
            }
            else if (God.instance.tutorial.step == 28)
            {
                // Team2 is put into its shooting state, with 0.5 seconds before the next action.
                Game.Instance.Team2[0].ChangeState(EPlayerState.PS_SHOOTING);
                nextActionDelayed = true;
                nextActionTime = 0.5f;
            }
            else if (God.instance.tutorial.step == 29)
            {
                God.instance.tutorial.shouldCountTime1v1 = false;
                God.instance.tutorial.freeze = true;
                UIGenericPopup.Instance.ShowBoss(EditedMatch.PopupType.CoachPose2, "tutorial_1v1_7", string.Empty, delegate {
                    God.instance.tutorial.DoMagicStep();                    
                }, false);
            }
            else if (God.instance.tutorial.step == 30)
            {
                God.instance.tutorial.shouldCountTime1v1 = false;
                God.instance.tutorial.freeze = true;
                // Step 30 is answered by SWIPE_UP in Update, which puts Team1 into the jump-block
                // state.
                goMano = Instantiate(prefabMano) as GameObject;
                goMano.transform.SetParent(transform, false);
                animatorMano = goMano.GetComponentInChildren<Animator>();
                goMano.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 0, -1);
                animatorMano.Play("ManoTutSwipeInicio");
            }
            else if (God.instance.tutorial.step == 32)
            {
                God.instance.tutorial.shouldCountTime1v1 = false;
                God.instance.tutorial.freeze = true;
                UIGenericPopup.Instance.ShowBoss(EditedMatch.PopupType.CoachPose1, "tutorial_1v1_8", string.Empty, delegate {
                    God.instance.tutorial.DoMagicStep();                    
                }, false);
            }
            else if (God.instance.tutorial.step == 33)
            {
                God.instance.tutorial.shouldCountTime1v1 = false;
                God.instance.tutorial.freeze = true;
                // Step 33 is answered by SWIPE_RIGHT in Update, with a 0.4 second wait.
                goMano = Instantiate(prefabMano) as GameObject;
                goMano.transform.SetParent(transform, false);
                animatorMano = goMano.GetComponentInChildren<Animator>();
                goMano.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 0, -1);
                animatorMano.Play("ManoTutSwipeLateral");
            }
            else if (God.instance.tutorial.step == 35)
            {
                // At 1.5 seconds, this is the longest wait scripted in SetState.
                Game.Instance.Team2[0].ChangeState(EPlayerState.PS_TEAM_MODE_HIT_AND_FALL);
                nextActionDelayed = true;
                nextActionTime = 1.5f;
            }
            else if (God.instance.tutorial.step == 36)
            {
                God.instance.tutorial.shouldCountTime1v1 = false;
                God.instance.tutorial.freeze = true;
                UIGenericPopup.Instance.ShowBoss(EditedMatch.PopupType.CoachPose1, "tutorial_1v1_9", string.Empty, delegate {
                    God.instance.tutorial.DoMagicStep();                    
                }, false);
            }
            else if (God.instance.tutorial.step == 37)
            {
                God.instance.tutorial.shouldCountTime1v1 = false;
                God.instance.tutorial.freeze = true;
                // Step 37 is answered by SWIPE_UP in Update, which puts Team1 into the dunk state.
                goMano = Instantiate(prefabMano) as GameObject;
                goMano.transform.SetParent(transform, false);
                animatorMano = goMano.GetComponentInChildren<Animator>();
                goMano.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 0, -1);
                animatorMano.Play("ManoTutSwipeInicio");
            }
            else if (God.instance.tutorial.step == 39)
            {
                Game.Instance.Team2[0].goToBasketDir = -1;
                Game.Instance.Team2[0].ChangeState(EPlayerState.PS_TEAM_ANTICIPATE_LEFT);
                nextActionDelayed = true;
                nextActionTime = 0.1f;
            }
            else if (God.instance.tutorial.step == 40)
            {
                God.instance.tutorial.shouldCountTime1v1 = false;
                God.instance.tutorial.freeze = true;
                UIGenericPopup.Instance.ShowBoss(EditedMatch.PopupType.CoachPose2, "tutorial_1v1_10", string.Empty, delegate {
                    God.instance.tutorial.DoMagicStep();                    
                }, false);
            }
            else if (God.instance.tutorial.step == 41)
            {
                God.instance.tutorial.shouldCountTime1v1 = false;
                God.instance.tutorial.freeze = true;
                // Step 41 is answered by SWIPE_RIGHT in Update.
                goMano = Instantiate(prefabMano) as GameObject;
                goMano.transform.SetParent(transform, false);
                animatorMano = goMano.GetComponentInChildren<Animator>();
                goMano.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 0, -1);
                animatorMano.Play("ManoTutSwipeLateral");
            }
            else if (God.instance.tutorial.step == 43)
            {
                (Game.Instance.Team1[0].CurrentState as PlayerCoveringState).Jump();
                Game.Instance.Team1[0].ResetAllTriggers();
                Game.Instance.Team1[0].animator.SetTrigger("jump_defense_left");
                nextActionDelayed = true;
                nextActionTime = 1.0f;
            }
            else if (God.instance.tutorial.step == 44)
            {
                God.instance.tutorial.shouldCountTime1v1 = false;
                God.instance.tutorial.freeze = true;
                UIGenericPopup.Instance.ShowBoss(EditedMatch.PopupType.CoachPose2, "tutorial_1v1_11", string.Empty, delegate {
                    God.instance.tutorial.DoMagicStep();                    
                }, false);
            }
            else if (God.instance.tutorial.step == 45)
            {
                God.instance.tutorial.shouldCountTime1v1 = false;
                God.instance.tutorial.freeze = true;
                // Step 45 is answered by SWIPE_DOWN in Update, and only this step plays the
                // ManoTutDown animation.
                goMano = Instantiate(prefabMano) as GameObject;
                goMano.transform.SetParent(transform, false);
                animatorMano = goMano.GetComponentInChildren<Animator>();
                goMano.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 0, -1);
                animatorMano.Play("ManoTutDown");
            }
            else if (God.instance.tutorial.step == 47)
            {
                God.instance.tutorial.shouldCountTime1v1 = false;
                God.instance.tutorial.freeze = true;
                UIGenericPopup.Instance.ShowBoss(EditedMatch.PopupType.CoachPose2, "tutorial_1v1_12", string.Empty, delegate {
                    God.instance.tutorial.DoMagicStep();                    
                }, false);
            }
            else if (God.instance.tutorial.step == 48)
            {
                // Step 48 restores the clock and unfreezes without a popup. Update's gesture
                // matching also stops at step 48, so no later step is driven by swipes.
                God.instance.tutorial.shouldCountTime1v1 = true;
                God.instance.tutorial.freeze = false;
            }
            else if (God.instance.tutorial.step == 49)
            {
                // The next action fires one second later, while the buttons below stay locked.
                nextActionDelayed = true;
                nextActionTime = 1.0f;
                // Disable all buttons in the mission complete layout to prevent the player from leaving
                buttonRetry1.interactable = false;
                buttonRetry2.interactable = false;
                rectContinueMissionCompleted.gameObject.GetComponent<Button>().interactable = false;
            }
            else if (God.instance.tutorial.step == 50)
            {
                // The lock has to be repeated at step 50 because the reset at the top of SetState
                // re-enabled all the buttons.
                buttonRetry1.interactable = false;
                buttonRetry2.interactable = false;
                rectContinueMissionCompleted.gameObject.GetComponent<Button>().interactable = false;
                UIGenericPopup.Instance.ShowBoss(EditedMatch.PopupType.CoachPose2, "tutorial_10", string.Empty, delegate {
                    God.instance.tutorial.DoMagicStep();
                }, false);
            }
            else if (God.instance.tutorial.step == 51)
            {
                // Only buttonRetry2 is left usable, and the prompt is attached to it.
                buttonRetry1.interactable = false;
                buttonRetry2.interactable = true;
                rectContinueMissionCompleted.gameObject.GetComponent<Button>().interactable = false;
                goMano = Instantiate(prefabMano) as GameObject;
                goMano.transform.SetParent(buttonRetry2.GetComponent<RectTransform>(), false);
                // GetChild(0) needs the Animator on the prefab's first child itself. The
                // GetComponentInChildren calls used elsewhere search the whole hierarchy,
                // including the root.
                animatorMano = goMano.transform.GetChild(0).GetComponent<Animator>();
                animatorMano.Play("ManoTutTapLvlSelect");
                // Because the parent is buttonRetry2's RectTransform, the (20, 0) offset is
                // measured from that button.
                goMano.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(20, 0, -1);
            }
        }
    }

    void Update()
    {
        // Returning here skips everything else, so neither timer counts down and no input is
        // matched while the game is paused.
        if (Game.Instance.isPaused)
            return;

        // Show hand to signal powerup
        if (Game.Instance.Team1[0].powerController.Powers[(int)EPowerType.P_RAMPAGE].IsActive)
        {
            // If a prompt from SetState already exists, it is kept and no rampage prompt is
            // created. Otherwise the prompt is created once and reused for as long as the power
            // stays active.
            if (!goMano)
            {
                goMano = Instantiate(prefabMano) as GameObject;
                // SetParent without false keeps the world position, so local position, rotation
                // and scale are reset by hand on the next lines.
                goMano.transform.SetParent(transform);
                goMano.transform.localPosition = Vector3.zero;
                goMano.transform.localRotation = Quaternion.identity;
                goMano.transform.localScale = Vector3.one;
                animatorMano = goMano.transform.GetChild(0).GetComponent<Animator>();
                animatorMano.Play("ManoTutTapLvlSelect");
                goMano.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, -400, 0);
                // The animator speed of 2 plays the tap animation twice as fast; only this prompt
                // changes the speed.
                animatorMano.speed = 2;
            }
        }
        else if (God.instance.tutorial.status == Tutorial.ETutorialState.T_FINISHED)
        {
            // The prompt is removed on T_FINISHED only in frames where the rampage power is
            // inactive.
            if (goMano)
                Destroy(goMano);
        }

        // Tutorial
        if (God.instance.tutorial.status == Tutorial.ETutorialState.T_FASE6_BOSS)
        {
            // Recover when a scripted move ended in an unexpected state
            if (God.instance.tutorial.step == 17 && Game.Instance.Team1[0].currentStateEnum == EPlayerState.PS_TEAM_IDLE_BOUNCING)
            {
                // At steps 17 and 38, Team1 is checked before Team2; at step 31, Team2 is checked
                // first. When both players are idle bouncing, the earlier check decides. The
                // return ends the frame, so the timers and input below wait for the next one.
                God.instance.tutorial.step = 6;
                God.instance.tutorial.DoMagic();
                return;
            }
            else if (God.instance.tutorial.step == 17 && Game.Instance.Team2[0].currentStateEnum == EPlayerState.PS_TEAM_IDLE_BOUNCING)
            {
                // If Team2 becomes idle first at step 17, the tutorial is handed on instead of
                // rewound.
                God.instance.tutorial.DoMagicStep();
                return;
            }
            else if (God.instance.tutorial.step == 31 && Game.Instance.Team2[0].currentStateEnum == EPlayerState.PS_TEAM_IDLE_BOUNCING)
            {
                // Step 31 rewinds to 18 when Team2 becomes idle first.
                God.instance.tutorial.step = 18;
                God.instance.tutorial.DoMagic();
                return;
            }
            else if (God.instance.tutorial.step == 31 && Game.Instance.Team1[0].currentStateEnum == EPlayerState.PS_TEAM_IDLE_BOUNCING)
            {
                // If Team1 becomes idle first at step 31, the tutorial is handed on.
                God.instance.tutorial.DoMagicStep();
                return;
            }
            else if (God.instance.tutorial.step == 38 && Game.Instance.Team1[0].currentStateEnum == EPlayerState.PS_TEAM_IDLE_BOUNCING)
            {
                // Step 38 rewinds to 32 when Team1 becomes idle first.
                God.instance.tutorial.step = 32;                
                God.instance.tutorial.DoMagic();
                return;
            }
            else if (God.instance.tutorial.step == 38 && Game.Instance.Team2[0].currentStateEnum == EPlayerState.PS_TEAM_IDLE_BOUNCING)
            {
                God.instance.tutorial.DoMagicStep();
                return;
            }

            if (player2JumpDelayed)
            {
                // Counting down by Time.deltaTime ties the delay to real frame time, independent
                // of frame rate.
                player2JumpDelayTime -= Time.deltaTime;

                if (player2JumpDelayTime <= 0)
                {
                    player2JumpDelayed = false;
                    (Game.Instance.Team2[0].CurrentState as PlayerCoveringState).Jump();
                    // The 1.1 second countdown starts in the same frame, and the block just below
                    // already subtracts this frame's delta from it.
                    nextActionDelayed = true;
                    nextActionTime = 1.1f;
                }
            }
            if (nextActionDelayed)
            {
                // When it reaches zero or below, the flag is cleared before NextAction, so each
                // arming yields exactly one call.
                nextActionTime -= Time.deltaTime;

                if (nextActionTime <= 0)
                {
                    nextActionDelayed = false;
                    NextAction();
                }
            }
            
            // Detect input according to context
            if (God.instance.tutorial.status == Tutorial.ETutorialState.T_FASE6_BOSS && God.instance.tutorial.step < 48 &&
                God.instance.tutorial.step != 38)
            {
                // DetectSwipe is polled every frame below step 48, except at step 38. Step 38
                // therefore advances only through the recovery checks above.
                InputManager.INPUT input = Game.Instance.Team1[0].inputManager.DetectSwipe();

                switch (input)
                {
                    case InputManager.INPUT.SWIPE_LEFT:
                        // Step 7: Team1 anticipates left, and Team2's jump is armed for 0.3
                        // seconds later. When that fires, a 1.1 second next action follows, so
                        // NextAction runs about 1.4 seconds after the swipe.
                        if (God.instance.tutorial.step == 7)
                        {
                            God.instance.tutorial.shouldCountTime1v1 = true;
                            God.instance.tutorial.freeze = false;
                            Game.Instance.Team1[0].goToBasketDir = -1;
                            Game.Instance.Team1[0].ChangeState(EPlayerState.PS_TEAM_ANTICIPATE_LEFT);
                            // We want to make sure to invoke the jump after the anticipate animation ended, but before initiating own move 
                            player2JumpDelayTime = 0.3f;
                            player2JumpDelayed = true;
                            God.instance.tutorial.DoMagicStep();
                        }
                        else if (God.instance.tutorial.step == 20)
                        {
                            // Step 20 only unfreezes play and arms a 0.1 second timer; no Team1
                            // state is set here.
                            God.instance.tutorial.shouldCountTime1v1 = true;
                            God.instance.tutorial.freeze = false;
                            God.instance.tutorial.DoMagicStep();
                            nextActionDelayed = true;
                            nextActionTime = 0.1f;
                        }
                        break;
                    case InputManager.INPUT.SWIPE_RIGHT:
                        // Mirrors step 7 on the right, with the same 0.3 second jump delay for
                        // Team2.
                        if (God.instance.tutorial.step == 10)
                        {
                            God.instance.tutorial.shouldCountTime1v1 = true;
                            God.instance.tutorial.freeze = false;
                            Game.Instance.Team1[0].goToBasketDir = 1;
                            Game.Instance.Team1[0].ChangeState(EPlayerState.PS_TEAM_ANTICIPATE_RIGHT);
                            God.instance.tutorial.DoMagicStep();
                            player2JumpDelayTime = 0.3f;
                            player2JumpDelayed = true;
                        }
                        else if (God.instance.tutorial.step == 25)
                        {
                            // Like step 20, step 25 only unfreezes play and waits 0.1 seconds.
                            God.instance.tutorial.shouldCountTime1v1 = true;
                            God.instance.tutorial.freeze = false;                      
                            God.instance.tutorial.DoMagicStep();
                            nextActionDelayed = true;
                            nextActionTime = 0.1f;
                        }
                        else if (God.instance.tutorial.step == 33)
                        {
                            // Team1 anticipates right, with 0.4 seconds before the next action.
                            God.instance.tutorial.shouldCountTime1v1 = true;
                            God.instance.tutorial.freeze = false;
                            Game.Instance.Team1[0].goToBasketDir = 1;
                            Game.Instance.Team1[0].ChangeState(EPlayerState.PS_TEAM_ANTICIPATE_RIGHT);
                            God.instance.tutorial.DoMagicStep();
                            nextActionDelayed = true;
                            nextActionTime = 0.4f;
                        }
                        else if (God.instance.tutorial.step == 41)
                        {
                            // Step 41 follows the same unfreeze-and-0.1-second pattern as steps 20
                            // and 25.
                            God.instance.tutorial.shouldCountTime1v1 = true;
                            God.instance.tutorial.freeze = false;
                            God.instance.tutorial.DoMagicStep();                            
                            nextActionDelayed = true;
                            nextActionTime = 0.1f;                  
                        }
                        break;
                    case InputManager.INPUT.SWIPE_DOWN:
                        // Step 45 puts Team1 into the hold state and waits 4 seconds, the longest
                        // wait in this class.
                        if (God.instance.tutorial.step == 45)
                        {
                            God.instance.tutorial.shouldCountTime1v1 = true;
                            God.instance.tutorial.freeze = false;
                            Game.Instance.Team1[0].ChangeState(EPlayerState.PS_TEAM_HOLD);
                            God.instance.tutorial.DoMagicStep();
                            nextActionDelayed = true;
                            nextActionTime = 4;
                        }                        
                        break;
                    case InputManager.INPUT.SWIPE_UP:
                        // Steps 30 and 37 arm no timer; they only change Team1's state and hand on
                        // through DoMagicStep.
                        if (God.instance.tutorial.step == 30)
                        {
                            God.instance.tutorial.shouldCountTime1v1 = true;
                            God.instance.tutorial.freeze = false;
                            Game.Instance.Team1[0].ChangeState(EPlayerState.PS_TEAM_MODE_JUMP_BLOCK);
                            God.instance.tutorial.DoMagicStep();                           
                        }
                        else if (God.instance.tutorial.step == 37)
                        {
                            God.instance.tutorial.shouldCountTime1v1 = true;
                            God.instance.tutorial.freeze = false;
                            Game.Instance.Team1[0].ChangeState(EPlayerState.PS_TEAM_DUNK);
                            God.instance.tutorial.DoMagicStep();                         
                        }
                        break;
                    case InputManager.INPUT.TAP:
                        // On a tap at step 13, Team1 takes the faint state and Team2 the
                        // jump-block state in the same frame, followed by a 0.8 second wait.
                        if (God.instance.tutorial.step == 13)
                        {
                            God.instance.tutorial.shouldCountTime1v1 = true;
                            God.instance.tutorial.freeze = false;
                            Game.Instance.Team1[0].ChangeState(EPlayerState.PS_TEAM_FAINT);
                            Game.Instance.Team2[0].ChangeState(EPlayerState.PS_TEAM_MODE_JUMP_BLOCK);
                            God.instance.tutorial.DoMagicStep();                           
                            nextActionDelayed = true;
                            nextActionTime = 0.8f;
                        }
                        break;
                    default:
                        break;
                }
            }
            // This check sits outside the swipe block and uses DetectInput instead, so step 16
            // accepts whatever that method reports.
            if (God.instance.tutorial.step == 16 && Game.Instance.Team1[0].input.DetectInput(Game.Instance.Team1[0]))
            {
                God.instance.tutorial.shouldCountTime1v1 = true;
                God.instance.tutorial.freeze = false;
                
                // Distance from the player to the point on the floor below the basket
                float goalDistance = Vector3.Distance(Game.Instance.Team1[0].transform.position, new Vector3(Game.Instance.canasta.position.x, 0, Game.Instance.canasta.position.z));
                
                // The distance includes the player's height. For example, a player at (1, 0, 2)
                // with canasta at (0, 3, 0) measures to (0, 0, 0), giving about 2.24, which is
                // under 3, so the player dunks unless a defender is in front.
                if (!Game.Instance.Team1[0].CurrentState.IsDefenderInFront() && goalDistance < 3)
                {
                    Game.Instance.Team1[0].ChangeState(EPlayerState.PS_TEAM_DUNK);
                }
                else
                {
                    // A defender in front or a distance of 3 or more falls back to a shot.
                    Game.Instance.Team1[0].ChangeState(EPlayerState.PS_SHOOTING);
                }
                
                God.instance.tutorial.DoMagicStep();
            }
        }
    }
    /// <summary>
    /// Called only when the nextAction countdown expires, so every scripted delay ends in one
    /// DoMagicStep call.
    /// </summary>
    private void NextAction()
    {
        God.instance.tutorial.DoMagicStep();
    }
}
