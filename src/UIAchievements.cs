/*
 * Rebuilds a list of achievement entries from God.logros.logros whenever the screen starts or its
 * data is refreshed, and routes the achievement buttons to GameServicesBase. Every rebuild shows
 * the Google button and hides the iOS one.
 */
using UnityEngine;

public class UIAchievements : BaseUI {
    public GameObject content;
    public GameObject boxAchievement;

    public GameObject buttonGoogle;
    public GameObject buttonIOs;
    public override void UpdateData()
    {
        updateList();
    }
    
    public override EHomeSrcreen GetScreen()
    {
        return EHomeSrcreen.HS_ACHIEVEMENTS;
    }
    
    public override void Start()
    {
        UpdateData();
    }

    void Update () {
        base.Update();
    }

    public void updateList() {
        
        // Old entries are destroyed first so that repeated refreshes don't stack duplicates; one
        // prefab instance is then made per dictionary key.
        foreach (Transform child in content.transform)
        {
            Destroy(child.gameObject);
        }
        foreach (string key in God.logros.logros.Keys) {
            GameObject entry = (GameObject)Instantiate(boxAchievement, Vector3.zero, Quaternion.identity);
            entry.transform.SetParent(content.transform, false);
            entry.GetComponent<UIMCAchievementEntry>().Fill(God.logros.logros[key]);
        }
        RectTransform listRect = content.GetComponent<RectTransform>();
        // Each entry takes 137 units of height, so with 10 achievements the list is 1370 tall and
        // its y is set to -4110.
        listRect.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 137f * God.logros.logros.Count);
        listRect.localPosition = new Vector3(listRect.localPosition.x, -137f*3*God.logros.logros.Count, listRect.localPosition.z);

        buttonGoogle.SetActive(true);
        buttonIOs.SetActive(false);
    }

    public void OnGamecenterAchievements() {
        GameServicesBase.showAchievements();
    }
    public void OnGoogleAchievements() {
        // The achievement UI opens only once the player is signed in; otherwise sign-in starts,
        // and the player has to tap again afterwards.
        if (GameServicesBase.isLoggedGames()) {
            GameServicesBase.showAchievements();
        }
        else {
            GameServicesBase.signInGames();
        }
    }
}
