using UnityEngine;
using static HeadlessPlayer.Build;

namespace HeadlessPlayer
{
    /// <summary>
    /// The prefabs the online scene's PreLoadedObjects fills its pools from: effects, pickups, crates, bullets, rockets and
    /// vehicles. PreLoadedObjects makes thousands of copies, so each is a few objects only. A field that the game sets at
    /// run time (a bullet's npAttackScript, a crate's parachuteScript, a vehicle's seats) stays empty, so these prefabs are
    /// joined by hand; Inspector.Fill only fills the ones whose references are all leaves.
    /// </summary>
    static class GamePrefabs
    {
        static readonly System.Collections.Generic.Dictionary<string, Object> built = new System.Collections.Generic.Dictionary<string, Object>();

        public static void Reset() { built.Clear(); }

        internal static T Once<T>(string name, System.Func<T> build) where T : Object
        {
            if (!built.TryGetValue(name, out Object prefab)) built[name] = prefab = Engine.Asset(build);
            return (T)prefab;
        }

        /// <summary>Gives a game PreLoadedObjects every prefab it instantiates, built once per engine.</summary>
        public static void Pools(PreLoadedObjects p)
        {
            p.playerPrefab = Prefabs.Character();
            p.lightGartetiaPrefab = Once("lightGartetiaPrefab", LightPrefab);
            p.muzzleFlashsMediumGARTETIAPrefab = Once("muzzleFlashsMediumGARTETIAPrefab", MuzzleFlashes);
            p.impactFragsDesertPrefab = Once("impactFragsDesertPrefab", ImpactFrags);
            p.gartetiaBulletSHellPrefab = Once("gartetiaBulletSHellPrefab", BulletShell);
            p.bulletHolesPrefab = Once("bulletHolesPrefab", BulletHoles);
            p.bulletHitDesertPrefab = Once("bulletHitDesertPrefab", () => Hit<GartetiaBulletImpactDesert>("bulletHitDesert", (h, holes, clips) => { h.bulletHoleGMs = holes; h.audioClips = clips; }));
            p.bulletHitMetalPrefab = Once("bulletHitMetalPrefab", () => Hit<GartetiaBulletHitMetal>("bulletHitMetal", (h, holes, clips) => { h.bulletHoleGMs = holes; h.audioClips = clips; }));
            p.bulletHitBloodPrefab = Once("bulletHitBloodPrefab", () => Hit<gartetiaBulletHitBlood>("bulletHitBlood", (h, holes, clips) => { h.bulletHoleGMs = holes; h.audioClips = clips; }));
            p.bloodFXSpherePrefab = Once("bloodFXSpherePrefab", BloodSphere);
            p.gartetiaItemDropM4Prefab = Once("gartetiaItemDropM4Prefab", () => DropItem("itemDropM4", d => d.isM4 = true));
            p.gartetiaItemDropAKPrefab = Once("gartetiaItemDropAKPrefab", () => DropItem("itemDropAK", d => d.isAK = true));
            p.gartetiaItemDropSniperPrefab = Once("gartetiaItemDropSniperPrefab", () => DropItem("itemDropSniper", d => d.isSniper = true));
            p.gartetiaItemDropBazookaPrefab = Once("gartetiaItemDropBazookaPrefab", () => DropItem("itemDropBazooka", d => d.isBazooka = true));
            p.gartetiaItemDropCoinPrefab = Once("gartetiaItemDropCoinPrefab", () => DropItem("itemDropCoin", d => d.isCoin = true));
            p.gartetiaItemDropGrenadePrefab = Once("gartetiaItemDropGrenadePrefab", () => DropItem("itemDropGrenade", d => d.isGrenade = true));
            p.gartetiaItemDropHatsPrefab = Once("gartetiaItemDropHatsPrefab", () => DropItem("itemDropHat", d => { }));
            p.audioSourcePrefab = Once("audioSourcePrefab", AudioSourcePrefab);
            p.itemBoxSmallPrefab = Once("itemBoxSmallPrefab", () => ItemBox("itemBoxSmall", 1f));
            p.itemBoxLargePrefab = Once("itemBoxLargePrefab", () => ItemBox("itemBoxLarge", 2f));
            p.itemDropPlanePrefab = Once("itemDropPlanePrefab", DropPlane);
            p.paraCrateChuteSmallPrefab = Once("paraCrateChuteSmallPrefab", ParaChute);
            p.rocketExplosionFXPrefab = Once("rocketExplosionFXPrefab", RocketExplosion);
            p.GartetiaBulletPrefab = Once("GartetiaBulletPrefab", Bullet);
            p.GartetiaRocketPrefab = Once("GartetiaRocketPrefab", Rocket);
            p.vehicleJeepPrefab = Once("vehicleJeepPrefab", Jeep);
            p.vehicleBiplanePrefab = Once("vehicleBiplanePrefab", Biplane);
        }

        static Light LightPrefab()
        {
            GameObject g = Obj("lightGartetia");
            Light light = g.AddComponent<Light>();
            g.AddComponent<GartetiaLight>().lightGartetia = light;
            return light;
        }

        /// <summary>A container whose list holds the flash prefab; PreLoadedObjects instantiates the flash, not the container.</summary>
        static GameObject MuzzleFlashes()
        {
            GameObject flash = Obj("muzzleFlashMedium");
            flash.AddComponent<GartetiaMuzzleFlash>();
            Inspector.Fill(flash);
            GameObject list = Obj("muzzleFlashsMediumGARTETIA");
            list.AddComponent<GartetiaMuzzleFlashesMedium>().muzzleFlashes = new[] { flash };
            return list;
        }

        static GameObject ImpactFrags()
        {
            GameObject frag = Obj("impactFragDesert");
            GartetiaImpactFrag script = frag.AddComponent<GartetiaImpactFrag>();
            script.mr = frag.AddComponent<MeshRenderer>();
            script.rb = frag.AddComponent<Rigidbody>();
            script.col = Box(frag, 0.1f, 0.1f, 0.1f);
            GameObject list = Obj("impactFragsDesert");
            list.AddComponent<GartetiaImpactFrags>().fragsPrefabs = new[] { frag };
            return list;
        }

        static GameObject BulletShell()
        {
            GameObject g = Obj("bulletShell");
            GartetiaBulletShell shell = g.AddComponent<GartetiaBulletShell>();
            shell.rb = g.AddComponent<Rigidbody>();
            shell.largeCol = Box(g, 0.1f, 0.1f, 0.1f);
            shell.smallCol = Box(g, 0.03f, 0.03f, 0.05f);
            return g;
        }

        static GameObject BulletHoles()
        {
            GameObject hole = Obj("bulletHole");
            hole.AddComponent<MeshRenderer>();
            GameObject list = Obj("bulletHoles");
            list.AddComponent<GartetiaPrefabGameObjectArray>().gmArray = new[] { hole };
            return list;
        }

        /// <summary>An impact effect: the hole it shows and the clip it plays (a random one of each), the light, particles
        /// and audio source by Fill.</summary>
        static GameObject Hit<T>(string name, System.Action<T, GameObject[], AudioClip[]> lists) where T : MonoBehaviour
        {
            GameObject g = Obj(name);
            T hit = g.AddComponent<T>();
            GameObject hole = Obj("bulletHoleGM", g.transform);
            hole.AddComponent<MeshRenderer>();
            lists(hit, new[] { hole }, new[] { new AudioClip { name = "clip" } });
            Inspector.Fill(g);
            return g;
        }

        static GameObject BloodSphere()
        {
            GameObject g = Obj("bloodFXSphere");
            GartetiaBloodSphere sphere = g.AddComponent<GartetiaBloodSphere>();
            sphere.rb = g.AddComponent<Rigidbody>();
            g.AddComponent<SphereCollider>().radius = 0.05f;
            GameObject splat = Obj("splat", g.transform);
            splat.AddComponent<MeshRenderer>();
            sphere.splatsGM = new[] { splat };
            return g;
        }

        static GameObject DropItem(string name, System.Action<GartetiaDropItem> kind)
        {
            GameObject g = Obj(name);
            GartetiaDropItem item = g.AddComponent<GartetiaDropItem>();
            item.rb = g.AddComponent<Rigidbody>();
            kind(item);
            item.colArray = new Collider[] { Box(g, 0.6f, 0.2f, 0.2f) };
            Inspector.Fill(g);
            return g;
        }

        static GameObject AudioSourcePrefab()
        {
            GameObject g = Obj("gartetiaAudioSource");
            g.AddComponent<GartetiaAudioSource>().AS = g.AddComponent<AudioSource>();
            return g;
        }

        /// <summary>A supply crate: the closed box with its body and collider, and the open pieces it breaks into.</summary>
        static GameObject ItemBox(string name, float size)
        {
            GameObject g = Obj(name);
            ItemBox box = g.AddComponent<ItemBox>();
            box.rbBoxClosed = g.AddComponent<Rigidbody>();
            box.colBoxClosed = Box(g, size, size, size);
            GameObject lid = Obj("boxOpenLid", g.transform, 0, size / 2, 0);
            box.colBoxOpenArray = new Collider[] { Box(lid, size, 0.1f, size) };
            lid.GetComponent<BoxCollider>().enabled = false;
            box.rbBoxOpenArray = new[] { lid.AddComponent<Rigidbody>() };
            box.rbBoxOpenArray[0].isKinematic = true;
            box.paraAttachTrans = Obj("paraAttachTrans", g.transform, 0, size / 2, 0).transform;
            box.itemSpawnTrans = Obj("itemSpawnTrans", g.transform, 0, size / 2 + 0.3f, 0).transform;
            return g;
        }

        static GameObject DropPlane()
        {
            GameObject g = Obj("itemDropPlane");
            g.AddComponent<ItemDropPlane>();
            Inspector.Fill(g);
            return g;
        }

        /// <summary>
        /// The parachute: a chain of bodies, the canopy on top hinged to the middle one, that to the bottom one, which is
        /// AttachGM, where the game hinges the load (a crate or a falling player). Their drag (which the game raises as
        /// the chute opens) is what slows the load, so they weigh as much as a player together.
        /// </summary>
        static GameObject ParaChute()
        {
            GameObject g = Obj("paraCrateChuteSmall");
            GartetiaParaCrate chute = g.AddComponent<GartetiaParaCrate>();
            chute.rbTop = Obj("rbTop", g.transform, 0, 3, 0).AddComponent<Rigidbody>();
            chute.rbMidArray = new[] { Obj("rbMid", g.transform, 0, 2, 0).AddComponent<Rigidbody>() };
            chute.rbBottomArray = new[] { Obj("rbBottom", g.transform, 0, 1, 0).AddComponent<Rigidbody>() };
            chute.rbTop.gameObject.AddComponent<HingeJoint>().connectedBody = chute.rbMidArray[0];
            chute.rbMidArray[0].gameObject.AddComponent<HingeJoint>().connectedBody = chute.rbBottomArray[0];
            foreach (Rigidbody part in new[] { chute.rbTop, chute.rbMidArray[0], chute.rbBottomArray[0] }) part.mass = 20f;
            chute.AttachGM = chute.rbBottomArray[0].gameObject;
            Inspector.Fill(g);
            return g;
        }

        static GameObject RocketExplosion()
        {
            GameObject g = Obj("rocketExplosionFX");
            g.AddComponent<GartetiaFX_ExplosionRocket>();
            Inspector.Fill(g);
            return g;
        }

        /// <summary>A bullet with its tracer child (which it unparents when it wakes); npAttackScript is the shooter's, set at run time.</summary>
        static GameObject Bullet()
        {
            GameObject g = Obj("gartetiaBullet");
            GartetiaWeaponBullet bullet = g.AddComponent<GartetiaWeaponBullet>();
            bullet.bulletWizzAudio = g.AddComponent<AudioSource>();
            bullet.bulletTracer = Obj("bulletTracer", g.transform);
            bullet.bulletTracerMesh = Obj("bulletTracerMesh", bullet.bulletTracer.transform);
            bullet.mrArray = new[] { bullet.bulletTracerMesh.AddComponent<MeshRenderer>() };
            bullet.trailRenderer = bullet.bulletTracer.AddComponent<TrailRenderer>();
            bullet.bulletCamTrans = Obj("bulletCamTrans", bullet.bulletTracer.transform).transform;
            bullet.ExitHoleRayCastTrans = Obj("ExitHoleRayCastTrans", g.transform).transform;
            bullet.localPosAndRotCalTrans = Obj("localPosAndRotCalTrans", g.transform).transform;
            return g;
        }

        static GameObject Rocket()
        {
            GameObject g = Obj("gartetiaRocket");
            GartetiaWeaponRocket rocket = g.AddComponent<GartetiaWeaponRocket>();
            rocket.thrusterAudioSource = g.AddComponent<AudioSource>();
            rocket.bulletTracer = Obj("bulletTracer", g.transform);
            GameObject mesh = Obj("bulletTracerMesh", rocket.bulletTracer.transform);
            typeof(GartetiaWeaponRocket).GetField("bulletTracerMesh", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(rocket, mesh);
            rocket.mrArray = new[] { mesh.AddComponent<MeshRenderer>() };
            rocket.trailRenderer = rocket.bulletTracer.AddComponent<TrailRenderer>();
            rocket.rocketTrail = Obj("rocketTrail", rocket.bulletTracer.transform);
            rocket.bulletCamTrans = Obj("bulletCamTrans", rocket.bulletTracer.transform).transform;
            return g;
        }

        /// <summary>The jeep: body tagged "Vehicle", four wheels hinged to it (their motors drive it; the body rides 0.1 above
        /// the ground on them), the seat, and the trigger that offers the seat.</summary>
        static GameObject Jeep()
        {
            GameObject g = Obj("vehicleJeep");
            GartetiaVehicleJeep jeep = g.AddComponent<GartetiaVehicleJeep>();
            jeep.rb = g.AddComponent<Rigidbody>();
            jeep.rb.mass = 500f;
            GameObject body = Obj("body", g.transform, 0, 0.6f, 0);
            body.tag = "Vehicle";
            Box(body, 2f, 1.2f, 3.5f);
            jeep.hingeJointWheelFL = Wheel(g.transform, "wheelFL", -1.1f, 1.2f, jeep.rb);
            jeep.hingeJointWheelFR = Wheel(g.transform, "wheelFR", 1.1f, 1.2f, jeep.rb);
            jeep.hingeJointWheelBL = Wheel(g.transform, "wheelBL", -1.1f, -1.2f, jeep.rb);
            jeep.hingeJointWheelBR = Wheel(g.transform, "wheelBR", 1.1f, -1.2f, jeep.rb);
            jeep.seat1_PosTrans = Obj("seat1_PosTrans", g.transform, -0.4f, 1.5f, 0).transform;
            jeep.seat2_PosTrans = Obj("seat2_PosTrans", g.transform, 0.4f, 1.5f, 0).transform;
            jeep.thirdPersonTrans = Obj("thirdPersonTrans", g.transform, 0, 3f, -6f).transform;
            jeep.axleL = Obj("axleL", g.transform).transform;
            jeep.axleR = Obj("axleR", g.transform).transform;
            jeep.breakWallsBoxSizeTrans = Obj("breakWallsBoxSizeTrans", g.transform, 0, 0.8f, 1.8f).transform;
            jeep.breakWallsBoxSizeTrans.localScale = new Vector3(2f, 1.2f, 0.5f);
            jeep.engineAudioSource = g.AddComponent<AudioSource>();
            jeep.startEngineAudioSource = g.AddComponent<AudioSource>();
            jeep.hornAudioSource = g.AddComponent<AudioSource>();
            EnterTrigger(g, t => t.jeep = jeep, 1);
            return g;
        }

        /// <summary>A rubber wheel: a ball of radius 0.5 with its body (added with the hinge), hinged across the jeep (its
        /// axis the jeep's right), so that a positive motor speed rolls the jeep forward; its angular drag slows the jeep
        /// when it rolls with no motor.</summary>
        static HingeJoint Wheel(Transform jeep, string name, float x, float z, Rigidbody body)
        {
            GameObject g = Obj(name, jeep, x, 0.4f, z);
            g.AddComponent<SphereCollider>().radius = 0.5f;
            g.GetComponent<SphereCollider>().material = new PhysicMaterial { dynamicFriction = 1f };
            HingeJoint hinge = g.AddComponent<HingeJoint>();
            hinge.connectedBody = body;
            Rigidbody rb = g.GetComponent<Rigidbody>();
            rb.mass = 20f;
            rb.angularDrag = 1f;
            return hinge;
        }

        /// <summary>The biplane: body tagged "Vehicle", its parts, wheels, guns, seat and exit, and the seat trigger.</summary>
        static GameObject Biplane()
        {
            GameObject g = Obj("vehicleBiplane");
            GartetiaVehicleBiPlane plane = g.AddComponent<GartetiaVehicleBiPlane>();
            plane.rb = g.AddComponent<Rigidbody>();
            plane.rb.mass = 300f;
            GameObject body = Obj("body", g.transform, 0, 1f, 0);
            body.tag = "Vehicle";
            Box(body, 1.2f, 1.2f, 5f);
            plane.WheelColBack = Obj("WheelColBack", g.transform, 0, 0.3f, -2f).AddComponent<WheelCollider>();
            plane.WheelColFL = Obj("WheelColFL", g.transform, -0.8f, 0.3f, 1.5f).AddComponent<WheelCollider>();
            plane.WheelColFR = Obj("WheelColFR", g.transform, 0.8f, 0.3f, 1.5f).AddComponent<WheelCollider>();
            plane.seat1_PosTrans = Obj("seat1_PosTrans", g.transform, 0, 1.8f, -0.5f).transform;
            plane.seat1_ExitTrans = Obj("seat1_ExitTrans", g.transform, -2f, 1f, 0).transform;
            plane.seat2_PosTrans = Obj("seat2_PosTrans", g.transform, 0, 1.8f, 0.5f).transform;
            plane.camFirstPersonTrans = Obj("camFirstPersonTrans", g.transform, 0, 2.2f, -0.5f).transform;
            plane.camThirdPersonTrans = Obj("camThirdPersonTrans", g.transform, 0, 4f, -9f).transform;
            plane.gunTransL = Obj("gunTransL", g.transform, -1f, 1.5f, 2f).transform;
            plane.gunTransR = Obj("gunTransR", g.transform, 1f, 1.5f, 2f).transform;
            plane.breakWallsBoxSizeTrans1 = Obj("breakWallsBoxSizeTrans1", g.transform, 0, 1f, 2.5f).transform;
            plane.breakWallsBoxSizeTrans2 = Obj("breakWallsBoxSizeTrans2", g.transform, 0, 1.5f, 0).transform;
            plane.engineAudioSource = g.AddComponent<AudioSource>();
            foreach (System.Reflection.FieldInfo f in typeof(GartetiaVehicleBiPlane).GetFields())
            {
                if (f.Name.StartsWith("part")) f.SetValue(plane, Obj(f.Name, g.transform));
            }
            EnterTrigger(g, t => t.biplane = plane, 2);
            return g;
        }

        static void EnterTrigger(GameObject vehicle, System.Action<GartetiaVehicleEnterTrigger> link, int vehicleID)
        {
            GameObject g = Obj("enterVehicleTrigger", vehicle.transform, 0, 1f, 0);
            Volume(g, 4f, 2f, 5f);
            GartetiaVehicleEnterTrigger trigger = g.AddComponent<GartetiaVehicleEnterTrigger>();
            link(trigger);
            trigger.seatID = 1;
            trigger.vehicleID = vehicleID;
        }
    }
}
