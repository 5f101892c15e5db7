/*
 * Gates startup on the game data being present, then opens nextScene. On Android, when locales/en
 * is not bundled, it checks the expansion file and starts a fetch if the main OBB is missing.
 * OnGUI shows any storage error; otherwise it loads nextScene after 4 seconds or on a press.
 */
using UnityEngine;
using UnityEngine.UI;

public class GPlayDownloader : MonoBehaviour
{
	public static bool downloader = true;

	public Text messageLog;
	public string nextScene;

	private string error_storage_message = string.Empty;
	private bool error_storage_exists;
	public static bool downloading;
	private bool correct;
	private float start_time;

	private void Awake()
	{
		// A bundled locales/en means the data is already in the build, so no expansion check is
		// needed.
		if (Resources.Load ("locales/en") != null) {
			downloader = false;
		}
		
	    if (GooglePlayDownloader.RunningOnAndroid() && downloader)
	    {
	        string expPath = GooglePlayDownloader.GetExpansionFilePath();
	        if (expPath == null)
	        {
	            this.error_storage_exists = true;
	            this.error_storage_message = "External storage not available";
	        }
	        else
	        {
	            string mainPath = GooglePlayDownloader.GetMainOBBPath(expPath);
	            if (mainPath == null)
	            {
					// Marks a fetch in progress; Start sets downloading again anyway.
					downloading = true;
	                GooglePlayDownloader.FetchOBB();
	            }
	        }
	    }
	}

	// Use this for initialization
	private void Start ()
	{
		correct = false;

		// Signs into game services automatically only on the first launch, with no sign-in yet;
		// the pref stops later attempts.
		if( PlayerPrefs.GetInt( "swipe2-init-show-login", 0 ) != 1 && !GameServicesBase.isLoggedGames() ){
			// Logging by default
			GameServicesBase.signInGames();
			PlayerPrefs.SetInt( "swipe2-init-show-login", 1 );
		}
		
		if (Resources.Load ("locales/en") != null) {
			downloader = false;
			correct = true;
		}
		
		if (GooglePlayDownloader.RunningOnAndroid() && downloader)
	    {
		    string expPath = GooglePlayDownloader.GetExpansionFilePath();
		    
			if (expPath == null) {
				correct = false;
				error_storage_message = "External storage not available";
		    }
		    else
		    {
		        string mainPath = GooglePlayDownloader.GetMainOBBPath(expPath);
		        if (mainPath == null) {
					correct = false;
					error_storage_message = "Missing data file. Try again later.";
		        }
				else 
				{
					correct = true;
				}
		    }
	   	} 
		
		
		// Set in every case so OnGUI runs, including when correct is false and only an error is
		// shown.
		downloading = true;
		start_time = Time.realtimeSinceStartup;
	}
	
    void OnGUI() 
	{
		if(downloading)
		{
			// With an error, the scene never advances; the only way out is the Android back key.
			if(!correct)
			{
				messageLog.text = error_storage_message;
			}
			else if( Time.realtimeSinceStartup - start_time > 4 || Input.GetMouseButton(0) )
	        {
				downloading = false;
				Application.LoadLevel(nextScene);
			}

			if(Application.platform == RuntimePlatform.Android && Input.GetKey(KeyCode.Escape)){
				Application.Quit();
			}
		}
    }
}
