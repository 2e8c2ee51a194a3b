/*
 * Runs the in-game options panel and keeps its controls, the saved PlayerPrefs and the running
 * game in step. Awake registers the first instance as the static singleton, wires the two toggles
 * and hides the panel. Start then wires the other controls and loads each saved setting, writing a
 * default of 1 for volume, sensitivity and the two flags when their key is missing. Each listener
 * saves its new value to PlayerPrefs and then applies it to the audio listener, the local network
 * player or the public flag fields that other scripts read.
 */
using UnityEngine;
using UnityEngine.UI;

public class CanvasOptions : MonoBehaviour
{
    /// <summary>
    /// Only the first CanvasOptions to wake sets this; later copies leave it unchanged.
    /// </summary>
    public static CanvasOptions instance;

    public GameObject canvasOptionsGM;
    public Slider audioSlider;
    public Slider mouseSensitivitySlider;
    public Text mouseSensitivityText;
    public InputField changeNameInputField;
    /// <summary>
    /// Start copies this into the name field's limit, and CanvasesMaster.Start copies it into its
    /// pop-up field, so one value caps both.
    /// </summary>
    public int playerNameChracterLimit = 22;

    public Button exitToMenuButton;
    public Button suicideButton;

    /// <summary>
    /// Mirrors the BloodFX preference: 0 is off, and Start treats any other stored value as on.
    /// </summary>
    public int isBloodFX = 1;
    public Toggle toggleBloodFX;

    /// <summary>
    /// Mirrors the ToolTip preference; CanvasToolTip.Use shows nothing while this is 0.
    /// </summary>
    public int isToolTip = 1;
    public Toggle toggleToolTip;

    public Button supporterOptions;

    void Awake()
    {
        if (instance == null) { instance = this; }

        // The toggles get their listeners before Start writes isOn from the saved prefs, so a load
        // that changes a toggle also fires its listener and stores the same value again.
        toggleBloodFX.onValueChanged.AddListener(OntoggleBloodFX);
        toggleToolTip.onValueChanged.AddListener(OntoggleToolTip);

        // Hidden at first; CanvasesMaster.DisplayEscapeMenu shows it while the escape menu is
        // open.
        canvasOptionsGM.SetActive(false);
    }

    // Use this for initialization
    void Start ()
    {
        changeNameInputField.characterLimit = playerNameChracterLimit;

        changeNameInputField.onEndEdit.AddListener(OnchangeNameInputField);
        // The slider listeners are added before the saved values are applied below, so a change of
        // slider value fires them and saves and applies the same setting again.
        audioSlider.onValueChanged.AddListener(OnAudioSlider);
        mouseSensitivitySlider.onValueChanged.AddListener(OnMouseSensitivitySlider);
        exitToMenuButton.onClick.AddListener(OnexitToMenuButton);
        suicideButton.onClick.AddListener(OnsuicideButton);

        //check playerprefs
        if (PlayerPrefs.HasKey("VolumeMaster"))
        {
            //dedicated server should be muted
            if (!CanvasMainMenu.instance.isDedicatedServer)
            {
                //player has selected a value, set the volume
                AudioListener.volume = PlayerPrefs.GetFloat("VolumeMaster");
                audioSlider.value = PlayerPrefs.GetFloat("VolumeMaster");
            }
        }
        else
        {
            //player has not selected a value, set the slider and volume to default
            PlayerPrefs.SetFloat("VolumeMaster", 1f);

            AudioListener.volume = PlayerPrefs.GetFloat("VolumeMaster");
            audioSlider.value = PlayerPrefs.GetFloat("VolumeMaster");
        }

        // The label shows one decimal place, so a stored 0.87 reads as 0.9 while the full value is
        // kept in the pref.
        if (PlayerPrefs.HasKey("MouseSensitivityPlayer"))
        {
            //player has selected a value, set the sensitivity
            mouseSensitivityText.text = "Player Mouse Sensitivity " + PlayerPrefs.GetFloat("MouseSensitivityPlayer").ToString("F1");
            mouseSensitivitySlider.value = PlayerPrefs.GetFloat("MouseSensitivityPlayer");
        }
        else
        {
            //player has not selected a value, set the slider and sensitivity to default
            PlayerPrefs.SetFloat("MouseSensitivityPlayer", 1f);

            mouseSensitivityText.text = "Player Mouse Sensitivity " + PlayerPrefs.GetFloat("MouseSensitivityPlayer").ToString("F1");
            mouseSensitivitySlider.value = PlayerPrefs.GetFloat("MouseSensitivityPlayer");
        }

        // With no saved name, the input field keeps the text it already has.
        if (PlayerPrefs.HasKey("Player Name"))
        {
            //player has selected a value, set the name
            changeNameInputField.text = PlayerPrefs.GetString("Player Name");
        }


        if (PlayerPrefs.HasKey("BloodFX"))
        {
            isBloodFX = PlayerPrefs.GetInt("BloodFX");
            if (isBloodFX == 0)
            {
                toggleBloodFX.isOn = false;
            }
            else
            {
                toggleBloodFX.isOn = true;
            }
        }
        else
        {
            // With no saved key, the default is stored as on, but the toggle keeps whatever state
            // it already shows.
            PlayerPrefs.SetInt("BloodFX", 1);
            isBloodFX = 1;
        }

        if (PlayerPrefs.HasKey("ToolTip"))
        {
            isToolTip = PlayerPrefs.GetInt("ToolTip");
            if (isToolTip == 0)
            {
                toggleToolTip.isOn = false;
            }
            else
            {
                toggleToolTip.isOn = true;
            }
        }
        else
        {
            PlayerPrefs.SetInt("ToolTip", 1);
            isToolTip = 1;
        }
    }

    /// <summary>
    /// Saves the slider value, then sets the global AudioListener volume from the value it just
    /// stored.
    /// </summary>
    void OnAudioSlider(float _float)
    {
        PlayerPrefs.SetFloat("VolumeMaster", _float);
        AudioListener.volume = PlayerPrefs.GetFloat("VolumeMaster");
    }

    /// <summary>
    /// Saves the sensitivity, updates the label and, when a local network player exists, passes the
    /// value to its movement script.
    /// </summary>
    void OnMouseSensitivitySlider(float _float)
    {
        PlayerPrefs.SetFloat("MouseSensitivityPlayer", _float);
        mouseSensitivityText.text = "Player Mouse Sensitivity " + PlayerPrefs.GetFloat("MouseSensitivityPlayer").ToString("F1");
        // Writing the same value back does not loop, because Unity's slider skips onValueChanged
        // when the value does not change.
        mouseSensitivitySlider.value = PlayerPrefs.GetFloat("MouseSensitivityPlayer");
        if (NetPlayerMaster.instance != null) { NetPlayerMaster.instance.npMoveScript.mouseSensitivity = PlayerPrefs.GetFloat("MouseSensitivityPlayer"); }
    }

    /// <summary>
    /// Runs when editing ends, not on each keystroke; it saves the name and, in a match, asks the
    /// server through the local player to rename.
    /// </summary>
    void OnchangeNameInputField(string _string)
    {
        PlayerPrefs.SetString("Player Name", _string);
        if (NetPlayerMaster.instance != null) { NetPlayerMaster.instance.CallCmdChangeName(_string); }
    }

    /// <summary>
    /// Hides the options panel before passing control to the main menu canvas.
    /// </summary>
    void OnexitToMenuButton()
    {
        instance.canvasOptionsGM.SetActive(false);
        BackToMenu();
    }

    void BackToMenu()
    {
        CanvasMainMenu.instance.OnReturnToMenu();
    }

    /// <summary>
    /// Sends the suicide command only while a local player exists and the round is not ending.
    /// </summary>
    void OnsuicideButton()
    {
        if (NetPlayerMaster.instance != null)
        {
            if (!EndRound.instance.isRoundEnding) { NetPlayerMaster.instance.npHealthScript.CallCmdSuicide(); }
        }
    }

    void OnsupporterOptions()
    {
        CanvasSupporterOptions.instace.supporterOptionsCanvasGM.SetActive(true);
    }

    /// <summary>
    /// True stores 1 and false stores 0, in both the field and the pref.
    /// </summary>
    void OntoggleBloodFX(bool _bool)
    {
        if (_bool)
        {
            PlayerPrefs.SetInt("BloodFX", 1);
            isBloodFX = 1;
        }
        else
        {
            PlayerPrefs.SetInt("BloodFX", 0);
            isBloodFX = 0;
        }
    }

    void OntoggleToolTip(bool _bool)
    {
        if (_bool)
        {
            PlayerPrefs.SetInt("ToolTip", 1);
            isToolTip = 1;
        }
        else
        {
            PlayerPrefs.SetInt("ToolTip", 0);
            isToolTip = 0;
        }
    }

}
