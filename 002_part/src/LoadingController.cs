using UnityEngine;

/// <summary>
/// The "LoadingScreen" scene: shows for a moment, then loads sceneToLoad.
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
		Application.LoadLevel(sceneToLoad);
	}
}
