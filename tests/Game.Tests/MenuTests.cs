using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>The main menu's jobs, run from the start as a player types them.</summary>
    [Collection("engine")]
    public class MenuTests
    {
        static bool Active(Session s, string name) => s.Find(name).activeInHierarchy;

        [Fact]
        public void EscapeShowsAndHidesTheMenuOverlay()
        {
            using var s = new Session();
            Assert.False(Active(s, "CanvasMainMenuGM"));
            Assert.Equal("hostOpenOptions is not on the screen", s.Run("click hostOpenOptions"));

            s.Run("press Escape");
            Assert.True(Active(s, "CanvasMainMenuGM"));
            Assert.True(Cursor.visible);
            s.Run("click hostOpenOptions");
            Assert.True(Active(s, "hostLAN") && Active(s, "hostOnline"));

            s.Run("press Escape");
            Assert.False(Active(s, "CanvasMainMenuGM"));
            Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        }

        [Fact]
        public void InfoPanelsShowOneAtATimeAndTheChangesPopUpCloses()
        {
            using var s = new Session();
            s.Run("press Escape", "click projectInfoButton");
            Assert.True(Active(s, "projectInfoGM"));
            s.Run("click changeLogButton");
            Assert.True(Active(s, "changeLogGM"));
            Assert.False(Active(s, "projectInfoGM"));
            s.Run("click changeLogButton");
            Assert.False(Active(s, "changeLogGM"));

            Assert.True(Active(s, "popUpChangesGM"));
            s.Run("click buttonPopUpChangesOK");
            Assert.False(Active(s, "popUpChangesGM"));
        }

        [Fact]
        public void LinkButtonPrintsItsAddress()
        {
            using var s = new Session();
            s.Run("press Escape", "click buttonSM_YouTube");
            Assert.True(s.Logged("OpenURL: https://www.youtube.com/playlist?list="));
        }

        [Fact]
        public async Task MessageToTheDeveloperReachesTheMailServer()
        {
            using var s = new Session();
            TcpListener smtp = new TcpListener(IPAddress.Loopback, 0);
            smtp.Start();
            Task<string> received = Task.Run(() => ReceiveOneMail(smtp));
            s.Find<EmailTextComments>("EmailTextComments").smtpPort = ((IPEndPoint)smtp.LocalEndpoint).Port;

            s.Run("press Escape", "click suggestionsButton", "type sendMeMessageInputField Great game", "type sendMeMessageNameInputField Ann");
            s.Run("click sendMeMessageButton");

            string mail = await received.WaitAsync(TimeSpan.FromSeconds(20));
            Assert.Contains("Great game", mail);
            Assert.Contains("Name: Ann", mail);
            Assert.StartsWith("Sent!", s.Find<Text>("typedMessageText").text);
            smtp.Stop();
        }

        /// <summary>A mail server of the plainest kind: it answers one client and returns the message it was given.</summary>
        static string ReceiveOneMail(TcpListener listener)
        {
            using TcpClient client = listener.AcceptTcpClient();
            using NetworkStream stream = client.GetStream();
            StreamReader reader = new StreamReader(stream, Encoding.ASCII);
            StreamWriter writer = new StreamWriter(stream, Encoding.ASCII) { AutoFlush = true, NewLine = "\r\n" };
            StringBuilder data = new StringBuilder();
            writer.WriteLine("220 localhost");
            bool inData = false;
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                if (inData)
                {
                    if (line == ".") { inData = false; writer.WriteLine("250 queued"); }
                    else data.AppendLine(line);
                }
                else if (line.StartsWith("DATA")) { inData = true; writer.WriteLine("354 go on"); }
                else if (line.StartsWith("QUIT")) { writer.WriteLine("221 bye"); break; }
                else writer.WriteLine("250 ok");
            }
            return data.ToString();
        }

        [Fact]
        public void SupporterOptionsAreRefusedWithoutTheSupporterEdition()
        {
            using var s = new Session();
            s.Run("press Escape");
            Assert.False(CanvasMainMenu.instance.isSup || CanvasMainMenu.instance.isSupInfered);
            Assert.Equal("supporterOpenOptionsButton is not on the screen", s.Run("click supporterOpenOptionsButton"));
            Assert.True(Active(s, "buttonGetSupporterEdition"));
            Assert.False(Active(s, "custCharacterSUPSet"));

            // In a game the escape menu opens the supporter panel, but its features stay refused.
            s.Run("click hostOpenOptions", "click hostLAN", "frames 100", "press Escape");
            Assert.True(Active(s, "supporterOptionsCanvasGM"));
            s.Run("click testFeature1");
            Assert.True(s.Logged("Error - Supporter Edition Only Feature"));
            Assert.False(Active(s, "supporterOptionsCanvasGM"));
            Assert.DoesNotContain(PreLoadedObjects.instance.vehicleJeepArray, jeep => jeep.gameObject.activeSelf);
        }

        [Fact]
        public void OptionsAreSavedAndRestoredOnTheNextStart()
        {
            using var s = new Session();
            s.Run("press Escape", "click hostOpenOptions", "click hostLAN", "frames 100", "press Escape");
            s.Run("slide mouseSensitivitySlider 2.5", "slide audioSlider 0.3", "toggle toggleBloodFX off", "toggle toggleToolTip off",
                "type changeNameInputField Alice");
            Assert.Equal(2.5f, NetPlayerMaster.instance.npMoveScript.mouseSensitivity);
            Assert.Equal("Alice", NetPlayerMaster.instance.PIPScript.playerName);

            s.Start();
            CanvasOptions options = CanvasOptions.instance;
            Assert.Equal(2.5f, options.mouseSensitivitySlider.value);
            Assert.Equal("Player Mouse Sensitivity 2.5", options.mouseSensitivityText.text);
            Assert.Equal(0.3f, options.audioSlider.value);
            Assert.Equal(0.3f, AudioListener.volume);
            Assert.False(options.toggleBloodFX.isOn);
            Assert.Equal(0, options.isToolTip);
            Assert.Equal("Alice", options.changeNameInputField.text);
            Assert.Equal("Alice", s.Find<playerPlugInScript>("menuCharacterPip").playerName);
        }

        [Fact]
        public void DedicatedServerStartsHostingAfterThreeSeconds()
        {
            using Process host = Host.Start("-isDedicatedServer");
            host.StandardInput.WriteLine("frames 100");
            host.StandardInput.WriteLine("look");
            host.StandardInput.WriteLine("frames 60");
            host.StandardInput.WriteLine("look");
            host.StandardInput.WriteLine("quit");
            string said = host.StandardOutput.ReadToEnd();
            Assert.True(host.WaitForExit(60000));
            int atTwoSeconds = said.IndexOf("time 2.0"), atThreeSeconds = said.IndexOf("time 3.2");
            Assert.True(atTwoSeconds > 0 && atThreeSeconds > atTwoSeconds, said);
            Assert.DoesNotContain("Version 0.14b", said.Substring(0, atThreeSeconds));
            Assert.Contains("text versionText: \"Version 0.14b\"", said.Substring(atThreeSeconds));
            Assert.DoesNotContain("Exception", said);
        }

        [Fact]
        public void JoinByIpWithNothingListeningFallsBackToTheMenuAndTriesToReconnectOnce()
        {
            using var s = new Session();
            s.Run("press Escape", "type joinByIpInput 127.0.0.1");
            Assert.Equal("127.0.0.1", UnityEngine.Networking.NetworkManager.singleton.networkAddress);
            Assert.True(UnityEngine.Networking.NetworkClient.active);

            s.Run("frames 120");
            Assert.True(s.Logged("could not reach the server"), string.Join("\n", s.Log));
            Assert.Equal("MainMenu", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
            Assert.True(Active(s, "autoReconnectGM"));

            s.Run("frames 120");
            Assert.False(UnityEngine.Networking.NetworkClient.active);
            s.Run("click autoReconnectReturnToMenuButton");
            Assert.False(Active(s, "autoReconnectGM"));
            Assert.Equal("", CanvasMainMenu.instance.autoReconnectIfDroppedString);
        }

        [Fact]
        public void MenuCharacterPicksAHatByWalkingOntoIt()
        {
            using var s = new Session();
            s.Run("press Strafe Left 16", "frames 20");
            GartetiaPlayerMeshes meshes = s.Find<GartetiaPlayerMeshes>("menuCharacterPip");
            Assert.Equal(1, meshes.selectedHatID);
            Assert.True(meshes.hatUSHelmet.activeSelf);
            Assert.Equal(1, PlayerPrefs.GetInt("hat"));

            s.Start();
            Assert.True(s.Find<GartetiaPlayerMeshes>("menuCharacterPip").hatUSHelmet.activeSelf);
        }

        [Fact]
        public void ExitButtonEndsTheProcessAndKeepsTheSettings()
        {
            using Process host = Host.Start();
            host.StandardInput.WriteLine("press Escape");
            host.StandardInput.WriteLine("type joinByIpInput 127.0.0.1");
            host.StandardInput.WriteLine("click exitButton");
            host.StandardInput.WriteLine("look");
            Assert.True(host.WaitForExit(60000), "the player is still running");
            Assert.NotEqual(0, host.ExitCode);
            Assert.DoesNotContain("button hostOpenOptions", host.StandardOutput.ReadToEnd());
            string prefs = Path.Combine(host.StartInfo.Environment["GAME_DATA_DIR"], "PlayerPrefs.json");
            Assert.True(File.Exists(prefs) && File.ReadAllText(prefs).Contains("\"JoinByIpIP\":{\"string\":\"127.0.0.1\"}"));
        }

        [Fact]
        public void BackFromAGameTheFirstEscapeOpensTheMenu()
        {
            using var s = new Session();
            s.Run("press Escape", "click hostOpenOptions", "click hostLAN", "frames 50", "press Escape", "click exitToMenuButton", "frames 5");
            s.Run("press Escape");
            Assert.True(Active(s, "CanvasMainMenuGM"));
        }

        [Fact]
        public void BackFromAUserHostedGameItsListingServerCloses()
        {
            // The legacy server set up for the listing closes with the game, so the next user hosted game can start one.
            using var s = new Session();
            s.Run("press Escape", "click hostOpenOptions", "click hostOnline", "type hostCustUserServerName_InputField Night",
                "click hostCustUserServer_Button", "frames 50");
            Assert.True(Network.isServer);
            s.Run("press Escape", "click exitToMenuButton", "frames 5");
            Assert.False(Network.isServer);
        }

        [Fact]
        public void BackFromAGameTheMenuHearsALanHostAgainAndItsPadJoinsIt()
        {
            // The menu listens for a second, hosts, and comes back: its listener goes and a new one takes the port.
            using Process menu = GameTests.Player("unshare", "-n", "sh", "-c", GameTests.OwnLoopback + "dotnet \"$0\"", GameTests.Dll);
            GameTests.Type(menu, "frames 60");
            GameTests.Type(menu, "press Escape", "click hostOpenOptions", "click hostLAN", "frames 50");
            GameTests.Type(menu, "press Escape", "click exitToMenuButton", "frames 60");
            using Process host = GameTests.Player("nsenter", "-t", menu.Id.ToString(), "-n", "dotnet", GameTests.Dll);
            GameTests.Type(host, "press Escape", "click hostOpenOptions", "click hostLAN", "frames 150");

            // Back to the row of join pads, then right along it onto the LAN pad.
            foreach (string c in new[] { "frames 60", "look joinAutoFoundLanGameButton", "press Backwards 26", "frames 10",
                "press Strafe Right 26", "frames 150", "quit" }) menu.StandardInput.WriteLine(c);
            string shown = menu.StandardOutput.ReadToEnd();
            host.StandardInput.WriteLine("quit");
            Assert.True(menu.WaitForExit(60000) && host.WaitForExit(60000), "a player is still running");
            Assert.Contains("Join LAN Game \n IP: 127.0.0.1", shown);
            Assert.Contains("could not reach the server", shown);
            Assert.DoesNotContain("SocketException", shown);
        }

        [Fact]
        public void AHostThatListenedInTheMenuAnnouncesItsGameToTheLanGroup()
        {
            // Its listener holds the announcement port, so no menu beside it can listen: a raw socket, once up, tells
            // where the first UDP packet goes.
            using Process sniffer = GameTests.Player("unshare", "-n", "sh", "-c", GameTests.OwnLoopback + "python3 -c \"$0\"",
                "import socket as s; r = s.socket(s.AF_INET, s.SOCK_RAW, s.IPPROTO_UDP); r.settimeout(60); print('up', flush=True); print(s.inet_ntoa(r.recv(99)[16:20]))");
            Assert.Equal("up", sniffer.StandardOutput.ReadLine());
            using Process host = GameTests.Player("nsenter", "-t", sniffer.Id.ToString(), "-n", "dotnet", GameTests.Dll);
            GameTests.Type(host, "frames 60");
            GameTests.Type(host, "press Escape", "click hostOpenOptions", "click hostLAN", "frames 60");
            Assert.Equal("224.0.0.224", sniffer.StandardOutput.ReadLine());
            host.StandardInput.WriteLine("quit");
            Assert.True(host.WaitForExit(60000));
        }

        [Fact]
        public void TheMessageBoxOffersToSendOnceAMessageIsTyped()
        {
            using var s = new Session();
            s.Run("press Escape", "click suggestionsButton");
            Assert.Equal("sendMeMessageButton is not on the screen", s.Run("click sendMeMessageButton"));
            Assert.False(Active(s, "sendMeMessageNameInputField") || Active(s, "sendMeMessageEmailInputField"));
            s.Run("type sendMeMessageInputField Hi");
            Assert.True(Active(s, "sendMeMessageButton"));
        }

        [Fact]
        public void MenuCharacterOpensTheDiscordLinkByWalkingOntoItsPad()
        {
            using var s = new Session();
            // Back to the row of join pads, then left along it onto the Discord pad at its end.
            s.Run("press Backwards 22", "frames 10", "press Strafe Left 62", "frames 30");
            Assert.True(s.Logged("OpenURL: https://discord.gg/"));
        }

        [Fact]
        public void BuyButtonsPrintTheirAddresses()
        {
            using var s = new Session();
            s.Run("press Escape", "click buttonSM_BuySupEdition", "click buttonSM_BuyFullGame");
            Assert.True(s.Logged("OpenURL: http://www.game-studio.example/about.html"));
            Assert.True(s.Logged("OpenURL: http://sites.fastspring.com/"));
        }

        [Fact]
        public void TheMenuListsTheServersThatOtherPlayersRegistered()
        {
            string listings = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("GAME_LISTINGS_DIR", listings);
            try
            {
                using Process dedicated = Host.Start("-isDedicatedServer"), user = Host.Start();
                GameTests.Type(dedicated, "frames 200");
                GameTests.Type(user, "press Escape", "click hostOpenOptions", "click hostOnline", "type hostCustUserServerName_InputField Friday Night Frag",
                    "click hostCustUserServer_Button", "frames 5");
                using var s = new Session();
                s.Run("press Escape", "frames 150");
                Assert.True(Active(s, "joinPublicDedServerButton"));
                Assert.Equal("Join Users Online Game: Friday Night Frag", s.Find<MenuJoinServerTrigger>("joinTriggerCust0").textJoinServer.text);

                // A player of another version is offered the update in place of the join.
                CanvasMainMenu.instance.currentVersionString = "0.15b";
                s.Run("frames 150");
                Assert.True(Active(s, "updateButton") && !Active(s, "joinPublicDedServerButton"));

                // Once the hosts have stopped, a player who starts finds neither.
                dedicated.StandardInput.WriteLine("quit");
                user.StandardInput.WriteLine("quit");
                Assert.True(dedicated.WaitForExit(60000) && user.WaitForExit(60000));
                s.Start();
                s.Run("press Escape", "frames 150");
                Assert.False(Active(s, "joinPublicDedServerButton"));
                Assert.NotEqual("Join Users Online Game: Friday Night Frag", s.Find<MenuJoinServerTrigger>("joinTriggerCust0").textJoinServer.text);
            }
            finally
            {
                Environment.SetEnvironmentVariable("GAME_LISTINGS_DIR", null);
                if (Directory.Exists(listings)) Directory.Delete(listings, true);
            }
        }
    }

    /// <summary>The headless player as its own process, for what ends or outlives a process.</summary>
    static class Host
    {
        public static Process Start(string args = "")
        {
            string dir = Path.GetDirectoryName(typeof(HeadlessPlayer.Program).Assembly.Location);
            ProcessStartInfo start = new ProcessStartInfo("dotnet", "\"" + Path.Combine(dir, "host.dll") + "\" " + args)
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                UseShellExecute = false,
            };
            start.Environment["GAME_DATA_DIR"] = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
            return Process.Start(start);
        }
    }
}
