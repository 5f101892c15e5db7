/*
 * Decides when to show interstitial ads, based on a text table of conditions loaded once at
 * startup. Awake keeps one persistent instance, parses the table, and records the session start,
 * minutes since the previous session and the first-install time through PlayerPrefs. Callers pass
 * a KeyPoint to showInterstitial, which walks the conditions in table order. The first match whose
 * frequency pattern says show displays an ad, and a blocking condition that matches but says not
 * to show ends the search. Ads are set up and shown only for entries whose network is admob.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Security.Policy;
using GooglePlayGames.BasicApi.Video;

public class InterstialManager : MonoBehaviour {
    public enum Platform { Any, GooglePlay, iOS, Amazon, WindowsPhone};
    public enum KeyPoint { Any,PostGame, PreGame,GameDeadPoint,PostLoadScreen,InterNavigationScreen,PauseScreenExitGame,
        PauseScreenWait, PauseScreenContinue,
		IncentivedCriticGamePoint,
        IncentivedPreGameLost,
        IncentivedPreGame,
        IncentivedPrePurchase,
        IncentivedWaitPoint
    }
    public enum ConditionResult
    {
        
        TrueAndShow,TrueAndNoShow,False
    }
    /// <summary>
    /// One row of the table: time windows in minutes, a frequency pattern, parallel lists of
    /// networks and zone ids, and a blocking flag. ocurrences and current_network are per-row
    /// counters kept across calls.
    /// </summary>
    public class InterstitialCondition
    {
        public int id;
        public Platform platform;
        public KeyPoint key_point;
        public int  minTimeSinceFirstInstall;
        public int maxTimeSinceFirstInstall;
        public int minTimeSinceSessionStart;
        public int maxTimeSinceSessionStart;
        public int minTimeSinceLastSession;
        public int maxTimeSinceLastSession;
        public string frecuency;
        public string[] networks;
        public string[] zoneIDs;
        public bool blocking;

        int ocurrences = 0;
        int current_network = 0;


        /// <summary>
        /// Expects at least 13 comma-separated fields: id, platform, key point, then min and max
        /// minutes since install, since session start and since last session, then frequency,
        /// networks, zone ids and blocking. An empty min becomes 0 and an empty max 1000000. Lists
        /// inside a field are separated by |, and blocking is true when the field starts with Y. A
        /// missing field or a bad number or enum name throws.
        /// </summary>
        public static InterstitialCondition Parse(string data)
        {
            string[] items = data.Split(",".ToCharArray());
            InterstitialCondition cond = new InterstitialCondition();
            //ID
            cond.id = int.Parse(items[0]);

            //Platform
            cond.platform = (Platform)Enum.Parse(typeof(Platform), items[1]);

            //Key Point
            cond.key_point = (KeyPoint)Enum.Parse(typeof(KeyPoint), items[2]);

            //TimesSinceInstall
            if (items[3] == string.Empty)
                cond.minTimeSinceFirstInstall = 0;
            else
                cond.minTimeSinceFirstInstall = int.Parse(items[3]);
            if (items[4] == string.Empty)
                cond.maxTimeSinceFirstInstall = 1000000;
            else
                cond.maxTimeSinceFirstInstall = int.Parse(items[4]);

            //TimesSinceSessionStart
            if (items[5] == string.Empty)
                cond.minTimeSinceSessionStart = 0;
            else
                cond.minTimeSinceSessionStart = int.Parse(items[5]);
            if (items[6] == string.Empty)
                cond.maxTimeSinceSessionStart = 1000000;
            else
                cond.maxTimeSinceSessionStart = int.Parse(items[6]);

            //TimesSinceLastSessionStart
            if (items[7] == string.Empty)
                cond.minTimeSinceLastSession = 0;
            else
                cond.minTimeSinceLastSession = int.Parse(items[7]);
            if (items[8] == string.Empty)
                cond.maxTimeSinceLastSession = 1000000;
            else
                cond.maxTimeSinceLastSession = int.Parse(items[8]);
            //frec
            cond.frecuency = items[9];

            //Providers
            cond.networks = items[10].Split("|".ToCharArray());

            //IDs
            cond.zoneIDs = items[11].Split("|".ToCharArray());

            //blocking
            cond.blocking = items[12].StartsWith("Y");

            return cond;
        }

        /// <summary>
        /// Matches when platform and key point equal the arguments or are Any, and all three times
        /// fall within their inclusive ranges. The frequency string is then read one character per
        /// matching call and cycles. With NNY, the first two matches return TrueAndNoShow and the
        /// third TrueAndShow, then the pattern repeats. An empty frequency never shows.
        /// </summary>
        public ConditionResult checkCondition(Platform p, KeyPoint k,int timeSinceFirstInstall, int timeSinceSessionStart, int timeSinceLastSession)
        {
            if ((platform == p) ||(platform == Platform.Any))
            {
				if ((key_point == k) ||(key_point == KeyPoint.Any))
                {
                    if ((timeSinceFirstInstall >= minTimeSinceFirstInstall) && (timeSinceFirstInstall <= maxTimeSinceFirstInstall) &&
                        (timeSinceSessionStart >= minTimeSinceSessionStart) && (timeSinceSessionStart <= maxTimeSinceSessionStart) &&
                        (timeSinceLastSession >= minTimeSinceLastSession) && (timeSinceLastSession <= maxTimeSinceLastSession))
                    {
                        if (frecuency.Length > 0)
                        {
                            ocurrences = ocurrences %
                                         frecuency.Length;

                            if (frecuency.Substring(ocurrences, 1) == "Y")
                            {
                                ocurrences++;
                                return ConditionResult.TrueAndShow;
                            }
                            else
                            {
                                ocurrences++;
                                return ConditionResult.TrueAndNoShow;
                            }
                        }
                        return ConditionResult.TrueAndNoShow;
                    }
                }
            }

            return ConditionResult.False;
        }

        /// <summary>
        /// Preloads an interstitial for each admob entry, but only when networks and zone ids have
        /// the same count so their indices pair up.
        /// </summary>
        public void initAds()
        {
            if (zoneIDs.Length == networks.Length)
            {
                for (int i = 0; i < networks.Length; i++)
                {
                    if (networks[i] == "admob")
                        Banners.setupInterstitial(zoneIDs[i]);
                }
            }
        }

        /// <summary>
        /// Rotates through the networks on each call and wraps with modulo. With networks
        /// admob|other, calls alternate between showing the admob zone and doing nothing.
        /// </summary>
        public void show()
        {
            if (zoneIDs.Length == networks.Length)
            {
                if (networks[current_network] == "admob")
                    Banners.showInterstitial(zoneIDs[current_network]);
                current_network++;
                current_network = current_network%networks.Length;
            }
        }
    }

    public static InterstialManager Instance = null;
    void Awake()
    {
        if (Instance != null)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;
		string data = GameStates.GetTextFile ("interstitials");
		LoadConditionList(data);
        DontDestroyOnLoad(gameObject);
        // Times are stored in a fixed format and read back with DateTime.Parse. The previous start
        // is read before it is overwritten, which gives time_since_last_session in minutes, or 0
        // on first launch.
        session_start_time = DateTime.Now;
        //last session
        string last_session_time = PlayerPrefs.GetString("last_session_start", string.Empty);
        if (last_session_time == string.Empty)
            time_since_last_session = 0;
        else
        {
            DateTime last_session = DateTime.Parse(last_session_time);
            time_since_last_session = (int)(DateTime.Now - last_session).TotalMinutes;
        }
        PlayerPrefs.SetString("last_session_start", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"));


        //first Install
        string first_install_time = PlayerPrefs.GetString("first_install_time", string.Empty);
        // The first launch stores the install time, and later launches reuse it, so minutes since
        // install count from that first run.
        if (first_install_time == string.Empty)
        {
            install_start_time = DateTime.Now;
            PlayerPrefs.SetString("first_install_time", install_start_time.ToString("yyyy/MM/dd HH:mm:ss"));
        }
        else
        {
            install_start_time = DateTime.Parse(first_install_time);
        }


        current_platform = Platform.GooglePlay;
    }

    public static void showInterstitial(KeyPoint keyp)
    {

        // All times are whole minutes, truncated toward zero.
        int timeSessionStart = (int)(DateTime.Now - session_start_time).TotalMinutes;
        int timeSinceFirstInstall = (int)(DateTime.Now - install_start_time).TotalMinutes;
        if (conditionsList == null)
            return;
        foreach (InterstitialCondition ic in conditionsList)
        {
            ConditionResult res = ic.checkCondition(current_platform, keyp, timeSinceFirstInstall, timeSessionStart,
                time_since_last_session);
            if (res == ConditionResult.TrueAndShow)
            {
                ic.show();
                return;
            }
            else
            {
                // A non-blocking row is passed over whatever it returns. A blocking row that
                // matched but returned TrueAndNoShow ends the search, so later rows cannot show an
                // ad at this key point.
                if (ic.blocking)
                {
                    if (res == ConditionResult.TrueAndNoShow)
                        return;
                }
            }
        }
    }

    /// <summary>
    /// Splits on newlines and skips empty lines and lines starting with #. Every other row is
    /// parsed, and it is kept and set up for ads only when its platform is Any or equals
    /// current_platform at the time of this call. Rows keep their file order, which
    /// showInterstitial depends on.
    /// </summary>
    public static void LoadConditionList(string data)
    {
        conditionsList = new List<InterstitialCondition>();
        string[] rows = data.Split("\n".ToCharArray());
        for (int i = 0; i < rows.Length; i++)
        {
            if (rows[i] != string.Empty)
            {
                if (!rows[i].StartsWith("#"))
                {
                    InterstitialCondition cond = InterstitialCondition.Parse(rows[i]);
                    if ((cond.platform == Platform.Any) ||(cond.platform == current_platform))
                    {
                        cond.initAds();
                        conditionsList.Add(cond);
                    }
                }
            }
        }
    }

    
    /// <summary>
    /// Static state set in Awake. showInterstitial returns without doing anything while
    /// conditionsList is null.
    /// </summary>
    private static List<InterstitialCondition> conditionsList;
    private static DateTime session_start_time;
    private static int time_since_last_session;
    private static DateTime install_start_time;
    private static Platform current_platform;
}
