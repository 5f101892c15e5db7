/*
 * Tracks the game's achievements. Awake builds a table mapping each achievement id to a Logro, and
 * updateLogrosState copies the player's stored per-id state onto each Logro's done and paid flags.
 * CompletarLogro marks an achievement done, saves it locally and to the server, and queues an
 * on-screen alert. CobrarLogro marks it paid and grants its currency. AddCountLogro feeds progress
 * into a Logro's persisted counter and completes the achievement once the counter reaches its
 * target. Both sides write the user's LogrosDone map, which updateLogrosState creates when the
 * user has none.
 */
using Facebook.MiniJSON;
using System.Collections.Generic;
using UnityEngine;

public class Logros : MonoBehaviour
{
	public const string ThreeInARow = "YOUR_ACHIEVEMENT_ID_THREE_IN_A_ROW";
	public const string SixInARow = "YOUR_ACHIEVEMENT_ID_SIX_IN_A_ROW";
	public const string NineInARow = "YOUR_ACHIEVEMENT_ID_NINE_IN_A_ROW";
	public const string TwelveInARow = "YOUR_ACHIEVEMENT_ID_TWELVE_IN_A_ROW";
	public const string OnFire = "YOUR_ACHIEVEMENT_ID_ON_FIRE";
	public const string StarCollector = "YOUR_ACHIEVEMENT_ID_STAR_COLLECTOR";
	public const string BuzzerBeater = "YOUR_ACHIEVEMENT_ID_BUZZER_BEATER";
	public const string SuperBuzzerBeater = "YOUR_ACHIEVEMENT_ID_SUPER_BUZZER_BEATER";
	public const string HotHand = "YOUR_ACHIEVEMENT_ID_HOT_HAND";
	public const string TwoOnTwo = "YOUR_ACHIEVEMENT_ID_TWO_ON_TWO";
	public const string ThreeOnThree = "YOUR_ACHIEVEMENT_ID_THREE_ON_THREE";
	public const string LuckyShot = "YOUR_ACHIEVEMENT_ID_LUCKY_SHOT";
	public const string ThreeClean = "YOUR_ACHIEVEMENT_ID_THREE_CLEAN";
	public const string SixClean = "YOUR_ACHIEVEMENT_ID_SIX_CLEAN";
	public const string NineClean = "YOUR_ACHIEVEMENT_ID_NINE_CLEAN";
	public const string BadShooter = "YOUR_ACHIEVEMENT_ID_BAD_SHOOTER";
	public const string GoHome = "YOUR_ACHIEVEMENT_ID_GO_HOME";
	public const string QuietBall = "YOUR_ACHIEVEMENT_ID_QUIET_BALL";
	public const string Charged = "YOUR_ACHIEVEMENT_ID_CHARGED";
	public const string SuperCharged = "YOUR_ACHIEVEMENT_ID_SUPER_CHARGED";
	public const string BestFriends5 = "YOUR_ACHIEVEMENT_ID_BEST_FRIENDS_5";
	public const string BestFriends10 = "YOUR_ACHIEVEMENT_ID_BEST_FRIENDS_10";
	public const string BestFriends15 = "YOUR_ACHIEVEMENT_ID_BEST_FRIENDS_15";
	public const string MasterEvent = "YOUR_ACHIEVEMENT_ID_MASTER_EVENT";
	public const string TheLegend = "YOUR_ACHIEVEMENT_ID_THE_LEGEND";
	public const string DreamTeam = "YOUR_ACHIEVEMENT_ID_DREAM_TEAM";
	public const string BadDunker = "YOUR_ACHIEVEMENT_ID_BAD_DUNKER";
	
	public Dictionary<string, Logro> logros;
	public Dictionary<string, int> logrosDone;
	/// <summary>
	/// Alerts waiting to be shown. The head is the one on screen, and each later entry waits its
	/// turn in endLogroProcess.
	/// </summary>
	private List<Logro> showRow;

	/// <summary>
	/// These are the per-id states stored in God.usuari.LogrosDone. The checks use &gt;=, so a
	/// stored 2 sets both done and paid.
	/// </summary>
	public static int LOGRO_STATE_UNDONE = 0;
	public static int LOGRO_STATE_DONE = 1;
	public static int LOGRO_STATE_PAID = 2;

	private GameObject instance;

	/// <summary>
	/// The arguments are the locale number for the title and text keys, the id, the reward amount,
	/// the count needed and whether the reward is hard currency. Every target here is 1, so one
	/// AddCountLogro of 1 completes any of them.
	/// </summary>
	public void Awake()
	{
		logros = new Dictionary<string, Logro> ();
		logros.Add(ThreeInARow,		new Logro(1, ThreeInARow, 1, 1, true));
		logros.Add(SixInARow,		new Logro(2, SixInARow, 2, 1, true));
		logros.Add(NineInARow,		new Logro(3, NineInARow, 3, 1, true));
		logros.Add(TwelveInARow,	new Logro(4, TwelveInARow, 4, 1, true));
		logros.Add(OnFire,			new Logro(5, OnFire, 5, 1, true));
		logros.Add(StarCollector,	new Logro(8, StarCollector, 1, 1, true));
		logros.Add(BuzzerBeater,	new Logro(9, BuzzerBeater, 1, 1, true));
		logros.Add(SuperBuzzerBeater,	new Logro(10, SuperBuzzerBeater, 2, 1, true));
		logros.Add(HotHand,			new Logro(11, HotHand, 3, 1, true));
		logros.Add(TwoOnTwo,		new Logro(12, TwoOnTwo, 3, 1, true));
		logros.Add(ThreeOnThree,	new Logro(13, ThreeOnThree, 3, 1, true));
		logros.Add(LuckyShot,		new Logro(14, LuckyShot, 1, 1, true));
		logros.Add(ThreeClean,		new Logro(15, ThreeClean, 2, 1, true));
		logros.Add(SixClean,		new Logro(16, SixClean, 4, 1, true));
		logros.Add(NineClean,		new Logro(17, NineClean, 6, 1, true));
		logros.Add(BadShooter,		new Logro(18, BadShooter, 1, 1, true));
		logros.Add(GoHome,			new Logro(19, GoHome, 1, 1, true));
		logros.Add(QuietBall,		new Logro(20, QuietBall, 1, 1, true));
		logros.Add(Charged,			new Logro(21, Charged, 2, 1, true));
		logros.Add(SuperCharged,	new Logro(22, SuperCharged, 4, 1, true));
		logros.Add(BestFriends5,	new Logro(23, BestFriends5, 3, 1, true));
		logros.Add(BestFriends10,	new Logro(24, BestFriends10, 6, 1, true));
		logros.Add(BestFriends15,	new Logro(25, BestFriends15, 10, 1, true));
		logros.Add(MasterEvent,		new Logro(26, MasterEvent, 1, 1, true));
		logros.Add(TheLegend,		new Logro(27, TheLegend, 1, 1, true));
		logros.Add(DreamTeam,		new Logro(28, DreamTeam, 1, 1, true));
		logros.Add(BadDunker,		new Logro(29, BadDunker, 1, 1, true));

		showRow = new List<Logro>();
	}

	/// <summary>
	/// This only raises flags and never clears them. Stored ids that are not in the table are
	/// skipped.
	/// </summary>
	public void updateLogrosState(){
		if (God.usuari != null && God.usuari.LogrosDone != null) {
			foreach (string idLogro in God.usuari.LogrosDone.Keys) {
				if (!logros.ContainsKey(idLogro)) {
					continue;
				}
				Logro l = logros[idLogro];
				int state = God.usuari.LogrosDone[idLogro];
				if(state >= LOGRO_STATE_DONE){
					l.done = true;
				}
				if(state >= LOGRO_STATE_PAID){
					l.paid = true;
				}
			}
		} else if(God.usuari != null) {
			God.usuari.LogrosDone = new Dictionary<string, int>();
		}
	}

	public bool anyUnpaidLogro(){
		foreach(string key in logros.Keys){
			Logro l = logros[key];
			if(l.done && ! l.paid){
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Returns early before the tutorial has finished, for unknown ids and for achievements already
	/// done. Repeated calls for one id therefore save, sync and alert only once.
	/// </summary>
	public void CompletarLogro(string id_logro){
		if (God.instance.tutorial.status != Tutorial.ETutorialState.T_FINISHED) {
			return;
		}
		if (! logros.ContainsKey (id_logro)) {
			return;
		}

		Logro l = logros [id_logro];
		if(! l.done){
			l.done = true;
			if(! God.usuari.LogrosDone.ContainsKey(id_logro)){
				God.usuari.LogrosDone.Add(id_logro,LOGRO_STATE_DONE);
			} else {
				// Max keeps an existing paid state of 2 from being lowered to 1.
				God.usuari.LogrosDone[id_logro] = Mathf.Max(LOGRO_STATE_DONE,God.usuari.LogrosDone[id_logro]);
			}

			God.gameStates.saveUser();
			
			ServerData.updateUserData(null);
			
			Tracker.trackGUI("Achievements", "Completed-" + l.id);
			
			// Only the first queued alert is shown here; while one is up, new ones just join the
			// list. Example: three completions at once appear at 0, 5.5 and 11 seconds.
			showRow.Add (l);
			if(showRow.Count == 1){
				UIGenericPopup.Instance.ShowPopupAlertAchievement (l);
				Invoke("endLogroProcess",5.5f);
			}
		}
	}

	/// <summary>
	/// Runs 5.5 seconds after an alert appears. It drops that alert, shows the next one and
	/// reschedules itself until the list is empty.
	/// </summary>
	private void endLogroProcess(){
		showRow.RemoveAt (0);
		if (showRow.Count > 0) {
			UIGenericPopup.Instance.ShowPopupAlertAchievement(showRow[0]);
			Invoke("endLogroProcess",5.5f);
		}
	}
	
	/// <summary>
	/// The indexer throws KeyNotFoundException for an id not in the table. Paying writes state 2
	/// directly, awards hard or soft currency according to hardReward and reports the achievement
	/// to the game services. A second call does nothing.
	/// </summary>
	public void CobrarLogro(string id_logro){
		Logro l = logros[id_logro];
		if(!l.paid){
			l.paid = true;

			God.usuari.LogrosDone[id_logro] = LOGRO_STATE_PAID;

			God.store.awardCurrency(l.hardReward, l.reward);

			GameServicesBase.setAchievement(l.id);
				
			Tracker.trackGUI("Achievements", "Retrieved-" + l.id);
		}
	}

	/// <summary>
	/// Progress keeps being added after completion. CompletarLogro then ignores the repeat because
	/// the achievement is already done.
	/// </summary>
	public void AddCountLogro(string id_logro, int amount){
		Logro l = logros [id_logro];
		if (l.Add (amount)) {
			CompletarLogro(id_logro);
		}
	}

}


/// <summary>
/// One achievement: its texts, reward, target count and done and paid flags, with its progress
/// counter kept across sessions in encrypted player prefs.
/// </summary>
public class Logro {
	
	public string id;
	public string title;
	public string description;
	public int reward;
	public bool hardReward;
	private int count;
	public int quantity;
	public bool done;
	public bool paid;

	public Logro(int localeNumber, string logroId, int rewardAmount, int targetCount, bool hardCurrency){
		id = logroId;
		title = LocaleManager.getLiteral ("title_logro_" + localeNumber);
		description = LocaleManager.getLiteral ("text_logro_" + localeNumber);
		reward = rewardAmount;
		quantity = targetCount;
		hardReward = hardCurrency;
		// Progress resumes from the value saved under "swipe2-logros-" plus the id, or from 0 when
		// nothing is stored.
		count = PlayerPrefsEncrypted.GetInt ("swipe2-logros-" + id, 0);
	}

	/// <summary>
	/// Saves the new total at once. It returns true whenever the total is at or above the target,
	/// not only the first time it gets there.
	/// </summary>
	public bool Add(int amount){
		count += amount;
		PlayerPrefsEncrypted.SetInt ("swipe2-logros-" + id, count);
		return count >= quantity;
	}
}
