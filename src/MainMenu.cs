/*
 * Runs the main menu scene. Start wires every menu control to a handler, restores saved settings
 * from PlayerPrefs (writing defaults for missing keys), then either hosts a dedicated server or
 * begins client-side server lookups. The handlers write each change straight back to PlayerPrefs,
 * so the PlayerPrefs keys, more than the fields, carry the chosen settings between runs. Hosting
 * uses both netManager (matchmaker and direct host or client) and the legacy Network and
 * MasterServer API, each on its own port. Timed work is scheduled in Start with Invoke and
 * InvokeRepeating, while Update animates the menu lighting and handles hotkeys.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.IO.Ports;
using System;
using System.Text;
using UnityEngine.Networking;
using System.Net;
using System.Net.Sockets;

public partial class MainMenu : MonoBehaviour
{

  /// <summary>
  /// Set in Start when the -isDedicatedServer argument is present; an inspector value of true also
  /// takes the hosting branch at the end of Start.
  /// </summary>
  public bool isDedicatedServer;
  /// <summary>
  /// When true at Start, the support canvas and its button are shown, and the hat and seeds
  /// preferences default to on.
  /// </summary>
  public bool isSup;

  public GameObject supCanvas;

  /// <summary>
  /// When running as a dedicated server, Start replaces this with the second command-line argument
  /// minus its first character.
  /// </summary>
  string ExternalIP_DedServer = "203.0.113.10";

  #region network
  //UDPBrodcast//
  string server_ip;

  UdpClient udp_client;
  IPEndPoint remote_end;


  //This needs to be the same on server and client.
  public int hostPort = 7777;

  //UDPBrodcast//
  private int server_port = 5000;
  private int startup_port = 5100;
  bool startBrodcastHasRun;
  bool clientStartHasRun;
  System.Net.IPAddress group_address = System.Net.IPAddress.Parse("224.0.0.224");
  /// <summary>
  /// Port for the legacy Network server and for Network.Connect. It is separate from hostPort,
  /// which netManager uses; server and client must agree on both.
  /// </summary>
  public int brodcastServerIPServerPort = 7776; //DO NOT CHANGE.

  //Networking stuff.
  public Text versionText;
  public string currentVersionString = "plaToon 0.71b"; //cant replace, game versions wont match.
  /// <summary>
  /// Game type under which HostDedicatedServer and StartServer register and
  /// RefreshDedicatedServerList queries; only hosts registered under the same string are listed.
  /// </summary>
  string masterServerListGameTypeString = "plaToonDedServer";
  public GameObject playerPrefab;
  public NetManagerPlayerSelector netManager;

  public Button buttonHost;
  public Button buttonHostInternet;

  public InputField inputFieldServerName;
  public Text textServerName;

  public Button buttonJoinByIP;
  public InputField inputFieldIP;
  public Text textIP;

  public Button buttonQuit;
  public Button buttonHomepage;
  public Button supportBuy;
  public Button buttonSM_FB;
  public Button buttonSM_IG;
  public Button buttonSM_Patreon;
  public Button buttonSM_PayPalDonate;
  public Button buttonSM_Home;
  public Button buttonSM_Twitter;
  public Button buttonSM_Steam;
  public Button buttonSM_YouTube;

  public Dropdown dropdownGameMode;
  public Text textRoundTime;
  public Text textFlagCapLimit;
  public Slider sliderRoundTime;
  public Slider sliderFlagCaptureLimit;
  public Toggle toggleFriendlyFire;
  public InputField inputFieldPlayerName;
  public Text textPlayerName;

  public Button buttonPlayerModel1;
  public Button buttonPlayerModel2;

  public Toggle toggleGameModeCTF;
  public Toggle toggleGameModeDM;

  public Toggle toggleBloodEffects;

  /// <summary>
  /// Only BackButton reads or writes this, and the Back button is drawn only while it is false.
  /// </summary>
  private bool isFirstMenu = true;
  string playerName = "Player Name";
  string playerModel = "US";
  private float gameVolume = 1f;
  string serverName = "Server Name";

  public int serverToConnectToPort;

  public string serverToConnectToIP = "Null";

  /// <summary>
  /// Overwritten from the JoinByIpIP pref at Start and by every edit of inputFieldIP; ButtonJoin
  /// connects to this address.
  /// </summary>
  string JoinByIpIP = "192.168.0.129";//remeber port 7777 for hosting/client.

  public int FriendlyFire_0off_1on = 0;
  /// <summary>
  /// Round length in minutes, kept in step with sliderRoundTime and the serverRoundTime pref.
  /// </summary>
  public float serverRoundTime = 7;
  /// <summary>
  /// Whole number of flag captures; slider values are rounded with Mathf.RoundToInt before being
  /// stored here.
  /// </summary>
  public int serverFlagCapLimit = 3;
  public int BloodEffects_0off_1on = 1;

  public int GameModeID_1DM_2CTF = 1;
  public bool isGameModeCTF;
  public bool isGameModeDM;

  #endregion network

  bool isOptionsMenu = false;
  bool isGraphicOptionsMenu = false;
  bool isAudioOptionsMenu = false;
  bool isControlsOptionsMenu = false;

  public AudioClip[] menuMusicClips;
  public AudioSource menuMusicAudioSource;
  public float menuMusicVolume;


  public Light sun;
  public Light spotLight;
  public Light pointLight;
  public float ambiantLevel;
  /// <summary>
  /// Fraction of the lighting fade added per second, so the fade from 0 to 1 takes about 1 / 0.2 =
  /// 5 seconds.
  /// </summary>
  private float lightingChangeSpeed = 0.2f;
  /// <summary>
  /// Fade progress. It starts at 0 and LightingChange raises it until it reaches or passes 1.
  /// </summary>
  private float lightingPersentage0to1;
  private float lightingPersentage1to0 = 1;

  public Text playDateText;

  public InputField sendMeMessageInputField;
  public InputField sendMeMessageNameInputField;
  public InputField sendMeMessageEmailInputField;
  public Text sendMeMessageText;
  public Button sendMeMessageButton;
  public Text typedMessageText;
  public EmailTextComments emailCommnentScript;

  public Button hostButtonFirst;

  /// <summary>
  /// Flipped every 0.7 seconds by BlinkAutoSearch.
  /// </summary>
  bool isBlinkingAutoSearchMessage = true;

  bool isStillSearchingForServerDed = true;
  bool isStillSearchingForServerLAN = true;
  bool isStillSearchingForServerOnline = true;

  bool isArmPumpUp = false;

  public Toggle musicToggle;
  public AudioSource musicManAudioScrouse;

  public GameObject supHat;
  public GameObject supHat2;
  public GameObject helmet;
  public Toggle supHatToggle;
  public GameObject SupDisplaySet;
  public Toggle supSeedsToggle;

  public Button openSupportSetButton;

  /// <summary>
  /// Order matters here. Listeners are added before saved values are pushed into the controls, so
  /// setting a toggle, slider or dropdown below to a different value fires its handler, which
  /// writes the same value back to PlayerPrefs and refreshes any label.
  /// </summary>
  void Start()
  {

    supCanvas.SetActive(false);

    versionText.text = currentVersionString;

    // Removed on every menu start; If7SecondsHasPassedAndMasterServerListNotFound connects only
    // while this key exists.
    if (PlayerPrefs.HasKey("LastDedServerIP"))
    {
      PlayerPrefs.DeleteKey("LastDedServerIP");
    }

    // The support set and its opener stay hidden until the supporter checks further down reveal
    // the button and OnSupportButtonClick opens the set.
    openSupportSetButton.gameObject.SetActive(false);
    SupDisplaySet.SetActive(false);

    supHatToggle.onValueChanged.AddListener(OnSupHatToggle);
    supSeedsToggle.onValueChanged.AddListener(OnSupSeedsToggle);

    openSupportSetButton.onClick.AddListener(OnSupportButtonClick);

    sendMeMessageInputField.onValueChanged.AddListener(onMessageChanged);
    // The send button and the name and email fields appear only once the message text changes (see
    // onMessageChanged), and they hide again after sending.
    sendMeMessageButton.gameObject.SetActive(false);
    sendMeMessageNameInputField.gameObject.SetActive(false);
    sendMeMessageEmailInputField.gameObject.SetActive(false);

    // Both host buttons stay hidden until hostButtonFirst is clicked and OnHostButtonClick swaps
    // them in.
    buttonHost.gameObject.SetActive(false);
    buttonHostInternet.gameObject.SetActive(false);
    hostButtonFirst.onClick.AddListener(OnHostButtonClick);

    // Replaces any inspector value with the EmailTextComments on this same GameObject;
    // SendMeMessage sends through it.
    emailCommnentScript = GetComponent<EmailTextComments>();
    sendMeMessageButton.onClick.AddListener(SendMeMessage);

    playDateText.enabled = false;


    buttonHostInternet.onClick.AddListener(ButtonHostInternet);

    buttonHost.onClick.AddListener(ButtonHost);

    buttonJoinByIP.onClick.AddListener(ButtonJoin);
    buttonQuit.onClick.AddListener(ButtonQuit);
    buttonHomepage.onClick.AddListener(ButtonHomepage);
    supportBuy.onClick.AddListener(ButtonSupportBuy);
    buttonSM_FB.onClick.AddListener(ButtonSM_FB);
    buttonSM_Home.onClick.AddListener(ButtonSM_Home);
    buttonSM_IG.onClick.AddListener(ButtonSM_IG);
    buttonSM_Patreon.onClick.AddListener(ButtonSM_Patreon);
    buttonSM_Twitter.onClick.AddListener(ButtonSM_Twitter);
    buttonSM_Steam.onClick.AddListener(ButtonSM_Steam);
    buttonSM_YouTube.onClick.AddListener(ButtonSM_YouTube);
    buttonSM_PayPalDonate.onClick.AddListener(ButtonSM_PayPalDonate);

    buttonPlayerModel1.onClick.AddListener(ButtonPlayerModel1);
    buttonPlayerModel2.onClick.AddListener(ButtonPlayerModel2);

    inputFieldPlayerName.characterLimit = 20;
    inputFieldServerName.characterLimit = 30;
    inputFieldIP.characterLimit = 30;

    sliderRoundTime.onValueChanged.AddListener(OnSliderRoundTimeChanged);
    dropdownGameMode.onValueChanged.AddListener(OnDropdownGameModeChange);
    toggleFriendlyFire.onValueChanged.AddListener(OnToggleFriendlyFireChange);
    toggleBloodEffects.onValueChanged.AddListener(OnToggleBloodEffectsChange);
    sliderFlagCaptureLimit.onValueChanged.AddListener(OnSliderFlagCaptureLimitChange);
    inputFieldPlayerName.onValueChanged.AddListener(OnInputFieldPlayerNameChange);
    inputFieldServerName.onValueChanged.AddListener(OnInputFieldServerNameChange);
    inputFieldIP.onValueChanged.AddListener(OnInputFieldJoinByIpIPChange);

    ShowMouseCursor();
    // Reads the stored volume, falling back to the field's 1. AudioListener.volume set here is set
    // again to 0 or 1 by the dedicated-server branch near the end of Start.
    gameVolume = PlayerPrefs.GetFloat("Game Volume", gameVolume);

    if (PlayerPrefs.HasKey("Game Volume"))
    {
      AudioListener.volume = PlayerPrefs.GetFloat("Game Volume");
    }
    else
    {
      PlayerPrefs.SetFloat("Game Volume", gameVolume);
    }

    // The same restore pattern is used for each setting: if the key exists, load it into the field
    // and its labels; otherwise store the field's default so the key exists from now on.
    if (PlayerPrefs.HasKey("Player Name"))
    {
      playerName = PlayerPrefs.GetString("Player Name");
      textPlayerName.text = PlayerPrefs.GetString("Player Name");
      // Writes to the first child Text component rather than InputField.text, so
      // OnInputFieldPlayerNameChange is not fired by the restore.
      inputFieldPlayerName.GetComponentInChildren<Text>().text = PlayerPrefs.GetString("Player Name");
      inputFieldPlayerName.GetComponentInChildren<Text>().fontSize = 14;

    }
    else
    {
      PlayerPrefs.SetString("Player Name", playerName);
    }
    if (PlayerPrefs.HasKey("Player Model"))
    {

      playerModel = PlayerPrefs.GetString("Player Model");

      if (PlayerPrefs.GetString("Player Model") == "US")
      {

      }

      //US, rebel
      if (PlayerPrefs.GetString("Player Model") == "Rebel")
      {

      }
    }
    else
    {
      PlayerPrefs.SetString("Player Model", "US");
    }

    // An empty stored name counts as missing and is replaced with the default "Server Name".
    if (PlayerPrefs.HasKey("Server Name") && PlayerPrefs.GetString("Server Name") != string.Empty)
    {
      serverName = PlayerPrefs.GetString("Server Name");
      textServerName.text = PlayerPrefs.GetString("Server Name");
      inputFieldServerName.GetComponentInChildren<Text>().text = PlayerPrefs.GetString("Server Name");
      inputFieldServerName.GetComponentInChildren<Text>().fontSize = 14;
    }
    else
    {
      PlayerPrefs.SetString("Server Name", serverName);
    }

    if (PlayerPrefs.HasKey("JoinByIpIP") && PlayerPrefs.GetString("JoinByIpIP") != string.Empty)
    {
      JoinByIpIP = PlayerPrefs.GetString("JoinByIpIP");
      textIP.text = PlayerPrefs.GetString("JoinByIpIP");
      inputFieldIP.GetComponentInChildren<Text>().text = PlayerPrefs.GetString("JoinByIpIP");
      inputFieldIP.GetComponentInChildren<Text>().fontSize = 14;
    }
    else
    {
      PlayerPrefs.SetString("JoinByIpIP", JoinByIpIP);
    }

    // Setting the slider value fires OnSliderFlagCaptureLimitChange if the value differs, which
    // rewrites the same pref and label.
    if (PlayerPrefs.HasKey("serverFlagCapLimit"))
    {
      serverFlagCapLimit = PlayerPrefs.GetInt("serverFlagCapLimit");
      sliderFlagCaptureLimit.value = PlayerPrefs.GetInt("serverFlagCapLimit");
      textFlagCapLimit.text = "Flag Capture Limit: " + PlayerPrefs.GetInt("serverFlagCapLimit").ToString();
    }
    else
    {
      // With no saved limit, the slider's current value is stored rounded to an int; for example,
      // 2.6 becomes 3.
      PlayerPrefs.SetInt("serverFlagCapLimit", Mathf.RoundToInt(sliderFlagCaptureLimit.value));
      textFlagCapLimit.text = "Flag Capture Limit: " + Mathf.RoundToInt(sliderFlagCaptureLimit.value).ToString();
    }

    if (PlayerPrefs.HasKey("serverRoundTime"))
    {
      serverRoundTime = PlayerPrefs.GetFloat("serverRoundTime");
      sliderRoundTime.value = PlayerPrefs.GetFloat("serverRoundTime");
      textRoundTime.text = "Round Time: " + PlayerPrefs.GetFloat("serverRoundTime").ToString() + " Minutes";
    }
    else
    {
      // Stored as a float without rounding, unlike the flag limit.
      PlayerPrefs.SetFloat("serverRoundTime", sliderRoundTime.value);
      textRoundTime.text = "Round Time: " + sliderRoundTime.value.ToString() + " Minutes";
    }

    // Supporter path: SupCat is set to 1 and missing hat or seeds prefs default to on. Hat on
    // shows supHat and supHat2 and hides helmet; hat off does the reverse.
    if (isSup)
    {
      supCanvas.SetActive(true);
      openSupportSetButton.gameObject.SetActive(true);
      PlayerPrefs.SetInt("SupCat", 1);

      if (PlayerPrefs.HasKey("SupSeeds"))
      {
        if (PlayerPrefs.GetInt("SupSeeds") == 1)
        {
          supSeedsToggle.isOn = true;
        }
        else
        {
          supSeedsToggle.isOn = false;
        }
      }
      else
      {
        PlayerPrefs.SetInt("SupSeeds", 1);
        supSeedsToggle.isOn = true;
      }

      if (PlayerPrefs.HasKey("SupHat"))
      {
        if (PlayerPrefs.GetInt("SupHat") == 1)
        {
          supHatToggle.isOn = true;
          supHat.SetActive(true);
          supHat2.SetActive(true);
          helmet.SetActive(false);
        }
        else
        {
          supHatToggle.isOn = false;
          supHat.SetActive(false);
          supHat2.SetActive(false);
          helmet.SetActive(true);
        }
      }
      else
      {
        PlayerPrefs.SetInt("SupHat", 1);
        supHatToggle.isOn = true;
        supHat.SetActive(true);
        supHat2.SetActive(true);
        helmet.SetActive(false);
      }
    }
    else
    {
      // Without isSup, the support button appears only when both supporter prefs were saved
      // before. Here only the toggles follow the prefs; the hat and helmet objects are left as
      // they are.
      if (PlayerPrefs.HasKey("SupSeeds") && PlayerPrefs.HasKey("SupHat"))
      {
        openSupportSetButton.gameObject.SetActive(true);
        PlayerPrefs.SetInt("SupCat", 1);
        if (PlayerPrefs.GetInt("SupSeeds") == 1)
        {
          supSeedsToggle.isOn = true;
        }
        else
        {
          supSeedsToggle.isOn = false;
        }

        if (PlayerPrefs.GetInt("SupHat") == 1)
        {
          supHatToggle.isOn = true;
        }
        else
        {
          supHatToggle.isOn = false;
        }
      }
    }

    // Menu music starts silent.
    menuMusicAudioSource.volume = 0;

    if (PlayerPrefs.HasKey("FriendlyFire_0off_1on"))
    {
      if (PlayerPrefs.GetInt("FriendlyFire_0off_1on") == 1)
      {
        toggleFriendlyFire.isOn = true;
      }
      else
      {
        toggleFriendlyFire.isOn = false;
      }
    }
    else
    {
      // Friendly fire defaults to on when it has never been saved.
      PlayerPrefs.SetInt("FriendlyFire_0off_1on", 1);
      toggleFriendlyFire.isOn = true;
    }

    if (PlayerPrefs.HasKey("BloodEffects_0off_1on"))
    {
      BloodEffects_0off_1on = PlayerPrefs.GetInt("BloodEffects_0off_1on");

      if (BloodEffects_0off_1on == 1)
      {
        toggleBloodEffects.isOn = true;
      }
      else
      {
        toggleBloodEffects.isOn = false;
      }
    }
    else
    {
      PlayerPrefs.SetInt("BloodEffects_0off_1on", 1);
      toggleBloodEffects.isOn = true;
    }

    // Stored as "DM" or "CTF"; any other stored string leaves the dropdown as it is. Index 0 is DM
    // and 1 is CTF, matching OnDropdownGameModeChange.
    if (PlayerPrefs.HasKey("dropdownGameMode"))
    {
      if (PlayerPrefs.GetString("dropdownGameMode") == "DM")
      {
        dropdownGameMode.value = 0;
      }
      if (PlayerPrefs.GetString("dropdownGameMode") == "CTF")
      {
        dropdownGameMode.value = 1;
      }
    }
    else
    {
      PlayerPrefs.SetString("dropdownGameMode", "DM");
    }

    // The matchmaker must be started before CheckForMatchMakerGames uses netManager.matchMaker.
    // The first listing runs after 2 seconds and then every 2 seconds.
    netManager.StartMatchMaker();
    InvokeRepeating("CheckForMatchMakerGames", 2, 2);

    // Scans every argument. When -isDedicatedServer appears anywhere, args[1] is taken as the
    // external IP regardless of the flag's position, with its first character dropped; for
    // example, "xABC" yields "ABC". args[0] is the program, so the flag guarantees at least two
    // entries, but args[1] must be non-empty for Remove(0, 1).
    foreach (string ar in System.Environment.GetCommandLineArgs())
    {
      if (ar == "-isDedicatedServer")
      {
        isDedicatedServer = true;

        string[] args = System.Environment.GetCommandLineArgs();

        string externalIP = args[1];
        externalIP = externalIP.Remove(0, 1);

        ExternalIP_DedServer = externalIP;
      }
    }

    // A dedicated server is muted and hosts after 3 seconds; a client checks the master server
    // list after 7 seconds. Either way, AudioListener.volume is replaced here.
    if (isDedicatedServer)
    {
      PlayerPrefs.SetInt("isDedicatedServer", 1);

      AudioListener.volume = 0;

      Invoke("HostDedicatedServer", 3f);
    }
    else
    {
      PlayerPrefs.SetInt("isDedicatedServer", 0);

      AudioListener.volume = 1;
      Invoke("GetDedServerIPFromIxtaTix", 7f);
    }

    InvokeRepeating("StartGameClient", 0.1f, 0.1f);

    PlayerPrefs.SetInt("isFirstTimeLoading", 1);


    // The master server list is requested at 1 second and every 10 seconds after that. The one-off
    // check at 4 seconds polls whatever has arrived by then.
    InvokeRepeating("RefreshDedicatedServerList", 1, 10);

    InvokeRepeating("BlinkAutoSearch", 0.7f, 0.7f);

    Invoke("If7SecondsHasPassedAndMasterServerListNotFound", 4f);

    PlayerPrefs.SetInt("isFirstTimeSpawning", 1);

    // Shuts down any session still running when the menu loads; Awake has already done the same
    // before Start runs.
    if (NetworkClient.active && NetworkServer.active)
    {
      netManager.StopHost();
    }
    if (Network.isServer)
    {
      Network.Disconnect();
    }
    if (Network.isClient)
    {
      netManager.StopClient();
    }
  }




  void Awake()
  {
    ShowMouseCursor();

    // Replaces any inspector reference with the first NetManagerPlayerSelector found in the scene,
    // before Start uses it.
    netManager = FindObjectOfType<NetManagerPlayerSelector>();

    if (NetworkClient.active && NetworkServer.active)
    {
      netManager.StopHost();
    }
    if (Network.isServer)
    {
      Network.Disconnect();
    }
    if (Network.isClient)
    {
      netManager.StopClient();
    }
  }

  void sendIP()
  {
    DebugConsole.Log("SendIP");
  }

  void Update()
  {
    DebugConsole.Log(Time.time.ToString());


    if (Input.GetKeyDown(KeyCode.F11))
    {
    }

    // F12 hosts a dedicated server from the menu, the same call Start schedules for dedicated
    // runs.
    if (Input.GetKeyDown(KeyCode.F12))
    {
      DebugConsole.Log("HD2");
      HostDedicatedServer();
    }

    // Advances the lighting fade every frame.
    LightingChange();

    // Keeps the cursor unlocked and visible every frame while the MainMenu scene is active.
    if (SceneManager.GetActiveScene().name == "MainMenu")
    {
      Cursor.lockState = CursorLockMode.None;
      Cursor.visible = true;
    }

    // Escape ends the process immediately, so no quit callbacks run; the PlayerPrefs are
    // written first.
    if (SceneManager.GetActiveScene().name == "MainMenu" && Input.GetKeyDown(KeyCode.Escape))
    {
      PlayerPrefs.Save();
      System.Diagnostics.Process.GetCurrentProcess().Kill();
    }
  }

  /// <summary>
  /// Copies each edit of sendMeMessageInputField into typedMessageText, which SendMeMessage reads,
  /// and reveals the send controls that Start and SendMeMessage hide.
  /// </summary>
  void onMessageChanged(string _typed)
  {
    typedMessageText.text = _typed;

    sendMeMessageButton.gameObject.SetActive(true);
    sendMeMessageNameInputField.gameObject.SetActive(true);
    sendMeMessageEmailInputField.gameObject.SetActive(true);
  }

  public void ServerLookup(IAsyncResult ar)
  {

  }

  public void StartGameClient()
  {

  }

  /// <summary>
  /// Reads dropdownGameMode.value rather than _index; values other than 0 and 1 write nothing.
  /// </summary>
  void OnDropdownGameModeChange(int _index)
  {
    if (dropdownGameMode.value == 0)
    {
      PlayerPrefs.SetString("dropdownGameMode", "DM");
    }

    if (dropdownGameMode.value == 1)
    {
      PlayerPrefs.SetString("dropdownGameMode", "CTF");
    }
  }

  void OnMusicSlider(float _f)
  {
    if (_f > 0.1f)
    {
      PlayerPrefs.SetFloat("MenuMusic", _f);
    }
    else
    {
      PlayerPrefs.SetFloat("MenuMusic", _f);
    }
  }

  /// <summary>
  /// Stores the toggle as 1 or 0 under SupSeeds; Start reads it back to set supSeedsToggle.
  /// </summary>
  void OnSupSeedsToggle(bool _bool)
  {

    if (_bool)
    {
      PlayerPrefs.SetInt("SupSeeds", 1);
    }
    else
    {
      PlayerPrefs.SetInt("SupSeeds", 0);
    }
  }

  /// <summary>
  /// Only the pref changes here; supHat, supHat2 and helmet are switched from it at the next Start
  /// in the supporter path.
  /// </summary>
  void OnSupHatToggle(bool _bool)
  {
    if (_bool)
    {
      PlayerPrefs.SetInt("SupHat", 1);
    }
    else
    {
      PlayerPrefs.SetInt("SupHat", 0);
    }
  }

  /// <summary>
  /// Writes 1 or 0, the same form Start reads to set toggleFriendlyFire.
  /// </summary>
  void OnToggleFriendlyFireChange(bool _bool)
  {
    if (_bool)
    {
      PlayerPrefs.SetInt("FriendlyFire_0off_1on", 1);
    }

    if (!_bool)
    {
      PlayerPrefs.SetInt("FriendlyFire_0off_1on", 0);
    }
  }

  void OnToggleBloodEffectsChange(bool _bool)
  {
    if (_bool)
    {
      PlayerPrefs.SetInt("BloodEffects_0off_1on", 1);
    }

    if (!_bool)
    {
      PlayerPrefs.SetInt("BloodEffects_0off_1on", 0);
    }
  }

  void OnToggleToolTipChange(bool _bool)
  {
    if (_bool)
    {
      PlayerPrefs.SetInt("ToolTip", 1);
    }

    if (!_bool)
    {
      PlayerPrefs.SetInt("ToolTip", 0);
    }
  }

  /// <summary>
  /// Shows the raw float, so a non-whole slider value appears with decimals; for example, 7.5 gives
  /// "Round Time: 7.5 Minutes".
  /// </summary>
  void OnSliderRoundTimeChanged(float _float)
  {
    serverRoundTime = _float;
    PlayerPrefs.SetFloat("serverRoundTime", _float);
    textRoundTime.text = "Round Time: " + _float.ToString() + " Minutes";
  }

  /// <summary>
  /// Mathf.RoundToInt sends halves to the even integer, so 2.5 gives 2 and 3.5 gives 4.
  /// </summary>
  void OnSliderFlagCaptureLimitChange(float _float)
  {
    serverFlagCapLimit = Mathf.RoundToInt(_float);
    PlayerPrefs.SetInt("serverFlagCapLimit", Mathf.RoundToInt(_float));
    textFlagCapLimit.text = "Flag Capture Limit: " + Mathf.RoundToInt(_float).ToString();
  }


  /// <summary>
  /// Every keystroke is saved, including an empty name; SendMeMessage treats both empty and "Player
  /// Name" as having no name.
  /// </summary>
  void OnInputFieldPlayerNameChange(string _string)
  {
    PlayerPrefs.SetString("Player Name", _string);
    playerName = _string;
  }
  void OnInputFieldServerNameChange(string _string)
  {
    PlayerPrefs.SetString("Server Name", _string);
    serverName = _string;
  }
  /// <summary>
  /// Saved as typed; ButtonJoin uses it as the address. An empty value is replaced with the default
  /// at the next Start.
  /// </summary>
  void OnInputFieldJoinByIpIPChange(string _string)
  {
    PlayerPrefs.SetString("JoinByIpIP", _string);
    JoinByIpIP = _string;
  }


  /// <summary>
  /// Runs two servers at once. netManager hosts on hostPort, and the legacy Network server listens
  /// on brodcastServerIPServerPort with up to 16 connections, using NAT punch-through when the
  /// machine has no public address. Registration lists it under masterServerListGameTypeString with
  /// the version string as the comment.
  /// </summary>
  void HostDedicatedServer()
  {
    netManager.networkPort = hostPort;
    netManager.StartHost();
    Network.InitializeServer(16, brodcastServerIPServerPort, !Network.HavePublicAddress());
    MasterServer.RegisterHost(masterServerListGameTypeString, "plaToon Public Server", currentVersionString);
  }

  /// <summary>
  /// Shows the supporter display set and hides its opener; nothing here hides the set again.
  /// </summary>
  void OnSupportButtonClick()
  {
    SupDisplaySet.SetActive(true);
    openSupportSetButton.gameObject.SetActive(false);
  }

  /// <summary>
  /// Does not set networkPort, so it hosts on whatever port netManager already holds.
  /// </summary>
  void ButtonHost()
  {
    netManager.StartHost();
  }

  /// <summary>
  /// Hosts an online game through the matchmaker, named as typed in inputFieldServerName. The
  /// manager starts the host once the match is created.
  /// </summary>
  void ButtonHostInternet()
  {
    // Arguments: 16 slots, advertised, empty password and addresses, and score and domain 0;
    // netManager.OnMatchCreate receives the result.
    netManager.matchMaker.CreateMatch(serverName, 16, true, string.Empty, string.Empty, string.Empty, 0, 0, netManager.OnMatchCreate);
  }

  void CheckForMatchMakerGames()
  {
    // Lists page 0 with up to 20 matches, no name filter and private matches kept;
    // netManager.OnMatchList receives the result.
    netManager.matchMaker.ListMatches(0, 20, string.Empty, false, 0, 0, netManager.OnMatchList);
  }

  /// <summary>
  /// IsHost 0 marks this machine as a client. The address comes from the saved join field and the
  /// port is hostPort, which the host must also use.
  /// </summary>
  void ButtonJoin()
  {
    PlayerPrefs.SetInt("IsHost", 0);
    netManager.networkAddress = JoinByIpIP;
    netManager.networkPort = hostPort;
    netManager.StartClient();
    Debug.Log("join method called");
  }

  void ButtonQuit()
  {
    // Prefs are saved first because killing the process skips any quit callbacks.
    PlayerPrefs.Save();
    System.Diagnostics.Process.GetCurrentProcess().Kill();
  }

  /// <summary>
  /// This and the link handlers below each open a fixed address in the system browser through
  /// Application.OpenURL.
  /// </summary>
  void ButtonHomepage()
  {
    Application.OpenURL("http://www.studio.example");
  }

  void ButtonSM_Twitter()
  {
    Application.OpenURL("https://twitter.com/examplestudio");
  }

  void ButtonSM_FB()
  {
    Application.OpenURL("https://www.facebook.com/ExampleStudioGame");
  }

  void ButtonSM_Patreon()
  {
    Application.OpenURL("https://patreon.com/user?u=0000000");
  }

  void ButtonSM_IG()
  {
    Application.OpenURL("https://www.instagram.com/examplestudio/");
  }

  void ButtonSM_Home()
  {
    Application.OpenURL("http://www.studio.example");
  }

  void ButtonSM_Steam()
  {
    Application.OpenURL("http://steamcommunity.com/sharedfiles/filedetails/?id=000000000");
  }

  void ButtonSM_YouTube()
  {
    Application.OpenURL("https://www.youtube.com/playlist?list=EXAMPLE_PLAYLIST_ID");
  }

  void ButtonSM_PayPalDonate()
  {
    Application.OpenURL("http://www.studio.example/about.html");
  }

  void ButtonSupportBuy()
  {
    Application.OpenURL("http://sites.fastspring.com/examplestudio/instant/plaToon");
  }

  /// <summary>
  /// Only the pref changes; Start reads Player Model into playerModel at the next menu load.
  /// </summary>
  void ButtonPlayerModel1()
  {
    PlayerPrefs.SetString("Player Model", "US");
  }
  void ButtonPlayerModel2()
  {
    PlayerPrefs.SetString("Player Model", "Rebel");
  }

  /// <summary>
  /// Only shows the cursor; the lock state is left to Update and OnDisconnectedFromServer.
  /// </summary>
  void ShowMouseCursor()
  {
    Cursor.visible = true;
  }

  /// <summary>
  /// The request is asynchronous; results are read later through MasterServer.PollHostList.
  /// </summary>
  void RefreshDedicatedServerList()
  {
    MasterServer.RequestHostList(masterServerListGameTypeString);
  }

  void GetDedServerIPFromIxtaTix()
  {
    if (MasterServer.PollHostList() != null)
    {
      foreach (var e in MasterServer.PollHostList())
      {
      }
    }

  }

  void OnConnectedToServer()
  {

  }

  void OnFailedToConnect(NetworkConnectionError error)
  {

  }

  /// <summary>
  /// Registers with the master server using this machine's external IP as the comment.
  /// </summary>
  void StartServer(string _serverName)
  {
    Network.InitializeServer(16, brodcastServerIPServerPort, !Network.HavePublicAddress());
    MasterServer.RegisterHost(masterServerListGameTypeString, _serverName, Network.player.externalIP);
  }


  void OnServerInitialized()
  {

  }

  /// <summary>
  /// The cursor is shown but confined to the window, unlike the unlocked cursor Update sets in the
  /// MainMenu scene.
  /// </summary>
  void OnDisconnectedFromServer(NetworkDisconnection info)
  {
    Debug.Log("Disconnected from server: " + info.ToString());
    Cursor.visible = true;
    Cursor.lockState = CursorLockMode.Confined;
  }

  void RefreshHostsList()
  {
    // Requests hosts of game type "DM", not masterServerListGameTypeString.
    MasterServer.RequestHostList("DM");
  }

  /// <summary>
  /// GUI.Button and GUI.Label work only during OnGUI, so this and the other option panels have to
  /// be drawn from there. Each panel draws only while its flag is set.
  /// </summary>
  void OptionsMenu()
  {
    if (isOptionsMenu)
    {
      if (GUI.Button(new Rect(10, Screen.height / 2 - 100, 150, 25), "Graphics Options"))
      {
        // Choosing one panel clears the other panel flags, so only one panel draws at a time.
        isGraphicOptionsMenu = true;
        isAudioOptionsMenu = false;
        isControlsOptionsMenu = false;
      }
      if (GUI.Button(new Rect(10, Screen.height / 2 - 50, 150, 25), "Audio Options"))
      {
        isGraphicOptionsMenu = false;
        isAudioOptionsMenu = true;
        isControlsOptionsMenu = false;
      }
    }
  }

  public void ControlsOptions()
  {
    if (isControlsOptionsMenu)
    {
      GUI.Label(new Rect(300, Screen.height / 2 - 125, 150, 25), "Mouse Sensitivity");
      if (GUI.Button(new Rect(300, Screen.height / 2 - 100, 150, 25), "Mouse Sensitivity"))
      {

      }
      GUI.Label(new Rect(300, Screen.height / 2 - 100, 150, 25), "Movement");
      GUI.Label(new Rect(300, Screen.height / 2 - 75, 150, 25), "Combat");
    }
  }

  /// <summary>
  /// Reads QualitySettings.names[0] through [5], so at least six quality levels must exist. Each
  /// button applies its level with expensive changes allowed and saves the index under Game
  /// Graphics.
  /// </summary>
  public void GraphicsOptions()
  {
    if (isGraphicOptionsMenu)
    {
      GUI.Label(new Rect(300, Screen.height / 2 - 125, 150, 25), "Graphics Quality");
      if (GUI.Button(new Rect(300, Screen.height / 2 - 100, 150, 25), QualitySettings.names[0]))
      {
        QualitySettings.SetQualityLevel(0, true);
        PlayerPrefs.SetInt("Game Graphics", 0);
      }
      if (GUI.Button(new Rect(300, Screen.height / 2 - 50, 150, 25), QualitySettings.names[1]))
      {
        QualitySettings.SetQualityLevel(1, true);
        PlayerPrefs.SetInt("Game Graphics", 1);
      }
      if (GUI.Button(new Rect(300, Screen.height / 2, 150, 25), QualitySettings.names[2]))
      {
        QualitySettings.SetQualityLevel(2, true);
        PlayerPrefs.SetInt("Game Graphics", 2);
      }
      if (GUI.Button(new Rect(300, Screen.height / 2 + 50, 150, 25), QualitySettings.names[3]))
      {
        QualitySettings.SetQualityLevel(3, true);
        PlayerPrefs.SetInt("Game Graphics", 3);
      }
      if (GUI.Button(new Rect(300, Screen.height / 2 + 100, 150, 25), QualitySettings.names[4]))
      {
        QualitySettings.SetQualityLevel(4, true);
        PlayerPrefs.SetInt("Game Graphics", 4);
      }
      if (GUI.Button(new Rect(300, Screen.height / 2 + 150, 150, 25), QualitySettings.names[5]))
      {
        QualitySettings.SetQualityLevel(5, true);
        PlayerPrefs.SetInt("Game Graphics", 5);
      }
    }
  }


  public void AudioOptions()
  {
    if (isAudioOptionsMenu)
    {
      GUI.Label(new Rect(Screen.width / 2, Screen.height / 2 - 20, Screen.width / 2, 25), "Audio Volume");
      // Slider range is 0 to 1, and the label shows two decimals; for example, 0.456 shows 0.46.
      // The volume and the pref are written on every GUI pass while the panel is open.
      gameVolume = GUI.HorizontalSlider(new Rect(Screen.width / 2, Screen.height / 2, Screen.width / 2 - 35, 25), gameVolume, 0.0f, 1.0f);
      GUI.Label(new Rect(Screen.width - 35, Screen.height / 2 - 5, 50, 25), "" + System.Math.Round(gameVolume, 2));
      AudioListener.volume = gameVolume;
      PlayerPrefs.SetFloat("Game Volume", gameVolume);
    }
  }
  /// <summary>
  /// Back returns to the first menu and clears every options flag.
  /// </summary>
  void BackButton()
  {
    if (!isFirstMenu)
    {
      if (GUI.Button(new Rect(10, Screen.height - 35, 150, 25), "Back"))
      {
        isFirstMenu = true;
        isOptionsMenu = false;
        isGraphicOptionsMenu = false;
        isAudioOptionsMenu = false;
        isControlsOptionsMenu = false;
      }
    }
  }

  /// <summary>
  /// Fades from dark to daylight: the sun, ambient and reflection rise while the spot and point
  /// lights dim. At t = 0.5 (about 2.5 seconds in), the sun is at 0.4 intensity and 12.5 degrees
  /// pitch, ambient and reflection are 0.3, the spot light is 3.75 and the point light is 0.5.
  /// Mathf.Lerp clamps t, so a final step past 1 changes nothing.
  /// </summary>
  void LightingChange()
  {
    if (lightingPersentage0to1 < 1)
    {
      lightingPersentage0to1 += lightingChangeSpeed * Time.deltaTime;
    }

    sun.intensity = Mathf.Lerp(0f, 0.8f, lightingPersentage0to1);
    sun.transform.localEulerAngles = new Vector3(Mathf.Lerp(-25, 50, lightingPersentage0to1), sun.transform.localEulerAngles.y, sun.transform.localEulerAngles.z);

    RenderSettings.ambientIntensity = Mathf.Lerp(0f, 0.6f, lightingPersentage0to1);
    RenderSettings.reflectionIntensity = Mathf.Lerp(0f, 0.6f, lightingPersentage0to1);

    spotLight.intensity = Mathf.Lerp(6.5f, 1f, lightingPersentage0to1);
    pointLight.intensity = Mathf.Lerp(1f, 0f, lightingPersentage0to1);
  }

  void If7SecondsHasPassedAndMasterServerListNotFound()
  {
    // Runs once, 4 seconds after Start. It connects over the legacy network to the saved server
    // only when no host list has arrived, the key exists and this machine is not already a client.
    if (MasterServer.PollHostList() == null && PlayerPrefs.HasKey("LastDedServerIP"))
    {
      if (Network.isClient)
      {
        return;
      }

      Network.Connect(PlayerPrefs.GetString("LastDedServerIP"), brodcastServerIPServerPort);
      return;
    }
  }

  /// <summary>
  /// Builds the message as the typed text, then the player, name and email parts, separated by
  /// spaces. For example, typed "Hi", player name "P", name "N" and an empty email give "Hi
  /// CustName: P Name: N  ". With no Player Name key at all, the bare "CustName: " prefix stays.
  /// </summary>
  void SendMeMessage()
  {
    string _playerName = "CustName: ";
    string _emailPlayerTyped = sendMeMessageEmailInputField.text;
    string _nameOfPerson = sendMeMessageNameInputField.text;

    if (sendMeMessageEmailInputField.text != string.Empty)
    {
      _emailPlayerTyped = "Email: " + sendMeMessageEmailInputField.text + " ";
    }

    if (sendMeMessageNameInputField.text != string.Empty)
    {
      _nameOfPerson = "Name: " + sendMeMessageNameInputField.text + " ";
    }

    if (PlayerPrefs.HasKey("Player Name"))
    {
      // An empty name or the default "Player Name" drops the prefix entirely.
      if (PlayerPrefs.GetString("Player Name") != string.Empty && PlayerPrefs.GetString("Player Name") != "Player Name")
      {
        _playerName += PlayerPrefs.GetString("Player Name");
      }
      else
      {
        _playerName = string.Empty;
      }
    }
    string _typed = typedMessageText.text + " " + _playerName + " " + _nameOfPerson + " " + _emailPlayerTyped;

    emailCommnentScript.SendEmail(_typed);

    // Replaces the typed text; the send controls stay hidden until the message field is edited
    // again.
    typedMessageText.text = "Sent! Thank you. (if you are connected to the internet)";
    sendMeMessageButton.gameObject.SetActive(false);
    sendMeMessageNameInputField.gameObject.SetActive(false);
    sendMeMessageEmailInputField.gameObject.SetActive(false);
  }

  void OnHostButtonClick()
  {
    // Swaps the single host button for the direct and matchmaker host buttons hidden in Start.
    hostButtonFirst.gameObject.SetActive(false);

    buttonHost.gameObject.SetActive(true);
    buttonHostInternet.gameObject.SetActive(true);
  }

  void BlinkAutoSearch()
  {
    isBlinkingAutoSearchMessage = !isBlinkingAutoSearchMessage;
  }
}
