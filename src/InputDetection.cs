/*
 * Turns a vertical mouse or touch swipe into a shot attempt and computes the power-bar feedback
 * shown while it is drawn. DetectInput runs a three-state machine on each call. While the pointer
 * is held it calls calculateSpeed, which does several things: it refreshes the shooter's precision
 * from skills, powers and items, decides whether the shot is worth 1, 2 or 3 points, and derives
 * the target bar height from distance to the basket and the user's bar fill from swipe length. Bar
 * color and the green-window half-width come from comparing those two values. The pause hooks save
 * the swipe points and restart the timeout clock.
 */
using UnityEngine;

public class InputDetection : MonoBehaviour, IPause
{
    bool isMichaelJordan = false;
    /// <summary>
    /// -1 waits for the button to be released, 0 waits for a new press, and 1 tracks a swipe in
    /// progress; every resolution of a swipe returns to -1.
    /// </summary>
    public int state = -1;
    /// <summary>
    /// Swipe start and current or end points, in screen pixels.
    /// </summary>
    Vector2 ini, fin;

    float direction_percent;
    float time_ini = -1f;

    /// <summary>
    /// Range of horizontal distances to the basket, in world units, that CalculateOptimalDistance
    /// maps onto the 0.1 to 0.4 optimal swipe fraction.
    /// </summary>
    float minimum_dist = 1f;
    float maximum_dist = 8f;

    int points = 0;

    Color barColor = new Color(0.5f, 0.5f, 0.5f);
    float barPercent = 0f;

    /// <summary>
    /// Inaccuracy for free throws, twos and threes, where 0 is perfect; they stay -1 until
    /// FillPrecision first runs.
    /// </summary>
    float precision = -1f, precision2 = -1f, precision3 = -1f;

    float indicatorHeight;
    float correctDistanceToScore;
    float dMult;

    float speedSwipe;
    float speedMult;
    float distancePercent;

    float timeSinceIAStartShot;

    /// <summary>
    /// Half-width of the green window on the bar, rewritten on every calculateSpeed call.
    /// </summary>
    public float DMult { get { return dMult; } }
    public float IndicatorHeight
    { 
        get { return indicatorHeight; } 
    }

    public float BarPercent
    {
        get
        {
            return barPercent;
        }
        set
        {
            barPercent = value;
        }
    }

    public Color BarColor
    {
        get { return barColor; }
    }
    public int Points
    {
        get
        {
            return points;
        }
        set
        {
            points = value;
        }
    }

    void OnEnable()
    {
        // The Contains check keeps a component that is re-enabled from being registered twice.
        if (!Game.Instance.pausableObjects.Contains(this))
        {
            Game.Instance.pausableObjects.Add(this);
        }
    }

    public void Reset()
    {
        // While the game is paused this does nothing, so the state and bar fill are kept.
        if (Game.Instance.isPaused)
            return;
        
        ini = Vector2.zero;
        fin = ini;
        barPercent = 0f;
        state = -1;
    }
    void Update()
    {
    }

    public bool DetectInput(PlayerStateController Player)
    {
        if (Game.Instance != null && Game.Instance.isPaused)
            return false;
        
        // Because the machine starts at -1 and first requires the button to be up, a press still
        // held from the previous shot cannot begin a new one.
        if (state == -1)
        {
            calculateSpeed(Player);

            if (!Input.GetMouseButton(0))
            {
                state = 0;
            }
        }
        else if (state == 0)
        {           
            // A press made while a UI button is selected is not taken as a swipe start; the empty
            // branch just skips it.
            if (UnityEngine.EventSystems.EventSystem.current != null && UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject && UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject.GetComponent<UnityEngine.UI.Button>() != null)
            {
            }
            else if (Input.GetMouseButtonDown(0))
            {
                // Real time is used, so the 0.35 s limit below is unaffected by Time.timeScale.
                time_ini = Time.realtimeSinceStartup;
                ini = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
                fin = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
                state = 1;
                distancePercent = 0f;
            }
            calculateSpeed(Player);
        }
        else if (state == 1)
        {
            if (Input.GetMouseButtonUp(0))
            {
                fin = new Vector2(Input.mousePosition.x, Input.mousePosition.y);

                // A swipe with more horizontal than vertical movement is rejected; for example, a
                // drag of (50, 30) px cancels.
                var aux = fin - ini;
                if (Mathf.Abs(aux.x) > Mathf.Abs(aux.y))
                {
                    state = -1;
                    return false;
                }

                // barPercent here is the value computed on the last held frame, not from this
                // release point. Shots shorter than 20 px, or filling less than a tenth of the
                // bar, are cancelled unless the rampage power is active.
                if (Vector2.Distance(ini, fin) <= 20f || barPercent < 0.1f)
                {
                    if (!Player.powerController.Powers[(int)EPowerType.P_RAMPAGE].IsActive)
                    {
                        state = -1;
                        return false;
                    }
                }                

                FillPrecision(Player);

                state = -1;
                return true;
            }
            else
            {
                fin = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
                calculateSpeed(Player);

                // Holding for 0.35 s or longer fires the shot automatically with the same checks
                // as a release, but without the rampage exception.
                if (Time.realtimeSinceStartup - time_ini >= 0.35f)
                {
                    var aux = fin - ini;
                    if (Mathf.Abs(aux.x) > Mathf.Abs(aux.y) || Vector2.Distance(ini, fin) <= 20f || barPercent < 0.1f)
                    {
                        state = -1;
                        return false;
                    }
                    state = -1;
                    return true;
                }
            }
        }

        return false;
    }


    void FillPrecision(PlayerStateController Player)
    {
        // Rampage makes every shot type perfect.
        if (isMichaelJordan || Player.powerController.Powers[(int)EPowerType.P_RAMPAGE].IsActive)
        {
            precision = 0f;
            precision2 = 0f;
            precision3 = 0f;
        }
        else
        {
            // Mathf.Lerp clamps its factor, so a skill of 50 gives 0.5, a skill of 100 or more
            // gives 0, and 0 or less gives 1.
            precision = Mathf.Lerp(0, 1, ((100 - Player.skills.shot_free_throw) / 100f));
            precision2 = Mathf.Lerp(0, 1, ((100 - Player.skills.shot_2) / 100f));
            precision3 = Mathf.Lerp(0, 1, ((100 - Player.skills.shot_3) / 100f));

            if (Player.powerController.Powers[(int)EPowerType.P_PRECISION].IsActive)
            {
                precision = precision * Player.skills.factor;
                precision2 = precision2 * Player.skills.factor;
                precision3 = precision3 * Player.skills.factor;
            }

            // Only the controlled player gets this benefit, and the break halves the values once
            // even if the item is listed several times.
            if (Player.isControlled && Game.Instance.matchData != null && Game.Instance.matchData.Items != null)
                for (int i = 0; i < Game.Instance.matchData.Items.Length; ++i) 
                {                
                    if (Game.Instance.matchData.Items [i] == ItemConsumable.EItemConsumable.IC_PRECISION) 
                    {
                        precision *= 0.5f;
                        precision2 *= 0.5f;
                        precision3 *= 0.5f;
                        break;
                    }
                }

            // During this tutorial phase, inaccuracy drops to 35% of its value.
            if (God.instance.tutorial.status == Tutorial.ETutorialState.T_FASE5)
            {
                precision *= 0.35f;
                precision2 *= 0.35f;
                precision3 *= 0.35f;
            }
        }
    }

    public float calculateSpeed(PlayerStateController Player)
    {
        // Precision is recalculated on every call, so a power or item change takes effect
        // mid-swipe.
        FillPrecision(Player);
        
        // Distance is measured on the horizontal XZ plane, ignoring height.
        var distance = Vector2.Distance(new Vector2(Player.transform.position.x, Player.transform.position.z), new Vector2(Player.canasta.transform.position.x, Player.canasta.transform.position.z));

        if (distance > 5.56f)
        {
            points = 3;
        }
        else
        {
            points = 2;
        }

        // The free-throw power gives 1 point only within 0.05 units of a free-throw spot. Team 1
        // uses the center spot when the opposing team is empty, and spot 1 otherwise; any other
        // team uses spot 2.
        if (Player.team == 1)
        {
            if (Game.Instance.Team2.Length == 0 || Game.Instance.Team2[0] == null)
            {
                if (Player.powerController.Powers[(int)EPowerType.P_FREE_THROW].IsActive && Vector3.Distance(Player.transform.position, Game.Instance.freeThrowPositionCenter.position) <= 0.05f)
                    points = 1;
            }
            else if (Player.powerController.Powers[(int)EPowerType.P_FREE_THROW].IsActive && Vector3.Distance(Player.transform.position, Game.Instance.freeThrowPosition1.position) <= 0.05f)
                points = 1;
        }
        else if (Player.powerController.Powers[(int)EPowerType.P_FREE_THROW].IsActive && Vector3.Distance(Player.transform.position, Game.Instance.freeThrowPosition2.position) <= 0.05f)
            points = 1;

        // Being in the zone overrides every earlier case with 1 point.
        if (Player.inZone)
            points = 1;

        CalculateOptimalDistance(Player);
        CalculateUserDistance(Player);

        float speedM = 1f;
        // indicatorHeight is passed as the optimal percent and barPercent as the user's percent.
        CalculateColorBarMarginsAndSpeedMult(Player, indicatorHeight, barPercent, ref speedM);
        if (isMichaelJordan || Player.powerController.Powers[(int)EPowerType.P_RAMPAGE].IsActive)
            speedM = 1f;

        return speedM;
    }

    /// <summary>
    /// Linear equation that calculates the "height" of the optimal swipe distance percentage between the minimum distance to the basket 
    /// and the maximum distance.
    /// </summary>
    void CalculateOptimalDistance(PlayerStateController Player)
    {
        var pos = Player.transform.position;
        var radius = Vector2.Distance(new Vector2(pos.x, pos.z), new Vector2(Player.canasta.transform.position.x, Player.canasta.transform.position.z));        

        float yMax      = 0.4f; 
		float yMin      = 0.1f;

		float slope     = (yMax - yMin) / (maximum_dist - minimum_dist);
		float yIntercept = yMin - slope * minimum_dist;

		// The slope is 0.3/7, about 0.0429, and the intercept is about 0.0571. So a radius of 1
		// gives 0.1, a radius of 8 gives 0.4, and a radius of 5 gives about 0.271.
		correctDistanceToScore = slope * radius + yIntercept;		
		correctDistanceToScore = Mathf.Clamp(correctDistanceToScore, yMin, yMax);

        // This rescales 0.1 to 0.4 onto 0.1 to 1.0 as 3x - 0.2, so 0.271 becomes about 0.614.
        float sl = 0.9f / (yMax - yMin);
        float y1 = 1f - sl * yMax;

        indicatorHeight = sl * correctDistanceToScore + y1;
        indicatorHeight = Mathf.Clamp(indicatorHeight, 0f, 1f);
    }

    void CalculateUserDistance(PlayerStateController Player)
    {
        // Vertical swipe length as a fraction of screen height; the direction is ignored.
        float deltaY = ((fin.y - ini.y) / (0f + Screen.height));
        deltaY = Mathf.Abs(deltaY);
        distancePercent = deltaY;

        // Uncontrolled players get the target height plus a random offset of up to 0.15 either
        // way, instead of a swipe.
        if (!Player.isControlled)
        {
            float rand = Random.Range(-0.15f, 0.15f);
            barPercent = indicatorHeight + rand;
        }
        else
        {
            // This uses the same 3x - 0.2 mapping as the indicator. A swipe of 30% of the screen
            // fills 0.7, and one under about 6.7% gives 0 after clamping.
            float yMax = 0.4f;
            float yMin = 0.1f;
            float sl = 0.9f / (yMax - yMin);
            float y1 = 1f - sl * yMax;
            barPercent = sl * distancePercent + y1;
        }
        barPercent = Mathf.Clamp(barPercent, 0f, 1f);
    }

    void CalculateColorBarMarginsAndSpeedMult(PlayerStateController Player, float percentOptimal, float percentUser, ref float speedM)
    {
        float precision;

        // Precision is picked by point value, and 1-point shots use free-throw precision.
        if (points == 2)
        {
            precision = precision2;
        }
        else if (points == 3)
        {
            precision = precision3;
        }
        else
        {
            precision = this.precision;
        }

        float dDistance;
        // Near-perfect precision widens the window to 1 on each side, which covers the whole 0 to
        // 1 bar, so every fill is green.
        if (precision < 0.01f)
        {
            dDistance = 1f;
        }
        else
        {
            // Otherwise the half-width runs from 0.15 at precision 0 down to 0.03 at precision 1;
            // precision 0.5 gives 0.09.
            dDistance = Mathf.Lerp(0.03f, 0.15f, 1f - precision);
        }

        dDistance = Mathf.Clamp(dDistance, 0f, 1f);
        this.dMult = dDistance;

        float dMin = (percentOptimal - dDistance);
        float dMax = (percentOptimal + dDistance);

        if (percentUser >= dMin && percentUser <= dMax)
        {
            barColor = Color.green;
            barColor.a = 0.6f;
            speedM = 1f;
        }
        else
        {
            // Outside the window, a ramp of width 0.1 + 0.05 * (1 - precision), or 0.125 at
            // precision 0.5, blends color from green to red. Over the same ramp, speed moves from
            // 1 toward 0.9 below the window or toward 1.1 above it.
            float speedDistanceConstant = 0.1f + 0.05f * (1f - precision);
            float colorPercent = 0f;

            // Example with optimal 0.614 and precision 0.5: dMin is 0.524 and the ramp starts at
            // 0.399. A user fill of 0.5 gives a colorPercent of about 0.81 and a speedM of about
            // 0.98.
            if (percentUser < dMin && percentUser > dMin - speedDistanceConstant)
            {
                float _m = 1f / speedDistanceConstant;
                float _b = 0f - _m * (dMin - speedDistanceConstant);
                colorPercent = _m * percentUser + _b;
                speedM = Mathf.Lerp(0.9f, 1f, colorPercent);
            }
            else if (percentUser > dMax && percentUser < dMax + speedDistanceConstant)
            {
                // This mirrors the lower ramp: colorPercent is 1 at dMax and falls to 0 at the
                // ramp's end, while speed rises to 1.1.
                float _m = (-1f) / speedDistanceConstant;
                float _b = 0f - _m * (dMax + speedDistanceConstant);
                colorPercent = _m * percentUser + _b;
                speedM = Mathf.Lerp(1f, 1.1f, 1f - colorPercent);
            }
            else if ((percentUser < dMin - speedDistanceConstant || percentUser > dMax + speedDistanceConstant))
            {
                colorPercent = 0f;
                if (percentUser < dMin - speedDistanceConstant)
                    speedM = 0.9f;
                else
                    speedM = 1.1f;
            }
            barColor = Color.Lerp(Color.red, Color.green, colorPercent);
            barColor.a = 0.6f;
        }
    }
    /// <summary>
    /// Copies taken by OnPause.
    /// </summary>
    Vector2 lastIni, lastFin;
    int lastState;
    public void OnPause()
    {
        lastState = state;
        lastFin = fin;
        lastIni = ini;
    }

    public void OnResum()
    {
        fin = lastFin;
        ini = lastIni;
        // Restarting the timer means time spent paused does not count toward the 0.35 s auto-fire.
        time_ini = Time.realtimeSinceStartup;
    }
}
