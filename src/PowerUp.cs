/*
 * Holds one power-up: its rank, name, current level, per-level tables for cost, duration and
 * strength, and its effect type. It maps a player rank to a power rank and an effect type to a
 * text key.
 */
using UnityEngine;

public class PowerUp
{

    public enum powerRank { Bronze, Silver, Gold }
    public powerRank rank;
    public string name;
    public int level;

    /// <summary>
    /// The constructor stores the arrays passed in by reference, so later changes to the caller's
    /// arrays show here.
    /// </summary>
    public int[] levelCosts;
    public float[] levelDurations;
    public float[] levelPowers;

    public EPowerType powerType;


    public PowerUp()
    {

    }


    public PowerUp(powerRank _rank, string _name, int _level, int[] _levelCosts, float[] _levelDurations, float[] _levelPowers, EPowerType _type)
    {
        this.rank = _rank;
        this.name = _name;
        this.level = _level;
        this.levelCosts = _levelCosts;
        this.levelDurations = _levelDurations;
        this.levelPowers = _levelPowers;
        this.powerType = _type;
    }

    /// <summary>
    /// Legend has no power rank of its own and maps to Gold. The other ranks are cast by numeric
    /// value, which relies on Bronze, Silver and Gold having the same order in both enums.
    /// </summary>
    public static powerRank powerRankFromPlayerRank(Player.playerRank prank)
    {
        if (prank == Player.playerRank.Legend)
        {
            return powerRank.Gold;
        }
        else
        {
            return (powerRank)prank;
        }
    }

    public void debugMe()
    {
        Debug.Log("---- POWERUP ----");
        Debug.Log("---- " + name + " ----");
    }

    /// <summary>
    /// Returns a text key per effect type; any other type gives an empty string.
    /// </summary>
    public string PowerToText()
    {
        switch (powerType)
        {
            case EPowerType.P_BONUS_SCORE:
                return "pw_bonus";
            case EPowerType.P_BULLETTIME:
                return "pw_bullettime";
            case EPowerType.P_FREE_THROW:
                return "pw_free";
            case EPowerType.P_PRECISION:
                return "pw_precision";
            case EPowerType.P_RAMPAGE:
                return "pw_rampage";
            case EPowerType.P_TELETRANSPORT:
                return "pw_blink";
            default:
                return "";
        }
    }
}
