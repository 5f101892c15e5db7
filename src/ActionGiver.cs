/*
 * Each public method passes the easy and hard weight arrays of one situation to Pick. Values reads
 * God.instance.iaValues again on every call, so changes to that tuning apply to the next pick.
 */
using UnityEngine;

/// <summary>
/// Picks the computer attacker's next action for a situation: a weighted draw between the easy
/// and hard weights of BaseIaValues, blended by the difficulty (0 to 100).
/// </summary>
public static class ActionGiver
{
    static BaseIaValues Values
    {
        get
        {
            return God.instance.iaValues;
        }
    }

    public static BaseIaValues.ActionTypes EndTime(int difficulty)
    {
        return Pick(Values.endTimeEasy, Values.endTimeHard, difficulty);
    }

    public static BaseIaValues.ActionTypes UndernetUndefended(int difficulty)
    {
        return Pick(Values.undernetUndefendedEasy, Values.undernetUndefendedHard, difficulty);
    }

    public static BaseIaValues.ActionTypes Alone(int difficulty)
    {
        return Pick(Values.aloneEasy, Values.aloneHard, difficulty);
    }

    public static BaseIaValues.ActionTypes AloneDefendDown(int difficulty)
    {
        return Pick(Values.aloneDefendDownEasy, Values.aloneDefendDownHard, difficulty);
    }

    public static BaseIaValues.ActionTypes DefendHold(int difficulty)
    {
        return Pick(Values.defendHoldEasy, Values.defendHoldHard, difficulty);
    }

    public static BaseIaValues.ActionTypes DefendJump(int difficulty)
    {
        return Pick(Values.defendJumpEasy, Values.defendJumpHard, difficulty);
    }

    public static BaseIaValues.ActionTypes NormalState(int difficulty)
    {
        return Pick(Values.normalStateEasy, Values.normalStateHard, difficulty);
    }

    static BaseIaValues.ActionTypes Pick(float[] easy, float[] hard, int difficulty)
    {
        // A difficulty below 0 counts as 0 and one above 100 counts as 100. For example, 50 gives
        // t = 0.5.
        float t = Mathf.Clamp01(difficulty / 100f);
        int n = System.Enum.GetValues(typeof(BaseIaValues.ActionTypes)).Length;
        float[] w = new float[n];
        float total = 0;
        for (int i = 0; i < n; i++)
        {
            // An array shorter than the enum gives weight 0 to the actions it lacks, and entries
            // past the enum's length are ignored.
            float a = i < easy.Length ? easy[i] : 0;
            float b = i < hard.Length ? hard[i] : 0;
            // A negative blend is raised to 0. For example, aloneEasy and aloneHard at t = 0.5
            // blend to {0, 0, 5, 55, 40}, which totals 100.
            w[i] = Mathf.Max(0, Mathf.Lerp(a, b, t));
            total += w[i];
        }
        // If every weight is zero, the pick is Shoot.
        if (total <= 0)
        {
            return BaseIaValues.ActionTypes.Shoot;
        }
        // The draw walks the weights cumulatively. For example, r = 30 passes Avoid and Dunk (0
        // each), passes Feint (5, leaving 25), and stops at GoIn (55).
        float r = Random.Range(0f, total);
        for (int i = 0; i < n; i++)
        {
            if (r < w[i])
            {
                return (BaseIaValues.ActionTypes)i;
            }
            r -= w[i];
        }
        // This line is reached only when the draw is not below the running sum at the last action,
        // for example when r equals total.
        return (BaseIaValues.ActionTypes)(n - 1);
    }
}
