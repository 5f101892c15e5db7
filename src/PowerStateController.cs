/*
 * Runs a player's power-ups as a list of slots, each holding at most one of six power state
 * objects owned by this controller. InitPowers must run first: it sizes the slot list and fills
 * the powers array indexed by EPowerType, and Update does nothing until then. Each frame Update
 * ticks every slot, and setting bGeneratePower asks for one GeneratePower call. That call picks a
 * random eligible power and has a free slot spin through the power icons before starting it.
 * AddPowerNow starts a given power at once, adding a slot if needed, up to six.
 */
using UnityEngine;
using System.Collections.Generic;

public class PowerStateController : MonoBehaviour
{
    /// <summary>
    /// Indexed by (int)EPowerType; a slot's power field refers to one of these instances, so one
    /// power can only be used by one slot at a time.
    /// </summary>
    private BasePowerState[] powers;
    private List<Slot> slots;

    private bool init = false;
    public PlayerStateController player;
    public bool bGeneratePower = false;
    private Player playerData;

    public Player PlayerData
    {
        get { return playerData; }
    }

    public BasePowerState[] Powers
    {
        get { return powers; }
    }

    public List<Slot> Slots
    {
        get { return slots; }
    }

    public void InitPowers(PlayerStateController _player, Player _playerData)
    {
        player = _player;
        playerData = _playerData;

        slots = new List<Slot>();

        //1.Query the number of powers the player have activated
        int numPowers = 0;
        // Slot count equals the number of non-null entries, not the array length.
        for (int i = 0; i < _playerData.activePowers.Length; i++)
        {
            if (_playerData.activePowers[i] != null)
                numPowers += 1;
        }
        // Disabled power-ups leave the player with no slots, but a League match overrides that
        // below and always gets all six.
        if (!Game.Instance.powerUpsEnabled)
            numPowers = 0;

        if (Game.Instance.matchData != null && Game.Instance.matchData.GameType == MatchData.EGameType.League)
        {
            numPowers = 6; //Default mode
        }

        //2. Create a slot for each power the player has
        for (int i = 0; i < numPowers; i++)
        {
            slots.Add(new Slot(this));
        }

        // StopAllPowers and the League list in GeneratePower both rely on all six entries being
        // set here.
        powers = new BasePowerState[6];
        powers[(int)EPowerType.P_RAMPAGE] = new PowerRampageState(this);
        powers[(int)EPowerType.P_BULLETTIME] = new PowerBullettimeState(this);
        powers[(int)EPowerType.P_FREE_THROW] = new PowerFreeThrowState(this);
        powers[(int)EPowerType.P_TELETRANSPORT] = new PowerTeletransport(this);
        powers[(int)EPowerType.P_PRECISION] = new PowerPrecisionState(this);
        powers[(int)EPowerType.P_BONUS_SCORE] = new PowerBonusScoreState(this);

        init = true;
    }

	/// <summary>
	/// Starts power t at once, skipping the spin animation and the numPowersUsed count and ghost
	/// event that BeginPower adds. The free-slot test here only looks for a null power, unlike
	/// IsThereFreeSlot and GeneratePower, which also skip breaking and spinning slots.
	/// </summary>
	public void AddPowerNow(EPowerType t){

		bool hasSlot = false;
		int id = -1;
		for(int i=0; i<slots.Count; i++){
			if(slots[i].power == null){
				hasSlot = true;
				id = i;
				break;
			}
		}

		// With six slots and none empty, the request is dropped. Otherwise a slot is added and the
		// call repeats so the new slot takes the power; this outer call keeps hasSlot false and so
		// does not start it a second time.
		if(!hasSlot){
			if(slots.Count == 6){
				//No free slot and no room for another one -> do nothing
				return;
			}
			//Add an additional slot
			slots.Add(new PowerStateController.Slot(this));
			//Add the power again
			AddPowerNow(t);
		}

		//Check if there is already another power posting/active
		bool isPowerAvailable = false;
		// Power t itself must be idle too (below), so that no two slots share its instance.
		for(int i=0; i<powers.Length; i++){
			if(powers[i] == null)
				continue;
			if(!powers[i].IsActive && !powers[i].IsGenerating){
				isPowerAvailable = true;
				break;
			}
		}
		
		if(isPowerAvailable && hasSlot && !powers[(int)t].IsActive && !powers[(int)t].IsGenerating){
			//Power inmediately
			slots[id].StartPower(t);
		}
	}
    void Update()
    {
		// Pausing stops slot updates, but the spin measures real time, so a slot that was spinning
		// may be past its one-second mark as soon as the game resumes.
		if(!init || Game.Instance.isPaused || God.instance.tutorial.freeze)
			return;

        for (int i = 0; i < slots.Count; i++)
        {
            Slot slot = slots[i];
            slot.OnUpdate();
        }

        // The flag is cleared after one attempt whether or not a slot was filled, so a caller must
        // set it again to retry.
        if (bGeneratePower)
        {
            GeneratePower();
            bGeneratePower = false;
        }
    }

	/// <summary>
	/// Free means empty, not counting down after a break and not spinning; GeneratePower uses the
	/// same test to choose its slot.
	/// </summary>
	public bool IsThereFreeSlot(){
		bool hasSlot = false;

		for(int i=0; i<slots.Count; i++){
			if(slots[i].power == null && !slots[i].breaking && !slots[i].isGenerating){
				hasSlot = true;
				break;
			}
		}

		return hasSlot;
	}

    private void GeneratePower()
    {
        //Check if there is already another power posting/active
        bool isPowerAvailable = false;
        for (int i = 0; i < powers.Length; i++)
        {
            if (powers[i] == null)
                continue;
            if (!powers[i].IsActive && !powers[i].IsGenerating)
            {
                isPowerAvailable = true;
                break;
            }
        }
        
        //Check if there is a free slot
        bool hasSlot = false;
        // Stays -1 unless a free slot is found, and is only read when hasSlot is true.
        int generatingSlotId = -1;
        for (int i = 0; i < slots.Count; i++)
        {
            if (slots[i].power == null && !slots[i].breaking && !slots[i].isGenerating)
            { 
                hasSlot = true;
                generatingSlotId = i;
                break;
            }
        }

        if (isPowerAvailable && hasSlot)
        {
            //Generate list of active powers
            List<EPowerType> powersAvailable = new List<EPowerType>();

			// League matches offer every power, other modes only the player's own; either way only
			// powers that are inactive and not already spinning in another slot.
			if(Game.Instance.matchData != null && Game.Instance.matchData.GameType == MatchData.EGameType.League){
				//All powers
				powersAvailable.Add(EPowerType.P_BONUS_SCORE);
				powersAvailable.Add(EPowerType.P_BULLETTIME);
				powersAvailable.Add(EPowerType.P_FREE_THROW);
				powersAvailable.Add(EPowerType.P_PRECISION);
				powersAvailable.Add(EPowerType.P_RAMPAGE);
				powersAvailable.Add(EPowerType.P_TELETRANSPORT);
				powersAvailable.RemoveAll(p => powers[(int)p].IsActive || powers[(int)p].IsGenerating);
			}else{
				// A type listed twice in activePowers is added twice, which doubles its chance in
				// the draw below. Outside League, IsGenerating is not checked; instead a type is
				// rejected while any slot is spinning toward it.
				for (int i = 0; i < playerData.activePowers.Length; i++)
				{
					if (playerData.activePowers[i] == null)
						continue;

					for(int j = 0; j < powers.Length; j++)
					{
						if (powers[j].PowerType == playerData.activePowers[i].powerType && !powers[j].IsActive)
						{
							bool isValid = true;
							for (int s = 0; s < slots.Count; s++ )
							{
								if (slots[s].isGenerating && slots[s].type == powers[j].PowerType)
									isValid = false;
							}

							if (isValid)
								powersAvailable.Add(powers[j].PowerType);
						}
					}
				}
			}
            if (powersAvailable.Count == 0)
                return;

            // Random.Range with int bounds excludes the upper bound, so every entry is equally
            // likely; with three entries it returns 0, 1 or 2.
            EPowerType pType = powersAvailable[Random.Range(0, powersAvailable.Count)];
            slots[generatingSlotId].Generate(pType);
        }
    }

    /// <summary>
    /// Calls OnExit on all six powers and sets the time scale back to 1 whatever a power had set;
    /// slot fields are left as they are.
    /// </summary>
    public void StopAllPowers()
    {
        powers[(int)EPowerType.P_RAMPAGE].OnExit();
        powers[(int)EPowerType.P_BULLETTIME].OnExit();
        powers[(int)EPowerType.P_FREE_THROW].OnExit();
        powers[(int)EPowerType.P_TELETRANSPORT].OnExit();
        powers[(int)EPowerType.P_PRECISION].OnExit();
        powers[(int)EPowerType.P_BONUS_SCORE].OnExit();
        TimeManagement.SetTimeScale(1);
    }

    /// <summary>
    /// One power position, in one of four states: idle, spinning (isGenerating), running a power,
    /// or breaking. OnUpdate advances whichever state applies.
    /// </summary>
    public class Slot
    {
        public BasePowerState power;
        public bool isGenerating;
        /// <summary>
        /// Real time in seconds when the spin began; -1 when idle.
        /// </summary>
        public float fTimeGenerate;
        public EPowerType type;
        /// <summary>
        /// Index into Powers currently shown by the spin; -1 when idle.
        /// </summary>
        public int iPowerGenerating;
		public bool breaking = false;//Time after killing the power and before generating one new

		private PowerStateController powerController;

        //Bubbling
        private float fLastTimeNewPowerGen;
        /// <summary>
        /// Delay before the next spin step; it grows after every step, so the spin slows down.
        /// </summary>
        private float timeNext;

		//Breaking
		private float timeBeforeBreak = 0;

        public Slot(PowerStateController pc)
        {
            powerController = pc;
			breaking = false;
            isGenerating = false;
            power = null;
            iPowerGenerating = -1;
            fTimeGenerate = -1;
        }

        /// <summary>
        /// Points power at the target instance and marks it IsGenerating, so GeneratePower and
        /// AddPowerNow treat it as taken while the slot spins. The spin starts at index 0 with a
        /// 0.02 s first step.
        /// </summary>
        public void Generate(EPowerType t)
        {
            isGenerating = true;
			breaking = false;
            fTimeGenerate = Time.realtimeSinceStartup;
            fLastTimeNewPowerGen = Time.realtimeSinceStartup;
            type = t;
            power = powerController.Powers[(int)type];
            power.IsGenerating = true;
            timeNext = 0.02f;
            iPowerGenerating = 0;
        }

        //Update the power generating for visual porpouses
        public void OnUpdate()
        {
            if (isGenerating)
            {
                // When the current game state has ended, the spin is cancelled through
                // RemovePower.
                if (Game.Instance.gameStateController.currentState.bEnd)
                {
                    RemovePower();
                    return;
                }

                // Real time keeps slowed time scales from stretching the spin. Once a second has
                // passed, the power starts on the first frame the spin index lands on the target.
                // Steps come 0.02, 0.05, 0.08 s apart and so on: after eight steps totalling 1.00
                // s, the next gap is 0.26 s.
                if ((Time.realtimeSinceStartup - fTimeGenerate) >= 1.0f && iPowerGenerating != -1 && iPowerGenerating == (int)type)
                    BeginPower(iPowerGenerating);
                else if ((Time.realtimeSinceStartup - fLastTimeNewPowerGen) >= timeNext)
                {
                    iPowerGenerating = GetNextInacitvePower(iPowerGenerating);
                    fLastTimeNewPowerGen = Time.realtimeSinceStartup;
                    timeNext += 0.03f;
                }
            }
            else if (power != null)
            {
                power.OnUpdate();
                // A power that ends itself frees the slot in the same update.
                if (!power.IsActive)
                {
                    RemovePower();
                }
            }
			else if(breaking){
				// The breaking countdown uses the game's delta time, unlike the spin, which uses
				// real time.
				timeBeforeBreak -= TimeManagement.GetDT();

				if(timeBeforeBreak <= 0)
					RemovePower();
			}
        }

        public void StartPower(EPowerType t)
        {
            isGenerating = false;
			breaking = false;
            power = powerController.Powers[(int)t];
            power.OnEnter();
        }

        /// <summary>
        /// Index equals (int)type here, because of the check in OnUpdate. Each start counts toward
        /// numPowersUsed and logs a power-up ghost event at the current game time.
        /// </summary>
        private void BeginPower(int index)
        {
            isGenerating = false;
			breaking = false;
            power = powerController.Powers[index];
            power.OnEnter();

            powerController.player.numPowersUsed++;

            //Log Info powerup
            GhostData ghostdata = powerController.player.ghost;
            ghostdata.AddEvent(new GhostEventData(
                GhostEventData.EGhostEventType.E_POWERUP,
                Game.Instance.gameTime, Vector3.zero, 0, type, -1));
        }

		private void Break(){
			power = null;
			timeBeforeBreak = .9f;
			isGenerating = false;
			breaking = true;
			fTimeGenerate = -1;
		}

        /// <summary>
        /// Returns the slot to idle and calls OnExit on the held power. OnExit also runs for a spin
        /// cancelled before OnEnter was ever called.
        /// </summary>
        private void RemovePower()
        {
            if (power != null)
                power.OnExit();
			breaking = false;
            isGenerating = false;
            power = null;
            iPowerGenerating = -1;
            fTimeGenerate = -1;
        }

        //Returns the next new inactive power
        private int GetNextInacitvePower(int current)
        {
            for (int i = current + 1; i < powerController.Powers.Length && i >= 0; i++)
            {
                if (powerController.Powers[i] == null)
                    continue;
                if (!powerController.Powers[i].IsActive)
                    return i;
            }
            for (int i = 0; i <= current; i++)
            {
                if (powerController.Powers[i] == null)
                    continue;
                if (!powerController.Powers[i].IsActive)
                    return i;
            }

            return -1;
        }
    }
}
