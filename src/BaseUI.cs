/*
 * Shared Escape-key handling for screens: a visible generic popup and its sub-panels are closed,
 * otherwise an interactable object named ButtonBack is clicked, otherwise the arcade home screen
 * opens a quit prompt. Subclasses supply their data refresh, screen id and Start.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class BaseUI : MonoBehaviour {
    private bool isClosePopupEnabled = true;
    public abstract void UpdateData();
    public abstract EHomeSrcreen GetScreen();
    public abstract void Start();
    /// <summary>
    /// Reached only through Invoke by its string name, one second after an Escape press is handled.
    /// </summary>
    private void enableClosePopup() {
        isClosePopupEnabled = true;
    }
	public void Update () {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (!isClosePopupEnabled)
            {
                return;
            }
            // Cleared before any branch so further Escape presses are dropped until
            // enableClosePopup runs; both exits below schedule that reset.
            isClosePopupEnabled = false;
            if(UIGenericPopup.Instance.IsVisible())
            {
                isClosePopupEnabled = false;
                UIGenericPopup.Instance.Hide();
                UIGenericPopup.Instance.closeItemRewarded();
                UIGenericPopup.Instance.HideShop();
                UIGenericPopup.Instance.boss.OnButtonContinue();
                UIGenericPopup.Instance.HideLoading();
                Invoke("enableClosePopup", 1f);
                return;
            }
            if(GameObject.Find("ButtonBack") != null)
            {
                if(GameObject.Find("ButtonBack").GetComponent<Button>() != null && GameObject.Find("ButtonBack").GetComponent<Button>().IsInteractable())
                {
                    GameObject.Find("ButtonBack").GetComponent<Button>().onClick.Invoke();
                }
            }
            else if (!(UIHome.Instance == null || UIHome.Instance.animBody == null) && UIHome.Instance.animBody.GetInteger("Screen") == (int)EHomeSrcreen.HS_ARCADE)
            {
                    UIGenericPopup.Instance.ShowGeneric(LocaleManager.getLiteral("_quit"), LocaleManager.getLiteral("_quit_desc"), true, delegate (bool ok)
                    {
                        // Only a confirmed choice quits; cancelling just hides the prompt.
                        if (ok)
                            Application.Quit();

                        UIGenericPopup.Instance.Hide();
                    });
            }
            Invoke("enableClosePopup", 1f);
        }
	}
}
