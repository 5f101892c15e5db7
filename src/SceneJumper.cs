/*
 * Starts matches, records their outcome and sends the player back to the menus. Each path ends by
 * loading the LoadingScreen scene, with the target scene name left in
 * LoadingController.sceneToLoad. PrepareAndLoadMatch stores the match and player in static fields,
 * then picks the playground and game scene and may assign a boss model. SaveMatchResult must run
 * before EndGame, because it fills result and m_previous, which EndGame reads to post multiplayer
 * scores and to tell whether an arcade mission was completed. EndGame updates missions, handles
 * retries and sets menu flags, then loads the menu or hands that load to showNewPlayerInfo.
 */
using UnityEngine;

/// <summary>
/// Clase static para saltar de escena en escena
/// </summary>
public class SceneJumper
{
	/// <summary>
	/// World index from GetPlayerCurrentWorldAndMission, captured in SaveMatchResult before the
	/// arcade result is applied.
	/// </summary>
	private static int w_previous;
	/// <summary>
	/// Mission from the same call; EndGame compares it with m_after to decide whether an arcade
	/// mission was completed.
	/// </summary>
	private static int m_previous;
	/// <summary>
	/// Mission after the result is applied; EndGame fills it again before comparing it with
	/// m_previous.
	/// </summary>
	private static int m_after;

	/// <summary>
	/// Holds the last saved result across calls, so the multiplayer branch of EndGame can send Res1
	/// and Res2. A MultiplayerTests match leaves it unchanged.
	/// </summary>
	private static MatchResult result;

	/// <summary>
	/// Read by EndGame after a non-test match that doesn't return early; it is cleared whether or
	/// not the popup is shown.
	/// </summary>
	public static bool showPopupNewPlayer = false;

	#region Match preparation

	/// <summary>
	/// Prepara los datasets del match m para el player p y carga la escena necesaria
	/// </summary>
	/// <param name="m">Match.</param>
	/// <param name="p">Player.</param>
	public static void PrepareAndLoadMatch(Match m, Player p, ItemConsumable.EItemConsumable[] items = null)
	{
		// Shows the loading popup before any scene switch so the player sees a wait screen.
		UIGenericPopup.Instance.ShowLoading ();

		// A static field, so it survives Application.LoadLevel, which replaces the current scene's
		// objects.
		God.matchToPlay = m;
		m.MatchData.ControllerPlayer = p;
		// Items may be null when the caller passes none.
		m.MatchData.Items = items;

		if(m.MatchData.GameType == MatchData.EGameType.Multiplayer) 
		{
            // Only a multiplayer match with a ghost returns here; one without a ghost falls
            // through to the matchType choice below. LocationLoader.sceneToLoad isn't assigned on
            // that path, so it keeps its earlier value.
            if (m.MatchData.Ghost != null)
            {
                LocationLoader.sceneToLoad = (LocationLoader.SCENE)m.MatchData.Playground;
                LoadingController.sceneToLoad = "game_singleplayer_vs";
                Application.LoadLevel("LoadingScreen");
                return;
            }
		}
		else if(m.MatchData.GameType == MatchData.EGameType.Arcade)
		{
			LocationLoader.sceneToLoad = (LocationLoader.SCENE)m.MatchData.Playground;

			// assign level boss if necessary
			if((m.NumeroMissio + 1) % 5 == 0)
			{
				// Searches every world's match list for this match; the world index i decides the
				// boss. The inner break plus the !found test end both loops on the first hit.
				bool found = false;
				for(int i = 0; i < God.arcadeData.Count && !found; i++)
				{
					for(int j = 0; j < God.arcadeData[i].Matches.Count; j++)
					{
						if(God.arcadeData[i].Matches[j] == m)
						{
							found = true;
							// Index i is zero-based, so the first world, i = 0, asks for world 1
							// and gets BOSS1.
							m.MatchData.EnemyPlayer.avatar.model = GetBossModelFromWorld(i+1);
							break;
						}
					}
				}
			}
		}
		else
		{
			LocationLoader.sceneToLoad = (LocationLoader.SCENE)m.MatchData.Playground;
		}

        // carguem començant com toca segons modalitat
        // TUTORIAL
        if (m.MatchData.matchType == MatchData.MatchType.OneonOne)
        {
            LoadingController.sceneToLoad = "game_oneonone";
            Application.LoadLevel("LoadingScreen");
        }
        else if (m.MatchData.matchType == MatchData.MatchType.ThreePoints)
        {
            LoadingController.sceneToLoad = "game_3p";
            Application.LoadLevel("LoadingScreen");
        }
        // BRONZE
        else if (m.MatchData.matchType == MatchData.MatchType.ShootContest)
		{
			LoadingController.sceneToLoad = "game_singleplayer";
			Application.LoadLevel("LoadingScreen");
		}
        else if (m.MatchData.matchType == MatchData.MatchType.ShootContestVS)
        {
            LoadingController.sceneToLoad = "game_singleplayer_vs";
            Application.LoadLevel("LoadingScreen");
        }
		// Altres tipus de match
		else 
		{
			LoadingController.sceneToLoad = "game_singleplayer";
			Application.LoadLevel ("LoadingScreen");
		}
	}
	#endregion

	public static void SaveMatchResult(Match data, int stars)
	{
		// Test matches save nothing, and result keeps whatever the previous call stored.
		if(Game.Instance.matchData.GameType == MatchData.EGameType.MultiplayerTests)
			return;

		result = new MatchResult();
		// True when Team2 is null or empty; only the MINIMUM and CONSECUTIVE_SHOTS branches check
		// it.
		bool noOponent = Game.Instance.Team2 == null || Game.Instance.Team2.Length == 0;
		// Score objectives are tested before shot objectives, and only the first matching branch
		// runs. For GEATER_THAN_OPONENT with scores 20 to 14, Res1 is 20 and Res2 is the margin,
		// 6.
		if(Game.Instance.gameObjectives.objective.score.type == GameObjective.ScoreObjective.EScoreObjective.GEATER_THAN_OPONENT)
		{
			result.Res1 = Game.Instance.Team1[0].score;
			result.Res2 = result.Res1 - Game.Instance.Team2[0].score;
		}
		else if(Game.Instance.gameObjectives.objective.score.type == GameObjective.ScoreObjective.EScoreObjective.MINIMUM)
		{
			result.Res1 = Game.Instance.Team1[0].score;
			result.Res2 = noOponent ? 0 : Game.Instance.Team2[0].score;
		}
		else if(Game.Instance.gameObjectives.objective.shots.type == GameObjective.ShotsObjective.EShotsObjective.MINIMUM)
		{
			result.Res1 = Game.Instance.Team1[0].shotsIn;
			result.Res2 = noOponent ? 0:Game.Instance.Team2[0].shotsIn;
		}
		else if(Game.Instance.gameObjectives.objective.shots.type == GameObjective.ShotsObjective.EShotsObjective.GEATER_THAN_OPONENT)
		{
			result.Res1 = Game.Instance.Team1[0].shotsIn;
			result.Res2 = result.Res1 - Game.Instance.Team2[0].shotsIn;
		}
		else if(Game.Instance.gameObjectives.objective.shots.type == GameObjective.ShotsObjective.EShotsObjective.CONSECUTIVE_SHOTS)
		{
			result.Res1 = Game.Instance.Team1[0].maxConsecutiveShots;
			result.Res2 = noOponent ? 0:Game.Instance.Team2[0].maxConsecutiveShots;
		}
		
		// Stars 1, 2 and 3 map to Bronze, Silver and Gold; 0 or any other count gives None.
		if (stars == 1) result.result = MatchResult.TypeResult.Bronze;
		else if(stars == 2) result.result = MatchResult.TypeResult.Silver;
		else if(stars == 3) result.result = MatchResult.TypeResult.Gold;
		else result.result = MatchResult.TypeResult.None;
		
		// ARCADE RESULT
		if(data.MatchData.GameType == MatchData.EGameType.Arcade)
		{
			// Reset to world 0, mission 1 before the ref call fills them. This records the
			// position before UpdateArcadeResult can advance it.
			w_previous = 0;
			m_previous = 1;
			God.instance.GetPlayerCurrentWorldAndMission(ref w_previous, ref m_previous);

			// Only a win updates the arcade result. Energy is spent only when UpdateArcadeResult
			// returns true and the position before the match isn't mission 5 of world 0, 2, 5, 9
			// or 14.
			if(stars > 0)
			{
				// posem el resultat i si no era rejugable, podem gastar l'energia del player
				bool match_was_unlokced = data.MatchData.UpdateArcadeResult(result);
				// levarem nom si es l'ultim de cada world no l'hem guanyat abans

				if (!(m_previous == 5 && ( w_previous == 0 || w_previous == 2 || w_previous == 5 || w_previous == 9 || w_previous == 14 )))
				if(match_was_unlokced) {
					// gastem energia del player
					data.MatchData.ControllerPlayer.spendEnergy();
				}
			}

			int w_after = 0;
			m_after = 1;
			God.instance.GetPlayerCurrentWorldAndMission(ref w_after, ref m_after);

            // g: guardem partida segura
            God.gameStates.saveArcade();
		}
    }

    public static void EndGame(Match data, int stars, bool retry = false)
    {
        // Stays true unless the new-player popup takes over the final scene load.
        bool jump_to_main_menu = true;
        // MultiplayerTests matches skip all mission and arcade handling and go straight to the
        // main menu below.
        if (Game.Instance.matchData.GameType != MatchData.EGameType.MultiplayerTests) // save missions if reached
        {
            God.UpdateMission(Mission.EMissionType.ConsecutivePointsInGame, Game.Instance.Team1[0].maxConsecutivePoints);
            God.UpdateMission(Mission.EMissionType.ConsecutiveShotsInGame, Game.Instance.Team1[0].maxConsecutiveShots);
            God.UpdateMission(Mission.EMissionType.NumberShots2InOverall, Game.Instance.Team1[0].num2Shots);
            God.UpdateMission(Mission.EMissionType.NumberShots3InOverall, Game.Instance.Team1[0].num3Shots);
            // Shot percentage rounded. For example, 7 made out of 10 fired gives 70; no shot fired gives 0.
            God.UpdateMission(Mission.EMissionType.PercentInGame, Game.Instance.Team1[0].shotsFired == 0 ? 0 : Mathf.RoundToInt( (Game.Instance.Team1[0].shotsIn + 0f) / (Game.Instance.Team1[0].shotsFired + 0f) * 100 ));
            God.UpdateMission(Mission.EMissionType.TotalPointsInGame, Game.Instance.Team1[0].score);
            God.UpdateMission(Mission.EMissionType.TotalPointsOverall, Game.Instance.Team1[0].score);
            // Saves once, after all eight mission updates.
            God.gameStates.saveMissions();

            // Arcade loss, checked before the arcade win branch below, so that branch only sees
            // stars greater than 0.
            if (stars == 0 && data.MatchData.GameType == MatchData.EGameType.Arcade)
            {
                // si lose i reinten ho condenem


                if (retry && God.CanPlay(Game.Instance.match))
                {
                    // Lives are spent before the reload, and PrepareAndLoadMatch is called without
                    // items, so none carry into the retry.
                    God.usuari.SpendLife(God.GetConsumedLifesForMatch(Game.Instance.match));
                    PrepareAndLoadMatch(Game.Instance.match, Game.Instance.matchData.ControllerPlayer);
                    return;
                }

                // A cartoon is queued only when the match has a non-default lose cartoon.
                if (data.cartoonImageLose != default(CameraMainController.CartoonType))
                {
                    MainArcadeController.cartoonTypeToShow = data.cartoonImageLose;
                    MainArcadeController.cartoonLiteralToShow = data.cartoonLiteralLose;
                }

                MainArcadeController.goToArcade = true;
                MainArcadeController.completedMission = false;
                // variables temporals pq no interesen
                int world_temp = 0, mission_temp = 1;
                God.instance.GetPlayerCurrentWorldAndMission(ref world_temp, ref mission_temp);
                // Uses the current world index to pick the menu background scene.
                LocationLoader.sceneToLoad = (LocationLoader.SCENE)God.arcadeData[world_temp].Background;
                LoadingController.sceneToLoad = "main_menu";
                Application.LoadLevel("LoadingScreen");
                return;
            }

            if (data.MatchData.GameType == MatchData.EGameType.Arcade)
            {
                // A winning match can also be retried right away, with the same life cost as after
                // a loss.
                if (retry && God.CanPlay(Game.Instance.match))
                {
                    God.usuari.SpendLife(God.GetConsumedLifesForMatch(Game.Instance.match));
                    PrepareAndLoadMatch(Game.Instance.match, Game.Instance.matchData.ControllerPlayer);
                    return;
                }
                // cargar el cartoon de win
                if (data.cartoonImageWin != default(CameraMainController.CartoonType) && God.instance.tutorial.status != Tutorial.ETutorialState.T_FASE7_NEW_MEMBER)
                {
                    MainArcadeController.cartoonTypeToShow = data.cartoonImageWin;
                    MainArcadeController.cartoonLiteralToShow = data.cartoonLiteralWin;
                }

                // The XP of the win (and its level up) is kept; nothing else saves the user here.
                God.gameStates.saveUser();
                int world_temp = 0;
                // Re-reads the mission into m_after. Because m_previous was set before the result
                // was applied, a change such as 3 to 4 marks the mission completed.
                God.instance.GetPlayerCurrentWorldAndMission(ref world_temp, ref m_after);
                // worl real es el de sota
                if (m_previous != m_after)
                {
                    MainArcadeController.completedMission = true;
                }

                MainArcadeController.goToArcade = true;
                LocationLoader.sceneToLoad = (LocationLoader.SCENE)God.arcadeData[world_temp].Background;
            }

            else if (data.MatchData.GameType == MatchData.EGameType.Events)
            {
                // The retry replays God.eventsData, but its life cost is computed from
                // Game.Instance.match.
                if (retry && God.CanPlay(God.eventsData))
                {
                    God.usuari.SpendLife(God.GetConsumedLifesForMatch(Game.Instance.match));
                    PrepareAndLoadMatch(God.eventsData, Game.Instance.matchData.ControllerPlayer);
                    return;
                }

                CameraMainController.vullAanarAEvento = true;
            }

            else if (data.MatchData.GameType == MatchData.EGameType.Multiplayer)
            {
                CameraMainController.vullAanarAMulti = true;
                // The XP of a win (and its level up) is kept; nothing else saves the user here.
                God.gameStates.saveUser();

				// A multiplayer match is cast to MatchMulti to reach its entry. The main menu
				// loads only inside the server callback, whatever its success flag. An entry of
				// none of the three kinds starts no scene load here.
				MatchMulti mmulti = (MatchMulti)Game.Instance.match;
				MultiplayerEntry entry = mmulti.Entry;
				if(entry.tipo == MultiplayerEntry.friendly_new) {
					// no ja no enviem nom, mes endevant es comunica amb el server (es crea una entrada de la taula multiplayer)
					God.facebookSwipe.sendFriendNewMatch(entry.idPlayer2);
					// if ghost ...
					if (Game.Instance.matchData.Ghost != null)
					{
						// Packed before matchData is turned into a string for newMatchFriend on
						// the next call.
						Game.Instance.matchData.Ghost.PackData();
					}
					ServerData.newMatchFriend(entry.idPlayer2, Game.Instance.matchData.ControllerPlayer.level + string.Empty, result.Res1 + string.Empty, God.gameStates.GetAsString( Game.Instance.matchData ), delegate(string datos, bool success) {
						UIMultiplayer.goToMultiplayer = true;
						LoadingController.sceneToLoad = "main_menu";	
						Application.LoadLevel("LoadingScreen");
					});
				} else
				if(entry.tipo == MultiplayerEntry.friendly_pending) {
					ServerData.respondFriendMatch(entry.idMultiplayer, result.Res1 + string.Empty, delegate(string datos, bool success) {
						UIMultiplayer.goToMultiplayer = true;
						LoadingController.sceneToLoad = "main_menu";	
						Application.LoadLevel("LoadingScreen");
					});
				} else
					if(entry.tipo == MultiplayerEntry.rand_new) {
						// A random match sends level, rank, the match id and both result values,
						// Res1 and Res2.
						ServerData.sendMultiChallenge(Game.Instance.matchData.ControllerPlayer.level + string.Empty, (int)Game.Instance.matchData.ControllerPlayer.rank + string.Empty, entry.partidoId, result.Res1 + string.Empty, result.Res2 + string.Empty, delegate(string datos, bool success) {
							UIMultiplayer.goToMultiplayer = true;
							LoadingController.sceneToLoad = "main_menu";	
							Application.LoadLevel("LoadingScreen");
						});
					}

				// Returning here skips the popup check and the default menu load, because the
				// callbacks above do the scene load.
				return;
			}


			// The popup is offered only once the tutorial is finished; showNewPlayerInfo then does
			// the scene load itself.
			if (showPopupNewPlayer && God.instance.tutorial.IsFinished())
			{
				jump_to_main_menu = false;
				showNewPlayerInfo();
			}
			else showPopupNewPlayer = false;
		}

		// Default path: test matches, events, arcade wins and the case where no new-player popup
		// is shown.
		if (jump_to_main_menu)
		{
			UIGenericPopup.Instance.ShowLoading();
			// start scene
			LoadingController.sceneToLoad = "main_menu";	
            
			Application.LoadLevel("LoadingScreen");
		}
	}


	public static void showNewPlayerInfo()
	{
		// With OK, the menu opens the team manager instead of the arcade. Either answer clears the
		// popup flag, and the main menu is loaded only after Hide finishes.
		UIGenericPopup.Instance.ShowGeneric(LocaleManager.getLiteral("new_player_available"), LocaleManager.getLiteral("new_player_available_desc"), true, delegate(bool ok) {
			if (ok)
			{
				UITeamManager.goToTeamManager = true;
				MainArcadeController.goToArcade = false;
			}

			showPopupNewPlayer = false;
			UIGenericPopup.Instance.Hide(delegate {
				UIGenericPopup.Instance.ShowLoading();
				LoadingController.sceneToLoad = "main_menu";	
				Application.LoadLevel("LoadingScreen");
			});
		});
	}

	/// <summary>
	/// Worlds 1 to 14 map to their own boss; any other value, including 0 or 15 and above, gives
	/// BOSS15.
	/// </summary>
	private static AvatarEdit.MODEL GetBossModelFromWorld(int world)
	{
		if(world == 1) return AvatarEdit.MODEL.BOSS1;
		if(world == 2) return AvatarEdit.MODEL.BOSS2;
		if(world == 3) return AvatarEdit.MODEL.BOSS3;
		if(world == 4) return AvatarEdit.MODEL.BOSS4;
		if(world == 5) return AvatarEdit.MODEL.BOSS5;
		if(world == 6) return AvatarEdit.MODEL.BOSS6;
		if(world == 7) return AvatarEdit.MODEL.BOSS7;
		if(world == 8) return AvatarEdit.MODEL.BOSS8;
		if(world == 9) return AvatarEdit.MODEL.BOSS9;
		if(world == 10) return AvatarEdit.MODEL.BOSS10;
		if(world == 11) return AvatarEdit.MODEL.BOSS11;
		if(world == 12) return AvatarEdit.MODEL.BOSS12;
		if(world == 13) return AvatarEdit.MODEL.BOSS13;
		if(world == 14) return AvatarEdit.MODEL.BOSS14;
		return AvatarEdit.MODEL.BOSS15;
	}
}
