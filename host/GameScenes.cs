using UnityEngine;
using UnityEngine.Networking;
using static HeadlessPlayer.Build;

namespace HeadlessPlayer
{
    /// <summary>
    /// The game's online scenes and level prefabs, built in code: the "Lobby" (the network masters, the pools, the lobby
    /// stage with its spawn, pads and bounds), the "Level_*" scenes LobbyLevelPad changes to, and the Resources level
    /// prefabs "PIL_*" that LobbyPIL instantiates. The lobby stands at the origin, its floor's top at y = 0; a plug-in
    /// level is instantiated at the origin too and lies below it, its ground's top at y = -40, with a teleporter at the
    /// lobby's centre that drops a player into it.
    /// </summary>
    public static partial class GameScenes
    {
        const float LevelTop = -40f;

        static readonly string[] wholeSceneLevels =
        {
            "Level_DesertTown", "Level_EvergreenForest", "Level_LargeDesertTown", "Level_ConceptMapTest", "Level_NukeTown", "Level_Music",
        };

        public static void Register()
        {
            GamePrefabs.Reset();
            Engine.RegisterScene("Lobby", Online);
            // The whole-scene levels are online scenes of their own: the player rejoins there through the same masters.
            foreach (string level in wholeSceneLevels) Engine.RegisterScene(level, Online);
            Engine.RegisterResource("PIL_Music", () => Level("PIL_Music", "Music", false, null));
            Engine.RegisterResource("PIL_NukeTown", () => Level("PIL_NukeTown", "Nuke Town", false, Bomber));
            Engine.RegisterResource("PIL_EvergreenForest", () => Level("PIL_EvergreenForest", "Evergreen Forest", true, Evergreen));
            Engine.RegisterResource("PIL_HugeTown", () => Level("PIL_HugeTown", "Huge Town", true, null));
            Engine.RegisterResource("PIL_DesertTown", () => Level("PIL_DesertTown", "Desert Town", true, null));
        }

        /// <summary>
        /// An online scene: the log, the scene camera with its particle systems, the network masters (each a scene object
        /// with a NetworkIdentity), the game's PreLoadedObjects with its pools, and the lobby.
        /// </summary>
        static void Online()
        {
            Obj("LogToTextFile").AddComponent<LogToTextFile>();
            GameObject camera = Obj("Main Camera", null, 0, 3, -22);
            camera.tag = "MainCamera";
            Camera sceneCam = camera.AddComponent<Camera>();

            Net<NetworkSceneMaster>("NetworkSceneMaster");
            Net<NetworkPIL>("NetworkPIL");
            Net<Net_Reliable>("Net_Reliable");
            Net<NetworkSceneMasterSyncTrans>("NetworkSceneMasterSyncTrans");
            Net<BotsNetMast>("BotsNetMast");
            Net<SceneTroubleShootAndDebug>("SceneTroubleShootAndDebug");

            PreLoadedObjects preloaded = Obj("PreLoadedObjects").AddComponent<PreLoadedObjects>();
            preloaded.isMenuGARTETIA = false;
            preloaded.sceneMainCam = sceneCam;
            preloaded.depthPariclesDesert = Obj("depthPariclesDesert", camera.transform).AddComponent<ParticleSystem>();
            preloaded.depthPariclesEvergreen = Obj("depthPariclesEvergreen", camera.transform).AddComponent<ParticleSystem>();
            preloaded.depthPariclesMusic = Obj("depthPariclesMusic", camera.transform).AddComponent<ParticleSystem>();
            preloaded.particleS_BreakBrickDesert = Obj("particleS_BreakBrickDesert", camera.transform).AddComponent<ParticleSystem>();
            preloaded.playerMeshClassicUS = Prefabs.MeshClassicUS();
            preloaded.playerMeshClassicRebel = Prefabs.MeshClassicRebel();
            preloaded.playerMeshCellShadedUS = Prefabs.MeshCellShadedUS();
            preloaded.playerMeshCellShadedRebel = Prefabs.MeshCellShadedRebel();
            GamePrefabs.Pools(preloaded);
            // Set by PopulateArrays_ConsistantSize to the plane it instantiates; the prefab's until then, so that Fill
            // makes no second plane for it.
            preloaded.itemDropPlaneScript = preloaded.itemDropPlanePrefab.GetComponent<ItemDropPlane>();
            Scenes.Masks(preloaded);
            Inspector.Fill(preloaded.gameObject);

            Lobby(Net<LobbyPIL>("LobbyPIL"));
            Soccer();
            Obj("GartetiaIsLoaded").AddComponent<GartetiaIsLoaded>();
        }

        static T Net<T>(string name) where T : NetworkBehaviour
        {
            GameObject g = Obj(name);
            g.AddComponent<NetworkIdentity>();
            return g.AddComponent<T>();
        }

        /// <summary>
        /// The lobby: four floor blocks around the main stage at the centre (which flips over when a level loads), the
        /// spawn pad at the front, the pads that load a plug-in level (Evergreen Forest in its five modes around the
        /// spawn, Music and Nuke Town beside them, Huge Town and Desert Town in rows left and right of the stage), the
        /// pads that change the whole scene (behind the spawn), the end of round podium behind the stage, the trigger
        /// under the lobby that catches a player who walks off it, and the master bounds far below everything. Straight
        /// ahead of the spawn lie the Evergreen Forest deathmatch pad and then the stage's centre, where a loaded level's
        /// teleporter stands; to its left the gold rush pad, to its right the team deathmatch pad.
        /// </summary>
        static void Lobby(LobbyPIL lobby)
        {
            Transform t = lobby.transform;
            Ground("lobbyFloorFront", t, 0, 0, -12.5f, 40, 15);
            Ground("lobbyFloorBack", t, 0, 0, 12.5f, 40, 15);
            Ground("lobbyFloorLeft", t, -12.5f, 0, 0, 15, 10);
            Ground("lobbyFloorRight", t, 12.5f, 0, 0, 15, 10);
            GameObject stage = Obj("mainStage", t, 0, -0.5f, 0);
            stage.transform.localScale = new Vector3(10, 1, 10);
            Box(stage, 1, 1, 1);
            lobby.mainStageTrans = stage.transform;
            lobby.mainStageMr = stage.AddComponent<MeshRenderer>();
            lobby.mainStageAudioSource = stage.AddComponent<AudioSource>();
            lobby.lobbyCenterTeleporterLid = Obj("lobbyCenterTeleporterLid", t, 0, 0.05f, 0);
            lobby.lobbyCenterTeleporterLid.AddComponent<MeshRenderer>();
            lobby.lobbyCenterTeleporterLid.SetActive(false);

            GameObject spawn = Obj("spawnBoundsLobbyPad", t, 0, 0, -16);
            spawn.transform.localScale = new Vector3(2, 2, 2);
            lobby.spawnBoundsLobbyPadMeshRend = spawn.AddComponent<MeshRenderer>();

            string[] modes = { "DM", "TeamDM", "CTF", "GoldRush", "CoOp" };
            System.Collections.Generic.List<GameObject> pads = new System.Collections.Generic.List<GameObject>
            {
                LevelPad(t, "padEvergreenForestDM", 4, 0, -9),
                LevelPad(t, "padEvergreenForestTeamDM", 5, 5, -16),
                LevelPad(t, "padEvergreenForestCTF", 6, -4, -9),
                LevelPad(t, "padEvergreenForestGoldRush", 7, -5, -16),
                LevelPad(t, "padEvergreenForestCoOp", 8, 4, -9),
                LevelPad(t, "padMusic", 1, -10, -9),
                LevelPad(t, "padNukeTown", 2, 10, -9),
            };
            for (int mode = 0; mode < 5; mode++)
            {
                pads.Add(LevelPad(t, "padHugeTown" + modes[mode], 10 + mode, -7 - 3 * mode, 0));
                pads.Add(LevelPad(t, "padDesertTown" + modes[mode], 15 + mode, 7 + 3 * mode, 0));
            }
            lobby.levelPads = pads.ToArray();

            ScenePad(t, "scenePadDesertTown", 3, p => p.Load_DesertTown = true);
            ScenePad(t, "scenePadEvergreen", 6, p => p.Load_Evergreen = true);
            ScenePad(t, "scenePadHugeTown", 9, p => p.Load_HugeTown = true);
            ScenePad(t, "scenePadConceptMapTest", -3, p => p.Load_ConceptMapTest = true);
            ScenePad(t, "scenePadNukeTest", -6, p => p.Load_NukeTest = true);
            ScenePad(t, "scenePadMusic", -9, p => p.Load_Music = true);

            EndRound endRound = Obj("EndRound", t).AddComponent<EndRound>();
            endRound.endGameCamLerpTargetTrans = Obj("endGameCamLerpTargetTrans", endRound.transform, 0, 2, 7).transform;
            endRound.endRoundPlatforms = new Transform[5];
            for (int i = 0; i < 5; i++)
            {
                endRound.endRoundPlatforms[i] = Obj("endRoundPlatform" + i, endRound.transform, (i % 2 == 0 ? 1 : -1) * 2 * ((i + 1) / 2), 0, 12).transform;
            }

            // A block whose top edge a standing jump reaches, to grab as a ledge: right of the spawn, off the pads' rows. Its
            // sides are slippery, so that a player pressing against it still rises along it.
            Box(Obj("ledgeBlock", t, 15, 1.5f, -13.5f), 2, 3, 2).material = new PhysicMaterial { dynamicFriction = 0f, frictionCombine = PhysicMaterialCombine.Minimum };

            GameObject leave = Obj("leaveLobbyTrigger", t, 0, -5, 0);
            Volume(leave, 120, 2, 120);
            leave.AddComponent<PlugInLevelBounds>().isLobby = true;
            lobby.leaveLobbyTriggerTrans = leave.transform;

            GameObject master = Obj("masterBounds", t, 0, -150, 0);
            Volume(master, 2000, 20, 2000);
            master.AddComponent<PlugInLevelBounds>().isMasterBounds = true;

            lobby.cloudSystem = Obj("cloudSystem", t, 0, 60, 0);
            Clouds(lobby.cloudSystem);
            FriendBot(t);
            lobby.logoTrans = Obj("logoTrans", t, 0, 8, 21).transform;
            lobby.versionText = Obj("versionText", lobby.logoTrans).AddComponent<UnityEngine.UI.Text>();
            lobby.doors = new GameObject[0];
        }

        static GameObject LevelPad(Transform lobby, string name, int level, float x, float z)
        {
            GameObject pad = Obj(name, lobby, x, 0.5f, z);
            Volume(pad, 2, 1, 2);
            pad.AddComponent<MeshRenderer>();
            pad.AddComponent<PlugInLevelLobbyPadLoader>().idOfLevelToLoad = level;
            return pad;
        }

        /// <summary>LobbyLevelPad measures from a standing player's centre, 0.9 above the floor.</summary>
        static void ScenePad(Transform lobby, string name, float x, System.Action<LobbyLevelPad> kind)
        {
            GameObject pad = Obj(name, lobby, x, 0.9f, -19);
            pad.AddComponent<MeshRenderer>();
            kind(pad.AddComponent<LobbyLevelPad>());
        }

        /// <summary>
        /// A plug-in level, the root of which LobbyPIL destroys on unload: its ground below the lobby, the spawn bounds of
        /// the free-for-all (team 0) in the middle and of the two teams at the sides, the flags and bases and the gold piles
        /// (shown in their modes), the drop gold, a jeep and a biplane spawn point, the supply drop area when it drops
        /// crates, the bounds that catch what falls off, and the teleporter at the lobby's centre with its portal camera.
        /// </summary>
        static GameObject Level(string name, string title, bool crates, System.Action<PlugInLevel> extra)
        {
            GameObject root = Obj(name);
            PlugInLevel level = root.AddComponent<PlugInLevel>();
            level.levelName = title;
            level.gmToDeleteOnUndload = root;
            Transform t = root.transform;
            Ground("levelGround", t, 0, LevelTop, 0, 120, 120);
            level.spawnBoundsTeam0MeshRend = SpawnBounds(t, "spawnBoundsTeam0", 0, 20);
            level.spawnBoundsTeam1MeshRend = SpawnBounds(t, "spawnBoundsTeam1", -35, 10);
            level.spawnBoundsTeam2MeshRend = SpawnBounds(t, "spawnBoundsTeam2", 35, 10);
            level.spawnBoundsTeam2MeshRend.transform.eulerAngles = new Vector3(0, 180, 0);

            level.flagTeam1 = Flag(t, "flagTeam1", -35, f => f.isFlag1 = true);
            level.flagTeam2 = Flag(t, "flagTeam2", 35, f => f.isFlag2 = true);
            level.flagBaseTeam1 = FlagBase(t, "flagBaseTeam1", -35, b => b.isTeam1 = true);
            level.flagBaseTeam2 = FlagBase(t, "flagBaseTeam2", 35, b => b.isTeam2 = true);
            level.goldRushPile1 = Pile(t, "goldRushPile1", -35, p => p.isTeam1 = true);
            level.goldRushPile2 = Pile(t, "goldRushPile2", 35, p => p.isTeam2 = true);
            level.goldRushDropGoldArray = Gold(Obj("goldRushDropGold", t, 0, LevelTop + 1, 0).transform, 12);

            level.jeepSpawnTrans = new[] { Obj("jeepSpawn", t, 15, LevelTop + 0.5f, 30).transform };
            level.biplaneSpawnTrans = new[] { Obj("biplaneSpawn", t, -15, LevelTop + 0.5f, 30).transform };
            level.isSpawningParaCrates = crates;
            if (crates)
            {
                level.paraCrateDropBounds = Obj("paraCrateDropBounds", t, 0, LevelTop + 30, 0).transform;
                level.paraCrateDropBounds.localScale = new Vector3(40, 10, 40);
            }

            GameObject bounds = Obj("levelBounds", t, 0, LevelTop - 40, 0);
            Volume(bounds, 400, 20, 400);
            bounds.AddComponent<PlugInLevelBounds>();

            GameObject teleporter = Obj("teleportPlayerFromLobby", t, 0, 1, 0);
            Volume(teleporter, 2, 2, 2);
            PIL_TeleportPlayerFromLobby teleport = teleporter.AddComponent<PIL_TeleportPlayerFromLobby>();
            teleport.pointA = teleporter.transform;
            teleport.pointB = Obj("pointB", t, 0, LevelTop + 1, 0).transform;
            teleport.camToDisable = Obj("portalCamera", teleport.pointB).AddComponent<Camera>();
            teleport.renderTexturePlane = Obj("renderTexturePlane", teleporter.transform).transform;
            level.portalRenderToTextureCamera = teleport.camToDisable;
            extra?.Invoke(level);
            Inspector.Fill(root);
            return root;
        }

        static MeshRenderer SpawnBounds(Transform level, string name, float x, float size)
        {
            GameObject g = Obj(name, level, x, LevelTop, 0);
            g.transform.localScale = new Vector3(size, 2, size);
            return g.AddComponent<MeshRenderer>();
        }

        /// <summary>The flag is its own root (PlugInLevel shows and hides flagTrans); a player touching it steals or returns it.</summary>
        static Flag Flag(Transform level, string name, float x, System.Action<Flag> team)
        {
            GameObject g = Obj(name, level, x, LevelTop + 1, 10);
            g.tag = "Flag";
            Box(g, 0.3f, 2, 0.3f);
            Flag flag = g.AddComponent<Flag>();
            flag.flagTrans = g.transform;
            team(flag);
            return flag;
        }

        static FlagBase FlagBase(Transform level, string name, float x, System.Action<FlagBase> team)
        {
            GameObject g = Obj(name, level, x, LevelTop + 1, 10);
            Volume(g, 3, 2, 3);
            FlagBase flagBase = g.AddComponent<FlagBase>();
            team(flagBase);
            return flagBase;
        }

        static GoldRushPile Pile(Transform level, string name, float x, System.Action<GoldRushPile> team)
        {
            GameObject g = Obj(name, level, x, LevelTop + 0.25f, -10);
            Box(g, 2, 0.5f, 2);
            GoldRushPile pile = g.AddComponent<GoldRushPile>();
            team(pile);
            pile.goldScriptArray = Gold(g.transform, 12);
            return pile;
        }

        static GoldRushGold[] Gold(Transform parent, int count)
        {
            GoldRushGold[] gold = new GoldRushGold[count];
            for (int i = 0; i < count; i++)
            {
                GameObject g = Obj("gold" + i, parent);
                g.tag = "Gold";
                Box(g, 0.3f, 0.3f, 0.3f, true);
                gold[i] = g.AddComponent<GoldRushGold>();
            }
            return gold;
        }

        /// <summary>
        /// Nuke Town's bomber: it flies in from the west and drops the nuke early enough that, thrown forward at 50 a
        /// second, it comes down in the middle of the town; then it flies on.
        /// </summary>
        static void Bomber(PlugInLevel level)
        {
            GameObject g = Obj("nukeTownBomber", level.transform, -200, LevelTop + 30, 0);
            g.transform.eulerAngles = new Vector3(0, 90, 0);
            NukeTownBomber bomber = g.AddComponent<NukeTownBomber>();
            bomber.dropDestTrans = Obj("dropDestTrans", level.transform, -110, LevelTop + 30, 0).transform;
            bomber.afterDropDestTrans = Obj("afterDropDestTrans", level.transform, 200, LevelTop + 30, 0).transform;
            bomber.nuke = Obj("nuke", g.transform, 0, -1, 0);
            Box(bomber.nuke, 0.8f, 0.8f, 2.5f);
            bomber.nuke.AddComponent<Rigidbody>().isKinematic = true;
            bomber.nukeScript = bomber.nuke.AddComponent<NukeTownNuke>();
            bomber.nukeScript.nukeMask = 1 << LayerPlayer;
            bomber.nukeScript.sphereVis = Obj("sphereVis", bomber.nuke.transform);
            bomber.nukeScript.sphereVis.AddComponent<MeshRenderer>();
        }
    }
}
