/*
 * Exposes game-service features (achievements, leaderboards, sign-in, player identity) as static
 * calls, each forwarded to a single subclass instance that implements the abstract native methods
 * for its platform. Awake records the first instance, keeps it across scene loads and destroys
 * later copies, and Start then runs the one-time native setup. Every static call dereferences that
 * instance, so a subclass component must have run Awake first.
 */
using UnityEngine;

#region GameServicesBase

public abstract class GameServicesBase : MonoBehaviour
{
	/// <summary>
	/// Set only by inicializar, so native setup runs at most once through that path.
	/// </summary>
	public static bool initialized = false;

	#region Override functions
	protected abstract void initializeNative();
	protected abstract void setAchievementNative(string code);
	protected abstract void addAchievementNative(string code, int val);
	protected abstract void showAchievementsNative();
	protected abstract void sendScoreNative(int val, string board);
	protected abstract void showLeaderBoardNative(string board);
	protected abstract bool isLoggedNative();
	protected abstract void signInNative();
	protected abstract void signOutNative();
	protected abstract string getShowNameNative();
	protected abstract string getPlayerIDNative();
	#endregion

	#region Instance
	private static GameServicesBase instance = null;	

	public static GameServicesBase GetInstance() {		
		return instance;
	}
	void Awake() {
		// A later copy removes its whole GameObject, not just this component.
		if (instance != null && instance !=this) {
			Destroy(gameObject);
			return;
		}
		
		instance = this;
		DontDestroyOnLoad(gameObject);
	}
	public void Start() {
		inicializar ();
	}
	#endregion

    /// <summary>
    /// Static so it can also be called before Start; the flag makes repeat calls do nothing.
    /// </summary>
    public static void inicializar() {
		if (!initialized) {
			instance.initializeNative();
			initialized = true;
		}
	}

	#region Games API
	/// <summary>
	/// Unlike inicializar, runs native setup on every call and leaves the flag unchanged.
	/// </summary>
	public static void initialize (){
		instance.initializeNative ();
	}
	
	public static void setAchievement(string code) {
		instance.setAchievementNative (code);
	}

	public static void addAchievement(string code, int val) {		
		instance.addAchievementNative(code, val);
	}

	public static void showAchievements() {
		instance.showAchievementsNative ();
	}

	public static void sendScore(int val, string board) {
        // For example, val 50 with a kept 80 gives 80, so a lower score never replaces a kept
        // higher one.
        int pendingScore = System.Math.Max(val, PlayerPrefs.GetInt("pendingBestScore", 0));

        // While signed out, only the kept best score is updated and saved; once signed in, the
        // best of the two is sent and the kept one cleared.
        if (!isLoggedGames()) {
            PlayerPrefs.SetInt("pendingBestScore", pendingScore);
            PlayerPrefs.Save();
        } else {
            instance.sendScoreNative(pendingScore, board);
            PlayerPrefs.DeleteKey("pendingBestScore");
            PlayerPrefs.Save();
        }
    }

	public static void showLeaderBoard(string board) {
		instance.showLeaderBoardNative (board);
	}

	public static bool isLoggedGames (){
		return instance.isLoggedNative ();
	}

	public static void signInGames (){
		instance.signInNative ();
	}

	public static void signOutGames (){
		instance.signOutNative ();
	}

	public static string getShowName (){
		return instance.getShowNameNative ();
	}	

	public static string getPlayerID (){
		return instance.getPlayerIDNative ();
	}
	#endregion


	
}
#endregion GameServicesBase
