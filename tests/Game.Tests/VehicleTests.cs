using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Vehicles, the parachute and coming back after a fast death, in the Evergreen Forest deathmatch level. From where the
    /// teleporter drops the player, the jeep stands 28.5° to the right, about 31 m away.
    /// </summary>
    [Collection("engine")]
    public class VehicleTests
    {
        [Fact]
        public void UseEntersTheJeepWhoseWheelsDriveItForwardAndUseGetsOut()
        {
            using var s = GameTests.Hosted();
            GameTests.WalkOntoTheDeathmatchPad(s);
            GameTests.WalkIntoTheTeleporter(s);
            GartetiaPlayerVehicles vehicles = GameTests.Me.gartetiaPlayerVehiclesScript;
            GartetiaVehicleJeep jeep = PreLoadedObjects.instance.vehicleJeepArray[0];
            // He stops inside the jeep's seat trigger, short of its body.
            GameTests.WalkTo(s, jeep.transform.position, 2.6f);
            s.Run("press Use");
            Assert.True(vehicles.isInVehicle);
            Assert.Same(jeep, vehicles.vehicleJeepScript);
            Assert.DoesNotContain(s.Log, l => l.Contains("NullReferenceException"));

            Vector3 before = jeep.transform.position;
            s.Run("press Forward 60");
            Assert.InRange(Vector3.Dot(jeep.transform.position - before, jeep.transform.forward), 3f, 5f);
            Vector3 heading = jeep.transform.forward;
            s.Run("press Forward+Strafe Left 40");
            Assert.InRange(Vector3.Angle(heading, jeep.transform.forward), 5f, 20f);
            Assert.True(Vector3.Cross(heading, jeep.transform.forward).y < 0f, "not turned left");
            // The others are sent the turn.
            Assert.InRange(Quaternion.Angle(jeep.transform.localRotation, Quaternion.Euler(GameTests.Sent(NetPlayerMaster.instance.GetComponent<NetPlayerVehicles>(), "vehicleSyncEular"))), 0f, 3f);
            // Reverse in the fast gear, with forward still held, backs the jeep up: the forward gear's turbo is off.
            before = jeep.transform.position;
            s.Run("press Run+Forward+Backwards 60");
            Assert.True(Vector3.Dot(jeep.transform.position - before, jeep.transform.forward) < -1f, "not reversed");

            s.Run("press Use");
            Assert.False(vehicles.isInVehicle);
            Assert.Null(jeep.seat1_PIPscript);
        }

        [Fact]
        public void TheBiplanesPilotTurnsItWithTheRudderAndTheOthersAreSentTheTurn()
        {
            using var s = GameTests.Hosted();
            GameTests.WalkOntoTheDeathmatchPad(s);
            GameTests.WalkIntoTheTeleporter(s);
            GartetiaVehicleBiPlane plane = PreLoadedObjects.instance.vehicleBiplaneArray[0];
            GameTests.WalkTo(s, plane.transform.position, 2.6f);
            s.Run("press Use");
            Assert.Same(plane, GameTests.Me.gartetiaPlayerVehiclesScript.vehicleBiplaneScript);
            Quaternion before = plane.transform.rotation;
            s.Run("press Strafe Left 60", "frames 10");
            Assert.InRange(Quaternion.Angle(before, plane.transform.rotation), 10f, 90f);
            Assert.InRange(Quaternion.Angle(plane.transform.localRotation, Quaternion.Euler(GameTests.Sent(NetPlayerMaster.instance.GetComponent<NetPlayerVehicles>(), "vehicleSyncEular"))), 0f, 3f);
        }

        [Fact]
        public void JumpOpensAParachuteThatSlowsAFallOffTheLevelsEdge()
        {
            using var s = GameTests.Hosted();
            GameTests.WalkOntoTheDeathmatchPad(s);
            GameTests.WalkIntoTheTeleporter(s);
            playerPlugInScript me = GameTests.Me;
            s.Run("press Forward 1200");
            for (int i = 0; i < 100 && !CanvasToolTip.instance.text.text.Contains("Open Parachute"); i++) s.Run("frames 1");
            float falling = me.rb.velocity.y;
            Assert.InRange(falling, -12f, -10f);

            // A second of free fall would add about 10 m/s.
            s.Run("press Jump", "frames 5");
            GartetiaParaCrate chute = me.gartetiaPlayerParachuteScript.paraCrateScript;
            Assert.NotNull(chute);
            // Opening, a player's chute drags less than a crate's, and never less than none.
            Assert.InRange(chute.rbTop.drag, 0f, 3f);
            Assert.InRange(chute.rbBottomArray[0].drag, 0f, 1f);
            s.Run("frames 45");
            Assert.InRange(me.rb.velocity.y, -10f, -5f);
        }

        [Fact]
        public void APlayerKilledByAFallIntoTheLevelLandsThereAndRespawns()
        {
            using var s = GameTests.Hosted();
            GameTests.WalkOntoTheDeathmatchPad(s);
            playerPlugInScript me = GameTests.Me;
            // Off the lobby's front edge, 40 m down onto the level's ground.
            s.Run("press Backwards 200", "frames 130");
            Assert.True(me.gartetiaPlayerHealthScript.isDead);
            Assert.InRange(me.gartetiaPlayerHealthScript.gartetiaHitboxHead.transform.position.y, -40f, -39f);

            s.Run("frames 300");
            Assert.True(me.gameObject.activeSelf);
            Assert.False(me.gartetiaPlayerHealthScript.isDead || me.isInLobby);
            Assert.InRange(me.trans.position.y, -39.2f, -38.9f);
        }

        [Fact]
        public void APlayerDeadAsTheNukeTownLevelUnloadsRespawnsOnTheLobbySpawn()
        {
            using var s = GameTests.Hosted();
            // Onto the Nuke Town pad, right of the deathmatch pad, then back left into the teleporter.
            s.Run("axis Mouse X 9", "frames 6", "axis Mouse X 0", "press Forward 200", "frames 10");
            s.Run("axis Mouse X -8.5", "frames 12", "axis Mouse X 0", "press Forward 200", "frames 20");
            Assert.True(PlugInLevel.instance.isEscapeNuke && !GameTests.Me.isInLobby);

            s.Run("frames 1500");
            Assert.True(PlugInLevel.instance == null);
            Assert.True(GameTests.Me.gameObject.activeSelf && GameTests.Me.isInLobby);
            Assert.False(GameTests.Me.gartetiaPlayerHealthScript.isDead);
            Assert.InRange(GameTests.Me.trans.position.z, -17.5f, -14.5f);
        }
    }
}
