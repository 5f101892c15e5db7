/*
 * Holds a player's skill ratings. InputDetection turns each shot rating into inaccuracy as (100 -
 * rating) / 100, so higher ratings mean tighter shots. It also multiplies that inaccuracy by
 * factor when the precision power is active.
 */
using UnityEngine;

[System.Serializable]
public class Skills
{
    /// <summary>
    /// Multiplier applied to inaccuracy under the precision power. The constructor sets it to 1,
    /// which leaves shots unchanged.
    /// </summary>
    [HideInInspector]
    public float factor;
    /// <summary>
    /// These defaults are overwritten whenever the constructor runs.
    /// </summary>
    public int _shot_2 = 50;
    public int _shot_3 = 90;
    public int _shot_free_throw = 50;
    public int _velocity = 50;
    public int _defense = 50;

    public Skills(int _shot2, int _shot3, int _free_throw, int _vel, int _d)
    {
        _shot_2 = _shot2;
        _shot_3 = _shot3;
        _shot_free_throw = _free_throw;
        _velocity = _vel;
        _defense = _d;
        factor = 1f;
    }
	
    public int shot_2
    {
        get
        {
            return Mathf.FloorToInt(_shot_2);
        }
    }
    public int shot_3
    {
        get
        {
            return Mathf.FloorToInt(_shot_3);
        }
    }
    public int shot_free_throw
    {
        get
        {
            return Mathf.FloorToInt(_shot_free_throw);
        }
    }
    public int velocity
    {
        get
        {
            return _velocity;
        }
    }
    public int defense
    {
        get
        {
            return _defense;
        }
    }

    /// <summary>
    /// Readable summary of all five ratings, using the floored getter values.
    /// </summary>
    public override string ToString()
    {
        return "Skills: shot 2 = " + shot_2.ToString() + "  shot 3 = " + shot_3.ToString() + "  shot free = " + shot_free_throw.ToString() + "  speed = " + velocity.ToString() + " defense = " + defense.ToString();
    }
}
