/// <summary>
/// Tuning of the computer attacker in one on one (God.iaValues). For each situation ActionGiver
/// sees, the chance weights of each action, in ActionTypes order (Avoid, Dunk, Feint, GoIn,
/// Shoot), for the easiest computer (difficulty 0) and the hardest (difficulty 100).
/// </summary>
[System.Serializable]
public class BaseIaValues
{
    public enum ActionTypes
    {
        Avoid,
        Dunk,
        Feint,
        GoIn,
        Shoot
    }

    // Possession or match clock about to run out.
    public float[] endTimeEasy = { 0, 0, 20, 0, 80 };
    public float[] endTimeHard = { 0, 0, 0, 0, 100 };
    // Nobody in front and under the basket.
    public float[] undernetUndefendedEasy = { 0, 50, 0, 0, 50 };
    public float[] undernetUndefendedHard = { 0, 90, 0, 0, 10 };
    // Nobody in front, farther out.
    public float[] aloneEasy = { 0, 0, 10, 40, 50 };
    public float[] aloneHard = { 0, 0, 0, 70, 30 };
    // The defender is on the floor.
    public float[] aloneDefendDownEasy = { 0, 0, 0, 60, 40 };
    public float[] aloneDefendDownHard = { 0, 0, 0, 90, 10 };
    // The defender holds position in front (driving into him is a charge).
    public float[] defendHoldEasy = { 30, 0, 20, 30, 20 };
    public float[] defendHoldHard = { 55, 0, 15, 0, 30 };
    // The defender jumps to block in front.
    public float[] defendJumpEasy = { 40, 0, 0, 10, 50 };
    public float[] defendJumpHard = { 80, 0, 0, 10, 10 };
    // The defender covers in front.
    public float[] normalStateEasy = { 30, 0, 30, 0, 40 };
    public float[] normalStateHard = { 40, 0, 35, 0, 25 };
}
