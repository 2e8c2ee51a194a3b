using UnityEngine;
using UnityEngine.Networking;
using Xunit;
using static Game.Tests.GameTests;

namespace Game.Tests
{
    /// <summary>The weapons of the host's character, played in the Evergreen Forest deathmatch, where the player arms with an M4.</summary>
    [Collection("engine")]
    public class WeaponTests
    {
        static Session Armed()
        {
            Session s = Hosted();
            WalkOntoTheDeathmatchPad(s);
            WalkIntoTheTeleporter(s);
            return s;
        }

        /// <summary>Lets time pass until a crate that holds this item (1 a sniper, 2 a bazooka) has landed.</summary>
        static ItemBox Crate(Session s, int item)
        {
            ItemBox box = null;
            for (int i = 0; i < 200 && box == null; i++)
            {
                s.Run("frames 50");
                box = System.Array.Find(PreLoadedObjects.instance.itemBoxSmallArray, b => b.gameObject.activeSelf && b.hasLanded && !b.isBoxOpen && b.itemID == item);
            }
            return box;
        }

        [Fact]
        public void TheM4ShowsItsAmmoFiresAndAimsItsLaserAndTheCratesSniperKeepsItsOwnClipAndRate()
        {
            using var s = Hosted();
            CanvasHUD hud = CanvasHUD.instance;
            Assert.False(hud.HudSetAmmoGM.activeInHierarchy || hud.HudSetSecondGunAmmoGM.activeInHierarchy);
            WalkOntoTheDeathmatchPad(s);
            WalkIntoTheTeleporter(s);
            Assert.True(hud.HudSetAmmoGM.activeInHierarchy && Me.gartetiaPlayerCamScript.crosshair.gameObject.activeSelf);
            Assert.Equal("30 90", hud.ammoInClipText.text + " " + hud.ammoText.text);
            // A shot's recoil reseeds Random, from which the drop plane draws when the chute opens: the player fires after a
            // sniper's crate has landed.
            ItemBox crate = Crate(s, 1);
            // A shot up over the level meets nothing: the invisible trigger volumes above it (the lobby's) let it pass.
            s.Run("axis Mouse Y 5", "frames 10", "axis Mouse Y 0", "press Fire1 1", "frames 30", "axis Mouse Y -5", "frames 10", "axis Mouse Y 0");
            Assert.DoesNotContain(PreLoadedObjects.instance.gartetiaBulletHitDesertArray, hit => System.Array.Exists(hit.bulletHoleGMs, hole => hole.activeInHierarchy));
            s.Run("press Fire1 10");
            Assert.InRange(int.Parse(hud.ammoInClipText.text), 25, 28);
            LineRenderer beam = Me.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponM4Script.laserTrans.GetComponent<LineRenderer>();
            s.Run("press Fire2 1");
            Assert.True(beam.gameObject.activeInHierarchy && beam.positions[1].z > 10f);
            s.Run("press Fire2 1");
            Assert.False(beam.gameObject.activeInHierarchy);

            // The player walks into the crate, which opens it, steps back out of the way of its loose lid, and takes the sniper.
            WalkTo(s, crate.transform.position, 0.9f);
            s.Run("frames 100", "press Backwards 12", "frames 50", "press Use");
            Assert.Equal(3, Me.gartetiaPlayerInventoryScript.selectedItem);
            Assert.Equal("7 21", hud.ammoInClipText.text + " " + hud.ammoText.text);
            // Half a second of a held trigger is one shot; a reload fills the clip of 7 from the reserve.
            s.Run("press Fire1 25");
            Assert.Equal("6", hud.ammoInClipText.text);
            s.Run("press Reload", "frames 200");
            Assert.Equal("7 20", hud.ammoInClipText.text + " " + hud.ammoText.text);
        }

        [Fact]
        public void TheSecondCratesBazookaReloadsToItsOwnClipOfOneRocket()
        {
            using var s = Armed();
            // Its crate dropped, the supply plane flies on, level, the way it was heading.
            ItemDropPlane plane = PreLoadedObjects.instance.itemDropPlaneScript;
            for (int i = 0; i < 100 && !(plane.gameObject.activeSelf && !plane.dropBoxSmallDummy.activeSelf); i++) s.Run("frames 10");
            Vector3 from = plane.transform.position;
            s.Run("frames 50");
            Assert.InRange(Vector3.Dot(plane.transform.position - from, plane.transform.forward), 29.5f, 30.5f);
            Assert.Equal(from.y, plane.transform.position.y, 3);
            WalkTo(s, Crate(s, 2).transform.position, 0.9f);
            s.Run("frames 100", "press Use");
            GartetiaPlayerWeapon bazooka = Me.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponBazookaScript;
            Assert.Equal(4, Me.gartetiaPlayerInventoryScript.selectedItem);
            Assert.Equal((1, 6), (bazooka.ammoInClip, bazooka.ammo));
            // Zoomed in, its aim line shows a fired rocket's path, frame after frame: a first step of 3 m at the start speed.
            s.Run("press Fire2 1", "frames 10");
            Vector3[] path = bazooka.projectTimeAimScript.lineRend.positions;
            Assert.Equal(3f, Vector3.Distance(path[0], path[1]), 2);
            s.Run("press Fire2 1");
            // Its rocket fired, a pull of the empty trigger reloads it: one rocket from the reserve.
            s.Run("press Fire1", "frames 10", "press Fire1", "frames 200");
            Assert.Equal((1, 5), (bazooka.ammoInClip, bazooka.ammo));
        }

        [Fact]
        public void AGrenadeThrownAtHisFeetLeavesHisHandInFrontOfHimAndHurtsHimAlikeInEachLife()
        {
            using var s = Armed();
            GartetiaPlayerWeaponGrenades grenades = Me.gartetiaWeaponGrenadesScript;
            int[] health = new int[2];
            for (int life = 0; life < 2; life++)
            {
                if (life == 1) s.Run("press Escape", "click suicideButton", "press Escape", "frames 300");
                // It leaves the hand 0.9 s after the press and lies at his feet, in front of every hitbox of his.
                s.Run("axis Mouse Y -20", "frames 10", "axis Mouse Y 0", "press ThrowGrenade 1", "frames 50");
                GameObject grenade = System.Array.Find(new[] { grenades.grenade1GM, grenades.grenade2GM, grenades.grenade3GM }, g => g.activeSelf);
                Assert.InRange(Me.trans.InverseTransformPoint(grenade.transform.position).z, 0.3f, 1.5f);
                s.Run("frames 200");
                health[life] = Me.gartetiaPlayerHealthScript.health;
            }
            Assert.InRange(health[0], 1, 99);
            Assert.InRange(health[1] - health[0], -10, 10);
        }

        [Fact]
        public void APunchOrAShotKnocksTheGunOutOfAnotherPlayersHandsAndAPunchNotOutOfOnesOwn()
        {
            using var s = Armed();
            // Facing off the world's axes (24°) or along them (0°), his punch leaves his own M4 in his hands.
            foreach (string turn in new[] { "2.4", "-2.4" })
            {
                s.Run("axis Mouse X " + turn, "frames 10", "axis Mouse X 0", "press Melee 20", "frames 20");
                Assert.True(CanvasHUD.instance.HudSetAmmoGM.activeInHierarchy);
                Assert.DoesNotContain(PreLoadedObjects.instance.itemDropM4Array, drop => drop.gameObject.activeSelf);
            }
            s.Run("axis Mouse X 18", "frames 10", "axis Mouse X 0");
            // Another player (the bots issue brings one to punch) stands facing him, his M4 in the way of the right fist.
            NetPlayerMaster other = Object.Instantiate(NetworkManager.singleton.playerPrefab).GetComponent<NetPlayerMaster>();
            other.ConnectThisToPlayerObject(1, false);
            other.npMoveScript.netWorldPos = Me.trans.position + Me.trans.right * 0.9f + Me.trans.forward * 1.2f;
            gartetiaPlayerInventory his = other.PIPScript.gartetiaPlayerInventoryScript;
            his.hasM4 = true;
            his.SelectItem(1);
            s.Run("frames 50", "press Melee 5", "frames 10");
            Assert.False(his.hasM4);
            Assert.Contains(PreLoadedObjects.instance.itemDropM4Array, drop => drop.gameObject.activeSelf);
            Assert.True(Me.gartetiaPlayerInventoryScript.hasM4);
            // His copy holds the gun until his own client puts it away: a second punch at it drops no second M4.
            s.Run("frames 50", "press Melee 5", "frames 10");
            Assert.Single(PreLoadedObjects.instance.itemDropM4Array, drop => drop.gameObject.activeSelf);
            // The weapons are on their holders' hitbox layers: the others' (10) and the local player's (11).
            Assert.Equal((10, 11), (his.gartetiaPlayerWeaponM4Script.col[0].gameObject.layer, Me.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponM4Script.col[0].gameObject.layer));
            // A shot at the AK he takes up next knocks that out too: the bullet meets metal, which shows a bullet hole.
            his.hasAK = true;
            his.SelectItem(2);
            Transform muzzle = Me.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponM4Script.bulletSpawnTrans;
            other.npMoveScript.netWorldPos += muzzle.position + muzzle.forward * 4f - his.gartetiaPlayerWeaponAKScript.col[0].bounds.center;
            s.Run("frames 50", "press Fire1 1", "frames 10");
            Assert.False(his.hasAK);
            Assert.Contains(PreLoadedObjects.instance.gartetiaBulletHitMetalArray, hit => hit.gameObject.activeSelf && System.Array.Exists(hit.bulletHoleGMs, hole => hole.activeInHierarchy));
        }
    }
}
