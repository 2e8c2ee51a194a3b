using UnityEngine;
using Xunit;
using static Game.Tests.GameTests;

namespace Game.Tests
{
    /// <summary>A round ends on the score the HUD says is needed.</summary>
    [Collection("engine")]
    public class RoundTests
    {
        [Fact]
        public void ReachingTheScoreNeededEndsACaptureTheFlagRoundAtOnceAndTheLobbyHidesTheModePanel()
        {
            using var s = Hosted();
            // Onto the capture-the-flag pad, then through the teleporter: the player joins team 1.
            s.Run("axis Mouse X -3.1", "frames 10", "axis Mouse X 0", "press Forward 135",
                "axis Mouse X 5.5", "frames 10", "axis Mouse X 0", "press Forward 170", "frames 20");
            PlugInLevel level = PlugInLevel.instance;
            Assert.True(level.isCTF && !Me.isInLobby && Me.team == 1);

            // Team 2's flag taken and brought home, as the flag and the base send it, until the score needed.
            NetPlayer_ToPIL toPIL = NetPlayerMaster.instance.npToPIL;
            for (int score = 1; score <= level.scoreNeededToEndRound; score++)
            {
                Assert.False(level.isRoundEnding);
                toPIL.CallCmdStealFlagTeam2(Me.playerArrayID);
                s.Run("frames 1");
                toPIL.CallCmdCaptureFlagTeam2(Me.playerArrayID);
                s.Run("frames 1");
                Assert.Equal(score, level.team1Score);
            }
            Assert.True(level.isRoundEnding && EndRound.instance.isRoundEnding);
            s.Run("frames 1");
            Assert.True(CanvasHUD.instance.textAnnounceEvent_EndGame_Team1Wins.gameObject.activeInHierarchy);
            Assert.Same(EndRound.instance.endRoundPlatforms[0], Me.gartetiaPlayerScoreScript.playersEndRoundPlatform);

            s.Run("frames 360");
            Assert.True(PlugInLevel.instance == null && Me.isInLobby);
            Assert.False(CanvasHUD.instance.HudSets_GameMode_CTF.activeSelf);
        }
    }
}
