using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;

/// <summary>
/// A shooting match recorded for the multiplayer ghost. A new ghost records the events of its
/// player; one that arrives with packed data (MatchData.Ghost from the server) is filled and is
/// played back by the opponent's controller. A recording is packed whenever it is serialized, so a
/// JSON copy of the match data carries it.
/// </summary>
[System.Serializable]
public class GhostData
{
    /// <summary>
    /// The events packed by PackData, one GhostEventData.Pack record each, separated by '|'.
    /// </summary>
    public string data = string.Empty;

    private List<GhostEventData> events;
    private bool filled;
    private int next;

    /// <summary>
    /// True when this ghost holds a recording to play back rather than recording one.
    /// </summary>
    [JsonIgnore]
    public bool isFilled
    {
        get
        {
            Unpack();
            return filled;
        }
    }

    public void AddEvent(GhostEventData e)
    {
        if (isFilled || e == null)
        {
            return;
        }
        events.Add(e);
    }

    /// <summary>
    /// Stores the points a recorded shot scored in its E_SHOOT event.
    /// </summary>
    public void SetShotScore(int shotId, int points)
    {
        if (isFilled)
        {
            return;
        }
        for (int i = events.Count - 1; i >= 0; i--)
        {
            if (events[i].type == GhostEventData.EGhostEventType.E_SHOOT && events[i].shotId == shotId)
            {
                events[i].value = points;
                return;
            }
        }
    }

    /// <summary>
    /// Playback: the next event due at the given game time, or null when none is due yet.
    /// </summary>
    public GhostEventData NextEvent(float time)
    {
        if (!isFilled || next >= events.Count || events[next].time > time)
        {
            return null;
        }
        return events[next++];
    }

    /// <summary>
    /// Writes the recorded events into data, before the match data is serialized.
    /// </summary>
    public void PackData()
    {
        Unpack();
        string[] packed = new string[events.Count];
        for (int i = 0; i < events.Count; i++)
        {
            packed[i] = events[i].Pack();
        }
        data = string.Join("|", packed);
    }

    [OnSerializing]
    void OnSerializing(StreamingContext context)
    {
        PackData();
    }

    void Unpack()
    {
        if (events != null)
        {
            return;
        }
        events = new List<GhostEventData>();
        if (!string.IsNullOrEmpty(data))
        {
            foreach (string s in data.Split('|'))
            {
                GhostEventData e = GhostEventData.Unpack(s);
                if (e != null)
                {
                    events.Add(e);
                }
            }
        }
        filled = events.Count > 0;
    }
}
