/*
 * Lets a character on a menu scene be driven by the local player, forwarding buttons and mouse
 * input to movement, animation, camera and weapon components reached through PIPScript. Awake
 * disables the component unless isMenuCharacter is already set, so Update runs only for a menu
 * character or after SetMenuCharacterAtStart enables it. Start then applies the saved name, hat
 * and model from PlayerPrefs. Each frame, PlayerMove sets movement flags and animator bools, and
 * PlayerRotate applies yaw to the body and pitch to RotateX_Trans, copying the result to the
 * weapon holders.
 */
using UnityEngine;
using UnityEngine.UI;

public class GartetiaPlayerMenu : MonoBehaviour
{
    public bool isMenuCharacter;
    public playerPlugInScript PIPScript;
    /// <summary>
    /// Multiplies every mouse rotation; currentSniperSensitivity multiplies it too, except on the
    /// diving path.
    /// </summary>
    public float mouseSensitivity = 1f;
    public float currentSniperSensitivity = 1f;

    void Awake()
    {
        // Unity skips Update and Start for a disabled component, so a non-menu character does no
        // input handling.
        if (isMenuCharacter == false)
            this.enabled = false;
    }

    void Start()
    {
        // Start only runs once the component is first enabled, so a character switched on later by
        // SetMenuCharacterAtStart still reaches this call, with isMenuCharacter already true.
        if (isMenuCharacter)
            CustCharacterSync();
    }

    /// <summary>
    /// Public entry that turns an ordinary character into the menu character: setting the flag
    /// before enabling makes the pending Start sync the customisation and lets Update handle input.
    /// </summary>
    public void SetMenuCharacterAtStart()
    {
        isMenuCharacter = true;
        this.enabled = true;
        PIPScript.gartetiaPlayerCamScript.enabled = true;
        foreach (var item in PIPScript.gartetiaPlayerHealthScript.hitboxCols)
        {
            item.gameObject.layer = 11;
        }
        PIPScript.gameObject.layer = 8;
        PIPScript.rb.isKinematic = false;
        // Runs last, after the layers and physics are set up.
        PIPScript.gartetiaPlayerCamScript.SetCamToPlayerPrefsForLocalPlayer();
    }

    void Update()
    {
        if (isMenuCharacter == false)
            return;

        PlayerMove();
        PlayerRotate();
    }

    /// <summary>
    /// Reads saved customisation and pushes it to the name label and mesh component; a missing key
    /// keeps the default, so with no saved data hat is 0 and model is 1.
    /// </summary>
    public void CustCharacterSync()
    {
        string playerName = "Player Name";
        int hat = 0;
        int mesh = 1;

        if (PlayerPrefs.HasKey("Player Name"))
            playerName = PlayerPrefs.GetString("Player Name");
        if (PlayerPrefs.HasKey("hat"))
            hat = PlayerPrefs.GetInt("hat");
        if (PlayerPrefs.HasKey("model"))
            mesh = PlayerPrefs.GetInt("model");

        // Normalises blank or generic names, so a stored "" or "Player" becomes "Player Name".
        if (playerName == string.Empty || playerName == "Player Name" || playerName == "Player")
        {
            playerName = "Player Name";
        }


        PIPScript.playerName = playerName;
        PIPScript.playerNameText.text = playerName;
        PIPScript.gartetiaPlayerMeshesScript.ChangeHat(hat);
        PIPScript.gartetiaPlayerMeshesScript.ChangeMesh(mesh);
    }

    /// <summary>
    /// Held buttons set flags on the move script every frame, while animator bools are written only
    /// when they differ, so PlayAnim is called on transitions rather than every frame.
    /// </summary>
    void PlayerMove()
    {
        // GetButtonDown is true only on the frame of the press, so one press gives one jump.
        if (Input.GetButtonDown("Jump"))
        {
            PIPScript.gartetiaPlayerMoveScript.PlayerJump();
        }
        if (Input.GetButton("Forward"))
        {
            PIPScript.gartetiaPlayerMoveScript.isForward = true;
            if (PIPScript.gartetiaPlayerAnimScript.anim.GetBool("Walk") == false)
                PIPScript.gartetiaPlayerAnimScript.PlayAnim("Walk", true);
        }
        else
        {
            PIPScript.gartetiaPlayerMoveScript.isForward = false;
            if (PIPScript.gartetiaPlayerAnimScript.anim.GetBool("Walk") == true)
                PIPScript.gartetiaPlayerAnimScript.PlayAnim("Walk", false);
        }
        if (Input.GetButton("Backwards"))
        {
            PIPScript.gartetiaPlayerMoveScript.isBackwards = true;
            if (PIPScript.gartetiaPlayerAnimScript.anim.GetBool("WalkBackwards") == false)
                PIPScript.gartetiaPlayerAnimScript.PlayAnim("WalkBackwards", true);
        }
        else
        {
            PIPScript.gartetiaPlayerMoveScript.isBackwards = false;
            if (PIPScript.gartetiaPlayerAnimScript.anim.GetBool("WalkBackwards") == true)
                PIPScript.gartetiaPlayerAnimScript.PlayAnim("WalkBackwards", false);
        }
        if (Input.GetButton("Strafe Left"))
        {
            PIPScript.gartetiaPlayerMoveScript.isStrafeLeft = true;
            if (PIPScript.gartetiaPlayerAnimScript.anim.GetBool("StrafeLeft") == false)
                PIPScript.gartetiaPlayerAnimScript.PlayAnim("StrafeLeft", true);
        }
        else
        {
            PIPScript.gartetiaPlayerMoveScript.isStrafeLeft = false;
            if (PIPScript.gartetiaPlayerAnimScript.anim.GetBool("StrafeLeft") == true)
                PIPScript.gartetiaPlayerAnimScript.PlayAnim("StrafeLeft", false);
        }
        if (Input.GetButton("Strafe Right"))
        {
            PIPScript.gartetiaPlayerMoveScript.isStrafeRight = true;
            if (PIPScript.gartetiaPlayerAnimScript.anim.GetBool("StrafeRight") == false)
                PIPScript.gartetiaPlayerAnimScript.PlayAnim("StrafeRight", true);
        }
        else
        {
            PIPScript.gartetiaPlayerMoveScript.isStrafeRight = false;
            if (PIPScript.gartetiaPlayerAnimScript.anim.GetBool("StrafeRight") == true)
                PIPScript.gartetiaPlayerAnimScript.PlayAnim("StrafeRight", false);
        }
        if (Input.GetButton("Run"))
        {
            PIPScript.gartetiaPlayerMoveScript.isRuning = true;
            if (PIPScript.gartetiaPlayerAnimScript.anim.GetBool("Run") == false)
                PIPScript.gartetiaPlayerAnimScript.PlayAnim("Run", true);
        }
        else
        {
            PIPScript.gartetiaPlayerMoveScript.isRuning = false;
            if (PIPScript.gartetiaPlayerAnimScript.anim.GetBool("Run") == true)
                PIPScript.gartetiaPlayerAnimScript.PlayAnim("Run", false);
        }

        // Uses press-only checks, so holding a key does not repeatedly release the ledge; pressing
        // Forward and Left in the same frame calls LetGoOfLedge with "Drop" and then with "Jump".
        if (PIPScript.gartetiaPlayerMoveScript.isGrabbingLedge)
        {
            if (Input.GetButtonDown("Strafe Right") || Input.GetButtonDown("Strafe Left") || Input.GetButtonDown("Backwards"))
            {
                PIPScript.gartetiaPlayerMoveScript.LetGoOfLedge("Drop");
            }
            if (Input.GetButtonDown("Forward") || Input.GetButtonDown("Jump"))
            {
                PIPScript.gartetiaPlayerMoveScript.LetGoOfLedge("Jump");
            }

        }
    }

    /// <summary>
    /// Localeulerangles.x comes back in 0..360, so looking up reads near 360 rather than negative;
    /// the Mathf.Clamp on the mouse term limits only the change per frame, and the later range
    /// clamps act on the resulting angle.
    /// </summary>
    void PlayerRotate()
    {
        if (PIPScript == null)
            return;
        if (PIPScript.gartetiaPlayerMoveScript.isCamAlwaysUpright)
        {
            if (PIPScript.gartetiaPlayerMoveScript.isDiving)
            { //Has parent

                // While diving, RotateX_Trans is detached so it can turn on its own instead of
                // following the body.
                if (PIPScript.gartetiaPlayerMoveScript.RotateX_Trans.parent != null)
                {
                    PIPScript.gartetiaPlayerMoveScript.RotateX_Trans.parent = null;
                }

                // Example: x at 355 (looking up) minus a frame delta of 10 gives 345, which lands
                // in the upper branch and stays within 270..360; x at 10 minus 5 gives 5, kept
                // within -90..90.
                float amount = PIPScript.gartetiaPlayerMoveScript.RotateX_Trans.localEulerAngles.x;
                amount -= Mathf.Clamp(Input.GetAxis("Mouse Y") * PIPScript.gartetiaPlayerMoveScript.rotateSpeed * mouseSensitivity * Time.deltaTime, -89, 89);
                Vector3 eulerV = new Vector3(amount, 0, 0);

                if (eulerV.x < 120)
                {
                    eulerV = new Vector3(Mathf.Clamp(eulerV.x, -90, 90), 0, 0);
                }
                else if (eulerV.x > 121)
                {
                    eulerV = new Vector3(Mathf.Clamp(eulerV.x, 270, 360), 0, 0);
                }
                // Once detached it no longer follows the player, so its position is copied each
                // frame.
                PIPScript.gartetiaPlayerMoveScript.RotateX_Trans.position = PIPScript.trans.position;
                // Keeps only the current yaw and zeroes tilt before Rotate applies the clamped
                // pitch and the new yaw in local space.
                PIPScript.gartetiaPlayerMoveScript.RotateX_Trans.eulerAngles = new Vector3(0, PIPScript.gartetiaPlayerMoveScript.RotateX_Trans.eulerAngles.y, 0);
                PIPScript.gartetiaPlayerMoveScript.RotateX_Trans.Rotate(eulerV.x, Input.GetAxisRaw("Mouse X") * PIPScript.gartetiaPlayerMoveScript.rotateSpeed * mouseSensitivity * Time.deltaTime, 0);
                PIPScript.gartetiaPlayerAttackScript.WeaponHolder.eulerAngles = PIPScript.gartetiaPlayerMoveScript.RotateX_Trans.eulerAngles;
                PIPScript.gartetiaPlayerAttackScript.WeaponHolder2Left.eulerAngles = PIPScript.gartetiaPlayerMoveScript.RotateX_Trans.eulerAngles;
            }
            else //Not Diving
            {
                // Reattached when not diving so pitch is local to the body, which takes the yaw
                // below.
                if (PIPScript.gartetiaPlayerMoveScript.RotateX_Trans.parent == null)
                {
                    PIPScript.gartetiaPlayerMoveScript.RotateX_Trans.parent = PIPScript.trans;
                }


                // Yaw turns the whole rigidbody transform; pitch stays on RotateX_Trans.
                PIPScript.rb.transform.Rotate(0, Input.GetAxisRaw("Mouse X") * PIPScript.gartetiaPlayerMoveScript.rotateSpeed * currentSniperSensitivity * mouseSensitivity * Time.deltaTime, 0);
                float amount = PIPScript.gartetiaPlayerMoveScript.RotateX_Trans.localEulerAngles.x;
                amount -= Mathf.Clamp(Input.GetAxis("Mouse Y") * PIPScript.gartetiaPlayerMoveScript.rotateSpeed * currentSniperSensitivity * mouseSensitivity * Time.deltaTime, -90, 90);
                Vector3 eulerV = new Vector3(amount, 0, 0);
                if (eulerV.x < 120)
                {
                    eulerV = new Vector3(Mathf.Clamp(eulerV.x, -90, 90), 0, 0);
                }
                else if (eulerV.x > 121)
                {
                    eulerV = new Vector3(Mathf.Clamp(eulerV.x, 270, 360), 0, 0);
                }
                // WeaponHolder copies the local pitch, while WeaponHolder2Left copies the world
                // angles, which include the body's yaw.
                PIPScript.gartetiaPlayerMoveScript.RotateX_Trans.localEulerAngles = eulerV;
                PIPScript.gartetiaPlayerAttackScript.WeaponHolder.localEulerAngles = PIPScript.gartetiaPlayerMoveScript.RotateX_Trans.localEulerAngles;
                PIPScript.gartetiaPlayerAttackScript.WeaponHolder2Left.eulerAngles = PIPScript.gartetiaPlayerMoveScript.RotateX_Trans.eulerAngles;
            }
        }
        else
        {
            // Upright camera off: only the per-frame mouse delta is clamped, the resulting pitch
            // is not, and only WeaponHolder follows.
            PIPScript.rb.transform.Rotate(0, Input.GetAxisRaw("Mouse X") * PIPScript.gartetiaPlayerMoveScript.rotateSpeed * currentSniperSensitivity * mouseSensitivity * Time.deltaTime, 0);
            float amount = PIPScript.gartetiaPlayerMoveScript.RotateX_Trans.localEulerAngles.x;
            amount -= Mathf.Clamp(Input.GetAxis("Mouse Y") * PIPScript.gartetiaPlayerMoveScript.rotateSpeed * currentSniperSensitivity * mouseSensitivity * Time.deltaTime, -90, 90);

            PIPScript.gartetiaPlayerMoveScript.RotateX_Trans.localEulerAngles = new Vector3(amount, 0, 0);
            PIPScript.gartetiaPlayerAttackScript.WeaponHolder.localEulerAngles = PIPScript.gartetiaPlayerMoveScript.RotateX_Trans.localEulerAngles;
        }
    }

}
