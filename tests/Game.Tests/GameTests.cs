using System.Diagnostics;
using System.IO;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Hosting a LAN game and playing in it, run from the start as a player types it. A held movement button walks the
    /// player at about 3.3 m/s; he stops within a step when it is let go.
    /// </summary>
    [Collection("engine")]
    public class GameTests
    {
        /// <summary>The menu's host button; the local player joins within a second of the lobby loading.</summary>
        internal static Session Hosted()
        {
            Session s = new Session();
            s.Run("press Escape", "click hostOpenOptions", "click hostLAN", "frames 50");
            return s;
        }

        internal static playerPlugInScript Me => NetPlayerMaster.instance.PIPScript;

        /// <summary>From the spawn, seven metres forward stop the player on the Evergreen Forest deathmatch pad.</summary>
        internal static void WalkOntoTheDeathmatchPad(Session s) => s.Run("press Forward 110", "frames 10");

        /// <summary>From the pad, the player walks on over the stage's centre, into the level's teleporter.</summary>
        internal static void WalkIntoTheTeleporter(Session s) => s.Run("press Forward 140", "frames 20");

        /// <summary>Turns the player to face a point: Mouse X turns him by its value in degrees a frame.</summary>
        internal static void TurnTo(Session s, Vector3 target)
        {
            Vector3 d = target - Me.trans.position;
            float turn = ((float)(System.Math.Atan2(d.x, d.z) * 180 / System.Math.PI) - Me.trans.eulerAngles.y + 540) % 360 - 180;
            s.Run("axis Mouse X " + (turn / 10).ToString(System.Globalization.CultureInfo.InvariantCulture), "frames 10", "axis Mouse X 0");
        }

        /// <summary>Turns the player to a point and walks him up to it, until he is within the given distance of it.</summary>
        internal static void WalkTo(Session s, Vector3 target, float within)
        {
            TurnTo(s, target);
            // Presses far enough apart not to be a double tap, which dives.
            for (int i = 0; i < 150 && Vector3.Distance(new Vector3(target.x, Me.trans.position.y, target.z), Me.trans.position) > within; i++) s.Run("press Forward 10", "frames 10");
            s.Run("frames 10");
        }

        /// <summary>What a network behaviour keeps of the value it last sent to the other players.</summary>
        internal static Vector3 Sent(NetworkBehaviour sender, string field) =>
            (Vector3)sender.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(sender);

        [Fact]
        public void HostingFromTheMenuJoinsTheLocalPlayerToAPooledCharacter()
        {
            using var s = new Session();
            s.Run("press Escape", "click hostOpenOptions", "click hostLAN");
            Assert.Equal("Lobby", SceneManager.GetActiveScene().name);
            Assert.True(NetworkServer.active && NetworkClient.active);
            Assert.True(NetPlayerMaster.instance == null);

            s.Run("frames 50");
            NetPlayerMaster player = NetPlayerMaster.instance;
            Assert.True(player.isLocalPlayer);
            playerPlugInScript pip = player.PIPScript;
            Assert.Same(PreLoadedObjects.instance.playerGARTETIA_PIPScripts[0], pip);
            Assert.Same(player, pip.playerWhoIsControllingMeMasterScript);
            Assert.True(pip.gameObject.activeSelf && pip.isLocalPlayer && pip.isInLobby && !pip.isBot);
            Assert.Equal(11, pip.gartetiaPlayerHealthScript.gartetiaHitboxHead.gameObject.layer);
            Assert.Equal(1, NetworkSceneMaster.instance.numOfPlayers);
            Assert.True(CanvasHUD.instance.canvasGM.activeSelf);
            // Standing on the lobby's spawn pad.
            Assert.InRange(pip.trans.position.y, 0.8f, 1.1f);
            Assert.InRange(pip.trans.position.z, -17.5f, -14.5f);
        }

        [Fact]
        public void MovementButtonsWalkJumpGrabALedgeAndDiveWithThePlayerUpright()
        {
            using var s = Hosted();
            Transform me = Me.trans;
            gartetiaPlayerMove move = Me.gartetiaPlayerMoveScript;
            float ground = me.position.y;
            s.Run("press Jump", "frames 10");
            Assert.True(me.position.y > ground + 0.2f, "no jump: " + me.position);
            s.Run("frames 100");
            Assert.InRange(me.position.y, ground - 0.1f, ground + 0.1f);
            // The landing thuds on the impact source, not on the footsteps' one.
            GartetiaPlayerAudio audio = Me.gartetiaPlayerAudioScript;
            Assert.Same(PreLoadedObjects.instance.audioClips_playerImpact, audio.asImpact.clip);
            Assert.NotSame(PreLoadedObjects.instance.audioClips_playerImpact, audio.asMovement.clip);

            // A tap walks a short step; a held button walks at about the walk cap (3.3 × 1.1 m/s); he stays upright.
            Vector3 before = me.position;
            s.Run("press Forward 1", "frames 50");
            Assert.InRange(me.position.z - before.z, 0.05f, 0.5f);
            before = me.position;
            s.Run("press Forward 50");
            Assert.InRange((me.position.z - before.z) / 1.02f, 2.5f, 4.5f);
            Assert.False(move.isDiving);
            Assert.DoesNotContain("knocked over", CanvasToolTip.instance.text.text);

            // Turned to the right, he walks up to the lobby's block, and a jump at its edge grabs it.
            s.Run("axis Mouse X 9", "frames 10", "axis Mouse X 0", "press Forward 250", "press Jump+Forward 30");
            Assert.True(move.isGrabbingLedge);
            s.Run("press Backwards 1", "frames 50");
            Assert.False(move.isGrabbingLedge);

            // A double tap of a strafe button on the ground dives to that side.
            before = me.position;
            s.Run("press Strafe Left 1", "frames 3", "press Strafe Left 1", "frames 40");
            Assert.True(move.isDiving);
            Assert.True(me.position.z > before.z + 2f, "no dive: " + me.position);
            // The others are sent his turn and tilt as he dives.
            Assert.InRange(Quaternion.Angle(me.localRotation, Quaternion.Euler(Sent(NetPlayerMaster.instance.npMoveScript, "lastNetLocalRotEAngles"))), 0f, 5f);
        }

        [Fact]
        public void ADiveThrowsOffAPlayerStandingOnHisHead()
        {
            using var s = Hosted();
            // Another player stands on his head: the server stacks them as that player's client asks.
            NetPlayerMaster other = Object.Instantiate(NetworkManager.singleton.playerPrefab).GetComponent<NetPlayerMaster>();
            other.ConnectThisToPlayerObject(1, false);
            other.npMoveScript.CmdStackPlayer(Me.playerArrayID);
            s.Run("frames 5");
            Assert.Same(Me, other.PIPScript.gartetiaPlayerMoveScript.stackPIPBottom);
            // His dive throws the other off at once, and leaves him unhurt (a body kept pinned to his would hit him).
            s.Run("press Strafe Left 1", "frames 3", "press Strafe Left 1");
            Assert.True(Me.gartetiaPlayerMoveScript.isDiving);
            Assert.True(Me.gartetiaPlayerMoveScript.stackPIPTop == null && other.PIPScript.gartetiaPlayerMoveScript.stackPIPBottom == null);
            s.Run("frames 5");
            Assert.Equal(100, Me.gartetiaPlayerHealthScript.health);
        }

        [Fact]
        public void TheCameraFollowsBehindThePlayerPitchesWithTheMouseAndChangesView()
        {
            using var s = Hosted();
            Transform cam = PreLoadedObjects.instance.sceneMainCam.transform, me = Me.trans;
            GartetiaCam view = Me.gartetiaPlayerCamScript;
            Assert.InRange(Vector3.Dot(me.position - cam.position, me.forward), 2.5f, 3.5f);
            Assert.True(cam.position.y > me.position.y + 0.5f && Vector3.Dot(cam.forward, me.forward) > 0.99f);

            s.Run("axis Mouse Y 10", "frames 2", "axis Mouse Y 0", "frames 30");
            Assert.InRange(cam.forward.y, 0.3f, 0.4f);

            s.Run("press ChangeView", "frames 30");
            Assert.True(view.isFirstPerson);
            Assert.True(Vector3.Distance(cam.position, view.firstPersonCamTrans1.position) < 0.01f);
            // Chatting shows him from behind; the sent message brings back the saved first-person view.
            s.Run("press ChatSpeechBubble", "frames 5", "type SpeechBubbleInputField hi", "frames 30");
            Assert.True(Vector3.Distance(cam.position, view.firstPersonCamTrans1.position) < 0.01f);
            s.Run("press ChangeView", "frames 30");
            Assert.True(view.isThirdPerson && Vector3.Dot(me.position - cam.position, me.forward) > 2f);
        }

        [Fact]
        public void ASpeechBubbleBegunWithinTenSecondsOfTheLastMessageStaysOpenWhileTyped()
        {
            using var s = Hosted();
            GartetiaPlayerChatBubble chat = Me.gartetiaPlayerChatBubbleScript;
            s.Run("press ChatSpeechBubble", "frames 5", "type SpeechBubbleInputField hello", "frames 200");
            Assert.Equal("hello", chat.SpeechBubbleText.text);
            // Nine seconds into the new one, past the last message's ten.
            s.Run("press ChatSpeechBubble", "frames 450");
            Assert.Equal("typed into SpeechBubbleInputField", s.Run("type SpeechBubbleInputField again"));
            Assert.False(chat.isTyping || CanvasesMaster.instance.isDisablingCharacterInput);
            Assert.True(chat.SpeechBubbleTrans.gameObject.activeSelf);
            Assert.Equal("again", chat.SpeechBubbleText.text);
        }

        [Fact]
        public void TheMainMenuHearsAHostedLanGameAndOffersToJoinIt()
        {
            // Two players, in a network namespace of their own: one process cannot both sit in the menu and host, and
            // this test process may hold the announcement port (a menu's listener is closed only when the menu joins a
            // game or comes back from one).
            using Process menu = Player("unshare", "-n", "sh", "-c", OwnLoopback + "dotnet \"$0\"", Dll);
            // The menu's listener joins 224.0.0.224:5100 one second after the start.
            Type(menu, "frames 60");
            using Process host = Player("nsenter", "-t", menu.Id.ToString(), "-n", "dotnet", Dll);
            Type(host, "press Escape", "click hostOpenOptions", "click hostLAN", "frames 150");

            menu.StandardInput.WriteLine("press Escape");
            menu.StandardInput.WriteLine("frames 60");
            menu.StandardInput.WriteLine("look joinAutoFoundLanGameButton");
            menu.StandardInput.WriteLine("quit");
            string shown = menu.StandardOutput.ReadToEnd();
            host.StandardInput.WriteLine("quit");
            Assert.True(menu.WaitForExit(60000) && host.WaitForExit(60000), "a player is still running");
            Assert.Contains("joinAutoFoundLanGameButton (active)", shown);
            Assert.Contains("Join LAN Game \n IP: 127.0.0.1", shown);
        }

        internal static readonly string Dll = Path.Combine(Path.GetDirectoryName(typeof(HeadlessPlayer.Program).Assembly.Location), "host.dll");

        /// <summary>Starts a network namespace that has only loopback, as the README's test command does, then execs.</summary>
        internal const string OwnLoopback = "ip link set lo up; ip link set lo multicast on; ip route add 224.0.0.0/4 dev lo src 127.0.0.1; exec ";

        internal static Process Player(string program, params string[] args)
        {
            ProcessStartInfo start = new ProcessStartInfo(program) { RedirectStandardInput = true, RedirectStandardOutput = true, UseShellExecute = false };
            foreach (string a in args) start.ArgumentList.Add(a);
            start.Environment["GAME_DATA_DIR"] = Path.Combine(Path.GetTempPath(), "game-tests-" + System.Guid.NewGuid().ToString("N"));
            return Process.Start(start);
        }

        /// <summary>Types the commands, the last of them "frames N", and waits until the player has run those frames.</summary>
        internal static void Type(Process player, params string[] commands)
        {
            foreach (string c in commands) player.StandardInput.WriteLine(c);
            string line;
            while ((line = player.StandardOutput.ReadLine()) != null && !line.StartsWith("time ")) { }
        }

        [Fact]
        public void ALobbyPadLoadsItsLevelAndTheRoundStarts()
        {
            using var s = Hosted();
            WalkOntoTheDeathmatchPad(s);
            Assert.Equal(4, LobbyPIL.instance.loadedLevelID);
            PlugInLevel level = PlugInLevel.instance;
            Assert.Equal("Evergreen Forest", level.levelName);
            Assert.True(level.isDM && !level.isTeamDM && !level.isCTF);
            Assert.Same(level, NetworkSceneMaster.instance.PIL_Script);
            Assert.False(s.Find("padEvergreenForestDM").activeSelf);
            Assert.True(Me.isInLobby);

            Assert.True(CanvasHUD.instance.HudSets_GameMode_DM.activeInHierarchy);
            Assert.True(CanvasHUD.instance.textAnnounceEvent_startDM.gameObject.activeInHierarchy);
            Assert.Equal("5", CanvasHUD.instance.textGameMode_DM_ScoreNeededToWin.text);
            int left = int.Parse(CanvasHUD.instance.textGameMode_DM_RoundTime.text);
            Assert.InRange(left, 410, 420);
            s.Run("frames 100");
            Assert.Equal(left - 2, int.Parse(CanvasHUD.instance.textGameMode_DM_RoundTime.text));
        }

        [Fact]
        public void TheTeleporterTakesALobbyPlayerIntoTheRunningLevel()
        {
            using var s = Hosted();
            WalkOntoTheDeathmatchPad(s);
            WalkIntoTheTeleporter(s);
            playerPlugInScript me = Me;
            Assert.False(me.isInLobby);
            Assert.Equal(0, me.team);
            Assert.InRange(me.trans.position.y, -39.5f, -38.5f);
            Assert.False(s.Find("teleportPlayerFromLobby").activeSelf);
            Assert.False(s.Find<Camera>("portalCamera").enabled);
        }

        [Fact]
        public void TheRoundEndsOnTimeAndPlayReturnsToTheLobby()
        {
            using var s = Hosted();
            WalkOntoTheDeathmatchPad(s);
            WalkIntoTheTeleporter(s);
            s.Run("frames " + (int)(PlugInLevel.instance.roundTimeLeft / 0.02f + 50));
            Assert.True(EndRound.instance.isRoundEnding && PlugInLevel.instance.isRoundOver);
            Assert.True(CanvasHUD.instance.textAnnounceEvent_roundEnded.gameObject.activeInHierarchy);
            Assert.Same(EndRound.instance.endRoundPlatforms[0], Me.gartetiaPlayerScoreScript.playersEndRoundPlatform);
            Assert.InRange(Vector3.Distance(EndRound.instance.endRoundPlatforms[0].position, Me.trans.position), 0.5f, 1.1f);

            s.Run("frames 360");
            Assert.True(PlugInLevel.instance == null);
            Assert.Equal(0, LobbyPIL.instance.loadedLevelID);
            Assert.False(EndRound.instance.isRoundEnding);
            Assert.True(Me.isInLobby);
            s.Run("frames 300");
            Assert.True(s.Find("padEvergreenForestDM").activeSelf);
            Assert.False(Me.gartetiaPlayerHealthScript.isDead);
            Assert.InRange(Me.trans.position.z, -17.5f, -14.5f);
        }

        [Fact]
        public void TheEscapeMenuReturnsToTheMainMenuWhereTheGameCanBeHostedAgain()
        {
            using var s = Hosted();
            s.Run("press Escape", "click exitToMenuButton", "frames 5");
            Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
            Assert.False(NetworkServer.active || NetworkClient.active);
            Assert.True(NetPlayerMaster.instance == null && LobbyPIL.instance == null);

            // The menu character walks onto the host pad.
            s.Run("press Forward 25", "frames 50");
            Assert.Equal("Lobby", SceneManager.GetActiveScene().name);
            Assert.True(Me.gameObject.activeSelf && Me.isInLobby);
        }

        [Fact]
        public void WalkingOffTheLobbyWithNoLevelRunningPutsThePlayerBackAtTheSpawn()
        {
            using var s = Hosted();
            s.Run("press Backwards 90", "frames 150");
            Assert.True(Me.gameObject.activeSelf && Me.isInLobby);
            Assert.InRange(Me.trans.position.y, 0.8f, 1.1f);
            Assert.InRange(Me.trans.position.z, -17.5f, -14.5f);
        }

        [Fact]
        public void WalkingOffTheLobbyIntoAGoldRushRoundJoinsTeamOneWhoScoresAPieceTakenFromTheOtherPile()
        {
            using var s = Hosted();
            s.Run("press Strafe Left 300", "frames 150");
            Assert.True(PlugInLevel.instance.isGoldRush);
            Assert.False(Me.isInLobby);
            Assert.Equal(1, Me.team);
            Assert.True(PlugInLevel.instance.goldRushPile1.gameObject.activeInHierarchy);
            Assert.True(PlugInLevel.instance.goldRushPile2.gameObject.activeInHierarchy);
            Assert.Equal("24", CanvasHUD.instance.textGameMode_GoldRush_ScoreNeededToWin.text);

            // Looking a little up at team 2's gold, past his own belt grenades, Use takes a piece; his own pile gives none.
            s.Run("frames 300");
            WalkTo(s, PlugInLevel.instance.goldRushPile2.transform.position, 1.5f);
            s.Run("axis Mouse Y 3", "frames 5", "axis Mouse Y 0", "press Use", "frames 5");
            Assert.Equal("11", CanvasHUD.instance.textGameMode_GoldRush_team2Score.text);
            // Across the level, 70 m, a walk longer than WalkTo's 150 steps, then on into the pile.
            TurnTo(s, PlugInLevel.instance.goldRushPile1.transform.position);
            s.Run("press Forward 1000");
            WalkTo(s, PlugInLevel.instance.goldRushPile1.transform.position, 1.5f);
            s.Run("press Forward 20", "frames 10", "press Use", "frames 5");
            Assert.Equal("13", CanvasHUD.instance.textGameMode_GoldRush_team1Score.text);
            Assert.Equal("11", CanvasHUD.instance.textGameMode_GoldRush_team2Score.text);

            // Another player's client takes a piece by pile 2 and he dies, then again four metres on: the piece that fell
            // first stays where it fell.
            NetPlayerMaster other = Object.Instantiate(NetworkManager.singleton.playerPrefab).GetComponent<NetPlayerMaster>();
            other.ConnectThisToPlayerObject(1, false);
            GoldRushGold[] dropped = PlugInLevel.instance.goldRushDropGoldArray;
            for (int x = 2; x <= 6; x += 4)
            {
                other.npMoveScript.netWorldPos = PlugInLevel.instance.goldRushPile2.transform.position + new Vector3(x, 1, 0);
                s.Run("frames 30");
                other.npInventoryScript.CmdPickupGoldRushGoldPiece(1, 2, System.Array.FindIndex(PlugInLevel.instance.goldRushPile2.goldScriptArray, g => g.gameObject.activeSelf));
                other.npInventoryScript.CmdDropAllPlayersItems();
                s.Run("frames 5");
            }
            Assert.Equal(2, System.Array.FindAll(dropped, g => g.gameObject.activeSelf).Length);
            Assert.InRange(dropped[0].transform.position.x - PlugInLevel.instance.goldRushPile2.transform.position.x, 0.5f, 3.5f);
        }
    }
}
