using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Banner that announces a completed achievement for a few seconds. Logros shows the next one in
/// its queue every 5.5 s, so the banner hides itself before that.
/// </summary>
public class UIAlertAchievement : MonoBehaviour
{
	public Text textTitle;
	public Text textDescription;

	public float showSeconds = 5.0f;

	public void ShowAlert(string title, string description)
	{
		textTitle.text = title;
		textDescription.text = description;
		gameObject.SetActive(true);

		CancelInvoke("HideAlert");
		Invoke("HideAlert", showSeconds);
	}

	void HideAlert()
	{
		gameObject.SetActive(false);
	}
}
