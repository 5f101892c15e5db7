using UnityEngine;

/// <summary>
/// The "LoadingScreen" scene: shows for a moment, then loads sceneToLoad (the character creation
/// first, when no player was created yet).
/// </summary>
public class LoadingController : MonoBehaviour
{
	public static string sceneToLoad = "main_menu";

	/// <summary>Real-time seconds before the load, so a slowed or stopped clock cannot hold it.</summary>
	public float delay = 0.5f;

	private float startTime;
	private bool loading;

	void Start()
	{
		startTime = Time.realtimeSinceStartup;
	}

	void Update()
	{
		if (loading || Time.realtimeSinceStartup - startTime < delay)
			return;
		loading = true;
		// A new user creates the first player before the menu opens.
		if (sceneToLoad == "main_menu" && PlayerPrefs.GetInt("first_player_created", 0) != 1) {
			Application.LoadLevel("CreateCharScene");
		} else {
			Application.LoadLevel(sceneToLoad);
		}
	}
}
