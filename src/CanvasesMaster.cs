/*
 * Persistent master for the game's canvases: it keeps one instance across scene loads, tracks a
 * smoothed frame rate, toggles the escape menu on Cancel and draws immediate-mode labels for the
 * player list, prompts and kill feed. When a second copy wakes, it resets the surviving instance's
 * menus and cursor, asks the main menu to reconnect, and destroys itself. DisplayEscapeMenu shows
 * or hides the options panel, the supporter panel and the HUD sets together, and sets the cursor
 * lock and the escape flag that OnGUI reads. The team-killer prompt and the damage text use Invoke
 * timers that are cancelled before each restart.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CanvasesMaster : MonoBehaviour
{
    public static CanvasesMaster instance;
    /// <summary>
    /// Frame time in seconds, smoothed over frames; it is not Time.deltaTime.
    /// </summary>
    private float deltaTime = 0.0f;
    public float fps;
    /// <summary>
    /// True while the escape menu is open; OnGUI uses it to choose between the player list and the
    /// in-game prompts.
    /// </summary>
    public bool escapePressed;
    public bool pressEToPickup;
    /// <summary>
    /// Set true when the escape menu opens and false when it closes.
    /// </summary>
    public bool isDisablingCharacterInput;

    public GameObject canvasHUD_GM;
    public GameObject canvasMenu_GM;
    public GameObject loadingScreenGM;
    public Button loadingScreenReturnToMenuButton;
    public GameObject setPlayerNamePopUpGM;
    public InputField setPlayerNamePopUpInputField;

    public float timeOfLastUpdate;
    int updateIttor = 0;

    public GameObject playerKickTeamKillerCanvasGM;
    public Text playerKickTeamKillerText;
    /// <summary>
    /// Index into PreLoadedObjects' player script array; ShowPlayerKickTeamKillerFor15Seconds reads
    /// it, and the Y key sends it in the kick request.
    /// </summary>
    public int idOfPlayerToKick;

    /// <summary>
    /// OnGUI draws these as three rows 20 pixels apart at 70% of the screen width.
    /// </summary>
    public string whoKilledWhoString1 = string.Empty;
    public string whoKilledWhoString2 = string.Empty;
    public string whoKilledWhoString3 = string.Empty;
    /// <summary>
    /// Holds text for 3 seconds after TellPlayerHowMuchDamageTheyDid, then is cleared.
    /// </summary>
    public string damageDoneText = string.Empty;

    void Awake()
    {
        //only allow one instance of this object
        if (instance == null) { instance = this; }
        else
        {
            // A second copy means the persistent one already exists, so the older instance's
            // cursor, loading screen, menus and HUD are reset to a menu state before this copy is
            // destroyed.
            instance.LockCursor(false);
            instance.loadingScreenGM.SetActive(false);

            CanvasMainMenuLAN_AutoFind.instance.ResetBrodcastSendAndRecieve();
            CanvasOptions.instance.canvasOptionsGM.SetActive(false);

            CanvasMainMenu.instance.joinMatchMakerServerButton.gameObject.SetActive(false);
            CanvasMainMenu.instance.joinPublicDedServerButton.gameObject.SetActive(false);
            CanvasMainMenu.instance.joinAutoFoundLanGameButton.gameObject.SetActive(false);
            CanvasMainMenu.instance.joinDiscordServerButton.gameObject.SetActive(false);
            CanvasMainMenu.instance.updateButton.gameObject.SetActive(false);

            CanvasHUD.instance.canvasGM.SetActive(false);
            CanvasOptions.instance.canvasOptionsGM.SetActive(false);

            // Reconnecting and refreshing the 3D menu happen after the panels are hidden.
            CanvasMainMenu.instance.AutoReConnectToLastJoinedServer();
            MainMenu3D.instance.OnSceneLoad();

            CanvasHUD.instance.HudSetsThatGetHidenOnEscapeGM.SetActive(true);

            Destroy(gameObject);
        }

        loadingScreenReturnToMenuButton.onClick.AddListener(ReturnToMenu);

        //start with no menu active
        loadingScreenGM.SetActive(false);

        //canvsesMaster should persist between scenes
        DontDestroyOnLoad(this.gameObject);
    }

    private void Start()
    {
        playerKickTeamKillerCanvasGM.SetActive(false);

        // Depends on CanvasOptions.instance having been set, which its Awake does before any Start
        // runs in the scene.
        setPlayerNamePopUpInputField.characterLimit = CanvasOptions.instance.playerNameChracterLimit;
    }

    void Update ()
    {
        // Moves 10% of the way toward the latest frame time; starting from 0, one 0.02 s frame
        // gives 0.002 and 500 fps, and steady 0.02 s frames settle toward 50 fps.
        deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
        fps = 1.0f / deltaTime;

        // Cancel asks for the opposite state, but DisplayEscapeMenu may still force the menu
        // closed.
        if (Input.GetButtonDown("Cancel"))
        {
            DisplayEscapeMenu(!escapePressed);
        }

        //kick team killer
        if (Input.GetKeyDown(KeyCode.Y))
        {
            // Y acts only while the prompt is visible and a local player exists, and the prompt is
            // hidden only after the request is sent.
            if (playerKickTeamKillerCanvasGM.activeSelf)
            {
                if (NetPlayerMaster.instance != null)
                {
                    NetPlayerMaster.instance.npHealthScript.CallCmdPlayerWantsTeamKillerKicked(idOfPlayerToKick);
                    playerKickTeamKillerCanvasGM.SetActive(false);
                }
            }
        }
    }


    /// <summary>
    /// Unity network callback that only logs the connection.
    /// </summary>
    void OnConnectedToServer()
    {
        DebugConsole.Log("Connected to server");
    }

    public void ReturnToMenu()
    {
        //main menu should be active
        CanvasMainMenu.instance.OnReturnToMenu();

    }

    void OnGUI()
    {
        //don't want any of these if your on the main menu
        if (SceneManager.GetActiveScene().name == "MainMenu" || loadingScreenGM.activeSelf || NetworkSceneMaster.instance.isDedicatedServer) { return; }

        // Fraction of the screen width used for the left column of labels.
        float labelXPosition = 0.05f;

        if (escapePressed)
        {
            //server ip
            if (NetworkSceneMaster.instance.isServer)
            {
                // Only the host sees its LAN address, and only while the menu is open.
                GUI.Label(new Rect(Screen.width * labelXPosition, Screen.height * 0.06f, 300, 25), "LAN Server IP: " + Network.player.ipAddress);
                GUI.Label(new Rect(Screen.width * labelXPosition, Screen.height * 0.09f, 300, 50), "Have players press escape key on menu and and enter this IP into 'Join by IP' if auto find fails");
            }

            //player list
            if (NetworkSceneMaster.instance != null)
            {
                // Each row moves down 20 pixels beneath the header at 30% screen height.
                float rowYOffset = 20f;

                GUI.Label(new Rect(Screen.width * labelXPosition, Screen.height * 0.3f, 300, 30), NetworkSceneMaster.instance.numOfPlayers + " Players:");
                // Only entries with a controlling master script are listed, so empty slots take no
                // row; the team text is blank for values other than 1 or 2.
                foreach (playerPlugInScript p in PreLoadedObjects.instance.playerGARTETIA_PIPScripts)
                {
                    if (p.playerWhoIsControllingMeMasterScript != null)
                    {
                        string team = string.Empty;
                        if (p.team == 1) { team = "Team 1"; }
                        if (p.team == 2) { team = "Team 2"; }

                        GUI.Label(new Rect(Screen.width * labelXPosition, Screen.height * 0.3f + rowYOffset, 300, 30), p.playerName);
                        // The stats start 80 pixels to the right of the name on the same row.
                        GUI.Label(new Rect(Screen.width * labelXPosition + 80, Screen.height * 0.3f + rowYOffset, 300, 30), team + " Kills " + p.gartetiaPlayerScoreScript.kills + " Deaths " + p.gartetiaPlayerScoreScript.deaths + " Ping " + p.ping + " FPS " + p.fps);
                        rowYOffset += 20;
                    }
                }
            }
        }
        else
        {
            //enter vehice info
            if (NetPlayerMaster.instance != null)
            {
                if (NetPlayerMaster.instance.PIPScript != null)
                {
                    if (NetPlayerMaster.instance.PIPScript.gartetiaPlayerVehiclesScript.enterVehicleTriggerScript != null)
                    {
                        // The label's top-left corner sits at the screen centre.
                        GUI.Label(new Rect((Screen.width / 2), (Screen.height / 2), 150, 25), "Press E to enter vehicle");
                    }
                }
            }

            //pickup item
            if (pressEToPickup && !NetPlayerMaster.instance.PIPScript.gartetiaPlayerHealthScript.isDead)
            {
                // Drawn as a 150-pixel button, shifted 75 pixels left so it is centred
                // horizontally.
                if (GUI.Button(new Rect(Screen.width * 0.5f - 75, Screen.height * 0.5f, 150, 15), "Press E to pickup item."))
                {

                }

            }
        }

        //kill feed, newest first
        GUI.Label(new Rect(Screen.width * 0.7f, Screen.height * 0.06f, 300, 25), whoKilledWhoString1);
        GUI.Label(new Rect(Screen.width * 0.7f, Screen.height * 0.06f + 20, 300, 25), whoKilledWhoString2);
        GUI.Label(new Rect(Screen.width * 0.7f, Screen.height * 0.06f + 40, 300, 25), whoKilledWhoString3);
    }

    //helper function
    public void DisplayEscapeMenu(bool _on)
    {
        // An active admin bullet forces the menu closed, whatever was asked.
        if (NetPlayerMaster.instance != null)
        {
            if (NetPlayerMaster.instance.npAdminScript.adminBullet.activeSelf)
            {
                _on = false;
            }
        }

        // In the MainMenu scene the cursor is freed and the options panel hidden, and
        // escapePressed is left as it was.
        if (SceneManager.GetActiveScene().name == "MainMenu")
        {
            Cursor.lockState = CursorLockMode.None;
            Cursor.visible = true;
            CanvasOptions.instance.canvasOptionsGM.SetActive(false);
        }
        else
        {
            if (_on)
            {
                if (NetPlayerMaster.instance != null)
                {
                    // Opening asks the server for fresh player list data.
                    NetPlayerMaster.instance.npAdminScript.CallCmdGetPlayerListData();
                }

                // Opening also shows the supporter panel; the close branch leaves that panel's
                // state unchanged.
                CanvasSupporterOptions.instace.supporterOptionsCanvasGM.SetActive(true);

                CanvasHUD.instance.HudSetsThatGetHidenOnEscapeGM.SetActive(false);

                isDisablingCharacterInput = true;
                Cursor.lockState = CursorLockMode.None;
                Cursor.visible = true;
                escapePressed = true;
                // In both branches, the options panel's visibility follows escapePressed.
                CanvasOptions.instance.canvasOptionsGM.SetActive(escapePressed);
            }
            else
            {
                CanvasHUD.instance.HudSetsThatGetHidenOnEscapeGM.SetActive(true);

                isDisablingCharacterInput = false;
                Cursor.lockState = CursorLockMode.Locked;
                Cursor.visible = false;
                escapePressed = false;
                CanvasOptions.instance.canvasOptionsGM.SetActive(escapePressed);
            }
        }
    }

    /// <summary>
    /// Sets the cursor without touching escapePressed; Awake's duplicate branch uses it to free the
    /// cursor.
    /// </summary>
    public void LockCursor(bool _lock)
    {
        if (!_lock)
        {
            Cursor.lockState = CursorLockMode.None;
            Cursor.visible = true;
        }
        else
        {
            Cursor.lockState = CursorLockMode.Locked;
            Cursor.visible = false;
        }
    }

    public void TellPlayerHowMuchDamageTheyDid(string _text)
    {
        // Cancelling first gives each new damage text a full 3 seconds, so an earlier timer cannot
        // clear it early.
        CancelInvoke("ClearDamageDoneText");
        damageDoneText = _text;
        // Invoke finds the method by its string name, so renaming ClearDamageDoneText requires
        // changing this string too.
        Invoke("ClearDamageDoneText", 3f);
    }

    void ClearDamageDoneText()
    {
        damageDoneText = string.Empty;
    }

    //helper function, called by server  ti ask local player if they want to kick teamkiller
    public void ShowPlayerKickTeamKillerFor15Seconds()
    {
        playerKickTeamKillerCanvasGM.SetActive(true);
        // idOfPlayerToKick must already be a valid index into the player script array.
        playerKickTeamKillerText.text = PreLoadedObjects.instance.playerGARTETIA_PIPScripts[idOfPlayerToKick].playerName + " is on your team but keeps attacking you. \nWould you like to send a seeking bullet to kick him from the server?\nPress \"Y\" for yes.";
        // Cancelling first restarts the 15 second timer, so an earlier prompt's hide cannot close
        // a new one early.
        CancelInvoke("HidePlayerKickTeamKillerGM");
        Invoke("HidePlayerKickTeamKillerGM", 15f);
    }

    void HidePlayerKickTeamKillerGM()
    {
        playerKickTeamKillerCanvasGM.SetActive(false);
    }

}
