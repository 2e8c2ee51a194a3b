using UnityEngine;
using static HeadlessPlayer.Build;

namespace HeadlessPlayer
{
    /// <summary>
    /// The prefabs Unity would load from prefab files, built once per engine as assets: the pooled character (also the
    /// menu character) and the character meshes it swaps in.
    /// </summary>
    static class Prefabs
    {
        static GameObject character, networkPlayer, meshClassicUS, meshClassicRebel, meshCellShadedUS, meshCellShadedRebel;

        public static void Reset() { character = networkPlayer = meshClassicUS = meshClassicRebel = meshCellShadedUS = meshCellShadedRebel = null; }

        static readonly string[] hitboxes =
        {
            "gartetiaHitboxHead", "gartetiaHitboxTorsoTop", "gartetiaHitboxTorsoBottom", "gartetiaHitboxLegTopL", "gartetiaHitboxLegBottomL",
            "gartetiaHitboxFootL", "gartetiaHitboxLegTopR", "gartetiaHitboxLegBottomR", "gartetiaHitboxFootR", "gartetiaHitboxArmTopL",
            "gartetiaHitboxArmBottomL", "gartetiaHitboxHandL", "gartetiaHitboxArmTopR", "gartetiaHitboxArmBottomR", "gartetiaHitboxHandR",
        };

        static readonly Vector3[] hitboxPlaces =
        {
            new Vector3(0, 0.75f, 0), new Vector3(0, 0.35f, 0), new Vector3(0, 0.05f, 0), new Vector3(-0.12f, -0.2f, 0), new Vector3(-0.12f, -0.5f, 0),
            new Vector3(-0.12f, -0.8f, 0.05f), new Vector3(0.12f, -0.2f, 0), new Vector3(0.12f, -0.5f, 0), new Vector3(0.12f, -0.8f, 0.05f), new Vector3(-0.3f, 0.4f, 0),
            new Vector3(-0.45f, 0.4f, 0), new Vector3(-0.6f, 0.4f, 0), new Vector3(0.3f, 0.4f, 0), new Vector3(0.45f, 0.4f, 0), new Vector3(0.6f, 0.4f, 0),
        };

        /// <summary>The pooled character: playerPlugInScript and its scripts on the root, hitboxes, weapons and the rest as children.</summary>
        public static GameObject Character() => character ?? (character = Engine.Asset(BuildCharacter));

        static GameObject BuildCharacter()
        {
            GameObject root = Obj("player");
            root.tag = "Player";
            root.layer = LayerPlayer;
            playerPlugInScript pip = root.AddComponent<playerPlugInScript>();
            Rigidbody rb = root.AddComponent<Rigidbody>();
            rb.mass = 50f;
            rb.constraints = RigidbodyConstraints.FreezeRotation;
            pip.rb = rb;
            pip.trans = root.transform;
            pip.player = root;

            gartetiaPlayerMove move = root.AddComponent<gartetiaPlayerMove>();
            CapsuleCollider body = root.AddComponent<CapsuleCollider>();
            body.height = 1.8f;
            body.radius = 0.3f;
            move.playerMovementCol1Cap = body;
            // The body's colliders are on the player's layer, so that casts on the world's layers (standing on the ground,
            // the lobby spawn) do not find the player's own body. The feet grip: a frame of a walk button adds 850 × 1.1 ×
            // 0.02 ≈ 18.7 m/s, and friction 104 (with the ground's 0.6) takes back about 12 m/s of it in the same step, so a
            // held button walks at about the walk cap, a let-go one stops within a step, and no step reaches the 11.5 m/s
            // at which the game knocks the player over.
            GameObject upperBody = Obj("playerMovementCol0CapUpperBody", root.transform, 0, 0.5f, 0);
            upperBody.layer = LayerPlayer;
            CapsuleCollider upper = upperBody.AddComponent<CapsuleCollider>();
            upper.height = 0.8f;
            upper.radius = 0.3f;
            move.playerMovementCol0CapUpperBody = upper;
            move.playerPhysicsMatDefault = body.material = new PhysicMaterial { dynamicFriction = 104f };
            Obj("groundedRayPointTrans", root.transform, 0, -0.8f, 0);
            Obj("wallGrabRayPointTrans", root.transform, 0, 0.8f, 0.2f);
            GameObject platform = Obj("PlayerPlatformTrigger", root.transform, 0, -0.7f, 0);
            platform.tag = "PlayerPlatformTrigger";
            Volume(platform, 0.5f, 0.4f, 0.5f);

            pip.gartetiaPlayerMoveScript = move;
            pip.gartetiaPlayerAnimScript = root.AddComponent<gartetiaPlayerAnimations>();
            pip.gartetiaPlayerAnimScript.anim = root.AddComponent<Animator>();
            pip.gartetiaPlayerHealthScript = root.AddComponent<gartetiaPlayerHealth>();
            pip.gartetiaPlayerInventoryScript = root.AddComponent<gartetiaPlayerInventory>();
            pip.gartetiaPlayerAttackScript = root.AddComponent<gartetiaPlayerAttack>();
            pip.gartetiaPlayerMeleeScript = root.AddComponent<GartetiaPlayerMelee>();
            pip.gartetiaWeaponRecoilScript = root.AddComponent<GartetiaPlayerWeaponRecoil>();
            pip.gartetiaPlayerMeshesScript = root.AddComponent<GartetiaPlayerMeshes>();
            pip.gartetiaPlayerCamScript = root.AddComponent<GartetiaCam>();
            pip.gartetiaPlayerChatBubbleScript = root.AddComponent<GartetiaPlayerChatBubble>();
            pip.gartetiaPlayerScoreScript = root.AddComponent<GartetiaPlayerScore>();
            pip.gartetiaPlayerPushedByRocketScript = root.AddComponent<GartetiaPlayerPushedByRocket>();
            pip.gartetiaPlayerPhysicsCalScript = root.AddComponent<GartetiaPlayerPhysicsCal>();
            pip.gartetiaPlayerAudioScript = root.AddComponent<GartetiaPlayerAudio>();
            pip.gartetiaPlayerVehiclesScript = root.AddComponent<GartetiaPlayerVehicles>();
            pip.gartetiaPlayerScaleScript = root.AddComponent<GartetiaPlayerScale>();
            pip.gartetiaPlayerParachuteScript = root.AddComponent<GartetiaPlayerParachute>();
            pip.gartetiaBotScript = root.AddComponent<GartetiaPlayerBot>();
            pip.gartetiaPlayerMenuScript = root.AddComponent<GartetiaPlayerMenu>();

            gartetiaPlayerHealth health = pip.gartetiaPlayerHealthScript;
            Transform rig = Obj("hitboxes", root.transform).transform;
            health.hitboxCols = new Collider[hitboxes.Length];
            health.hitboxRBs = new Rigidbody[hitboxes.Length];
            for (int i = 0; i < hitboxes.Length; i++)
            {
                GameObject hb = Obj(hitboxes[i], rig, hitboxPlaces[i].x, hitboxPlaces[i].y, hitboxPlaces[i].z);
                hb.tag = "PlayerHitboxes";
                hb.layer = LayerRemoteHitbox;
                health.hitboxCols[i] = Box(hb, 0.22f, 0.25f, 0.22f);
                health.hitboxRBs[i] = hb.AddComponent<Rigidbody>();
                hb.AddComponent<MeshRenderer>();
                GartetiaPlayerHitbox script = hb.AddComponent<GartetiaPlayerHitbox>();
                script.pipScript = pip;
                typeof(gartetiaPlayerHealth).GetField(hitboxes[i]).SetValue(health, health.hitboxCols[i]);
            }
            health.gartetiaHitboxHead.GetComponent<GartetiaPlayerHitbox>().isHead = true;
            // The hitboxes are the bodies a death throws (a fatal fall throws them at twice the falling speed): each has
            // its catcher, which the local player switches on, which leaves the character when it starts and, while its
            // body is fast, lies under the floor the body is heading for, so that the body lands on it.
            pip.gartetiaPlayerPhysicsCalScript.CatchFastFallingRB_GMArray = System.Array.ConvertAll(health.hitboxRBs, hb => Catcher(root.transform, hb));
            health.headAttachTrans = Obj("headAttachTrans", root.transform, 0, 0.75f, 0).transform;

            gartetiaPlayerInventory inventory = pip.gartetiaPlayerInventoryScript;
            Transform holder = Obj("WeaponHolder", root.transform, 0.3f, 0.4f, 0.3f).transform;
            pip.gartetiaPlayerAttackScript.WeaponHolder = holder;
            inventory.gartetiaPlayerWeaponM4Script = Weapon(holder, "gartetiaPlayerWeaponM4Script", w => { w.isM4 = true; w.isRifle = true; }, pip);
            inventory.gartetiaPlayerWeaponAKScript = Weapon(holder, "gartetiaPlayerWeaponAKScript", w => { w.isAK = true; w.isRifle = true; }, pip);
            // The sniper and the bazooka hold what a crate's pickup gives them (ItemBox.OpenBox): 7 in the clip and 21 more, one
            // rocket and 6 more. The sniper fires once a second and a hit takes a full 100 health; the rifles keep the code's 30/90.
            inventory.gartetiaPlayerWeaponSniperScript = Weapon(holder, "gartetiaPlayerWeaponSniperScript", w => { w.isSniper = true; w.clipSize = w.ammoInClip = 7; w.ammo = 21; w.rate_of_fire = 1f; w.bulletDamage = 100; }, pip);
            inventory.gartetiaPlayerWeaponBazookaScript = Weapon(holder, "gartetiaPlayerWeaponBazookaScript", w => { w.isBazooka = true; w.clipSize = w.ammoInClip = 1; w.ammo = 6; }, pip);
            inventory.gartetiaPlayerWeaponM42LeftScript = Weapon(holder, "gartetiaPlayerWeaponM42LeftScript", w => { w.isM4_2Left = true; w.isRifle = true; }, pip);
            inventory.gartetiaPlayerWeaponAK2LeftScript = Weapon(holder, "gartetiaPlayerWeaponAK2LeftScript", w => { w.isAK_2Left = true; w.isRifle = true; }, pip);
            inventory.gartetiaPlayerWeaponBiplaneL = Weapon(holder, "gartetiaPlayerWeaponBiplaneL", w => w.isBiplaneGunL = true, pip);
            inventory.gartetiaPlayerWeaponBiplaneR = Weapon(holder, "gartetiaPlayerWeaponBiplaneR", w => w.isBiplaneGunR = true, pip);
            pip.gartetiaWeaponScript = inventory.gartetiaPlayerWeaponM4Script;
            WeaponProjectileAim aim = Obj("projectTimeAimScript", inventory.gartetiaPlayerWeaponBazookaScript.transform).AddComponent<WeaponProjectileAim>();
            aim.lineRend = aim.gameObject.AddComponent<LineRenderer>();
            inventory.gartetiaPlayerWeaponBazookaScript.projectTimeAimScript = aim;
            inventory.gartetiaPlayerWeaponSniperScript.sniperScopeCamGM = Obj("sniperScopeCamGM", inventory.gartetiaPlayerWeaponSniperScript.transform);
            inventory.gartetiaPlayerWeaponSniperScript.sniperScopeCamGM.AddComponent<Camera>();

            GartetiaPlayerWeaponGrenades grenades = root.AddComponent<GartetiaPlayerWeaponGrenades>();
            pip.gartetiaWeaponGrenadesScript = grenades;
            inventory.gartetiaGrenadesScript = grenades;
            grenades.grenade1GM = Grenade(root.transform, "grenade1GM");
            grenades.grenade2GM = Grenade(root.transform, "grenade2GM");
            grenades.grenade3GM = Grenade(root.transform, "grenade3GM");
            // The right hand, in front of the body, where a thrown grenade (and a dying player's coin) starts: clear of every
            // hitbox but the right arm's, which the game keeps out of the grenades' collisions.
            grenades.grenadeInHandTrans = Obj("grenadeInHandTrans", root.transform, 0.15f, 0.4f, 0.45f).transform;
            for (int i = 1; i <= 3; i++)
            {
                GameObject belt = Obj("BeltGrenade" + i, root.transform, -0.2f + 0.1f * i, 0f, 0.2f);
                belt.tag = "BeltGrenade";
                Box(belt, 0.1f, 0.1f, 0.1f, true);
                GartetiaPlayerHitbox beltHit = belt.AddComponent<GartetiaPlayerHitbox>();
                beltHit.pipScript = pip;
                beltHit.isBeltGrenade = true;
                typeof(GartetiaPlayerWeaponGrenades).GetField("BeltGrenade" + i).SetValue(grenades, belt);
            }

            GameObject nameplate = Obj("playerNamePlateTrans", root.transform, 0, 1.2f, 0);
            pip.playerNamePlateTrans = nameplate.transform;
            pip.playerNameText = Obj("playerNameText", nameplate.transform).AddComponent<UnityEngine.UI.Text>();
            pip.gartetiaPlayerMoveScript.RotateX_Trans = Obj("RotateX_Trans", root.transform, 0, 0.6f, 0).transform;
            pip.camTrans = Obj("camTrans", pip.gartetiaPlayerMoveScript.RotateX_Trans).transform;
            // The camera's anchors pitch with RotateX_Trans: the first-person one at the eyes, the third-person ones behind
            // and above the head, where the wall ray (from above the head, pointing back) puts the camera.
            GartetiaCam cam = pip.gartetiaPlayerCamScript;
            Transform pitch = pip.gartetiaPlayerMoveScript.RotateX_Trans;
            cam.firstPersonCamTrans1 = Obj("firstPersonCamTrans1", pitch, 0, 0.15f, 0.15f).transform;
            cam.thirdPersonRayCastForWallsTrans = Obj("thirdPersonRayCastForWallsTrans", pitch, 0, 0.5f, 0).transform;
            cam.thirdPersonRayCastForWallsTrans.localEulerAngles = new Vector3(0, 180, 0);
            cam.thirdPersonCamTrans = Obj("thirdPersonCamTrans", pitch, 0, 0.5f, -3).transform;
            cam.thirdPersonZoomedCamTrans = Obj("thirdPersonZoomedCamTrans", pitch, 0.4f, 0.3f, -1.2f).transform;
            GartetiaPlayerStackTrigger stack = Obj("stackPlayersTriggerTrans", root.transform, 0, 1f, 0).AddComponent<GartetiaPlayerStackTrigger>();
            Volume(stack.gameObject, 0.4f, 0.2f, 0.4f);
            pip.gartetiaPlayerMoveScript.stackPlayersTriggerTrans = stack.transform;

            Inspector.Under(pip.gartetiaPlayerChatBubbleScript, "SpeechBubbleTrans", "SpeechBubbleText", "SpeechBubbleInputField");
            Inspector.Under(pip.gartetiaPlayerScoreScript, "OverHeadScoreCanvas", "overHeadScoreText");
            Inspector.Fill(root);
            // The flags a player carries in capture the flag are saved hidden; a steal shows one.
            pip.gartetiaPlayerScoreScript.flagTeam1GM.SetActive(false);
            pip.gartetiaPlayerScoreScript.flagTeam2GM.SetActive(false);
            return root;
        }

        /// <summary>A fast body's catcher: its collider child lies behind the floor's surface (the catcher faces along the
        /// surface's normal), two metres deep and wider than a hitbox.</summary>
        static GameObject Catcher(Transform root, Rigidbody body)
        {
            GameObject g = Obj(body.name + "Catcher", root);
            g.AddComponent<ConvexColCatchFastFallingObject>().rbToCatch = body;
            Box(Obj("convexCol", g.transform, 0, 0, -1f), 1.5f, 1.5f, 2f);
            return g;
        }

        static GartetiaPlayerWeapon Weapon(Transform holder, string name, System.Action<GartetiaPlayerWeapon> kind, playerPlugInScript pip)
        {
            GameObject g = Obj(name, holder);
            GartetiaPlayerWeapon w = g.AddComponent<GartetiaPlayerWeapon>();
            kind(w);
            w.PIPScript = pip;
            // Saved hidden: the equip code shows the held one (and the ammo panel and crosshair with it).
            w.weaponGM = Obj("weaponGM", g.transform);
            w.weaponGM.SetActive(false);
            GameObject model = Obj("col", w.weaponGM.transform);
            model.tag = "ShootPlayerItem";
            w.col = new Collider[] { Box(model, 0.1f, 0.1f, 0.6f, true) };
            GartetiaPlayerHitbox hit = model.AddComponent<GartetiaPlayerHitbox>();
            hit.pipScript = pip;
            hit.isM4 = w.isM4;
            hit.isAK = w.isAK;
            hit.isSniper = w.isSniper;
            hit.isBazooka = w.isBazooka;
            hit.isM42Left = w.isM4_2Left;
            hit.isAK2Left = w.isAK_2Left;
            w.bulletSpawnTrans = Obj("bulletSpawnTrans", w.weaponGM.transform, 0, 0, 0.4f).transform;
            if (w.isRifle)
            {
                WeaponLaserSight laser = Obj("laserTrans", w.weaponGM.transform, 0, 0, 0.4f).AddComponent<WeaponLaserSight>();
                laser.lr = laser.gameObject.AddComponent<LineRenderer>();
                w.laserTrans = laser.transform;
            }
            return w;
        }

        static GameObject Grenade(Transform root, string name)
        {
            GameObject g = Obj(name, root, 0.3f, 0.4f, 0.3f);
            Box(g, 0.1f, 0.1f, 0.1f);
            g.AddComponent<Rigidbody>();
            return g;
        }

        /// <summary>
        /// The network player: one per connection, all its network scripts on the one object with the NetworkIdentity,
        /// each linked to the NetPlayerMaster. PIPScript, the pooled character it controls, is handed over at run time;
        /// the admin bullet starts switched off.
        /// </summary>
        public static GameObject NetworkPlayer() => networkPlayer ?? (networkPlayer = Engine.Asset(() =>
        {
            GameObject root = Obj("NetPlayer");
            UnityEngine.Networking.NetworkIdentity identity = root.AddComponent<UnityEngine.Networking.NetworkIdentity>();
            identity.localPlayerAuthority = true;
            NetPlayerMaster master = root.AddComponent<NetPlayerMaster>();
            master.netID = identity;
            master.npMoveScript = root.AddComponent<NetPlayerMove>();
            master.npMoveScript.npMasterScript = master;
            master.npAttackScript = root.AddComponent<NetPlayer_Attack>();
            master.npAttackScript.npMasterScript = master;
            master.npInventoryScript = root.AddComponent<NetPlayer_Inventory>();
            master.npInventoryScript.npMasterScript = master;
            master.npMeshesScripts = root.AddComponent<NetPlayer_Meshes>();
            master.npNetReliableScript = root.AddComponent<NetPlayer_NetReliable>();
            master.npNetReliableScript.npMasterScript = master;
            root.AddComponent<NetPlayerVehicles>().npMasterScript = master;
            master.npTroubleShootScript = root.AddComponent<NetPlayerTroubleShoot>();
            master.npTroubleShootScript.npMasterScript = master;
            root.AddComponent<NetPlayerNetAllCostDel>().npMasterScript = master;
            master.npHealthScript = root.AddComponent<NetPlayer_Health>();
            master.npHealthScript.npMasterScript = master;
            master.npToPIL = root.AddComponent<NetPlayer_ToPIL>();
            master.npToPIL.npMasterScript = master;
            master.npAdminScript = root.AddComponent<NetPlayer_Admin>();
            master.npAdminScript.npMasterScript = master;
            master.npAdminScript.adminBullet = Obj("adminBullet", root.transform);
            master.npAdminScript.adminBullet.SetActive(false);
            return root;
        }));

        /// <summary>A character mesh (PlugInCharacterMesh) with the bones the character's rig maps onto.</summary>
        public static GameObject Mesh(string name) => Engine.Asset(() =>
        {
            GameObject root = Obj(name);
            PlugInCharacterMesh mesh = root.AddComponent<PlugInCharacterMesh>();
            mesh.bodyGMToHideWhileLookingUpArray = new[] { Obj("body", root.transform) };
            mesh.headGMs = new[] { Obj("head", root.transform, 0, 0.75f, 0) };
            mesh.faceSkinnedMeshRenderer = mesh.headGMs[0].AddComponent<SkinnedMeshRenderer>();
            Inspector.Fill(root);
            return root;
        });

        public static GameObject MeshClassicUS() => meshClassicUS ?? (meshClassicUS = Mesh("playerMeshClassicUS"));
        public static GameObject MeshClassicRebel() => meshClassicRebel ?? (meshClassicRebel = Mesh("playerMeshClassicRebel"));
        public static GameObject MeshCellShadedUS() => meshCellShadedUS ?? (meshCellShadedUS = Mesh("playerMeshCellShadedUS"));
        public static GameObject MeshCellShadedRebel() => meshCellShadedRebel ?? (meshCellShadedRebel = Mesh("playerMeshCellShadedRebel"));
    }
}
