/*
 * Defines six timed powers on a common base, each one created once by PowerStateController and
 * shared by all of its slots. A slot marks a power through the IsGenerating setter while spinning,
 * then calls OnEnter, calls OnUpdate each frame, and drops the power once IsActive reads false.
 * Subclasses differ only in the effect they apply and undo, and in which clock and which
 * conditions drain timeRemaining. GetDuration and GetPower look up the level first in the player's
 * own power list and otherwise in the account-wide upgrade levels.
 */
using UnityEngine;

/// <summary>
/// Base for a timed power: OnEnter applies the effect and sets timeRemaining, OnUpdate counts down,
/// OnExit undoes the effect.
/// </summary>
public class BasePowerState
{
    /// <summary>
    /// Set only by each subclass constructor; the controller matches it against the player's
    /// activePowers entries when choosing what to spin.
    /// </summary>
    protected EPowerType powerType;
    protected float timeRemaining;
    /// <summary>
    /// Set true only in a subclass OnEnter and false in OnExit; a running slot removes the power on
    /// the first frame it reads false.
    /// </summary>
    protected bool isActive;
    /// <summary>
    /// Raised by Slot.Generate while the power is being spun and cleared by OnEnter or OnExit, so
    /// it stops counting as busy and the controller can offer it again.
    /// </summary>
    protected bool isGenerating;

    /// <summary>
    /// Gives access to the player's data, the player's state controller and the transform used for
    /// sound position.
    /// </summary>
    protected PowerStateController powerController;

    public BasePowerState(PowerStateController p)
    {
        powerController = p;
        isGenerating = false;
    }

    public bool IsActive
    {
        get { return isActive; }
    }

    public bool IsGenerating
    {
        get { return isGenerating; }
        // Public setter so a slot can reserve this shared instance before it starts.
        set { isGenerating = value; }
    }

    public float TimeRemaining
    {
        get { return timeRemaining; }
    }

    public EPowerType PowerType
    {
        get { return powerType; }
    }

    public virtual void OnEnter()
    {

    }

    public virtual void OnExit()
    {

    }

    public virtual void OnUpdate()
    {

    }

    /// <summary>
    /// Subclasses return a short display label; the base returns an empty string.
    /// </summary>
    public virtual string ToString()
    {
        return string.Empty;
    }

    //Returns the seconds of duration of the power up for the current player
    protected float GetDuration()
    {
        PowerUp powerup = null;
        // Only the first entry whose type matches is used, so a duplicate later in the list is
        // ignored. For example, level 2 reads levelDurations[1].
        for (int i = 0; i < powerController.PlayerData.activePowers.Length; i++)
        {
            if (powerController.PlayerData.activePowers[i] == null)
                continue;
            if (powerController.PlayerData.activePowers[i].powerType == this.powerType)
            {
                powerup = powerController.PlayerData.activePowers[i];
                // level is 1-based here; level 0 would index -1.
                return powerup.levelDurations[powerup.level - 1];
			}
        }

        if (this.powerType == EPowerType.P_BONUS_SCORE)
        {
            // PowerUpData order differs from EPowerType order, hence the explicit index per type;
            // these fallbacks use the stored level with no -1.
            return PowerUpData.powerUps[3].levelDurations[God.usuari.powerupLevels[3]];
        }
        else if (this.powerType == EPowerType.P_BULLETTIME)
        {
            return PowerUpData.powerUps[4].levelDurations[God.usuari.powerupLevels[4]];
        }
        else if (this.powerType == EPowerType.P_FREE_THROW)
        {
            return PowerUpData.powerUps[2].levelDurations[God.usuari.powerupLevels[2]];
        }
        else if (this.powerType == EPowerType.P_PRECISION)
        {
            return PowerUpData.powerUps[1].levelDurations[God.usuari.powerupLevels[1]];
        }
        else if (this.powerType == EPowerType.P_RAMPAGE)
        {
            return PowerUpData.powerUps[5].levelDurations[God.usuari.powerupLevels[5]];
        }
        else if (this.powerType == EPowerType.P_TELETRANSPORT)
        {
            return PowerUpData.powerUps[0].levelDurations[God.usuari.powerupLevels[0]];
        }
        // Reached only when powerType matches none of the six types; a zero duration makes the
        // next OnUpdate call OnExit at once, since 0 <= 0.
        return 0;
    }

    //Returns the factor of power of the power up for the player (ex 0.5f = divide power)
    protected float GetPower()
    {
        PowerUp powerup = null;
        // Returns a multiplier applied by the power, for example 0.5 to halve a value.
        for (int i = 0; i < powerController.PlayerData.activePowers.Length; i++)
        {
            if (powerController.PlayerData.activePowers[i] == null)
                continue;
            if (powerController.PlayerData.activePowers[i].powerType == this.powerType)
            {
                // When an entry has an out-of-range level, the loop still checks any later entry
                // of the same type before falling back.
                powerup = powerController.PlayerData.activePowers[i];
                // Unlike GetDuration, an out-of-range level falls through to the fallbacks instead
                // of throwing.
                if (powerup != null && powerup.level - 1 >= 0 && powerup.level - 1 < powerup.levelPowers.Length)
                {
                    return powerup.levelPowers[powerup.level - 1];
                }
            }
        }

        if (this.powerType == EPowerType.P_BONUS_SCORE)
        {
            return PowerUpData.powerUps[3].levelPowers[God.usuari.powerupLevels[3]];
        }
        else if (this.powerType == EPowerType.P_BULLETTIME)
        {
            return PowerUpData.powerUps[4].levelPowers[God.usuari.powerupLevels[4]];
        }
        else if (this.powerType == EPowerType.P_FREE_THROW)
        {
            return PowerUpData.powerUps[2].levelPowers[God.usuari.powerupLevels[2]];
        }
        else if (this.powerType == EPowerType.P_PRECISION)
        {
            return PowerUpData.powerUps[1].levelPowers[God.usuari.powerupLevels[1]];
        }
        else if (this.powerType == EPowerType.P_RAMPAGE)
        {
            return PowerUpData.powerUps[5].levelPowers[God.usuari.powerupLevels[5]];
        }
        else if (this.powerType == EPowerType.P_TELETRANSPORT)
        {
            return PowerUpData.powerUps[0].levelPowers[God.usuari.powerupLevels[0]];
        }

        //DEFAULT : The player is not previously unlocked, simple state
        return 1.0f;
    }
}

/// <summary>
/// Raises the player's score multiplier to the level's factor for the power's duration.
/// </summary>
public class PowerBonusScoreState : BasePowerState
{
    AudioClip audio_powerup;

    public PowerBonusScoreState(PowerStateController p)
        : base(p)
    {
        audio_powerup = Resources.Load("Audios/powerup_bonus points") as AudioClip;
        powerType = EPowerType.P_BONUS_SCORE;
    }

    public override void OnEnter()
    {
        isActive = true;
        isGenerating = false;
        AudioSource.PlayClipAtPoint(audio_powerup, powerController.transform.position);
        powerController.player.multiplicadorPower = GetPower();

        // Test mode forces a factor of 2 whatever the level, while the duration still comes from
        // GetDuration.
        if (God.instance.testMode)
        {
            powerController.player.multiplicadorPower = 2;
        }

        timeRemaining = GetDuration();
    }

    public override void OnExit()
    {
        isActive = false;
        isGenerating = false;
        timeRemaining = 0.0f;
        // Resets the multiplier to 1.0, not to whatever value it held before OnEnter.
        powerController.player.multiplicadorPower = 1.0f;
    }

    public override void OnUpdate()
    {
        if (!isActive)
            return;

        if (timeRemaining <= 0)
        {
            OnExit();
            return;
        }

        // Time.deltaTime is scaled, so while bullet time holds the time scale at 0.1 this
        // countdown runs ten times slower.
        timeRemaining -= Time.deltaTime;
    }

    public override string ToString()
    {
        return "BONUS";
    }
}

/// <summary>
/// Slows the whole game by changing the global Time.timeScale, which affects every other power
/// using Time.deltaTime.
/// </summary>
public class PowerBullettimeState : BasePowerState
{
    AudioClip audio_powerup;

    public PowerBullettimeState(PowerStateController p)
        : base(p)
    {
        audio_powerup = Resources.Load("Audios/powerup_bullet time") as AudioClip;
        powerType = EPowerType.P_BULLETTIME;
    }

    public override void OnEnter()
    {
        isActive = true;
        isGenerating = false;
        AudioSource.PlayClipAtPoint(audio_powerup, powerController.transform.position);
        // Physics step scales with time scale so physics stays smooth at 10% speed: 0.02 * 0.1 =
        // 0.002s.
        Time.timeScale = 0.1f;
        Time.fixedDeltaTime = 0.02f * Time.timeScale;
        // The vignette is shown only for the player under control; OnExit removes it under the
        // same check.
        if (powerController.player.isControlled)
            Game.Instance.SetVignetting(true);
        timeRemaining = GetDuration();
    }

    public override void OnExit()
    {
        // Restores time scale 1 and the 0.02s physics step even when the power was not active,
        // because StopAllPowers calls OnExit on every power.
        float DEFAULT_TIME_SCALE = 1;
        Time.timeScale = DEFAULT_TIME_SCALE;
        Time.fixedDeltaTime = 0.02f;
        if (powerController.player.isControlled)
            Game.Instance.SetVignetting(false);
        isActive = false;
        isGenerating = false;
        timeRemaining = 0.0f;
    }

    public override void OnUpdate()
    {
        if (!isActive)
            return;

        if (timeRemaining <= 0)
        {
            OnExit();
            return;
        }

        // Counts down with TimeManagement.GetDT rather than the scaled Time.deltaTime, which would
        // be only a tenth of real time here.
        timeRemaining -= TimeManagement.GetDT();
    }

    public override string ToString()
    {
        return "BULLETTIME";
    }
}

/// <summary>
/// OnEnter applies no effect other than the sound and the timer.
/// </summary>
public class PowerFreeThrowState : BasePowerState
{
    AudioClip audio_powerup;

    public PowerFreeThrowState(PowerStateController p)
        : base(p)
    {
        audio_powerup = Resources.Load("Audios/powerup_nou objecte personatge") as AudioClip;
        powerType = EPowerType.P_FREE_THROW;
    }

    public override void OnEnter()
    {
        isActive = true;
        isGenerating = false;
        AudioSource.PlayClipAtPoint(audio_powerup, powerController.transform.position);
        timeRemaining = GetDuration();
    }

    public override void OnExit()
    {
        isActive = false;
        isGenerating = false;
        timeRemaining = 0.0f;
    }

    public override void OnUpdate()
    {
        if (!isActive)
            return;

        if (timeRemaining <= 0)
        {
            OnExit();
            return;
        }

        Vector3 positionFt;
        //Choose the position for the power up free through
        if (powerController.player.team == 1)
        {
            if(Game.Instance.Team2.Length == 0 || Game.Instance.Team2[0] == null)
                positionFt = Game.Instance.freeThrowPositionCenter.position;
            else
                positionFt = Game.Instance.freeThrowPosition1.position;
        }
        else
        {
            positionFt = Game.Instance.freeThrowPosition2.position;
        }

        // The duration only drains while the player stands within 0.05 units of the free-throw
        // spot.
        if (Vector3.Distance(powerController.player.transform.position, positionFt) < 0.05f)
        {
            // Uses scaled time, so standing on the spot during bullet time drains at a tenth of
            // the normal rate.
            timeRemaining -= Time.deltaTime;
        }
    }

    public override string ToString()
    {
        return "FREE THROW";
    }
}

/// <summary>
/// Sets the player's skill factor to the level's multiplier for the duration.
/// </summary>
public class PowerPrecisionState : BasePowerState
{
    AudioClip audio_powerup;

    public PowerPrecisionState(PowerStateController p)
        : base(p)
    {
        audio_powerup = Resources.Load("Audios/powerup_precisio") as AudioClip;
        powerType = EPowerType.P_PRECISION;
    }

    public override void OnEnter()
    {
        isActive = true;
        isGenerating = false;
        AudioSource.PlayClipAtPoint(audio_powerup, powerController.transform.position);
        powerController.player.skills.factor = GetPower();
        timeRemaining = GetDuration();
    }

    public override void OnExit()
    {
        isActive = false;
        isGenerating = false;
        // Resets to 1.0 rather than a saved previous value.
        powerController.player.skills.factor = 1.0f;
        timeRemaining = 0.0f;
    }

    public override void OnUpdate()
    {
        if (!isActive)
            return;

        if (timeRemaining <= 0)
        {
            OnExit();
            return;
        }

        timeRemaining -= Time.deltaTime;
    }

    public override string ToString()
    {
        return "PRECISION";
    }
}

/// <summary>
/// Switches the single-player camera to its rampage state while the power lasts.
/// </summary>
public class PowerRampageState : BasePowerState
{
    AudioClip audio_powerup;

    public PowerRampageState(PowerStateController p)
        : base(p)
    {
        audio_powerup = Resources.Load("Audios/powerup_rampage") as AudioClip;
        powerType = EPowerType.P_RAMPAGE;
    }

    public override void OnEnter()
    {
        isGenerating = false;
        isActive = true;
        AudioSource.PlayClipAtPoint(audio_powerup, powerController.transform.position);
        // Rampage camera only for the controlled player in single-player, and not while running;
        // OnUpdate retries it each frame.
        if (!Game.isMultiplayer && powerController.player.isControlled && powerController.player.currentStateEnum != EPlayerState.PS_RUNNING)
        {
            Game.Instance.cameraController.ChangeState(ECameraState.CS_GAME_RAMPAGE);
        }
        timeRemaining = GetDuration();
    }

    public override void OnExit()
    {
        isActive = false;
        isGenerating = false;
        timeRemaining = 0.0f;
        // Resets the camera in single-player even if the rampage camera was never set, for example
        // when the player ran the whole time.
        if ( !Game.isMultiplayer)
        {
            Game.Instance.cameraController.ChangeState(ECameraState.CS_GAME_SINGLEPLAYER);
        }
    }

    public override void OnUpdate()
    {
        if (!isActive)
            return;

        // Reapplies the rampage camera once the player stops running, covering the case where
        // OnEnter skipped it; the camera-state check stops it from changing state again on every
        // frame.
        if(powerController.player.isControlled && powerController.player.currentStateEnum != EPlayerState.PS_RUNNING  && Game.Instance.cameraController.currentStateEnum != ECameraState.CS_GAME_RAMPAGE && !Game.isMultiplayer)
        {
            Game.Instance.cameraController.ChangeState(ECameraState.CS_GAME_RAMPAGE);
        }

        if (timeRemaining <= 0)
        {
            OnExit();
            return;
        }

        // Duration is frozen while the player is running.
        if (powerController.player.currentStateEnum != EPlayerState.PS_RUNNING)
            timeRemaining -= Time.deltaTime;
    }

    public override string ToString()
    {
        return "RAMPAGE";
    }
}

/// <summary>
/// Applies nothing in OnEnter beyond the sound and timer.
/// </summary>
public class PowerTeletransport : BasePowerState
{
    AudioClip audio_powerup;

    public PowerTeletransport(PowerStateController p)
        : base(p)
    {
        audio_powerup = Resources.Load("Audios/powerup_teletransporte") as AudioClip;
        powerType = EPowerType.P_TELETRANSPORT;
    }

    public override void OnEnter()
    {
        isActive = true;
        isGenerating = false;
        AudioSource.PlayClipAtPoint(audio_powerup, powerController.transform.position);
        timeRemaining = GetDuration();
    }

    public override void OnExit()
    {
        isActive = false;
        isGenerating = false;
        timeRemaining = 0.0f;
    }

    public override void OnUpdate()
    {
        if (!isActive)
            return;

        if (timeRemaining <= 0)
        {
            OnExit();
            return;
        }
        // Counts down with scaled Time.deltaTime, like the other powers except bullet time.
        timeRemaining -= Time.deltaTime;
    }

    public override string ToString()
    {
        return "TELETRANSPORT";
    }
}
