using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The server's bots in a co-op round (BotsNetMast), played against as a player types it.</summary>
    [Collection("engine")]
    public class BotTests
    {
        static playerPlugInScript Bot40 => PreLoadedObjects.instance.playerGARTETIA_PIPScripts[40];

        /// <summary>From the spawn onto the Evergreen Forest co-op pad, then on through the teleporter into the level.</summary>
        static Session InACoOpRound()
        {
            Session s = GameTests.Hosted();
            s.Run("axis Mouse X 3.1", "frames 10", "axis Mouse X 0", "press Forward 135",
                "axis Mouse X -5.5", "frames 10", "axis Mouse X 0", "press Forward 170", "frames 20");
            return s;
        }

        [Fact]
        public void ACoOpRoundsBotsBleedDieToThePlayersShotsComeBackOnceAndRunAtHimOnP()
        {
            using var s = InACoOpRound();
            playerPlugInScript bot = Bot40;
            Assert.True(bot.gameObject.activeSelf && bot.isBot && !bot.isInLobby);
            Assert.Equal(2, bot.team);
            Assert.Equal("Bot40", bot.playerNameText.text);
            Assert.InRange(bot.trans.position.y, -39.5f, -38.5f);

            // He walks up to it unhurt, and punches it: his right fist swings along his right side, so he faces a little left of it.
            GameTests.WalkTo(s, bot.trans.position, 1.2f);
            Assert.True(Vector3.Distance(bot.trans.position, GameTests.Me.trans.position) < 1.5f);
            Assert.Equal(100, GameTests.Me.gartetiaPlayerHealthScript.health);
            Vector3 to = bot.trans.position - GameTests.Me.trans.position;
            GameTests.TurnTo(s, bot.trans.position - new Vector3(to.z, 0, -to.x).normalized * 0.6f);
            s.Run("press Melee 20", "frames 20");
            Assert.InRange(bot.gartetiaPlayerHealthScript.health, 1, 99);
            Assert.Same(PreLoadedObjects.instance.audioClips_playerPunchHit, GameTests.Me.gartetiaPlayerAudioScript.asAttack.clip);

            // Then he shoots it.
            GameTests.TurnTo(s, Bot40.trans.position);
            for (int i = 0; i < 5; i++) s.Run("press Fire1 1", "frames 25");
            gartetiaBulletHitBlood blood = PreLoadedObjects.instance.bulletHitBloodArray[0];
            Assert.True(blood.GetComponentInParent<playerPlugInScript>() == bot && blood.particlesBlood.isPlaying);
            Assert.True(bot.gartetiaPlayerHealthScript.isDead);
            Assert.Equal("Player Name Killed Bot40", CanvasesMaster.instance.whoKilledWhoString1);
            Assert.Equal("1", CanvasHUD.instance.killsText.text);

            // Back in the level five seconds after its death, once: it stays where it came back.
            s.Run("frames 200");
            Assert.True(bot.gartetiaPlayerHealthScript.isDead);
            for (int i = 0; i < 50 && bot.gartetiaPlayerHealthScript.isDead; i++) s.Run("frames 1");
            Vector3 back = bot.trans.position;
            s.Run("frames 5");
            Assert.Equal(100, bot.gartetiaPlayerHealthScript.health);
            Assert.InRange(back.y, -39.5f, -38.5f);
            Assert.True(Vector3.Distance(back, bot.trans.position) < 0.5f, "respawned again at " + bot.trans.position);

            // On P the bots run at him, no faster than a run (5.8 m/s), and punch him, which knocks him up: it stands by
            // him across the ground.
            float far = Vector3.Distance(bot.trans.position, GameTests.Me.trans.position);
            s.Run("press P 1", "frames 20");
            Assert.InRange(far - Vector3.Distance(bot.trans.position, GameTests.Me.trans.position), 0.5f, 2.4f);
            s.Run("frames 80");
            Vector3 him = GameTests.Me.trans.position;
            Assert.True(Vector3.Distance(bot.trans.position, new Vector3(him.x, bot.trans.position.y, him.z)) < 2f);
            Assert.False(bot.gartetiaPlayerMeleeScript.canPunchAgain);
            Assert.True(GameTests.Me.gartetiaPlayerHealthScript.health < 100);
        }

        [Fact]
        public void AGrenadeThrownAtABotHurtsItKnocksItOverAndThrowsItUp()
        {
            using var s = InACoOpRound();
            GameTests.TurnTo(s, Bot40.trans.position);
            float ground = Bot40.trans.position.y;
            s.Run("press ThrowGrenade", "frames 220");
            Assert.True(Bot40.gartetiaPlayerMoveScript.isDiving);
            Assert.True(Bot40.trans.position.y > ground + 1f, "not thrown up: " + Bot40.trans.position);
            Assert.InRange(Bot40.gartetiaPlayerHealthScript.health, 1, 99);
        }

        [Fact]
        public void ADeathmatchRoundHasNoBots()
        {
            using var s = GameTests.Hosted();
            GameTests.WalkOntoTheDeathmatchPad(s);
            s.Run("frames 150");
            Assert.True(PlugInLevel.instance.isDM);
            Assert.False(Bot40.gameObject.activeSelf);
        }
    }
}
