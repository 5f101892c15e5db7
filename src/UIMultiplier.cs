/*
 * Shows the score multiplier badge for a player. Init resets it, and StepUpdate is called each
 * step to show it while the multiplier is at least 1.5 and hide it when the multiplier drops while
 * the badge is on screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIMultiplier : MonoBehaviour
{
    public Text textMultiplier;
    public Animator animator;
    public Animator animatorText;
    public Color colorMin;
    public Color colorMax;


    private int currentMult;
    private int lastMult;

    public void Init()
    {
        lastMult = -1;
        currentMult = 1;
        animator.Play("multiplierDisabled", 0, 1.0f);
        animatorText.Play("Still");
    }

    public void ShowMultiplier()
    {
        if (!animator.GetCurrentAnimatorStateInfo(0).IsName("multiplierShow"))
        {
            animator.Play("multiplierShow");
        }
        animatorText.Play("multiplierTextExplosion");

    }

    public void HideMultiplier()
    {
        animator.Play("multiplierHide");
        animatorText.Play("Still");
    }

    public void StepUpdate(PlayerStateController player)
    {
		if (player == null || Game.Instance.gameObjectives == null || Game.Instance.gameObjectives.objective == null )
        {
            return;
        }
        if (Time.timeScale >= 0.001f)
        {
            // Dividing by timeScale keeps both animators at real-time speed. The text speed rises
            // with the multiplier: 1 gives t = 0 and speed 0.2, while 10 gives t = 1 and speed
            // 1.0.
            animatorText.speed = Mathf.Lerp(0.2f, 1.0f, ((player.multiplier * 1.0f) / 9.0f) - (1.0f / 9.0f)) / Time.timeScale;
            animator.speed = 1.0f / Time.timeScale;
        }
        else
        {
            animator.speed = 0.0f;
            animatorText.speed = 0.0f;
        }

        // Shows the value rounded on the previous step, since currentMult is updated further down.
        textMultiplier.text = "x" + currentMult.ToString();

        AnimatorStateInfo info = animator.GetCurrentAnimatorStateInfo(0);

        if (player.multiplier >= 1.5f)
        {
            // lastMult is -1 after Init or a hide, so the first display always plays the show
            // animation; afterwards the text bursts each time the rounded value changes.
            if (lastMult != currentMult)
            {
                lastMult = currentMult;
                ShowMultiplier();
            }  
            currentMult = Mathf.RoundToInt(player.multiplier);		
            // The colour uses the same 0..1 position as the text speed, from colorMin at x1 to
            // colorMax at x10.
            textMultiplier.color = Color.Lerp(colorMin, colorMax, ((player.multiplier * 1.0f) / 9.0f) - (1.0f / 9.0f));
             
        }
        else if (info.IsName("multiplierShow") || info.IsName("multiplierStay"))
        {
            // Waits for any animator transition to end so the hide is not started in the middle of
            // one.
            if (!animator.IsInTransition(0))
            {
                HideMultiplier();
                lastMult = -1;
            }
        }

    }
}
