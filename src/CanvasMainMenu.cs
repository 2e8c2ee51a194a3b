/*
 * Runs the main menu canvas. Awake hooks the buttons and input fields to their handlers, hides the
 * optional panels, reads the command line to decide whether to host a dedicated server, and starts
 * a repeating refresh of the server list. Hosting and joining go through the
 * NetManagerPlayerSelector singleton: a join sets its networkAddress and networkPort and calls
 * StartClient. Most joins also record that address and port, so AutoReConnectToLastJoinedServer
 * can retry them and OnReturnToMenu can clear them. Hosts also start a legacy Network server and
 * register it with the master server, and RefreshServersList turns that host list into join
 * triggers and buttons.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public partial class CanvasMainMenu : MonoBehaviour
{
    /// <summary>
    /// When this or isSupInfered is true at Awake, the supporter options button is shown and the
    /// email-list and get-supporter buttons are hidden; OnupdateButton also reads it to pick which
    /// download to open.
    /// </summary>
    public bool isSup = false;
    /// <summary>
    /// Only the first instance to wake sets this; any later one leaves the reference unchanged.
    /// </summary>
    public static CanvasMainMenu instance;
    /// <summary>
    /// Shown in versionText and registered as the master-server comment of every server hosted
    /// here. A server's comment is compared with it before joining, so a server of another version
    /// is refused or offered as an update.
    /// </summary>
    public string currentVersionString = "0.14b";
    public GameObject CanvasMainMenuGM;
    public Button hostOpenOptions, hostLAN, hostOnline;
    public Button joinByIP;
    public InputField joinByIpInput;
    public Button exitButton;
    public Button supporterOpenOptionsButton;

    //Supporter Options

    public GameObject suppporterOptionsSet;
    public Toggle supHatToggle;
    public InputField sendMeMessageInputField;
    public InputField sendMeMessageNameInputField;
    public InputField sendMeMessageEmailInputField;
    public Text sendMeMessageText;
    public Button sendMeMessageButton;
    public Text typedMessageText;
    public Button buttonSM_FB, buttonSM_Home, buttonSM_Steam, buttonSM_YouTube;
    public Button buttonSM_BuySupEdition, buttonSM_BuyFullGame;
    public GameObject popUpChangesGM;
    public Button buttonPopUpChangesOK;

    public Button joinAutoFoundLanGameButton;
    public Button joinPublicDedServerButton;
    /// <summary>
    /// Set by RefreshServersList when it finds a public server of the same version; stays empty
    /// until then.
    /// </summary>
    private string pubDedServerIP = string.Empty;
    public Button joinDiscordServerButton;
    public Button updateButton;
    public Button joinMatchMakerServerButton;

    //Misc
    public Text versionText;
    /// <summary>
    /// Master-server game type under which both public dedicated servers and user-hosted servers
    /// register and are listed.
    /// </summary>
    private string masterServerListMyDedicatedGameTypeString = "plaToonDedServer";
    /// <summary>
    /// Separate game type used only by the F9 test keys, so test servers never show up in
    /// RefreshServersList.
    /// </summary>
    private string TESTmasterServerListMyDedicatedGameTypeString = "TESTplaToonDedServer";
    /// <summary>
    /// Port of the legacy Network server started next to each host so that it can be registered;
    /// players connect on hostPort.
    /// </summary>
    public int masterServerHostPort = 8888;
    public int hostPort = 7777;

    public Button changeLogButton, projectInfoButton, suggestionsButton;
    public GameObject changeLogGM, projectInfoGM, suggestionsGM;

    public Button buttonJoinEmailList, buttonGetSupporterEdition, buttonCloseSupOptionsSet;

    public bool isDedicatedServer = false;
    /// <summary>
    /// Address of the last server joined; empty means AutoReConnectToLastJoinedServer has nothing
    /// to retry.
    /// </summary>
    public string autoReconnectIfDroppedString = string.Empty;
    /// <summary>
    /// Port paired with autoReconnectIfDroppedString; OnReturnToMenu resets it to 0.
    /// </summary>
    public int autoReconnectIfDroppedPortString = 0;
    public GameObject autoReconnectGM;
    private int autoReconnectAttempts = 0;
    private int joinDedServerAttempts = 0;

    public bool isSupInfered = false;

    //User Server Host Set
    public GameObject custUserServerHostSetGM;
    public Button hostCustUserServer_Button;
    public InputField hostCustUserServerName_InputField;
    public InputField hostCustUserServerPort_InputField;
    public Button forwardPortsTutorial_Button;
    public Button userHostCancel_Button;
    /// <summary>
    /// In the MainMenu scene each Escape press flips this, and the new value decides whether the
    /// menu is shown.
    /// </summary>
    public bool escapePressed = false;

    private void Awake()
    {
        if (instance == null) { instance = this; }
        // The menu starts hidden; in the MainMenu scene, Escape shows it.
        CanvasMainMenuGM.SetActive(false);
        userHostCancel_Button.onClick.AddListener(OnuserHostCancel_Button);
        custUserServerHostSetGM.SetActive(false);
        hostCustUserServerName_InputField.characterLimit = 30;
        hostCustUserServerPort_InputField.characterLimit = 4;
        hostCustUserServer_Button.onClick.AddListener(OnhostCustUserServer_Button);
        forwardPortsTutorial_Button.onClick.AddListener(OnforwardPortsTutorial_Button);

       
       
        buttonCloseSupOptionsSet.onClick.AddListener(OnbuttonCloseSupOptionsSet);

        buttonJoinEmailList.onClick.AddListener(OnbuttonJoinEmailList);

        buttonGetSupporterEdition.onClick.AddListener(OnbuttonGetSupporterEdition);

        autoReconnectGM.SetActive(false);
        // The first Button found under the reconnect panel returns to the menu, which also clears
        // the reconnect target.
        autoReconnectGM.GetComponentInChildren<Button>().onClick.AddListener(OnReturnToMenu);


        versionText.text = "Version " + currentVersionString;
        hostOpenOptions.onClick.AddListener(OnHostOpenOptionsButtonPress);
        exitButton.onClick.AddListener(OnExitButtonPress);
        hostLAN.onClick.AddListener(OnHostLanButtonPress);
        hostOnline.onClick.AddListener(OnHostOnlineButtonPress);
        hostOpenOptions.onClick.AddListener(OnHostOpenOptionsButtonPress);
        joinByIpInput.onEndEdit.AddListener(OnJoinByIPInputFinish);
        joinByIP.onClick.AddListener(OnJoinByIPButtonPress);
        buttonSM_FB.onClick.AddListener(OnbuttonSM_FB);
        buttonSM_Home.onClick.AddListener(OnbuttonSM_Home);
        buttonSM_Steam.onClick.AddListener(OnbuttonSM_Steam);
        buttonSM_YouTube.onClick.AddListener(OnbuttonSM_YouTube);
        buttonSM_BuySupEdition.onClick.AddListener(OnbuttonSM_BuySupEdition);
        buttonSM_BuyFullGame.onClick.AddListener(OnbuttonSM_BuyFullGame);
        buttonPopUpChangesOK.onClick.AddListener(OnbuttonPopUpChangesOK);
        supHatToggle.onValueChanged.AddListener(OnSupHatToggle);
        supporterOpenOptionsButton.onClick.AddListener(OnSupporterOpenOptionsButtonPress);
        sendMeMessageButton.onClick.AddListener(SendMeMessage);
        sendMeMessageInputField.onValueChanged.AddListener(onMessageChanged);
        joinAutoFoundLanGameButton.onClick.AddListener(OnjoinAutoFoundLanGameButton);
        joinMatchMakerServerButton.onClick.AddListener(OnjoinMatchMakerServerButton);
        // These join and update buttons stay hidden until RefreshServersList finds something for
        // them.
        joinMatchMakerServerButton.gameObject.SetActive(false);
        updateButton.gameObject.SetActive(false);
        updateButton.onClick.AddListener(OnupdateButton);
        joinPublicDedServerButton.onClick.AddListener(OnjoinPubDedServerButton);
        joinPublicDedServerButton.gameObject.SetActive(false);
        projectInfoButton.onClick.AddListener(OnprojectInfoButton);
        changeLogButton.onClick.AddListener(onchangeLogButton);
        suggestionsButton.onClick.AddListener(onsuggestionsButton);
        joinDiscordServerButton.onClick.AddListener(OnjoinDiscordServerButton);
        joinDiscordServerButton.gameObject.SetActive(false);

        changeLogGM.SetActive(false);
        suggestionsGM.SetActive(false);
        projectInfoGM.SetActive(false);
        // The two host choices appear only after hostOpenOptions is pressed.
        hostLAN.gameObject.SetActive(false);
        hostOnline.gameObject.SetActive(false);
        suppporterOptionsSet.SetActive(false);
        supporterOpenOptionsButton.gameObject.SetActive(false);
        joinAutoFoundLanGameButton.gameObject.SetActive(false);

        //Dedicated server setup
        string[] _args = System.Environment.GetCommandLineArgs();

        // Until the flag is seen, every other argument writes 0 to the isDedicatedServer pref and
        // sets the volume to 1; once it is seen, later arguments leave both as the flag set them.
        for (int i = 0; i < _args.Length; i++)
        {
            if (_args[i] == "-isDedicatedServer")
            {
                isDedicatedServer = true;
                PlayerPrefs.SetInt("isDedicatedServer", 1);

                AudioListener.volume = 0;
                // HostDedicatedServer is looked up by name and runs three seconds later; audio is
                // muted because a dedicated server needs no sound.
                Invoke("HostDedicatedServer", 3);
            }
            else if (!isDedicatedServer) { PlayerPrefs.SetInt("isDedicatedServer", 0); AudioListener.volume = 1; }

        }

        // Awake reads the inspector values of isSup and isSupInfered, so a change to them after
        // Awake does not update these buttons.
        if (isSup || isSupInfered)
        {
            supporterOpenOptionsButton.gameObject.SetActive(true);
            buttonJoinEmailList.gameObject.SetActive(false);
            buttonGetSupporterEdition.gameObject.SetActive(false);
        }
        else { supporterOpenOptionsButton.gameObject.SetActive(false); }



        // A saved non-empty IP is written into the field's child Text for display. Otherwise a
        // default is stored, so later GetString reads of JoinByIpIP get a value.
        if (PlayerPrefs.HasKey("JoinByIpIP") && PlayerPrefs.GetString("JoinByIpIP") != string.Empty)
        {
            joinByIpInput.GetComponentInChildren<Text>().text = PlayerPrefs.GetString("JoinByIpIP");
            joinByIpInput.GetComponentInChildren<Text>().fontSize = 14;
        }
        else { PlayerPrefs.SetString("JoinByIpIP", "192.168.0.0"); }

        if (!isDedicatedServer)
        {
            // Polls every three seconds, starting after two. Dedicated servers skip this, and
            // StopMenuInvokes cancels it.
            InvokeRepeating("RefreshServersList", 2f, 3f);
        }

    }

    private void Start()
    {
        // Starts the matchmaker that RefreshServersList later uses for its ListMatches call.
        NetManagerPlayerSelector.instance.StartMatchMaker();
    }
    private void Update()
    {

        // Debug keys: holding F9 and pressing F12 hosts a test server, F11 joins a listed test
        // server, and F10 hosts a public dedicated server.
        if (Input.GetKey(KeyCode.F9))
        {
            if (Input.GetKeyDown(KeyCode.F12))
            {
                TESTHostDedicatedServer();
            }
            if (Input.GetKeyDown(KeyCode.F11))
            {
                TESTRefreshTestDedServerList();
            }

            if (Input.GetKeyDown(KeyCode.F10))
            {
                HostDedicatedServer();
            }
        }

        if ((Input.GetButtonDown("Cancel") || Input.GetKeyDown(KeyCode.Escape)))
        {

            // Outside the menu scene Escape only hides the canvas and clears the flag, so the next
            // press back in MainMenu opens it.
            if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name != "MainMenu") //Not MainMenu
            {
                //Just toggle it off in the scene as the host
                CanvasMainMenuGM.SetActive(false);
                escapePressed = false;
            }
            else //Is MainMenu Scene
            {
                // For example, with the flag false a press sets it true, shows the menu and frees
                // the cursor; the next press sets it false, hides the menu and locks the cursor.
                escapePressed = !escapePressed;

                if (escapePressed)
                {
                    Cursor.lockState = CursorLockMode.None;
                    Cursor.visible = true;
                    escapePressed = true;
                    CanvasMainMenuGM.SetActive(true);
                }
                else
                {
                    Cursor.lockState = CursorLockMode.Locked;
                    Cursor.visible = false;
                    escapePressed = false;
                    CanvasMainMenuGM.SetActive(false);
                }

            }

        }
    }


    private void OnHostLanButtonPress()
    {
        NetManagerPlayerSelector.instance.StartHost();
    }

    public void OnHostOnlineButtonPress()
    {
        // Only opens the naming panel; hosting starts in OnhostCustUserServer_Button once a name
        // is given.
        custUserServerHostSetGM.SetActive(true);
    }

    private void OnHostOpenOptionsButtonPress()
    {
        // Replaces the single host button with the LAN and online choices.
        hostOpenOptions.gameObject.SetActive(false);
        hostLAN.gameObject.SetActive(true);
        hostOnline.gameObject.SetActive(true);
    }

    private void OnJoinByIPButtonPress()
    {
        // Reads the saved IP, not the field; OnJoinByIPInputFinish saves the field when editing
        // ends.
        autoReconnectIfDroppedString = PlayerPrefs.GetString("JoinByIpIP");
        autoReconnectIfDroppedPortString = hostPort;
        NetManagerPlayerSelector.instance.networkAddress = PlayerPrefs.GetString("JoinByIpIP");
        NetManagerPlayerSelector.instance.networkPort = hostPort;
        NetManagerPlayerSelector.instance.StartClient();
    }

    public void OnjoinAutoFoundLanGameButton()
    {
        autoReconnectIfDroppedString = CanvasMainMenuLAN_AutoFind.instance.foundLAN_server_ip;
        autoReconnectIfDroppedPortString = hostPort;
        NetManagerPlayerSelector.instance.networkAddress = CanvasMainMenuLAN_AutoFind.instance.foundLAN_server_ip;
        NetManagerPlayerSelector.instance.networkPort = hostPort;
        NetManagerPlayerSelector.instance.StartClient();

        // Closes the UDP listener and clears the found LAN address once the join starts.
        CanvasMainMenuLAN_AutoFind.instance.ResetBrodcastSendAndRecieve();
    }

    public void OnjoinPubDedServerButton()
    {
        autoReconnectIfDroppedString = pubDedServerIP;
        autoReconnectIfDroppedPortString = hostPort;
        NetManagerPlayerSelector.instance.networkAddress = pubDedServerIP;
        NetManagerPlayerSelector.instance.networkPort = hostPort;
        NetManagerPlayerSelector.instance.StartClient();
    }

    public void OnjoinMatchMakerServerButton()
    {
        // The button is shown by RefreshServersList only while the matchmaker lists a match; this
        // joins the first one listed.
        NetManagerPlayerSelector.instance.matchMaker.JoinMatch(NetManagerPlayerSelector.instance.matches[0].networkId, string.Empty, string.Empty, string.Empty, 0, 0, NetManagerPlayerSelector.instance.OnMatchJoined);
    }

    public void OnjoinDiscordServerButton()
    {
        // Opens a fixed community page in the system browser.
        Application.OpenURL("https://discord.gg/b3zpt27");
    }

    /// <summary>
    /// Picks the download by platform and by isSup. On other platforms nothing opens, but the
    /// button is still hidden.
    /// </summary>
    private void OnupdateButton()
    {
        if (Application.platform == RuntimePlatform.OSXPlayer)
        {
            if (isSup)
            {
                Application.OpenURL("http://www.game-studio.example/assets/Temp/plaToon_Mac64SupporterEdition.zip");
            }
            else
            {
                Application.OpenURL("http://www.game-studio.example/assets/plaToon_Mac64.zip");
            }
        }
        else if (Application.platform == RuntimePlatform.WindowsPlayer)
        {
            if (isSup)
            {
                Application.OpenURL("http://www.game-studio.example/assets/Temp/plaToon_Win64SupporterEdition.zip");
            }
            else
            {
                Application.OpenURL("http://www.game-studio.example/assets/plaToon_Win64.zip");
            }
        }
        updateButton.gameObject.SetActive(false);
    }

    private void OnJoinByIPInputFinish(string _string)
    {
        // Ending the edit both saves the address and starts a join with it right away.
        PlayerPrefs.SetString("JoinByIpIP", _string);

        autoReconnectIfDroppedString = PlayerPrefs.GetString("JoinByIpIP");
        autoReconnectIfDroppedPortString = hostPort;
        NetManagerPlayerSelector.instance.networkAddress = PlayerPrefs.GetString("JoinByIpIP");
        NetManagerPlayerSelector.instance.networkPort = hostPort;
        NetManagerPlayerSelector.instance.StartClient();
    }

    public void OnExitButtonPress()
    {
        // Kills the process right away without calling Application.Quit, so Unity quit callbacks
        // do not run; the PlayerPrefs are written first, as a quit would write them.
        PlayerPrefs.Save();
        System.Diagnostics.Process.GetCurrentProcess().Kill();
    }

    private void OnSupporterOpenOptionsButtonPress()
    {
        // Swaps the open button for the supporter panel; OnbuttonCloseSupOptionsSet swaps them
        // back.
        suppporterOptionsSet.SetActive(true);
        supporterOpenOptionsButton.gameObject.SetActive(false);
    }

    private void OnbuttonSM_FB()
    {
        Application.OpenURL("https://www.facebook.com/GuntoonGame");
    }

    private void OnbuttonSM_Home()
    {
        Application.OpenURL("http://www.game-studio.example");
    }

    private void OnbuttonSM_Steam()
    {
        Application.OpenURL("http://steamcommunity.com/sharedfiles/filedetails/?id=615928637");
    }

    private void OnbuttonSM_YouTube()
    {
        Application.OpenURL("https://www.youtube.com/playlist?list=PLdMT8L4lAcR9tGoB4ebcbW5g-3GwbGjmn");
    }

    private void OnbuttonSM_BuySupEdition()
    {
        Application.OpenURL("http://www.game-studio.example/about.html");
    }
    private void OnbuttonSM_BuyFullGame()
    {
        Application.OpenURL("http://sites.fastspring.com/studiostore/instant/plaToon");
    }

    private void OnbuttonPopUpChangesOK()
    {
        popUpChangesGM.SetActive(false);
    }

    /// <summary>
    /// Saves the hat choice as 1 or 0 under SupHat.
    /// </summary>
    private void OnSupHatToggle(bool _bool)
    {
        if (_bool) { PlayerPrefs.SetInt("SupHat", 1); }
        else { PlayerPrefs.SetInt("SupHat", 0); }
    }

    /// <summary>
    /// Toggles its own panel and closes the other two. Because the changelog and suggestions
    /// handlers do the same, these handlers leave at most one of the three panels open.
    /// </summary>
    private void OnprojectInfoButton()
    {
        if (projectInfoGM.activeSelf)
        {
            projectInfoGM.SetActive(false);
        }
        else
        {
            projectInfoGM.SetActive(true);
        }

        changeLogGM.SetActive(false);
        suggestionsGM.SetActive(false);
    }

    private void onchangeLogButton()
    {
        if (changeLogGM.activeSelf)
        {
            changeLogGM.SetActive(false);
        }
        else
        {
            changeLogGM.SetActive(true);
        }
        projectInfoGM.SetActive(false);
        suggestionsGM.SetActive(false);
    }

    private void onsuggestionsButton()
    {
        if (suggestionsGM.activeSelf)
        {
            suggestionsGM.SetActive(false);

        }
        else
        {
            suggestionsGM.SetActive(true);

        }
        changeLogGM.SetActive(false);
        projectInfoGM.SetActive(false);
    }

    /// <summary>
    /// Builds one line from the mirrored message text, the saved player name and the optional name
    /// and email fields, then hands it to EmailTextComments.
    /// </summary>
    private void SendMeMessage()
    {
        string _getName = "CustName: ";
        // The email field is read into _emailPlayerTyped and the name field into _nameOfPerson;
        // when left empty they stay empty and add no label.
        string _emailPlayerTyped = sendMeMessageEmailInputField.text;
        string _nameOfPerson = sendMeMessageNameInputField.text;



        if (sendMeMessageEmailInputField.text != string.Empty) { _emailPlayerTyped = "Email: " + sendMeMessageEmailInputField.text + " "; }
        if (sendMeMessageNameInputField.text != string.Empty) { _nameOfPerson = "Name: " + sendMeMessageNameInputField.text + " "; }
        // Without a saved Player Name key, the bare "CustName: " label stays in the text. A saved
        // name that is empty or still the default removes the label.
        if (PlayerPrefs.HasKey("Player Name"))
        {

            if (PlayerPrefs.GetString("Player Name") != string.Empty && PlayerPrefs.GetString("Player Name") != "Player Name")
            {
                _getName = _getName + PlayerPrefs.GetString("Player Name");
            }
            else
            {
                _getName = string.Empty;
            }
        }


        // For example, message "hi", saved name "P1" and both fields empty give "hi CustName: P1"
        // followed by two spaces.
        string _typedText = typedMessageText.text + " " + _getName + " " + _nameOfPerson + " " + _emailPlayerTyped;

        EmailTextComments.instance.SendEmail(_typedText);

        // The send controls stay hidden until the message field changes again and onMessageChanged
        // shows them.
        typedMessageText.text = "Sent! (if you are connected to the internet)";
        sendMeMessageButton.gameObject.SetActive(false);
        sendMeMessageNameInputField.gameObject.SetActive(false);
        sendMeMessageEmailInputField.gameObject.SetActive(false);
    }

    private void onMessageChanged(string _typed)
    {
        // Mirrors the typed text into typedMessageText, which SendMeMessage reads instead of the
        // input field.
        typedMessageText.text = _typed;
        sendMeMessageButton.gameObject.SetActive(true);
        sendMeMessageNameInputField.gameObject.SetActive(true);
        sendMeMessageEmailInputField.gameObject.SetActive(true);
    }

    public void StartMenuInvokes()
    {
    }

    public void StopMenuInvokes()
    {
        // Cancels every Invoke on this component, including the repeating RefreshServersList and a
        // pending HostDedicatedServer.
        CancelInvoke();
    }

    /// <summary>
    /// Hosts the game on hostPort, then starts a 16-connection legacy server on
    /// masterServerHostPort, using NAT when there is no public address. It then registers under the
    /// name that RefreshServersList treats as the public server.
    /// </summary>
    private void HostDedicatedServer()
    {
        PlayerPrefs.SetInt("isDedicatedServer", 1);
        NetManagerPlayerSelector.instance.networkPort = hostPort;
        NetManagerPlayerSelector.instance.StartHost();
        Network.InitializeServer(16, masterServerHostPort, !Network.HavePublicAddress()); //servers // server port
        MasterServer.RegisterHost(masterServerListMyDedicatedGameTypeString, "plaToon Public Server", currentVersionString);
    }

    /// <summary>
    /// Same steps as HostDedicatedServer, but registered under the test game type and a test name.
    /// </summary>
    private void TESTHostDedicatedServer()
    {
        PlayerPrefs.SetInt("isDedicatedServer", 1);
        NetManagerPlayerSelector.instance.networkPort = hostPort;
        NetManagerPlayerSelector.instance.StartHost();
        Network.InitializeServer(16, masterServerHostPort, !Network.HavePublicAddress()); //servers // server port
        MasterServer.RegisterHost(TESTmasterServerListMyDedicatedGameTypeString, "plaToon TEST Ded Server", currentVersionString);
    }

    private void TESTRefreshTestDedServerList()
    {
        DebugConsole.Log("Attempting Join Test Ded");

        // RequestHostList answers asynchronously, so the poll below returns the last list
        // received; the first press may find nothing.
        MasterServer.RequestHostList(TESTmasterServerListMyDedicatedGameTypeString);

        if (MasterServer.PollHostList() != null)
        {
            foreach (HostData otherServers in MasterServer.PollHostList())
            {
                // Every listed test server of the same version triggers a StartClient call.
                if (otherServers.comment == currentVersionString)
                {
                    NetManagerPlayerSelector.instance.networkAddress = otherServers.ip[0];
                    NetManagerPlayerSelector.instance.networkPort = hostPort;
                    NetManagerPlayerSelector.instance.StartClient();
                }
            }
        }
    }

    private void RefreshServersList()
    {
        // The list is only refreshed while the menu scene is active.
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name != "MainMenu")
        {
            return;
        }//Dont check when in game

        // Public dedicated servers and user hosted servers share one game type; the dedicated server
        // is the one registered under the name HostDedicatedServer gives it. Games run on hostPort.
        MasterServer.RequestHostList(masterServerListMyDedicatedGameTypeString);

        bool pubDedServerFound = false;
        // Index into joinTriggerCustArray. User servers beyond its length are ignored: with three
        // triggers and five user servers listed, only the first three get a trigger.
        int custServerIttor = 0;
        foreach (HostData otherServers in MasterServer.PollHostList())
        {
            if (otherServers.gameName == "plaToon Public Server")
            {
                // A public server of another version is offered as an update, not as a join.
                if (otherServers.comment == currentVersionString)
                {
                    pubDedServerIP = otherServers.ip[0];
                    pubDedServerFound = true;
                    MainMenu3D.instance.joinTriggerDedScript.Use(pubDedServerIP, hostPort, otherServers.gameName, otherServers.comment);
                }
                else
                {
                    // Nothing in the refresh hides the update button again; only OnupdateButton
                    // does.
                    updateButton.gameObject.SetActive(true);
                }
            }
            else if (custServerIttor < MainMenu3D.instance.joinTriggerCustArray.Length)
            {
                // JoinGame checks the version when one of these triggers is used.
                MainMenu3D.instance.joinTriggerCustArray[custServerIttor].Use(otherServers.ip[0], hostPort, otherServers.gameName, otherServers.comment);
                custServerIttor++;
            }
        }
        // Hides the public join button again when no same-version public server is listed on this
        // pass.
        joinPublicDedServerButton.gameObject.SetActive(pubDedServerFound);

        // ListMatches replies asynchronously through OnMatchList, so the visibility check below
        // sees matches as they stood before this request's reply.
        NetManagerPlayerSelector.instance.matchMaker.ListMatches(0, 20, string.Empty, false, 0, 0, NetManagerPlayerSelector.instance.OnMatchList);
        joinMatchMakerServerButton.gameObject.SetActive(NetManagerPlayerSelector.instance.matches != null && NetManagerPlayerSelector.instance.matches.Count > 0);
    }

    public void AutoReConnectToLastJoinedServer()
    {
        // Does nothing when no server has been joined since the last return to the menu.
        if (autoReconnectIfDroppedString != string.Empty)
        {
            autoReconnectGM.SetActive(true);
            NetManagerPlayerSelector.instance.networkAddress = autoReconnectIfDroppedString;
            NetManagerPlayerSelector.instance.networkPort = autoReconnectIfDroppedPortString;
            NetManagerPlayerSelector.instance.StartClient();
        }
    }

    public void OnReturnToMenu()
    {
        //Stops reconnecting, stops clients and servers
        CanvasSupporterOptions.instace.supporterOptionsCanvasGM.SetActive(false);

        // While the admin bullet is active, only the supporter canvas is hidden, and the
        // connection and reconnect target stay as they are.
        if (NetPlayerMaster.instance != null && NetPlayerMaster.instance.npAdminScript.adminBullet.activeSelf)
        {
            return;
        }

        if (autoReconnectGM.activeSelf) { autoReconnectGM.SetActive(false); }

        joinDedServerAttempts = 0;
        autoReconnectAttempts = 0;
        // Clearing the target makes later AutoReConnectToLastJoinedServer calls do nothing.
        autoReconnectIfDroppedString = string.Empty;
        autoReconnectIfDroppedPortString = 0;
        NetManagerPlayerSelector.instance.StopClient();
        NetManagerPlayerSelector.instance.StopHost();

        // Stops the server from being listed on the master server after the host stops, and
        // closes the legacy server that was set up for the listing.
        MasterServer.UnregisterHost();
        if (Network.isServer) { Network.Disconnect(); }

    }


    public void OnbuttonGetSupporterEdition()
    {
        Application.OpenURL("http://www.game-studio.example/about.html");
    }

    private void OnbuttonJoinEmailList()
    {
        Application.OpenURL("http://www.game-studio.example");
    }

    private void OnbuttonCloseSupOptionsSet()
    {
        suppporterOptionsSet.SetActive(false);
        supporterOpenOptionsButton.gameObject.SetActive(true);
    }

    public void OnhostCustUserServer_Button()
    {
        // A blank server name is logged and nothing is hosted.
        if (hostCustUserServerName_InputField.text == string.Empty)
        {
            DebugConsole.Log("Error: No Server Name");
            return;
        }

        // The game host starts before the legacy server and the registration, which use the typed
        // name as the listed game name.
        NetManagerPlayerSelector.instance.networkPort = hostPort;
        NetManagerPlayerSelector.instance.StartHost();

        Network.InitializeServer(16, masterServerHostPort, !Network.HavePublicAddress()); //servers // server port
        MasterServer.RegisterHost(masterServerListMyDedicatedGameTypeString, hostCustUserServerName_InputField.text, currentVersionString);

        custUserServerHostSetGM.SetActive(false);
    }

    private void OnforwardPortsTutorial_Button()
    {

        Application.OpenURL("https://www.youtube.com/watch?v=usSpl0yJFnY");
    }

    private void OnuserHostCancel_Button()
    {
        custUserServerHostSetGM.SetActive(false);
    }

    /// <summary>
    /// The last argument is 0 for dedicated, 1 for user online and 2 for LAN. LAN joins skip the
    /// version check, so a server reporting another version is refused in modes 0 and 1 but joined
    /// in mode 2.
    /// </summary>
    public void JoinGame(string _ip, int _port, string _version, string _serverName, int _0ded_1userOnline_2lan)
    {

        if (_version != currentVersionString && _0ded_1userOnline_2lan != 2) //2 is lan dont check
        {
            DebugConsole.Log("Error - version missmatch. Your version: " + currentVersionString + " Sever Version: " + _version );
            return;
        }

        // Records the target on the static instance so AutoReConnectToLastJoinedServer can retry
        // it.
        instance.autoReconnectIfDroppedString = _ip;
        instance.autoReconnectIfDroppedPortString = _port;
        NetManagerPlayerSelector.instance.networkAddress = _ip;
        NetManagerPlayerSelector.instance.networkPort = _port;
        NetManagerPlayerSelector.instance.StartClient();

        // Stops LAN discovery once the join starts, as the auto-found LAN join does.
        CanvasMainMenuLAN_AutoFind.instance.ResetBrodcastSendAndRecieve();
    }
}
