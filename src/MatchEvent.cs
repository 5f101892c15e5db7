/*
 * Holds an event match's reward tiers and claims them. getBestAchievedReward counts how many score
 * thresholds in individualRanking the player's individualScore has reached. When that count passes
 * claimedReward, hasToGiveReward asks the server for the prize and, once the server confirms,
 * grants the currency, item and consumables stored at that tier's index. getMultirankingReward
 * maps a multiplayer ranking position to a tier the same way.
 */
using UnityEngine;
using Facebook.MiniJSON;

public class MatchEvent : Match {
	private string eventName;
	private string eventDescription;
	private string idEvento;
	private long startDate = 0;
	private long endDate = 0;
	private float eventDuration = 0;

	public int expForMatch;
	public double individualScore;
	public int[] individualRanking;
	public int[] rankingMultiRewards;
	public int rankingMultiPosition;

	public int claimedReward = 0;
	public int claimedMultiReward = 0;

	public int[] multiAwardSoft;
	public int[] multiAwardHard;
	public int[] multiIdItemRewards;
	public int[] multiIdItemsDesechables;
	public int[] multiIdItemsQuantities;
	public int[] multiPlayerRewards;

	public int[] awardSoft;
	public int[] awardHard;
	public int[] idItemRewards;
	public int[] idItemsDesechables;
	public int[] ItemsQuantities;

	/// <summary>
	/// Only these four reward arrays get their four slots here.
	/// </summary>
	public MatchEvent(){
		awardSoft = new int[4];
		awardHard = new int[4];
		idItemRewards = new int[4];
		idItemsDesechables = new int[4];
	}

	public string EventName {
		get { return eventName; }
		set { eventName = value; }
	}

	public string EventDescription {
		get { return eventDescription; }
		set { eventDescription = value; }
	}

	public string IDEvento {
		get { return idEvento; }
		set { idEvento = value;	}
	}

	public long StartDate {
		get { return startDate; }
		set { startDate = value; }
	}
	
	public long EndDate {
		get { return endDate; }
		set { endDate = value; }
	}

	public float EventDuration {
		get { return eventDuration; }
		set { eventDuration = value; }
	}

	public class CallBackEventPrize{
		public string error;
	}

	/// <summary>
	/// claimedReward advances before the server replies, so each tier is requested once. The tier
	/// arrays are indexed by claimedReward - 1, so a count of 1 uses slot 0, and rewardNum receives
	/// that slot index. The callback runs only on success with error "0".
	/// </summary>
	public bool hasToGiveReward(ref int rewardNum, Connection.GeneralCallback callback){
		if (getBestAchievedReward() > 0 && getBestAchievedReward() > claimedReward) {
			claimedReward = getBestAchievedReward();
			int tempProcessReward = claimedReward - 1;
			rewardNum = tempProcessReward;
			Tracker.trackEventos ("Rewards", "Progre-" + rewardNum + "-" + idEvento);
			// The request sends the tier count and the claimed multi tier joined by "#", e.g.
			// "2#0".
			ServerData.getEventPrize(idEvento, getBestAchievedReward() + "#" + claimedMultiReward, (datos, success)=>{
				if(success){
					CallBackEventPrize resultData =	God.gameStates.LoadStateFromJson<CallBackEventPrize>(datos);
					if(resultData.error == "0"){
						God.store.awardCurrency(false, awardSoft[tempProcessReward]);
						God.store.awardCurrency(true, awardHard[tempProcessReward]);
						God.usuari.RewardNewItem(idItemRewards[tempProcessReward]);
						// ItemsQuantities gives how many consumables to add. Codes 1 to 4 pick the
						// kind, and any other code adds nothing.
						for(int n=0;n<ItemsQuantities[tempProcessReward];n++){
							if(idItemsDesechables[tempProcessReward]==1){
								God.usuari.AddConsumableItem(ItemConsumable.EItemConsumable.IC_2X);
							}else if(idItemsDesechables[tempProcessReward]==2){
								God.usuari.AddConsumableItem(ItemConsumable.EItemConsumable.IC_PRECISION);
							}else if(idItemsDesechables[tempProcessReward]==3){
								God.usuari.AddConsumableItem(ItemConsumable.EItemConsumable.IC_SPEED);
							}else if(idItemsDesechables[tempProcessReward]==4){
								God.usuari.AddConsumableItem(ItemConsumable.EItemConsumable.IC_LIFE_RESTORE);
							}
						}
						callback(string.Empty, true);
					}
				}
			});
			return true;
		}
		return false;
	}

	/// <summary>
	/// Returns the first index whose threshold is at or above the position, or the array length if
	/// there is none. Example: thresholds {1, 3, 10} and position 5 give 2, and position 20 gives
	/// 3.
	/// </summary>
	public int getMultirankingReward(){
		int i;
		for (i=0; i<rankingMultiRewards.Length; i++) {
			if (rankingMultiPosition <= rankingMultiRewards[i]) {
				return i;
			}
		}
		return i;
	}

	/// <summary>
	/// Example: thresholds {100, 200, 300} and a score of 150 stop at index 1, so one tier is
	/// reached. A score of 350 returns 3.
	/// </summary>
	public int getBestAchievedReward(){
		int i = 0;
		for (i=0; i<individualRanking.Length; i++) {
			if (individualScore < individualRanking[i]) {
				return i;
			}
		}
		return i;
	}
}
