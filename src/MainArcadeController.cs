/*
 * Shows the arcade campaigns as a carousel of three road scenes laid out along z: the previous
 * campaign, the one being viewed, and the next one. Start builds a pool of fifteen road instances,
 * three of each of the five background kinds. cInitFill then fills the three slots around the
 * campaign the player has reached. A swipe sets the swipe direction and changes iCurrentCampaign.
 * Update then runs Reposition each frame until the roads have moved one width. After that,
 * CheckLimit rotates the slots, and Fill loads the new neighbour from the pool and puts the player
 * marker back. Swiping stays off until ArcadeDidBecomeVisible runs.
 */
using UnityEngine;
using System;
using System.Collections;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public class MainArcadeController : MonoBehaviour {

    /// <summary>
    /// The five prefab names are loaded from Resources/Prefabs, and each instance is renamed after
    /// its asset. GetArcadePrefab looks instances up by those names, so the assets must carry the
    /// exact names it tests.
    /// </summary>
    public string prefabStreet;
    public string prefabStreetNew;
    public string prefabSwag;
    public string prefabGym;
    public string prefabStadium;
    public InputManager input;
    /// <summary>
    /// Index into God.usuari.userTeam.players; -1 means none chosen yet. cInitFill resolves it from
    /// the "LAST_PLAYER" pref and then clamps it.
    /// </summary>
    public static int iCurrentPlayer = -1;

    /// <summary>
    /// World units moved per frame during a swipe. With width 36.8 and speed 4, a swipe takes 10
    /// frames (10 × 4 = 40 ≥ 36.8) and then snaps to exactly one width.
    /// </summary>
    public float swipeSpeed = 4;
    /// <summary>
    /// The slots sit at z = -width, 0 and +width, with x and y taken from center.
    /// </summary>
    public Vector3 center = new Vector3(277.3f, 0, 0);
    public float width = 36.8f;

    public TutorialArcadeController tutorialArcadeC;

    public Camera cameraArcade;
    public bool canSwipe;
    /// <summary>
    /// Set outside this class. While true, the marker is placed one mission back.
    /// ArcadeDidBecomeVisible clears it after calling AdvanceMission.
    /// </summary>
    public static bool completedMission;
    public static bool goToArcade;
    public static CameraMainController.CartoonType cartoonTypeToShow;
    public static string cartoonLiteralToShow;
    /// <summary>
    /// -1 while a left swipe moves the roads toward -z, +1 for a right swipe, and 0 when idle. Any
    /// nonzero value also blocks new swipes.
    /// </summary>
    private int swipe;

    public PlayerArcadeMenuController player;
    /// <summary>
    /// The player's current mission number, from God.GetPlayerCurrentWorldAndMission; it decides
    /// where the marker stands.
    /// </summary>
    private int playerPos = 1;
    private float accum;

    /// <summary>
    /// iCurrentCampaign is the campaign being viewed (an index into God.arcadeData);
    /// playerCurrentCampaign is the one the player has reached. The marker shows only when the two
    /// are equal.
    /// </summary>
    private int iCurrentCampaign;
    private int playerCurrentCampaign;

    /// <summary>
    /// Slot 0 holds the previous campaign, slot 1 the centre one and slot 2 the next one.
    /// </summary>
    private ArcadeController[] activeArcades;

    private EventSystem eventSystem;

    private ArcadeController[] poolArcades;

    void Start()
    {
        // Builds the pool: indices 0-2 are street, 3-5 streetNew, 6-8 swag, 9-11 gym and 12-14
        // stadium. Each road canvas renders through cameraArcade, and every instance starts
        // inactive until cInitFill picks one.
        eventSystem = FindObjectOfType<EventSystem>();
        activeArcades = new ArcadeController[3];
        poolArcades = new ArcadeController[15];
        for (int i = 0; i < 3; i++)
        {
            var prefab = Resources.Load("Prefabs/" + prefabStreet);
            var go = (GameObject)Instantiate(prefab, Vector3.zero, Quaternion.identity);
            go.name = prefab.name;
            go.transform.SetParent(this.transform);
            go.transform.FindChild("RoadToGlory").GetComponent<Canvas>().worldCamera = this.cameraArcade;
            var ac = go.GetComponent<ArcadeController>();

            poolArcades[i] = ac;
            poolArcades[i].player = player;
            poolArcades[i].gameObject.SetActive(false);
        }

        for (int i = 3; i < 6; i++)
        {
            var prefab = Resources.Load("Prefabs/" + prefabStreetNew);
            var go = (GameObject)Instantiate(prefab, Vector3.zero, Quaternion.identity);
            go.transform.FindChild("RoadToGlory").GetComponent<Canvas>().worldCamera = this.cameraArcade;
            go.name = prefab.name;
            var ac = go.GetComponent<ArcadeController>();
            go.transform.SetParent(this.transform);

            poolArcades[i] = ac;
            poolArcades[i].player = player;
            poolArcades[i].gameObject.SetActive(false);

        }

        for (int i = 6; i < 9; i++)
        {
            var prefab = Resources.Load("Prefabs/" + prefabSwag);
            var go = (GameObject)Instantiate(prefab, Vector3.zero, Quaternion.identity);
            go.transform.FindChild("RoadToGlory").GetComponent<Canvas>().worldCamera = this.cameraArcade;
            go.name = prefab.name;
            go.transform.SetParent(this.transform);
            go.transform.Rotate(-90, 0, 0);
            var ac = go.GetComponent<ArcadeController>();

            poolArcades[i] = ac;
            poolArcades[i].player = player;
            poolArcades[i].gameObject.SetActive(false);

        }

        for (int i = 9; i < 12; i++)
        {
            var prefab = Resources.Load("Prefabs/" + prefabGym);
            var go = (GameObject)Instantiate(prefab, Vector3.zero, Quaternion.identity);
            go.transform.FindChild("RoadToGlory").GetComponent<Canvas>().worldCamera = this.cameraArcade;
            go.name = prefab.name;
            go.transform.SetParent(this.transform);
            var ac = go.GetComponent<ArcadeController>();

            poolArcades[i] = ac;
            poolArcades[i].player = player;
            poolArcades[i].gameObject.SetActive(false);

        }

        for (int i = 12; i < 15; i++)
        {
            var prefab = Resources.Load("Prefabs/" + prefabStadium);
            var go = (GameObject)Instantiate(prefab, Vector3.zero, Quaternion.identity);
            go.transform.FindChild("RoadToGlory").GetComponent<Canvas>().worldCamera = this.cameraArcade;
            go.name = prefab.name;
            go.transform.SetParent(this.transform);
            var ac = go.GetComponent<ArcadeController>();

            poolArcades[i] = ac;
            poolArcades[i].player = player;
            poolArcades[i].gameObject.SetActive(false);

        }

        // The first three street instances only hold the slots for now; cInitFill replaces them.
        activeArcades[0] = poolArcades[0];
        activeArcades[1] = poolArcades[1];
        activeArcades[2] = poolArcades[2];

        for (int i = 0; i < 3; i++)
        {
            activeArcades[i].transform.position = new Vector3(center.x, center.y, center.z + (i - 1) * width);
        }

        canSwipe = false;
    }

    public IEnumerator cInitFill()
    {
        // The coroutine yields only at its end, so its whole body runs on the first MoveNext. The
        // view opens on the player's own campaign.
        God.instance.GetPlayerCurrentWorldAndMission(ref playerCurrentCampaign, ref playerPos);
        iCurrentCampaign = playerCurrentCampaign;
        activeArcades[0].gameObject.SetActive(false);
        activeArcades[1].gameObject.SetActive(false);
        activeArcades[2].gameObject.SetActive(false);

        // Every instance is freed first, so GetArcadePrefab can choose among the whole pool.
        for (int i = 0; i < 15; i++)
        {
            this.poolArcades[i].gameObject.SetActive(false);
        }

        bool zerWantsDummy = false;
        bool twoWantsDummy = false;

        //En arrancar, el central es el campaign, el 0 es del 0 al num i el 2 es 2.
        activeArcades[1] = GetArcadePrefab((LocationLoader.SCENE)God.arcadeData[iCurrentCampaign].Background);
        activeArcades[1].gameObject.SetActive(true);
        activeArcades[1].Initialize(God.arcadeData[iCurrentCampaign]);

        // At the first campaign, slot 0 gets a dummy, and at the last campaign slot 2 does. A
        // dummy is never initialized.
        if (iCurrentCampaign == 0)
        {
            zerWantsDummy = true;
        }
        else
        {
            activeArcades[0] = GetArcadePrefab((LocationLoader.SCENE)God.arcadeData[iCurrentCampaign - 1].Background);
            activeArcades[0].gameObject.SetActive(true);
            activeArcades[0].Initialize(God.arcadeData[iCurrentCampaign - 1]);
        }

        if (iCurrentCampaign == God.arcadeData.Count - 1)
        {
            twoWantsDummy = true;
        }
        else
        {
            activeArcades[2] = GetArcadePrefab((LocationLoader.SCENE)God.arcadeData[iCurrentCampaign + 1].Background);
            activeArcades[2].gameObject.SetActive(true);
            activeArcades[2].Initialize(God.arcadeData[iCurrentCampaign + 1]);
        }

        // Dummies are taken after both real neighbours. GetDummy takes the first free instance of
        // any kind, so it only picks from what the real slots left.
        if (zerWantsDummy)
        {
            activeArcades[0] = this.GetDummy();
            activeArcades[0].gameObject.SetActive(true);
        }

        if (twoWantsDummy)
        {
            activeArcades[2] = this.GetDummy();
            activeArcades[2].gameObject.SetActive(true);
        }

        // Example: a stored 7 with five player slots clamps to 4. If that slot is null, the index
        // falls back to 0.
        if(iCurrentPlayer == -1)
        {
            iCurrentPlayer = PlayerPrefs.GetInt("LAST_PLAYER", -1);
        }

        if(iCurrentPlayer == -1)
        {
            iCurrentPlayer = 0;
        }

        iCurrentPlayer = Mathf.Clamp(iCurrentPlayer, 0, God.usuari.userTeam.players.Length - 1);

        if(God.usuari.userTeam.players[iCurrentPlayer] == null)
        {
            iCurrentPlayer = 0;
        }


        this.player.Initialize();

        UIHome.Instance.uiGlory.UpdateDataWithCampaign(God.arcadeData[iCurrentCampaign], iCurrentCampaign);



        for (int i = 0; i < 3; i++)
        {
            activeArcades[i].transform.position = new Vector3(center.x, center.y, (i - 1) * width);
        }

        if (playerCurrentCampaign == iCurrentCampaign)
        {
            player.gameObject.SetActive(true);

            // Example: with playerPos 3, the marker stands at mission 2, and
            // ArcadeDidBecomeVisible later calls AdvanceMission. The clamp keeps the value within
            // 1 to 5, so a playerPos of 1 stays at 1.
            if (completedMission)
            {
                //Continue
                activeArcades[1].SetPlayerAtMission(Mathf.Clamp(playerPos - 1, 1, 5));
            }
            else
            {
                ///idleAtMission
                activeArcades[1].SetPlayerAtMission(playerPos);
            }
        }
        else
        {
            player.gameObject.SetActive(false);
        }
        yield break;
    }
    
    /// <summary>
    /// Called after a shift with the slot that received the off-screen road; iCurrentCampaign
    /// already points at the new centre. The old road is deactivated first, so the same instance
    /// can be reused when the kind matches. At either end of the list, the slot keeps the road that
    /// was moved into it. Any other index, such as the default -1, only refreshes the marker and
    /// the header.
    /// </summary>
    public void Fill(int index = -1)
    {
        if (index == 2)
        {
            if (iCurrentCampaign != God.arcadeData.Count - 1)
            {
                activeArcades[index].gameObject.SetActive(false);
                activeArcades[index] = GetArcadePrefab((LocationLoader.SCENE)God.arcadeData[iCurrentCampaign + 1].Background);
                activeArcades[index].gameObject.SetActive(true);
                activeArcades[index].Initialize(God.arcadeData[iCurrentCampaign + 1]);
            }
        }
        else if (index == 0)
        {
            if (iCurrentCampaign != 0)
            {
                activeArcades[index].gameObject.SetActive(false);
                activeArcades[index] = GetArcadePrefab((LocationLoader.SCENE)God.arcadeData[iCurrentCampaign - 1].Background);
                activeArcades[index].gameObject.SetActive(true);
                activeArcades[index].Initialize(God.arcadeData[iCurrentCampaign - 1]);
            }
        }

        if (playerCurrentCampaign == iCurrentCampaign)
        {
            player.gameObject.SetActive(true);

            if (completedMission)
            {
                //Continue
                activeArcades[1].SetPlayerAtMission(Mathf.Clamp(playerPos - 1, 1, 5));
            }
            else
            {
                ///idleAtMission
                activeArcades[1].SetPlayerAtMission(playerPos);
            }
        }
        else
        {
            player.gameObject.SetActive(false);
        }
        UIHome.Instance.uiGlory.UpdateDataWithCampaign(God.arcadeData[iCurrentCampaign], iCurrentCampaign);
    }

    /// <summary>
    /// Moves all three roads by the same step each frame and counts the distance in each
    /// ArcadeController's accum.
    /// </summary>
    void Reposition()
    {
        if (swipe != 0)
        {
            var finish = false;
            for (int i = 0; i < 3; i++)
            {
                var step = swipe * swipeSpeed;
                activeArcades[i].transform.position += Vector3.forward * step;

                activeArcades[i].accum += Mathf.Abs(step);
                if (activeArcades[i].accum >= width)
                {
                    // Snapping to initialPos plus exactly one width stops overshoot from building
                    // up over many swipes. All three roads share the step and started with accum
                    // 0, so they finish on the same frame.
                    activeArcades[i].transform.position = (activeArcades[i].initialPos) + Vector3.forward * width * swipe;
                    finish = true;
                }
            }

            if (finish)
            {
                swipe = 0;
                CheckLimit();
            }
        }
    }

    /// <summary>
    /// Example for a left swipe with width 36.8: the old slot-0 road ends at -73.6, which is past
    /// -41.8, so ShiftLeft runs. The 5-unit margin keeps the roads at -width, 0 and +width from
    /// counting. Only one road leaves per swipe, hence the break.
    /// </summary>
    private void CheckLimit()
    {
        for (int i = 0; i < 3; i++)
        {
            if (activeArcades[i].transform.position.z < -width - 5f)
            {
                ShiftLeft(activeArcades[i]);
                break;
            }
            if (activeArcades[i].transform.position.z > width + 5f)
            {
                ShiftRight(activeArcades[i]);
                break;
            }
        }
    }

    /// <summary>
    /// Rotates the slots left. The road that left becomes slot 2 and, after Fill may swap it, is
    /// placed one width ahead of the new centre (forward is +z).
    /// </summary>
    private void ShiftLeft(ArcadeController behind)
    {
        activeArcades[0] = activeArcades[1];
        activeArcades[1] = activeArcades[2];
        activeArcades[2] = behind;
        Fill(2);
        activeArcades[2].transform.position = activeArcades[1].transform.position + Vector3.forward * width;
    }

    /// <summary>
    /// The mirror of ShiftLeft: the road that left past +width becomes slot 0, one width behind the
    /// new centre.
    /// </summary>
    private void ShiftRight(ArcadeController behind)
    {
        activeArcades[2] = activeArcades[1];
        activeArcades[1] = activeArcades[0];
        activeArcades[0] = behind;
        Fill(0);
        activeArcades[0].transform.position = activeArcades[1].transform.position - Vector3.forward * width;
    }

    /// <summary>
    /// Returns early when called before Start or cInitFill has set up the centre slot.
    /// </summary>
    public void SetRoad(bool visible)
    {
        if(activeArcades == null || activeArcades.Length == 0 || activeArcades[1] == null)
        {
            return;
        }


        activeArcades[1].SetRoad(visible);
        if (visible)
        {
            if (playerCurrentCampaign == iCurrentCampaign)
            {
                player.gameObject.SetActive(true);
                if (completedMission)
                {
                    //Continue
                    activeArcades[1].SetPlayerAtMission(Mathf.Clamp(playerPos - 1, 1, 5));
                }
                else
                {
                    ///idleAtMission
                    activeArcades[1].SetPlayerAtMission(playerPos);
                }
            }
            else
            {
                player.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Swiping becomes possible only from this point. completedMission is consumed here, so the
    /// advance plays once per finished mission.
    /// </summary>
    public void ArcadeDidBecomeVisible()
    {
        canSwipe = true;
        int playerHighWorld = 0;
        int playerHighLevel = 0;
        God.instance.GetPlayerCurrentWorldAndMission(ref playerHighWorld, ref playerHighLevel);
        playerHighWorld = playerHighWorld + 1;

        if (completedMission)
        {
            completedMission = false;


            // At mission 1, AdvanceMission gets true; the initial spot was clamped up to 1 rather
            // than set to playerPos - 1.
            if (playerPos == 1)
            {
                this.activeArcades[1].AdvanceMission(true);
            }
            else
            {
                this.activeArcades[1].AdvanceMission();
            }
        }
    }

    void Update()
    {
        Reposition();

        // Reposition runs before these checks, so a swipe under way finishes even while input is
        // blocked.
        if (!canSwipe || UIHome.Instance.uiPlayerSelect.gameObject.activeSelf || !tutorialArcadeC.canSwipe)
        {
            return;
        }

        var action = input.DetectSwipe();
        switch (action)
        {
            case InputManager.INPUT.SWIPE_LEFT:
                LeftSwipe();
                break;
            case InputManager.INPUT.SWIPE_RIGHT:
                RightSwipe();
                break;
        }
    }

    /// <summary>
    /// Moves to the next campaign, unless the view is already at the last one. Resetting initialPos
    /// and accum makes Reposition measure exactly one width from here. The marker stays hidden
    /// until Fill places it again.
    /// </summary>
    public void LeftSwipe()
    {
        if (!tutorialArcadeC.canSwipe)
        {
            return;
        }

        if (swipe != 0 || iCurrentCampaign == (God.arcadeData.Count - 1) || UIHome.Instance.uiPlayerSelect.gameObject.activeSelf)
        {
            return;
        }

        for (int i = 0; i < 3; i++)
        {
            activeArcades[i].initialPos = activeArcades[i].transform.position;
            activeArcades[i].accum = 0;
        }
        iCurrentCampaign++;
        swipe = -1;
        player.gameObject.SetActive(false);
    }

    void hideTorneoPopup()
    {
        UIGenericPopup.Instance.hidePopoupTorneo();
    }

    /// <summary>
    /// Moves to the previous campaign, unless the view is already at the first one; the roads
    /// travel toward +z.
    /// </summary>
    public void RightSwipe()
    {
        if (!tutorialArcadeC.canSwipe)
        {
            return;
        }

        if (swipe != 0 || iCurrentCampaign == 0 || UIHome.Instance.uiPlayerSelect.gameObject.activeSelf)
        {
            return;
        }

        for (int i = 0; i < 3; i++)
        {
            activeArcades[i].initialPos = activeArcades[i].transform.position;
            activeArcades[i].accum = 0;
        }
        iCurrentCampaign--;
        swipe = 1;
        player.gameObject.SetActive(false);
    }

    /// <summary>
    /// Returns the first inactive pool instance of any kind, or null when all fifteen are active.
    /// </summary>
    private ArcadeController GetDummy()
    {
        for (int i = 0; i < poolArcades.Length; i++)
        {
            if (!this.poolArcades[i].gameObject.activeSelf)
            {
                return this.poolArcades[i];
            }
        }

        return null;
    }

    /// <summary>
    /// Maps PARK, GRAFITTI, GYM, STADIUM and SWAG to the instance names given in Start. It returns
    /// the first free instance of that kind, or null if there is none or the scene is not one of
    /// these five.
    /// </summary>
    private ArcadeController GetArcadePrefab(LocationLoader.SCENE scene)
    {
        for (int i = 0; i < poolArcades.Length; i++)
        {
            if (!this.poolArcades[i].gameObject.activeSelf)
            {
                if(scene == LocationLoader.SCENE.PARK && this.poolArcades[i].name == "Street_legend_formenus")
                {
                    return this.poolArcades[i];
                }
                if (scene == LocationLoader.SCENE.GRAFITTI && this.poolArcades[i].name == "streetNew_formenus") 
                {
                    return this.poolArcades[i];
                }
                if (scene == LocationLoader.SCENE.GYM && this.poolArcades[i].name == "gym_formenus")
                {
                    return this.poolArcades[i];
                }
                if (scene == LocationLoader.SCENE.STADIUM && this.poolArcades[i].name == "pavilion_formenus")
                {
                    return this.poolArcades[i];
                }
                if (scene == LocationLoader.SCENE.SWAG && this.poolArcades[i].name == "slums_formenus")
                {
                    return this.poolArcades[i];
                }
            }
        }
        return null;
    }
}
