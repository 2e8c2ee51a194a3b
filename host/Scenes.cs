using UnityEngine;
using UnityEngine.UI;
using static HeadlessPlayer.Build;

namespace HeadlessPlayer
{
    /// <summary>
    /// The scenes Unity would load from scene files, built in code: the objects and components the game's code looks
    /// up, joined as the inspector would join them (Inspector.Fill does the rest by type and name).
    /// </summary>
    public static class Scenes
    {
        public static void Register()
        {
            Prefabs.Reset();
            Engine.RegisterScene("MainMenu", MainMenu);
            GameScenes.Register();
        }

        /// <summary>
        /// The main menu: the persistent canvases, the walk-around 3D menu with the menu character, its pads, pickups
        /// and bounds, the network manager, the mail sender, a menu PreLoadedObjects for the scene camera, the log.
        /// </summary>
        static void MainMenu()
        {
            GameObject canvases = Obj("CanvasesMaster");
            CanvasesMaster master = canvases.AddComponent<CanvasesMaster>();
            Inspector.Under(master, "loadingScreenGM", "loadingScreenReturnToMenuButton");
            master.setPlayerNamePopUpGM = Obj("setPlayerNamePopUpGM", canvases.transform);
            master.setPlayerNamePopUpGM.SetActive(false);
            Inspector.Under(master, "setPlayerNamePopUpGM", "setPlayerNamePopUpInputField");
            Inspector.Under(master, "playerKickTeamKillerCanvasGM", "playerKickTeamKillerText");

            CanvasMainMenu menu = Panel<CanvasMainMenu>(canvases, "CanvasMainMenuGM", (m, gm) => m.CanvasMainMenuGM = gm);
            menu.popUpChangesGM = Obj("popUpChangesGM", menu.transform);
            menu.autoReconnectGM = Obj("autoReconnectGM", menu.transform);
            Inspector.Add(Obj("autoReconnectReturnToMenuButton", menu.autoReconnectGM.transform), typeof(Button));
            Inspector.Under(menu, "popUpChangesGM", "buttonPopUpChangesOK");
            Inspector.Under(menu, "suppporterOptionsSet", "supHatToggle", "buttonCloseSupOptionsSet");
            Inspector.Under(menu, "suggestionsGM", "sendMeMessageInputField", "sendMeMessageNameInputField", "sendMeMessageEmailInputField",
                "sendMeMessageButton", "typedMessageText", "sendMeMessageText");
            Inspector.Under(menu, "custUserServerHostSetGM", "hostCustUserServer_Button", "hostCustUserServerName_InputField",
                "hostCustUserServerPort_InputField", "forwardPortsTutorial_Button", "userHostCancel_Button");

            Obj("CanvasMainMenuLAN_AutoFind", canvases.transform).AddComponent<CanvasMainMenuLAN_AutoFind>();
            CanvasOptions options = Panel<CanvasOptions>(canvases, "canvasOptionsGM", (o, gm) => o.canvasOptionsGM = gm);
            Panel<CanvasSupporterOptions>(canvases, "supporterOptionsCanvasGM", (s, gm) => { s.supporterOptionsCanvasGM = gm; gm.SetActive(false); });
            Panel<CanvasToolTip>(canvases, "toopTipGM", (t, gm) => t.toopTipGM = gm);
            CanvasHUD hud = Panel<CanvasHUD>(canvases, "canvasGM", (h, gm) => h.canvasGM = gm);
            Inspector.Under(hud, "HudSetAmmoGM", "ammoInClipText", "ammoText");
            Inspector.Under(hud, "HudSetSecondGunAmmoGM", "ammoInClipSecondGunText", "ammoSecondGunText");
            Inspector.Under(hud, "HudSetGrenadeGM", "grenadesText");
            foreach (string mode in new[] { "DM", "TeamDM", "CTF", "GoldRush" })
            {
                System.Collections.Generic.List<string> texts = new System.Collections.Generic.List<string>();
                foreach (System.Reflection.FieldInfo f in typeof(CanvasHUD).GetFields())
                {
                    if (f.Name.StartsWith("textGameMode_" + mode + "_")) texts.Add(f.Name);
                }
                Inspector.Under(hud, "HudSets_GameMode_" + mode, texts.ToArray());
            }
            System.Collections.Generic.List<string> announcements = new System.Collections.Generic.List<string>();
            foreach (System.Reflection.FieldInfo f in typeof(CanvasHUD).GetFields())
            {
                if (f.Name.StartsWith("textAnnounceEvent_")) announcements.Add(f.Name);
            }
            Inspector.Under(hud, "AnnounceEventsSetGM", announcements.ToArray());
            Inspector.Fill(canvases);
            // The game-mode panels are saved hidden; a round's SetHUD_ call shows its own. So are the ammo panels, which a
            // weapon's Equip shows. The HUD's health, kills and coins are saved at their start values, the option toggles on.
            hud.UpdateGameMode_TurnOffHUDS();
            hud.HudSetAmmoGM.SetActive(false);
            hud.HudSetSecondGunAmmoGM.SetActive(false);
            hud.healthText.text = "100";
            hud.killsText.text = hud.coinsText.text = "0";
            options.toggleBloodFX.isOn = true;
            options.toggleToolTip.isOn = true;
            // The message box's send button and name and e-mail fields are saved hidden; typing a message shows them.
            foreach (Component c in new Component[] { menu.sendMeMessageButton, menu.sendMeMessageNameInputField, menu.sendMeMessageEmailInputField }) c.gameObject.SetActive(false);

            GameObject camera = Obj("Main Camera", null, 0, 3, -6);
            camera.tag = "MainCamera";
            PreLoadedObjects preloaded = Obj("PreLoadedObjects").AddComponent<PreLoadedObjects>();
            preloaded.isMenuGARTETIA = true;
            preloaded.sceneMainCam = camera.AddComponent<Camera>();
            preloaded.playerMeshClassicUS = Prefabs.MeshClassicUS();
            preloaded.playerMeshClassicRebel = Prefabs.MeshClassicRebel();
            preloaded.playerMeshCellShadedUS = Prefabs.MeshCellShadedUS();
            preloaded.playerMeshCellShadedRebel = Prefabs.MeshCellShadedRebel();
            Masks(preloaded);
            Inspector.Fill(preloaded.gameObject);

            Menu3D();

            NetManagerPlayerSelector manager = Obj("NetManagerPlayerSelector").AddComponent<NetManagerPlayerSelector>();
            manager.playerPrefab = Prefabs.NetworkPlayer();
            Obj("EmailTextComments").AddComponent<EmailTextComments>();
            Obj("LogToTextFile").AddComponent<LogToTextFile>();
        }

        /// <summary>A canvas script on its own object; the UI its fields name goes under its panel object.</summary>
        static T Panel<T>(GameObject canvases, string panel, System.Action<T, GameObject> set) where T : MonoBehaviour
        {
            T script = Obj(typeof(T).Name, canvases.transform).AddComponent<T>();
            GameObject gm = Obj(panel, script.transform);
            set(script, gm);
            Inspector.Holders[script] = gm.transform;
            return script;
        }

        /// <summary>The layer masks of PreLoadedObjects: the world is on the default layer and its floors on the ground layer (9),
        /// characters on 8, hitboxes on 10 and 11. A fast body's catcher looks for the floors only.</summary>
        public static void Masks(PreLoadedObjects p)
        {
            int world = (1 << LayerDefault) | (1 << LayerGround), hitboxes = (1 << LayerRemoteHitbox) | (1 << LayerLocalHitbox);
            p.groundedMask = world;
            p.handsCatchMask = world;
            p.maskShouldTransTranslate = world;
            p.maskPlayerCastForWall = world;
            p.maskCamRayCastForWalls3rdPersion = world;
            p.maskCatchFastFallingRbWithConvexCol = 1 << LayerGround;
            p.maskBoxCheckForDropItems = world;
            p.maskBloodSplat = world;
            p.meleeMask = hitboxes;
            p.maskWeaponBullet = world | (1 << LayerRemoteHitbox);
            p.maskWeaponRocket = world | (1 << LayerRemoteHitbox);
            p.maskServerBotBullet = world | hitboxes;
            p.maskRocketExplosion = world | hitboxes | (1 << LayerPlayer);
            p.maskLineCheckForPlayer = world;
            p.maskWeaponLaser = world | (1 << LayerRemoteHitbox);
        }

        /// <summary>
        /// The walk-around menu: the menu character on a floor, the host pad ahead of it, the join pads, the
        /// character pickups to its sides, and the bounds that put it back at the spawn if it falls off. The exit pad
        /// (which ends the process) stands far away.
        /// </summary>
        static void Menu3D()
        {
            GameObject menu = Obj("MainMenu3D");
            MainMenu3D menu3D = menu.AddComponent<MainMenu3D>();
            Ground("floor", menu.transform, 0, 0, 0, 200, 200);
            GameObject spawn = Obj("spawn", menu.transform, 0, 1, 0);

            GameObject character = (GameObject)Object.Instantiate(Prefabs.Character(), spawn.transform.position, Quaternion.identity);
            character.name = "menuCharacterPip";
            character.transform.SetParent(menu.transform, true);
            menu3D.menuCharacterPip = character.GetComponent<playerPlugInScript>();

            Pad(menu, "hostLanPad", 0, 8, p => p.isHostLan = true);
            Pad(menu, "hostUserCustPad", 8, 8, p => p.isHostUserCust = true);
            Pad(menu, "upgradePad", -8, 8, p => p.isUpgrade = true);
            Pad(menu, "exitPad", 0, -80, p => p.isExit = true);

            menu3D.joinTriggerLanScript = JoinPad(menu, "joinTriggerLanScript", 8, -8, j => j.isLAN = true);
            menu3D.joinTriggerDedScript = JoinPad(menu, "joinTriggerDedScript", 0, -8, j => j.isPubDed = true);
            menu3D.joinTriggerCustArray = new[]
            {
                JoinPad(menu, "joinTriggerCust0", -8, -8, j => j.isUserCustOnline = true),
                JoinPad(menu, "joinTriggerCust1", -12, -8, j => j.isUserCustOnline = true),
            };
            JoinPad(menu, "joinTriggerDiscord", -16, -8, j => j.isDiscord = true);

            menu3D.custCharacterNonSUPSet = Obj("custCharacterNonSUPSet", menu.transform);
            menu3D.custCharacterSUPSet = Obj("custCharacterSUPSet", menu.transform);
            Pickup(menu3D.custCharacterNonSUPSet, "pickupMeshUS", 4, 0, i => i.isMesh_us = true);
            Pickup(menu3D.custCharacterNonSUPSet, "pickupMeshRebel", 6, 0, i => i.isMesh_Reb = true);
            Pickup(menu3D.custCharacterNonSUPSet, "pickupHatNone", -4, 0, i => i.isHat_None = true);
            Pickup(menu3D.custCharacterNonSUPSet, "pickupHatUSHelmet", -6, 0, i => i.isHat_USHelmet = true);
            Pickup(menu3D.custCharacterSUPSet, "pickupMeshUSCel", 4, 3, i => i.isMesh_usCel = true);
            Pickup(menu3D.custCharacterSUPSet, "pickupHatSup", -4, 3, i => i.isHat_SupHat = true);

            GameObject bounds = Obj("bounds", menu.transform, 0, -30, 0);
            Volume(bounds, 1000, 10, 1000);
            bounds.AddComponent<Menu3D_Bounds>().spawn = spawn.transform;
            Inspector.Fill(menu);
        }

        static void Pad(GameObject menu, string name, float x, float z, System.Action<Menu3D_Trigger> kind)
        {
            GameObject pad = Obj(name, menu.transform, x, 0.5f, z);
            Volume(pad, 2, 1, 2);
            kind(pad.AddComponent<Menu3D_Trigger>());
        }

        static MenuJoinServerTrigger JoinPad(GameObject menu, string name, float x, float z, System.Action<MenuJoinServerTrigger> kind)
        {
            GameObject master = Obj(name, menu.transform, x, 0.5f, z);
            // A kinematic body on the pad takes its child's trigger messages to MenuJoinServerTrigger.
            master.AddComponent<Rigidbody>().isKinematic = true;
            MenuJoinServerTrigger join = master.AddComponent<MenuJoinServerTrigger>();
            join.masterGM = master;
            join.triggerGM = Obj("triggerGM", master.transform);
            Volume(join.triggerGM, 2, 1, 2);
            join.triggerGM.AddComponent<MeshRenderer>();
            join.triggerTrans = join.triggerGM.transform;
            kind(join);
            return join;
        }

        static void Pickup(GameObject set, string name, float x, float z, System.Action<Menu3D_custPlayerItem> kind)
        {
            GameObject item = Obj(name, set.transform, x, 0.5f, z);
            Box(item, 1, 1, 1, true);
            kind(item.AddComponent<Menu3D_custPlayerItem>());
        }
    }
}
