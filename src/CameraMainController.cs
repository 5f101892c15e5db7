using UnityEngine;
using System.Collections;

/// <summary>
/// Main-menu camera. Its Play button raises eOnPlay; on arrival in the menu it opens the screen a
/// finished match or the roulette asked for (events, multiplayer, or the team to equip a prize).
/// </summary>
public class CameraMainController : MonoBehaviour
{
	/// <summary>
	/// Cartoon shown on the arcade road after a match; NONE, the default, shows none.
	/// </summary>
	public enum CartoonType { NONE }

	public delegate void PlayEvent();
	public static event PlayEvent eOnPlay;

	public static bool vullAanarAEvento;
	public static bool vullAanarAMulti;
	public static bool vullAnarATemEdit;

	void Start()
	{
		EHomeSrcreen landing = EHomeSrcreen.HS_UNKNOWN;
		if (vullAanarAEvento)
			landing = EHomeSrcreen.HS_GLOBAL_EVENTS;
		if (vullAanarAMulti)
			landing = EHomeSrcreen.HS_MULTIPLAYER;
		if (vullAnarATemEdit)
			landing = EHomeSrcreen.HS_TEAM_MANAGER;
		vullAanarAEvento = vullAanarAMulti = vullAnarATemEdit = false;
		if (landing != EHomeSrcreen.HS_UNKNOWN)
			StartCoroutine(Land(landing));
	}

	/// <summary>
	/// Waits a frame, as UIHome does before opening its own landing screen, so this one stands.
	/// </summary>
	IEnumerator Land(EHomeSrcreen screen)
	{
		yield return null;
		UIHome.Instance.SetCurrentScreen(screen);
	}

	/// <summary>
	/// The Play button.
	/// </summary>
	public void OnButtonPlay()
	{
		if (eOnPlay != null)
			eOnPlay();
	}
}
