/*
 * Serializable designer-side description of one event: enemy stats and power-ups, game type and
 * objective, per-ranking reward arrays for single and multiplayer play, medal thresholds, and time
 * or retry limits. EventsCreator.parseMatch reads one of these and builds a MatchEvent from it,
 * and the Serializable attribute lets Unity show a list of them in the Inspector.
 */
#pragma warning disable 0168
using System;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class EditedEvent {
	public string name;
	public string description;
	public int enemyIA;
	public int enemyFree;
	public int enemyTwo;
	public int enemyThree;
	public int enemyDef;
	public int enemyVel;
	[EnumAttr(typeof(Quality))] public Quality enemyQuality;
	[EnumAttr(typeof(PowerUps))] public PowerUps enemyPower1;
	[EnumAttr(typeof(PowerUps))] public PowerUps enemyPower2;
	[EnumAttr(typeof(PowerUps))] public PowerUps enemyPower3;
	[EnumAttr(typeof(Objective))] public Objective gameObjective;
	[EnumAttr(typeof(GameType))] public GameType gameType;
	public int[] individualScores;
	public int individualExpRewards;
	public int[] individualSoftRewards;
	public int[] individualHardRewards;
	public int[] individualItemRewards;
	public int[] individualItemQuantities;
	public int[] individualConsumRewards;
	public int[] individualConsumQuantities;
	public int[] multiScores;
	public int[] multiSoftRewards;
	public int[] multiHardRewards;
	public int[] multiItemRewards;
	public int[] multiItemQuantities;
	public int[] multiConsumRewards;
	public int[] multiConsumQuantities;
	[EnumAttr(typeof(playerTypeReward))] public playerTypeReward[] multiPlayerRewards;
	public int minimumScore;
	public int bronzeScore;
	public int silverScore;
	public int goldScore;
	public int bronzeExp;
	public int silverExp;
	public int goldExp;
	public int bronzeMoney;
	public int silverMoney;
	public int goldMoney;
	/// <summary>
	/// parseMatch copies timeDuration straight to EventDuration, while timeToComplete is multiplied
	/// by 60 and truncated before it is used as a time limit.
	/// </summary>
	public float timeDuration;
	public float timeToComplete;
	public int retriesToComplete;
	public bool isVisible = true;
	/// <summary>
	/// The three levels default to 1 and are read only when the matching enemyPower slot is not
	/// None.
	/// </summary>
	public int power1Level = 1;
	public int power2Level = 1;
	public int power3Level = 1;

	public enum GameType {
		AcumulaPuntos,
		BuenPorcentaje,
		NoFalles,
		ThreePoints,
		MáximoAnotador,
		MejorPuntuación,
		OneOnOne
	}
	public enum playerTypeReward{None, Bronze, Silver, Gold, Diamond};
	public enum Quality{Bronze, Silver, Gold};
	public enum Objective{Score, Timed};
	public enum PowerUps{None, Precision, FreeThrow, BonusPoints, BulletTime, Teletransport, Rampage}
}
