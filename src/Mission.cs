/*
 * Defines a daily mission and tracks its progress. ParseFromCSVRow fills a mission from a
 * comma-separated row, and Update feeds it results. The first call that meets the target sets
 * isCompleted, and also sets hasToShowReward if the reward is unclaimed. Per-game types keep only
 * the latest value and overall types accumulate. ShotsInForIntentsOverall judges made shots over a
 * fixed number of tries and starts over when the tries run out short.
 */
using UnityEngine;

public class Mission {

	public enum EMissionType
	{
		None,
		TotalPointsInGame,
		TotalPointsOverall, 
		ConsecutiveShotsInGame,
		ConsecutivePointsInGame,
		PercentInGame,
		ShotsInForIntentsOverall,
		NumberShots2InOverall,
		NumberShots3InOverall,
		ChallengeFriendAndWinOverall,
		ChallengeAnnonymusForGloryOverall
	};
	
	public string	missionName;
	public string	missionDescription;
	public bool		isCompleted;
	public bool		isGold;
	public int 		missionID;
	public bool		claimedReward;
	public bool		hasToShowReward;
	public int		currentValue;
	public int		currentRetries;
	public float	valueToComplete;
	public int		retriesToBeat;
	public long		startDate;
	public long		endDate;
	public int		difficulty;
	public MatchData.MatchType	matchType;
	public EMissionType	missionType;

	public Mission(){		
		currentValue = 0;
		currentRetries = 0;
		difficulty = 0;
		matchType = MatchData.MatchType.None;
		missionType = EMissionType.None;
		isCompleted = false;
		hasToShowReward = false;
	}

	public Mission(EMissionType _missionType, 
	               MatchData.MatchType _matchType, 
	               string _missionName, 
	               string _missionDescription,
	               bool _isCompleted,
	               float _valueToComplete,
	               int _currentValue,
	               int _currentRetries,
	               int _retriesToBeat,
	               long _startDate,
	               long _endDate)
	{
		missionType = _missionType;
		matchType = _matchType;
		missionName = _missionName;
		missionDescription = _missionDescription;
		isCompleted = _isCompleted;
		valueToComplete = _valueToComplete;
		retriesToBeat = _retriesToBeat;
		startDate = _startDate;
		endDate = _endDate;
		currentValue = _currentValue;
		currentRetries = _currentRetries;
	}


	/// <summary>
	/// The columns are id, type name, target, "Oro" for gold and an optional tries count. Example:
	/// "3,PercentInGame,80,Oro," gives id 3, target 80, gold, and 0 tries because the last column
	/// is blank. Enum.Parse throws on a type name not in EMissionType.
	/// </summary>
	public Mission ParseFromCSVRow (string data){
		string[] datos = data.Split(",".ToCharArray());

		missionID = int.Parse(datos[0]);
		missionType = (EMissionType) System.Enum.Parse(typeof(EMissionType), datos[1]);

		// These fields hold localization keys, not translated text.
		missionName = getNameLiteral();
		missionDescription = getDescLiteral();
		isCompleted = false;
		startDate = 0;
		endDate = 0;
		valueToComplete = int.Parse(datos[2]);

		isGold = string.Equals (datos [3], "Oro") ? true : false;

		if(!string.IsNullOrEmpty(datos[4].Trim())){
			retriesToBeat = (int) GameStates.parseShitData(datos[4], "int");
		} else {
			retriesToBeat = 0;
		}
		return this;
	}

	/// <summary>
	/// Types without a case, such as None, fall back to the first key.
	/// </summary>
	private string getNameLiteral(){
		switch(missionType)
		{
		case Mission.EMissionType.TotalPointsInGame:
			return "mission_name_1";
		case Mission.EMissionType.ConsecutiveShotsInGame:
			return "mission_name_2";
		case Mission.EMissionType.ConsecutivePointsInGame:
			return "mission_name_3";
		case Mission.EMissionType.PercentInGame:
			return "mission_name_4";
		case EMissionType.TotalPointsOverall:
			return "mission_name_5";
		case EMissionType.ShotsInForIntentsOverall:
			return "mission_name_6";
		case EMissionType.NumberShots2InOverall:
			return "mission_name_7";
		case EMissionType.NumberShots3InOverall:
			return "mission_name_8";
		case EMissionType.ChallengeFriendAndWinOverall:
			return "mission_name_9";
		case EMissionType.ChallengeAnnonymusForGloryOverall:
			return "mission_name_10";
		}
		return "mission_name_1";
	}

	private string getDescLiteral(){
		switch(missionType)
		{
		case Mission.EMissionType.TotalPointsInGame:
			return "mission_name_1_desc";
		case Mission.EMissionType.ConsecutiveShotsInGame:
			return "mission_name_2_desc";
		case Mission.EMissionType.ConsecutivePointsInGame:
			return "mission_name_3_desc";
		case Mission.EMissionType.PercentInGame:
			return "mission_name_4_desc";
		case EMissionType.TotalPointsOverall:
			return "mission_name_5_desc";
		case EMissionType.ShotsInForIntentsOverall:
			return "mission_name_6_desc";
		case EMissionType.NumberShots2InOverall:
			return "mission_name_7_desc";
		case EMissionType.NumberShots3InOverall:
			return "mission_name_8_desc";
		case EMissionType.ChallengeFriendAndWinOverall:
			return "mission_name_9_desc";
		case EMissionType.ChallengeAnnonymusForGloryOverall:
			return "mission_name_10_desc";
		}
		return "mission_name_1_desc";
	}

	public bool CheckCompleted()
	{
		// The target is floored, so a target of 80.9 needs 80.
		return (currentValue >= Mathf.FloorToInt (valueToComplete));
	}

	/// <summary>
	/// Only ShotsInForIntentsOverall uses valueToAdd2, as the number of tries to add. A completed
	/// mission ignores further calls.
	/// </summary>
	public void Update(int valueToAdd, int valueToAdd2 = 0)
	{
		if (!isCompleted) {
			if (missionType == EMissionType.ShotsInForIntentsOverall) {
				// This check looks at totals from earlier calls, before this call adds its own.
				// Example: with 10 tries to beat and a target of 7, after 10 tries with 8 made the
				// next call completes the mission and adds nothing. With only 5 made, that call
				// resets the mission and then counts its own values as the start of a new run.
				if (currentRetries >= retriesToBeat) {
					if (CheckCompleted ()) {
						Tracker.trackGUI ("DailyMissions", "completed-" + difficulty);
						if (!claimedReward) {
							hasToShowReward = true;
						}
						isCompleted = true;
						return;
					} else {
						if (!isCompleted && !claimedReward) {
							Reset ();
						}
					}
				}
				currentValue += valueToAdd;
				currentRetries += valueToAdd2;
			} else {
				// An "in game" mission counts the value of one game; the others add up over games.
				if (missionType == EMissionType.TotalPointsInGame || missionType == EMissionType.ConsecutiveShotsInGame
				    || missionType == EMissionType.ConsecutivePointsInGame || missionType == EMissionType.PercentInGame) {
					currentValue = valueToAdd;
				} else {
					currentValue += valueToAdd;
				}
				if (CheckCompleted ()) {
					Tracker.trackGUI ("DailyMissions", "completed-" + difficulty);
					if (!claimedReward) {
						hasToShowReward = true;
					}
					isCompleted = true;
				}
			}	
		}
	}
	
	/// <summary>
	/// Leaves claimedReward and hasToShowReward as they are.
	/// </summary>
	public void Reset()
	{
		currentValue = 0;
		currentRetries = 0;
		isCompleted = false;
	}

	public override string ToString ()
	{
		return string.Empty;
	}
}
