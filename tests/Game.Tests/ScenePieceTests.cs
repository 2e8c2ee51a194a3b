using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The scene pieces, played in a hosted game: the lobby's soccer field (reached along x = 2, between the pads), its
    /// clouds and friendly robot (reached along x = -2), and Evergreen Forest's destructible wall and billboard.
    /// </summary>
    [Collection("engine")]
    public class ScenePieceTests
    {
        /// <summary>From the spawn, sideways into a lane between the pads, up it to the back of the lobby, and a quarter turn.</summary>
        static void WalkToTheBackOfTheLobby(Session s, string strafe, int turn) =>
            s.Run("press " + strafe, "press Forward 430", "axis Mouse X " + turn, "frames 10", "axis Mouse X 0");

        [Fact]
        public void RunningIntoTheBallKicksItIntoAGoalThatScoresAndPutsTheBallBack()
        {
            using var s = GameTests.Hosted();
            SoccorGameMaster soccer = s.Find<SoccorGameMaster>("SoccorGameMaster");
            Assert.True(soccer.isServer);
            WalkToTheBackOfTheLobby(s, "Strafe Right 40", 9);
            s.Run("press Forward 140");
            Assert.True(soccer.rb_ball.velocity.x > 1f, "not kicked: " + soccer.rb_ball.velocity);

            s.Run("frames 60");
            Assert.Equal("1", soccer.scoreTextGreen[0].text);
            Assert.Equal("0", soccer.scoreTextRed[0].text);
            Assert.True(Vector3.Distance(soccer.ballRestTrans.position, soccer.ball.transform.position) < 0.01f);
        }

        [Fact]
        public void AGrenadeBreaksTheLevelsWallIntoLooseBodiesNearItOnly()
        {
            using var s = GameTests.Hosted();
            GameTests.WalkOntoTheDeathmatchPad(s);
            GameTests.WalkIntoTheTeleporter(s);
            De_Struct_Group3[] pieces = Assert.Single(PlugInLevel.instance.de_structs).de_clusterScript[0].de_pieceScripts;
            Vector3 bottom = pieces[0].transform.position;

            // Facing the wall a little left of the lower panels' seam, the player throws: the grenade leaves his right hand after
            // 0.9 s and goes off 3 s later at the seam.
            GameTests.TurnTo(s, bottom + new Vector3(0, 0, 0.7f));
            s.Run("press ThrowGrenade", "frames 210");
            Assert.True(pieces[0].isBroken && pieces[1].isBroken);
            Assert.False(pieces[0].GetComponent<Rigidbody>().isKinematic);
            Assert.True(Vector3.Distance(bottom, pieces[0].transform.position) > 1f);
            Assert.False(pieces[2].isBroken || pieces[3].isBroken);
        }

        [Fact]
        public void TheLobbysCloudsAreMadeAndDriftAndALevelsBillboardTurnsToTheCamera()
        {
            using var s = GameTests.Hosted();
            Transform clouds = s.Find("cloudSystem").transform;
            Assert.Equal(30, clouds.GetComponentsInChildren<Environment_Cloud2>().Length);
            float z = clouds.position.z;
            s.Run("frames 100");
            Assert.InRange(clouds.position.z - z, 13.9f, 14.1f);

            GameTests.WalkOntoTheDeathmatchPad(s);
            Transform billboard = s.Find("billboard").transform, cam = Camera.main.transform;
            Assert.True(Vector3.Dot(billboard.forward, (cam.position - billboard.position).normalized) > 0.999f);
        }

        [Fact]
        public void WalkingIntoFriendBotsTriggerMakesItTalk()
        {
            using var s = GameTests.Hosted();
            Text talk = s.Find<Text>("talkText");
            WalkToTheBackOfTheLobby(s, "Strafe Left 20", -9);
            s.Run("press Forward 120");
            Assert.Equal("", talk.text);
            s.Run("frames 80");
            Assert.Equal("Hello \n", talk.text);
            s.Run("frames 200");
            Assert.Equal("Hello \nMy name is friendBot.\n", talk.text);
        }
    }
}
