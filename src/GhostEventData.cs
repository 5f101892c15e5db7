using System.Globalization;
using UnityEngine;

/// <summary>
/// One recorded action of a shooting match, replayed by the ghost opponent at the same game time.
/// </summary>
[System.Serializable]
public class GhostEventData
{
    public enum EGhostEventType
    {
        E_MOVE,
        E_SHOOT,
        E_POWERUP
    }

    public EGhostEventType type;
    public float time;
    public Vector3 pos;
    /// <summary>
    /// For E_SHOOT, the points the shot scored (0 for a miss).
    /// </summary>
    public int value;
    public EPowerType power;
    public int shotId;

    public GhostEventData(EGhostEventType type, float time, Vector3 pos, int value, EPowerType power, int shotId)
    {
        this.type = type;
        this.time = time;
        this.pos = pos;
        this.value = value;
        this.power = power;
        this.shotId = shotId;
    }

    /// <summary>
    /// "type;time;x;y;z;value;power;shotId", numbers in the invariant culture.
    /// </summary>
    public string Pack()
    {
        CultureInfo c = CultureInfo.InvariantCulture;
        return (int)type + ";" + time.ToString("R", c) + ";" + pos.x.ToString("R", c) + ";" + pos.y.ToString("R", c) + ";" + pos.z.ToString("R", c)
            + ";" + value + ";" + (int)power + ";" + shotId;
    }

    public static GhostEventData Unpack(string s)
    {
        string[] f = s.Split(';');
        if (f.Length < 8)
        {
            return null;
        }
        CultureInfo c = CultureInfo.InvariantCulture;
        return new GhostEventData((EGhostEventType)int.Parse(f[0], c), float.Parse(f[1], c),
            new Vector3(float.Parse(f[2], c), float.Parse(f[3], c), float.Parse(f[4], c)),
            int.Parse(f[5], c), (EPowerType)int.Parse(f[6], c), int.Parse(f[7], c));
    }
}
