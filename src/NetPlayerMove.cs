/*
 * Synchronizes one player's movement, look direction, velocity, animations, ledge, stacking and
 * dive states across a UNet session. On the owning client, Update reads input through PlayerMove,
 * CheckIfDoubleTapping and PlayerRotate, then sends position, rotation, pitch, velocity and
 * head-hitbox changes as commands once each passes a change threshold. Other copies ease toward
 * the last values their RPCs stored. Every command except CmdStackPlayer runs on the server and
 * relays its arguments in a matching RPC. Call wrappers write those arguments, and static Invoke
 * handlers, registered by id in the static constructor, read them back in the same order.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;


/// <summary>
/// Every command and RPC wrapper below passes channel 0 to its send call, the channel named in this
/// attribute. The class keeps two parallel sets of state: net* fields hold the latest values
/// received for a remote copy, and lastNet* fields hold what the owner last sent, so sends only
/// happen once a value has moved past a threshold.
/// </summary>
[NetworkSettings(channel = 0, sendInterval = 0.1f)]
public class NetPlayerMove : NetworkBehaviour
{
    /// <summary>
    /// Latest parent-relative position received through RpcSendPos. The remote branch of Update
    /// eases toward it only while the player's transform has a parent.
    /// </summary>
    public Vector3 netLocalPos = Vector3.zero;
    /// <summary>
    /// Latest world position received through RpcSendWorldPos, already rounded to one decimal by
    /// the owner. The remote branch of Update uses it only while the transform has no parent.
    /// </summary>
    public Vector3 netWorldPos = Vector3.zero;
    /// <summary>
    /// Target local rotation for a remote copy. RpcSendRot fills all three angles while the owner
    /// is diving, whereas RpcSendYRot replaces the whole vector with (0, y, 0), so the first yaw
    /// message after a dive discards any pitch or roll left over from it.
    /// </summary>
    Vector3 netLocalRotEAngles = Vector3.zero;
    public float netLocalRotY;
    /// <summary>
    /// Owner-side yaw that was last sent. A new yaw goes out only once the current local Y angle
    /// differs from this value by more than 5 degrees.
    /// </summary>
    float lastNetLocalRotY;
    /// <summary>
    /// Pitch received through RpcSendXRot. The remote branch of Update writes it each frame as the
    /// local X angle of both weapon holders.
    /// </summary>
    public float netLocalRotX;
    /// <summary>
    /// Owner-side pitch that was last sent. It is compared against RotateX_Trans with the same
    /// 5-degree threshold that yaw uses.
    /// </summary>
    float lastNetLocalRotX;
    /// <summary>
    /// Velocity received through RpcSendVel. Remote copies apply it to the rigidbody only when its
    /// magnitude is above 1 and otherwise set the velocity to zero.
    /// </summary>
    Vector3 netVel = Vector3.zero;
    /// <summary>
    /// Head hitbox world position for a headless player, received through RpcSendPosHeadless.
    /// Remote copies approach it with a lerp that has no snap distance.
    /// </summary>
    public Vector3 netHeadlessWorldPos = Vector3.zero;
    /// <summary>
    /// Head hitbox world Euler angles for a headless player, received through RpcSendRotHeadless
    /// and approached with the same easing as the position.
    /// </summary>
    public Vector3 netHeadlessWorldEular = Vector3.zero;

    /// <summary>
    /// Owner-side baselines for the change thresholds in Update. Each stores the raw transform or
    /// rigidbody value, not the rounded value that was sent, so the next comparison is made against
    /// where the player really was at the last send. All of them start at zero, so the first send
    /// of each value happens once it moves past its threshold away from zero.
    /// </summary>
    Vector3 lastNetWorldPos = Vector3.zero;
    Vector3 lastNetLocalPos = Vector3.zero;
    Vector3 lastNetLocalRotEAngles = Vector3.zero;
    Vector3 lastNetVel = Vector3.zero;
    Vector3 lastNetHeadlessWorldPos = Vector3.zero;
    Vector3 lastNetHeadlessWorldEular = Vector3.zero;

    /// <summary>
    /// Link to this player's master component. Every path in this class reaches the player object
    /// (PIPScript) through it. Update reads npMasterScript.PIPScript on its first line, so this
    /// must be assigned before the first frame.
    /// </summary>
    public NetPlayerMaster npMasterScript;

    /// <summary>
    /// Overall look multiplier, loaded from PlayerPrefs in Start. Every branch of PlayerRotate
    /// scales mouse input by it.
    /// </summary>
    public float mouseSensitivity = 1;
    /// <summary>
    /// Extra look multiplier that scales mouse input in both non-diving rotation branches of
    /// PlayerRotate. The diving branch does not use it.
    /// </summary>
    public float currentSniperSensitivity = 1;
    public float zoomSniperSensitivity = 0.7f;
    public float unZoomSniperSensitivity = 1f;

    /// <summary>
    /// Reads the saved sensitivity once when the component starts. If the key is absent it sets the
    /// value to 1, overriding whatever value the inspector held.
    /// </summary>
    void Start()
    {
        if (PlayerPrefs.HasKey("MouseSensitivityPlayer"))
        {
            mouseSensitivity = PlayerPrefs.GetFloat("MouseSensitivityPlayer");
        }
        else
        {
            mouseSensitivity = 1;
        }
    }


    void FixedUpdate()
    {
        
    }
    

    /// <summary>
    /// Runs every frame on each copy of the player. The three guards stop all work, for the owner
    /// and for remote copies alike, while the player object is missing, inactive or dead. After the
    /// guards, the owner branch reads input and sends changes, and the else branch applies received
    /// values.
    /// </summary>
    void Update()
    {
        if (npMasterScript.PIPScript == null) { return; }
        if (npMasterScript.PIPScript.gameObject.activeSelf == false) { return; }
        if (npMasterScript.PIPScript.gartetiaPlayerHealthScript.isDead == true) { return; }
        
        // Only the owning client reads input and sends updates. Every other copy falls through to
        // the interpolation branch below.
        if (isLocalPlayer)
        {
            // While a canvas has disabled character input, neither movement nor look input is
            // processed. The network sends further down still run, so peers keep receiving the
            // owner's position while a menu is open.
            if (CanvasesMaster.instance.isDisablingCharacterInput == false)
            {
                // Movement input and double-tap detection are skipped in a vehicle, while the
                // round is ending, and while this player is stacked on top of another one
                // (stackPIPBottom is set).
                if (npMasterScript.PIPScript.gartetiaPlayerVehiclesScript.isInVehicle == false && EndRound.instance.isRoundEnding == false && npMasterScript.PIPScript.gartetiaPlayerMoveScript.stackPIPBottom == null)
                {
                    PlayerMove();
                    CheckIfDoubleTapping();
                }

                // Look input runs only when neither vehicleID nor seatID equals 1. Unlike
                // movement, it is not gated by the round-end flag or by stacking.
                if (npMasterScript.PIPScript.gartetiaPlayerVehiclesScript.vehicleID != 1 && npMasterScript.PIPScript.gartetiaPlayerVehiclesScript.seatID != 1)
                { PlayerRotate(); }
            }


            // Sends need a NetPlayerMaster singleton and a frame on which NetworkSceneMaster
            // reports it is ready. On other frames none of the checks below run, and the baselines
            // keep their previous values.
            if (NetPlayerMaster.instance != null)
            {
                if (NetworkSceneMaster.instance.IsReadyToSendNetUpdate() == true)
                {
                    // Players without a parent send their world position. Parented players send
                    // their position relative to the parent, so moving along with a moving parent
                    // does not by itself trigger a send.
                    if (npMasterScript.PIPScript.trans.parent == null)
                    {
                        if (Vector3.Distance(npMasterScript.PIPScript.trans.position, lastNetWorldPos) > 0.17f)
                        {
                            Vector3 worldPos = npMasterScript.PIPScript.trans.position;
                            // Rounds each axis to one decimal, with power = 10^1 = 10. For
                            // example, an x of 3.14159 becomes Round(31.4159) / 10 = 3.1. The send
                            // is triggered only when the position is more than 0.17 units from the
                            // last sent position.
                            float power = Mathf.Pow(10, 1);
                            worldPos.x = Mathf.Round(worldPos.x * power) / power;
                            worldPos.y = Mathf.Round(worldPos.y * power) / power;
                            worldPos.z = Mathf.Round(worldPos.z * power) / power;
                            CallCmdSendWorldPos(worldPos);
                            lastNetWorldPos = npMasterScript.PIPScript.trans.position;
                        }
                    }
                    else
                    {
                        // The local position uses the same 0.17 threshold but is sent without
                        // rounding.
                        if (Vector3.Distance(npMasterScript.PIPScript.trans.localPosition, lastNetLocalPos) > 0.17f)
                        {
                            CallCmdSendPos(npMasterScript.PIPScript.trans.localPosition);
                            lastNetLocalPos = npMasterScript.PIPScript.trans.localPosition;
                        }
                    }



                    // While diving, the full local rotation is sent, rounded to whole degrees,
                    // once Quaternion.Angle to the last sent rotation exceeds 1 degree. Otherwise
                    // only yaw is sent, with a 5-degree threshold.
                    if (npMasterScript.PIPScript.gartetiaPlayerMoveScript.isDiving == true)
                    {
                        if (Quaternion.Angle(npMasterScript.PIPScript.trans.localRotation, Quaternion.Euler(lastNetLocalRotEAngles)) > 1f)
                        {
                            CallCmdSendRot(new Vector3(Mathf.RoundToInt(npMasterScript.PIPScript.trans.localEulerAngles.x),
                                                   Mathf.RoundToInt(npMasterScript.PIPScript.trans.localEulerAngles.y),
                                                   Mathf.RoundToInt(npMasterScript.PIPScript.trans.localEulerAngles.z)));

                            lastNetLocalRotEAngles = npMasterScript.PIPScript.trans.localEulerAngles;
                        }
                    }
                    else
                    {
                        // The difference is taken on raw Euler values in the 0–360 range. For
                        // example, turning from 10 to 16 degrees gives a difference of 6, so the
                        // rounded value 16 is sent.
                        if (Mathf.Abs((npMasterScript.PIPScript.trans.localEulerAngles.y) - (lastNetLocalRotY)) > 5f)
                        {
                            CallCmdSendYRot(Mathf.RoundToInt(npMasterScript.PIPScript.trans.localEulerAngles.y));
                            lastNetLocalRotY = npMasterScript.PIPScript.trans.localEulerAngles.y;
                        }
                    }
                    
                    

                    // Pitch is read from RotateX_Trans, the pivot that PlayerRotate drives, and is
                    // sent whether or not the player is diving. Receivers apply it to the weapon
                    // holders.
                    if (Mathf.Abs((npMasterScript.PIPScript.gartetiaPlayerMoveScript.RotateX_Trans.localEulerAngles.x) - (lastNetLocalRotX)) > 5f)
                    {
                        CallCmdSendXRot(Mathf.RoundToInt(npMasterScript.PIPScript.gartetiaPlayerMoveScript.RotateX_Trans.localEulerAngles.x));
                        lastNetLocalRotX = npMasterScript.PIPScript.gartetiaPlayerMoveScript.RotateX_Trans.localEulerAngles.x;
                    }


                    // Velocity is sent when it differs from the last sent velocity by more than 1,
                    // rounded to one decimal per axis. For example, stopping from 5 units per
                    // second gives a difference of 5, so (0, 0, 0) goes out.
                    if (Vector3.Distance(npMasterScript.PIPScript.rb.velocity, lastNetVel) > 1f)
                    {
                        Vector3 vec = npMasterScript.PIPScript.rb.velocity;
                        float power = Mathf.Pow(10, 1);
                        vec.x = Mathf.Round(vec.x * power) / power;
                        vec.y = Mathf.Round(vec.y * power) / power;
                        vec.z = Mathf.Round(vec.z * power) / power;
                        CallCmdSendVel(vec);
                        lastNetVel = npMasterScript.PIPScript.rb.velocity;
                    }


                    // The head hitbox position and world rotation are sent only while the player
                    // is headless, with thresholds of 0.17 units and 5 degrees.
                    if (npMasterScript.PIPScript.gartetiaPlayerHealthScript.isHeadless == true)
                    {
                        if (Vector3.Distance(npMasterScript.PIPScript.gartetiaPlayerHealthScript.gartetiaHitboxHead.transform.position, lastNetHeadlessWorldPos) > 0.17f)
                        {
                            Vector3 worldPos = npMasterScript.PIPScript.gartetiaPlayerHealthScript.gartetiaHitboxHead.transform.position;
                            float power = Mathf.Pow(10, 1);
                            worldPos.x = Mathf.Round(worldPos.x * power) / power;
                            worldPos.y = Mathf.Round(worldPos.y * power) / power;
                            worldPos.z = Mathf.Round(worldPos.z * power) / power;
                            CallCmdSendPosHeadless(worldPos);
                            lastNetHeadlessWorldPos = npMasterScript.PIPScript.gartetiaPlayerHealthScript.gartetiaHitboxHead.transform.position;
                        }

                        if (Quaternion.Angle(npMasterScript.PIPScript.gartetiaPlayerHealthScript.gartetiaHitboxHead.transform.rotation, Quaternion.Euler(lastNetHeadlessWorldEular)) > 5f)
                        {
                            CallCmdSendRotHeadless(new Vector3(Mathf.RoundToInt(npMasterScript.PIPScript.gartetiaPlayerHealthScript.gartetiaHitboxHead.transform.eulerAngles.x),
                                                   Mathf.RoundToInt(npMasterScript.PIPScript.gartetiaPlayerHealthScript.gartetiaHitboxHead.transform.eulerAngles.y),
                                                   Mathf.RoundToInt(npMasterScript.PIPScript.gartetiaPlayerHealthScript.gartetiaHitboxHead.transform.eulerAngles.z)));

                            lastNetHeadlessWorldEular = npMasterScript.PIPScript.gartetiaPlayerHealthScript.gartetiaHitboxHead.transform.eulerAngles;
                        }
                    }
                }
            }        
        }
        else
        {
            // Remote copies move the transform only while the player is outside a vehicle and not
            // stacked. In those states this method does not touch the position.
            if (npMasterScript.PIPScript.gartetiaPlayerVehiclesScript.isInVehicle == false && npMasterScript.PIPScript.gartetiaPlayerMoveScript.stackPIPBottom == null)
            {
                if (npMasterScript.PIPScript.trans.parent == null)
                {
                    // The lerp with t = 15 * deltaTime closes a fixed fraction of the gap each
                    // frame. At 60 fps t is about 0.25, so a 2-unit gap shrinks to 1.5. Gaps of 6
                    // units or more snap at once. Lerp clamps t at 1, so at 15 fps or lower the
                    // position also lands on the target in one frame.
                    if (Vector3.Distance(npMasterScript.PIPScript.trans.position, netWorldPos) < 6f)
                    {
                        npMasterScript.PIPScript.trans.position = Vector3.Lerp(npMasterScript.PIPScript.trans.position, netWorldPos, 15f * Time.deltaTime);
                    }
                    else
                    {
                        npMasterScript.PIPScript.trans.position = netWorldPos;
                    }
                }
                else
                {
                    // Same easing and snap distance, applied in parent space against netLocalPos.
                    if (Vector3.Distance(npMasterScript.PIPScript.trans.localPosition, netLocalPos) < 6f)
                    {
                        npMasterScript.PIPScript.trans.localPosition = Vector3.Lerp(npMasterScript.PIPScript.trans.localPosition, netLocalPos, 15f * Time.deltaTime);
                    }
                    else
                    {
                        npMasterScript.PIPScript.trans.localPosition = netLocalPos;
                    }
                }


            }
            

            // Outside a vehicle the rotation eases toward the target with the same 15 * deltaTime
            // factor. Inside a vehicle the target angles are assigned outright.
            if (npMasterScript.PIPScript.gartetiaPlayerVehiclesScript.isInVehicle == false)
            {
                npMasterScript.PIPScript.trans.localRotation = Quaternion.Lerp(Quaternion.Euler(npMasterScript.PIPScript.trans.localEulerAngles), Quaternion.Euler(netLocalRotEAngles), 15f * Time.deltaTime);
            }
            else
            {
                npMasterScript.PIPScript.trans.localEulerAngles = netLocalRotEAngles;
            }

            // The received pitch is written to both weapon holders directly, with no easing and no
            // vehicle or stack condition.
            Vector3 xRotEular = new Vector3(netLocalRotX, 0, 0);
            npMasterScript.PIPScript.gartetiaPlayerAttackScript.WeaponHolder.localEulerAngles = xRotEular;
            npMasterScript.PIPScript.gartetiaPlayerAttackScript.WeaponHolder2Left.localEulerAngles = xRotEular;


            // While headless, the head hitbox eases toward its received pose every frame, with no
            // snap for large gaps.
            if (npMasterScript.PIPScript.gartetiaPlayerHealthScript.isHeadless == true)
            {
                npMasterScript.PIPScript.gartetiaPlayerHealthScript.gartetiaHitboxHead.transform.position = Vector3.Lerp(npMasterScript.PIPScript.gartetiaPlayerHealthScript.gartetiaHitboxHead.transform.position, netHeadlessWorldPos, 15f * Time.deltaTime);
                npMasterScript.PIPScript.gartetiaPlayerHealthScript.gartetiaHitboxHead.transform.rotation = Quaternion.Lerp(Quaternion.Euler(npMasterScript.PIPScript.gartetiaPlayerHealthScript.gartetiaHitboxHead.transform.eulerAngles), Quaternion.Euler(netHeadlessWorldEular), 15f * Time.deltaTime);
            }



            // Received velocity is applied under the same vehicle and stack conditions as
            // position. A magnitude of 1 or less counts as stopped. For example, (0.6, 0, 0.6) has
            // a magnitude of about 0.85 and is replaced with zero.
            if (npMasterScript.PIPScript.gartetiaPlayerVehiclesScript.isInVehicle == false && npMasterScript.PIPScript.gartetiaPlayerMoveScript.stackPIPBottom == null)
            {
                if (netVel.magnitude > 1f)
                {
                    npMasterScript.PIPScript.rb.velocity = netVel;
                }
                else
                {
                    npMasterScript.PIPScript.rb.velocity = Vector3.zero;
                }
            }
        }

    }


    /// <summary>
    /// Turns held buttons into movement flags on the move script and keeps the animations in step.
    /// An animation is played and its id sent only when the animator's bool disagrees with the
    /// button state. A held key therefore sends one play command when pressed and one stop command
    /// when released, not one per frame.
    /// </summary>
    void PlayerMove()
    {
        //player jump
        if (Input.GetButtonDown("Jump"))
        {
            // Jump is handled before the ledge checks at the end of this method, so pressing Jump
            // while hanging calls both PlayerJump and LetGoOfLedge("Jump") in the same frame.
            npMasterScript.PIPScript.gartetiaPlayerMoveScript.PlayerJump();
        }



        if (Input.GetButton("Forward"))
        {
            npMasterScript.PIPScript.gartetiaPlayerMoveScript.isForward = true;

            if (npMasterScript.PIPScript.gartetiaPlayerAnimScript.anim.GetBool("Walk") == false)
            {
                npMasterScript.PIPScript.gartetiaPlayerAnimScript.PlayAnim("Walk", true);
                // Id 1 must match the "Walk" entry in the tables of RpcAnimPlay and RpcAnimStop.
                // The ids sent from this method are 1, 2, 3, 4 and 7.
                CallCmdAnimPlay(1);
            }
        }
        else
        {
            npMasterScript.PIPScript.gartetiaPlayerMoveScript.isForward = false;

            if (npMasterScript.PIPScript.gartetiaPlayerAnimScript.anim.GetBool("Walk") == true)
            {
                npMasterScript.PIPScript.gartetiaPlayerAnimScript.PlayAnim("Walk", false);
                CallCmdAnimStop(1);
            }
        }



        if (Input.GetButton("Backwards"))
        {
            npMasterScript.PIPScript.gartetiaPlayerMoveScript.isBackwards = true;

            if (npMasterScript.PIPScript.gartetiaPlayerAnimScript.anim.GetBool("WalkBackwards") == false)
            {
                npMasterScript.PIPScript.gartetiaPlayerAnimScript.PlayAnim("WalkBackwards", true);
                // Id 2 corresponds to "WalkBackwards" in both receiver tables.
                CallCmdAnimPlay(2);
            }
        }
        else
        {
            npMasterScript.PIPScript.gartetiaPlayerMoveScript.isBackwards = false;

            if (npMasterScript.PIPScript.gartetiaPlayerAnimScript.anim.GetBool("WalkBackwards") == true)
            {
                npMasterScript.PIPScript.gartetiaPlayerAnimScript.PlayAnim("WalkBackwards", false);
                CallCmdAnimStop(2);
            }
        }



        // The two strafe keys follow the same pattern, using ids 3 and 4 for "StrafeLeft" and
        // "StrafeRight".
        if (Input.GetButton("Strafe Left"))
        {
            npMasterScript.PIPScript.gartetiaPlayerMoveScript.isStrafeLeft = true;

            if (npMasterScript.PIPScript.gartetiaPlayerAnimScript.anim.GetBool("StrafeLeft") == false)
            {
                npMasterScript.PIPScript.gartetiaPlayerAnimScript.PlayAnim("StrafeLeft", true);
                CallCmdAnimPlay(3);
            }
        }
        else
        {
            npMasterScript.PIPScript.gartetiaPlayerMoveScript.isStrafeLeft = false;

            if (npMasterScript.PIPScript.gartetiaPlayerAnimScript.anim.GetBool("StrafeLeft") == true)
            {
                npMasterScript.PIPScript.gartetiaPlayerAnimScript.PlayAnim("StrafeLeft", false);
                CallCmdAnimStop(3);
            }
        }



        if (Input.GetButton("Strafe Right"))
        {
            npMasterScript.PIPScript.gartetiaPlayerMoveScript.isStrafeRight = true;

            if (npMasterScript.PIPScript.gartetiaPlayerAnimScript.anim.GetBool("StrafeRight") == false)
            {
                npMasterScript.PIPScript.gartetiaPlayerAnimScript.PlayAnim("StrafeRight", true);
                CallCmdAnimPlay(4);
            }
        }
        else
        {
            npMasterScript.PIPScript.gartetiaPlayerMoveScript.isStrafeRight = false;

            if (npMasterScript.PIPScript.gartetiaPlayerAnimScript.anim.GetBool("StrafeRight") == true)
            {
                npMasterScript.PIPScript.gartetiaPlayerAnimScript.PlayAnim("StrafeRight", false);
                CallCmdAnimStop(4);
            }
        }



        // Run sets the move script's isRuning flag and uses id 7. Ids 5, 6 and 8 to 11 exist in
        // the receiver tables but are not sent from this method.
        if (Input.GetButton("Run"))
        {
            npMasterScript.PIPScript.gartetiaPlayerMoveScript.isRuning = true;

            if (npMasterScript.PIPScript.gartetiaPlayerAnimScript.anim.GetBool("Run") == false)
            {
                npMasterScript.PIPScript.gartetiaPlayerAnimScript.PlayAnim("Run", true);
                CallCmdAnimPlay(7);
            }
        }
        else
        {
            npMasterScript.PIPScript.gartetiaPlayerMoveScript.isRuning = false;

            if (npMasterScript.PIPScript.gartetiaPlayerAnimScript.anim.GetBool("Run") == true)
            {
                npMasterScript.PIPScript.gartetiaPlayerAnimScript.PlayAnim("Run", false);
                CallCmdAnimStop(7);
            }
        }


        // While hanging on a ledge, a fresh sideways or backwards press drops the player, and a
        // fresh forward or jump press leaves with "Jump". GetButtonDown is true only on the frame
        // of the press, so holding a key does not repeat the call.
        if (npMasterScript.PIPScript.gartetiaPlayerMoveScript.isGrabbingLedge == true)
        {
            if (Input.GetButtonDown("Strafe Right") || Input.GetButtonDown("Strafe Left") || Input.GetButtonDown("Backwards"))
            {
                npMasterScript.PIPScript.gartetiaPlayerMoveScript.LetGoOfLedge("Drop");
            }

            if (Input.GetButtonDown("Forward") || Input.GetButtonDown("Jump"))
            {
                npMasterScript.PIPScript.gartetiaPlayerMoveScript.LetGoOfLedge("Jump");
            }
        }
    }


    /// <summary>
    /// Turns mouse input into yaw on the body and pitch on RotateX_Trans, then copies the result to
    /// the weapon holders. With isCamAlwaysUpright set there are two modes: while diving, the pivot
    /// is detached so the tumbling body does not tilt it; otherwise, it is reattached under the
    /// body. Without that flag, a simpler path applies yaw and pitch and limits only the per-frame
    /// step.
    /// </summary>
    void PlayerRotate()
    {
        if (npMasterScript.PIPScript == null) { return; }

        if (npMasterScript.PIPScript.gartetiaPlayerMoveScript.isCamAlwaysUpright == true)
        {
            if (npMasterScript.PIPScript.gartetiaPlayerMoveScript.isDiving == true)
            {
                // Detaching lets RotateX_Trans keep its own world orientation while the diving
                // body rotates. The non-diving branch reattaches it on a later frame.
                if (npMasterScript.PIPScript.gartetiaPlayerMoveScript.RotateX_Trans.parent != null)
                {
                    npMasterScript.PIPScript.gartetiaPlayerMoveScript.RotateX_Trans.parent = null;
                }

                float rotateX = npMasterScript.PIPScript.gartetiaPlayerMoveScript.RotateX_Trans.localEulerAngles.x;

                // This frame's mouse delta is clamped to ±89 degrees and then subtracted, so
                // moving the mouse up lowers the X angle and tilts the view upward.
                rotateX -= Mathf.Clamp(Input.GetAxis("Mouse Y") * npMasterScript.PIPScript.gartetiaPlayerMoveScript.rotateSpeed * mouseSensitivity * Time.deltaTime, -89, 89);

                Vector3 localEul = new Vector3(rotateX, 0, 0);
                // Local Euler X reads back in the 0–360 range, so the value is split into two
                // cases. Below 120 it is clamped to at most 90 (looking down), and above 121 it is
                // clamped to 270–360 (looking up). For example, 85 with a downward step of 10
                // gives 95, which is clamped to 90. A value of 275 with an upward step of 10 gives
                // 265, which is clamped to 270.
                if (localEul.x < 120f)
                {
                    localEul = new Vector3(Mathf.Clamp(localEul.x, -90, 90), 0, 0);
                }
                else if (localEul.x > 121f)
                {
                    localEul = new Vector3(Mathf.Clamp(localEul.x, 270, 360), 0, 0);
                }

                // The pivot is moved to the body's position, its pitch and roll are zeroed while
                // its world yaw is kept, and Rotate then applies the clamped pitch plus this
                // frame's mouse-X yaw in the pivot's own space.
                npMasterScript.PIPScript.gartetiaPlayerMoveScript.RotateX_Trans.position = npMasterScript.PIPScript.trans.position;
                npMasterScript.PIPScript.gartetiaPlayerMoveScript.RotateX_Trans.eulerAngles = new Vector3(0, npMasterScript.PIPScript.gartetiaPlayerMoveScript.RotateX_Trans.eulerAngles.y, 0);
                npMasterScript.PIPScript.gartetiaPlayerMoveScript.RotateX_Trans.Rotate(localEul.x, (Input.GetAxisRaw("Mouse X") * npMasterScript.PIPScript.gartetiaPlayerMoveScript.rotateSpeed * mouseSensitivity * Time.deltaTime), 0);

                // Both weapon holders copy the pivot's world angles, so the weapons aim along the
                // detached view.
                npMasterScript.PIPScript.gartetiaPlayerAttackScript.WeaponHolder.eulerAngles = npMasterScript.PIPScript.gartetiaPlayerMoveScript.RotateX_Trans.eulerAngles;
                npMasterScript.PIPScript.gartetiaPlayerAttackScript.WeaponHolder2Left.eulerAngles = npMasterScript.PIPScript.gartetiaPlayerMoveScript.RotateX_Trans.eulerAngles;
            }
            else
            {
                if (npMasterScript.PIPScript.gartetiaPlayerMoveScript.RotateX_Trans.parent == null)
                {
                    // Reattaching under the body makes the pivot inherit the body's yaw again. Yaw
                    // is therefore applied to the body below, and only pitch is applied to the
                    // pivot.
                    npMasterScript.PIPScript.gartetiaPlayerMoveScript.RotateX_Trans.parent = npMasterScript.PIPScript.trans;
                }

                // Yaw uses the raw mouse-X axis, while pitch uses the smoothed GetAxis value for
                // mouse Y.
                npMasterScript.PIPScript.rb.transform.Rotate(0, (Input.GetAxisRaw("Mouse X") * npMasterScript.PIPScript.gartetiaPlayerMoveScript.rotateSpeed * currentSniperSensitivity * mouseSensitivity * Time.deltaTime), 0);

                float rotateX = npMasterScript.PIPScript.gartetiaPlayerMoveScript.RotateX_Trans.localEulerAngles.x;
                rotateX -= Mathf.Clamp(Input.GetAxis("Mouse Y") * npMasterScript.PIPScript.gartetiaPlayerMoveScript.rotateSpeed * currentSniperSensitivity * mouseSensitivity * Time.deltaTime, -90, 90);

                Vector3 localEul = new Vector3(rotateX, 0, 0);
                // The same two-case clamp applies here. A step that crosses 0 produces a negative
                // value such as -5, which passes the first clamp unchanged and reads back as 355
                // on the next frame.
                if (localEul.x < 120f)
                {
                    localEul = new Vector3(Mathf.Clamp(localEul.x, -90, 90), 0, 0);
                }
                else if (localEul.x > 121f)
                {
                    localEul = new Vector3(Mathf.Clamp(localEul.x, 270, 360), 0, 0);
                }

                // Assigning the clamped vector as local Euler angles sets the pivot's pitch and
                // zeroes its local yaw and roll.
                npMasterScript.PIPScript.gartetiaPlayerMoveScript.RotateX_Trans.localEulerAngles = localEul;

                // The main weapon holder takes the pivot's local angles, while WeaponHolder2Left
                // takes its world angles.
                npMasterScript.PIPScript.gartetiaPlayerAttackScript.WeaponHolder.localEulerAngles = npMasterScript.PIPScript.gartetiaPlayerMoveScript.RotateX_Trans.localEulerAngles;
                npMasterScript.PIPScript.gartetiaPlayerAttackScript.WeaponHolder2Left.eulerAngles = npMasterScript.PIPScript.gartetiaPlayerMoveScript.RotateX_Trans.eulerAngles;
            }
        }
        else
        {
            // Without isCamAlwaysUpright, only the per-frame step is clamped to ±90. The
            // accumulated pitch is written back with no range limit, and only the main weapon
            // holder is updated.
            npMasterScript.PIPScript.rb.transform.Rotate(0, (Input.GetAxisRaw("Mouse X") * npMasterScript.PIPScript.gartetiaPlayerMoveScript.rotateSpeed * currentSniperSensitivity * mouseSensitivity * Time.deltaTime), 0);

            float rotateX = npMasterScript.PIPScript.gartetiaPlayerMoveScript.RotateX_Trans.localEulerAngles.x;

            rotateX -= Mathf.Clamp(Input.GetAxis("Mouse Y") * npMasterScript.PIPScript.gartetiaPlayerMoveScript.rotateSpeed * currentSniperSensitivity * mouseSensitivity * Time.deltaTime, -90, 90);
            npMasterScript.PIPScript.gartetiaPlayerMoveScript.RotateX_Trans.localEulerAngles = new Vector3(rotateX, 0, 0);

            npMasterScript.PIPScript.gartetiaPlayerAttackScript.WeaponHolder.localEulerAngles = npMasterScript.PIPScript.gartetiaPlayerMoveScript.RotateX_Trans.localEulerAngles;
        }
    }

    /// <summary>
    /// Per-key flags that stay true for 0.18 seconds after a first press. A second press of the
    /// same movement key inside that window triggers a dive in that direction.
    /// </summary>
    bool doubleTapRight;
    bool doubleTapLeft;
    bool doubleTapForward;
    bool doubleTapBackwards;
    bool doubleTapJump;


    /// <summary>
    /// Detects a double tap on one movement key. The dive checks run before the flags are set, so a
    /// first press only arms its flag, and a second press within 0.18 seconds finds the flag true
    /// and dives. Holding any other direction key clears a flag, so pressing Forward, then Strafe
    /// Left, then Forward does not dive.
    /// </summary>
    void CheckIfDoubleTapping()
    {
        if (Input.GetButton("Strafe Left") || Input.GetButton("Strafe Right") || Input.GetButton("Backwards"))
        {
            doubleTapForward = false;
        }
        if (Input.GetButton("Strafe Left") || Input.GetButton("Strafe Right") || Input.GetButton("Forward"))
        {
            doubleTapBackwards = false;
        }
        if (Input.GetButton("Backwards") || Input.GetButton("Strafe Right") || Input.GetButton("Forward"))
        {
            doubleTapLeft = false;
        }
        if (Input.GetButton("Backwards") || Input.GetButton("Strafe Left") || Input.GetButton("Forward"))
        {
            doubleTapRight = false;
        }


        if (Input.GetButtonDown("Strafe Left") && doubleTapLeft == true)
        {
            //dodge left
            npMasterScript.PIPScript.gartetiaPlayerMoveScript.Dive("Left");
        }
        if (Input.GetButtonDown("Strafe Right") && doubleTapRight == true)
        {
            //dodge right
            npMasterScript.PIPScript.gartetiaPlayerMoveScript.Dive("Right");
        }
        if (Input.GetButtonDown("Forward") && doubleTapForward == true)
        {
            //dodge forward
            npMasterScript.PIPScript.gartetiaPlayerMoveScript.Dive("Forward");
        }
        if (Input.GetButtonDown("Backwards") && doubleTapBackwards == true)
        {
            //dodge backwards
            npMasterScript.PIPScript.gartetiaPlayerMoveScript.Dive("Backwards");
        }



        // Each armed flag is cleared by a delayed Invoke of the matching DoubleTapFalse method,
        // which is looked up by its string name. Renaming one of those methods stops its flag from
        // resetting, and the compiler will not report it.
        float f_CheckTime = 0.18f;
        if (Input.GetButtonDown("Strafe Left") && doubleTapLeft == false)
        {
            doubleTapLeft = true;
            Invoke("DoubleTapFalseLeft", f_CheckTime);
        }
        if (Input.GetButtonDown("Strafe Right") && doubleTapRight == false)
        {
            doubleTapRight = true;
            Invoke("DoubleTapFalseRight", f_CheckTime);
        }
        if (Input.GetButtonDown("Forward") && doubleTapForward == false)
        {
            doubleTapForward = true;
            Invoke("DoubleTapFalseForward", f_CheckTime);
        }
        if (Input.GetButtonDown("Backwards") && doubleTapBackwards == false)
        {
            doubleTapBackwards = true;
            Invoke("DoubleTapFalseBackwards", f_CheckTime);
        }
        if (Input.GetButtonDown("Jump") && doubleTapJump == false)
        {
            doubleTapJump = true;
            Invoke("DoubleTapFalseJump", f_CheckTime);
        }
    }
    /// <summary>
    /// Targets of the string-based Invoke calls above. Each one only clears its own flag.
    /// </summary>
    void DoubleTapFalseLeft() { doubleTapLeft = false; }
    void DoubleTapFalseRight() { doubleTapRight = false; }
    void DoubleTapFalseForward() { doubleTapForward = false; }
    void DoubleTapFalseBackwards() { doubleTapBackwards = false; }
    void DoubleTapFalseJump() { doubleTapJump = false; }




    /// <summary>
    /// Runs on the server and relays the owner's parent-relative position to all clients.
    /// RpcSendPos then ignores the value on the owner.
    /// </summary>
    [Command]
    void CmdSendPos(Vector3 _localpos)
    {
        CallRpcSendPos(_localpos);
    }

    /// <summary>
    /// Stores the target only. The remote branch of Update performs the actual movement.
    /// </summary>
    [ClientRpc]
    public void RpcSendPos(Vector3 _localpos)
    {
        if (isLocalPlayer)
        {
            return;
        }

        netLocalPos = _localpos;
    }
    //-------------------------------------------------------------------------
    [Command]
    void CmdSendWorldPos(Vector3 _worldpos)
    {
        // Relays the rounded world position sent by Update for a player that has no parent.
        CallRpcSendWorldPos(_worldpos);
    }

    /// <summary>
    /// Ignored on the owner, which already holds its real position. Other copies store it as the
    /// lerp target.
    /// </summary>
    [ClientRpc]
    public void RpcSendWorldPos(Vector3 _worldpos)
    {
        if (isLocalPlayer)
        {
            return;
        }

        netWorldPos = _worldpos;
    }
    //-------------------------------------------------------------------------
    [Command]
    void CmdSendRot(Vector3 _localeular)
    {
        // Relays the whole-degree rotation that the owner sends while diving.
        CallRpcSendRot(_localeular);
    }

    /// <summary>
    /// Stores all three angles, which remote copies apply through the lerp in Update, or directly
    /// while in a vehicle.
    /// </summary>
    [ClientRpc]
    void RpcSendRot(Vector3 _localeular)
    {
        if (isLocalPlayer)
        {
            return;
        }

        netLocalRotEAngles = _localeular;
    }

    [Command]
    void CmdSendXRot(float _x)
    {
        // Relays the owner's pitch as a whole number of degrees.
        CallRpcSendXRot(_x);
    }

    /// <summary>
    /// The stored pitch is written to the weapon holders every frame in the remote branch of
    /// Update.
    /// </summary>
    [ClientRpc]
    void RpcSendXRot(float _x)
    {
        if (isLocalPlayer)
        {
            return;
        }

        netLocalRotX = _x;
    }

    [Command]
    void CmdSendYRot(float _y)
    {
        // Relays the owner's yaw, which is sent only while the owner is not diving.
        CallRpcSendYRot(_y);
    }

    /// <summary>
    /// X and Z are set to zero here, so a remote copy's body stays level while the owner is not
    /// diving.
    /// </summary>
    [ClientRpc]
    void RpcSendYRot(float _y)
    {
        if (isLocalPlayer)
        {
            return;
        }

        netLocalRotEAngles = new Vector3(0, _y, 0);
    }


    [Command]
    void CmdSendVel(Vector3 _vec)
    {
        // Relays the one-decimal velocity chosen by the change check in Update.
        CallRpcSendVel(_vec);
    }

    /// <summary>
    /// The remote branch of Update applies this value only when the player is outside a vehicle and
    /// not stacked.
    /// </summary>
    [ClientRpc]
    void RpcSendVel(Vector3 _vec)
    {
        if (isLocalPlayer)
        {
            return;
        }

        netVel = _vec;
    }

    [Command]
    void CmdSendPosHeadless(Vector3 _vec3)
    {
        // Relays the rounded world position of a headless player's head hitbox.
        CallRpcSendPosHeadless(_vec3);
    }

    /// <summary>
    /// Stored for the head-hitbox lerp in the remote branch of Update, which runs only while the
    /// player is headless.
    /// </summary>
    [ClientRpc]
    void RpcSendPosHeadless(Vector3 _vec3)
    {
        if (isLocalPlayer)
        {
            return;
        }

        netHeadlessWorldPos = _vec3;
    }

    [Command]
    void CmdSendRotHeadless(Vector3 _vec3)
    {
        // Relays the whole-degree world rotation of the head hitbox.
        CallRpcSendRotHeadless(_vec3);
    }

    /// <summary>
    /// Stores the head hitbox angles for the remote lerp.
    /// </summary>
    [ClientRpc]
    void RpcSendRotHeadless(Vector3 _vec3)
    {
        if (isLocalPlayer)
        {
            return;
        }

        netHeadlessWorldEular = _vec3;
    }

    
  


    /// <summary>
    /// Server relay for animation starts. PlayerMove calls it through CallCmdAnimPlay only when an
    /// animator bool changes.
    /// </summary>
    [Command]
    public void CmdAnimPlay(int _animID)
    {
        CallRpcAnimPlay(_animID);
    }

    /// <summary>
    /// Maps the numeric id to an animator parameter name and starts it on a remote copy. An id
    /// outside 1–11 leaves animName empty, and that empty name is still passed to PlayAnim. If
    /// GartetiaIsLoaded has no instance, it logs an error and does nothing.
    /// </summary>
    [ClientRpc]
    public void RpcAnimPlay(int _animID)
    {
        if (isLocalPlayer == true)
            return;

        if (GartetiaIsLoaded.instance == null)
        {
            Debug.LogError("GartetiaIsLoaded.instance == null");
            return;
        }

        if (npMasterScript == null)
        { return; }

        if (npMasterScript.PIPScript == null) { return; }


        string animName = string.Empty;
        if (_animID == 1) { animName = "Walk"; }
        if (_animID == 2) { animName = "WalkBackwards"; }
        if (_animID == 3) { animName = "StrafeLeft"; }
        if (_animID == 4) { animName = "StrafeRight"; }
        if (_animID == 5) { animName = "Crouch"; }
        if (_animID == 6) { animName = "Prone"; }
        if (_animID == 7) { animName = "Run"; }
        if (_animID == 8) { animName = "Jump"; }
        if (_animID == 9) { animName = "RunJump"; }
        if (_animID == 10) { animName = "Reload"; }
        if (_animID == 11) { animName = "Falling"; }

        npMasterScript.PIPScript.gartetiaPlayerAnimScript.PlayAnim(animName, true);
    }

    /// <summary>
    /// Server relay for animation stops, paired with CmdAnimPlay.
    /// </summary>
    [Command]
    public void CmdAnimStop(int _animID)
    {
        CallRpcAnimStop(_animID);
    }

    /// <summary>
    /// Uses the same id table as RpcAnimPlay, so a new animation id has to be added to both tables.
    /// Here the loaded check comes before the owner check, so the error is logged on the owner as
    /// well.
    /// </summary>
    [ClientRpc]
    public void RpcAnimStop(int _animID)
    {
        if (GartetiaIsLoaded.instance == null)
        {
            Debug.LogError("GartetiaIsLoaded.instance == null");
            return;
        }


        if (isLocalPlayer == true)
            return;

        if (npMasterScript == null)
        { return; }

        if (npMasterScript.PIPScript == null) { return; }


        string animName = string.Empty;
        if (_animID == 1) { animName = "Walk"; }
        if (_animID == 2) { animName = "WalkBackwards"; }
        if (_animID == 3) { animName = "StrafeLeft"; }
        if (_animID == 4) { animName = "StrafeRight"; }
        if (_animID == 5) { animName = "Crouch"; }
        if (_animID == 6) { animName = "Prone"; }
        if (_animID == 7) { animName = "Run"; }
        if (_animID == 8) { animName = "Jump"; }
        if (_animID == 9) { animName = "RunJump"; }
        if (_animID == 10) { animName = "Reload"; }
        if (_animID == 11) { animName = "Falling"; }

        npMasterScript.PIPScript.gartetiaPlayerAnimScript.PlayAnim(animName, false);
    }







    /// <summary>
    /// Server relay for a ledge release, with no arguments.
    /// </summary>
    [Command]
    public void CmdLetGoOfLedge()
    {
        CallRpcLetGoOfLedge();
    }

    /// <summary>
    /// Logs through the scene debug helper when it exists, on every client including the owner.
    /// Only non-owner copies are then released from the ledge.
    /// </summary>
    [ClientRpc]
    public void RpcLetGoOfLedge()
    {
        if (SceneTroubleShootAndDebug.instance != null)
        {
            SceneTroubleShootAndDebug.instance.DebugString("RpcLetGoOfLedge");
        }

        if (isLocalPlayer == false)
        {
            npMasterScript.PIPScript.gartetiaPlayerMoveScript.LetGoOfLedge("drop");
        }
    }



    /// <summary>
    /// Carries both hand positions and the hands' world Euler angles from the owner to the server.
    /// </summary>
    [Command]
    public void CmdGrabLedge(Vector3 leftHandPos, Vector3 rightHandPos, Vector3 handsEularNonLocal)
    {
        CallRpcGrabLedge(leftHandPos, rightHandPos, handsEularNonLocal);
    }

    /// <summary>
    /// Logs on every client, then calls GrabLedge only on non-owner copies, passing the owner's
    /// exact hand positions and world hand angles.
    /// </summary>
    [ClientRpc]
    public void RpcGrabLedge(Vector3 leftHandPos, Vector3 rightHandPos, Vector3 handsEularNonLocal)
    {
        if (SceneTroubleShootAndDebug.instance != null)
        {
            SceneTroubleShootAndDebug.instance.DebugString("RpcGrabLedge");
        }

        if (isLocalPlayer == false)
        {
            npMasterScript.PIPScript.gartetiaPlayerMoveScript.GrabLedge(leftHandPos, rightHandPos, handsEularNonLocal);
        }
    }








    /// <summary>
    /// Server relay for an impact sound, with the volume and pitch chosen by the caller.
    /// </summary>
    [Command]
    public void CmdPlayerImpactSound(float _Vol, float _pitch)
    {
        CallRpcPlayerImpactSound(_Vol, _pitch);
    }

    /// <summary>
    /// Plays the preloaded player-impact clips on non-owner copies with the received volume and
    /// pitch. It returns early if the player object is missing.
    /// </summary>
    [ClientRpc]
    void RpcPlayerImpactSound(float _Vol, float _pitch)
    {
        if (isLocalPlayer == true)
            return;

        if (npMasterScript.PIPScript == null) { return; }

        npMasterScript.PIPScript.gartetiaPlayerAudioScript.AudioSourceImpact(PreLoadedObjects.instance.audioClips_playerImpact, true, _Vol, _pitch, 15f, false);
    }







    /// <summary>
    /// The client does not send the top player's id. The server reads playerArrayID from its own
    /// copy of the sending player and passes the pair to NetworkPIL's RPC.
    /// </summary>
    [Command]
    public void CmdStackPlayer(int bottomPlayerID)
    {
        NetworkPIL.instance.CallRpcStackPlayers(bottomPlayerID, npMasterScript.PIPScript.playerArrayID);
    }








    /// <summary>
    /// Server relay for unstacking, carrying both player array indices.
    /// </summary>
    [Command]
    public void CmdUnStackPlayer(int bottomPlayerID, int topplayer)
    {
        CallRpcUnStackPlayer(bottomPlayerID, topplayer);
    }

    /// <summary>
    /// Unlike the other RPCs in this class, this one also runs on the owner, so the stack links of
    /// both players are cleared on every client. Both indices are checked first, so a bad id leaves
    /// both players untouched.
    /// </summary>
    [ClientRpc]
    public void RpcUnStackPlayer(int bottomPlayerID, int topplayer)
    {
        if (!IsPlayerIndexInRange(bottomPlayerID) || !IsPlayerIndexInRange(topplayer))
        {
            return;
        }

        PreLoadedObjects.instance.playerGARTETIA_PIPScripts[bottomPlayerID].gartetiaPlayerMoveScript.Stack_SubtractTopPlayer();
        PreLoadedObjects.instance.playerGARTETIA_PIPScripts[topplayer].gartetiaPlayerMoveScript.Stack_SubtractBottomPlayer();
    }

    /// <summary>
    /// Reads the player list through the non-generic IList interface, so it works with either an
    /// array or a List. With 8 entries, index 7 passes while 8 and -1 fail. A missing
    /// PreLoadedObjects instance or a null list also fails. An id of -1 sent as a packed uint comes
    /// back as -1 after the int cast, so this check catches it.
    /// </summary>
    private static bool IsPlayerIndexInRange(int index)
    {
        if (PreLoadedObjects.instance == null) { return false; }
        System.Collections.IList players = PreLoadedObjects.instance.playerGARTETIA_PIPScripts;
        return players != null && index >= 0 && index < players.Count;
    }






    /// <summary>
    /// Server relay for changes to the owner's diving state.
    /// </summary>
    [Command]
    public void CmdIsDiving(bool _diving)
    {
        CallRpcIsDiving(_diving);
    }
    
    /// <summary>
    /// A true value sets isDiving directly on remote copies. A false value calls
    /// ForcePlayerStandUpAndFixRot instead of assigning the flag.
    /// </summary>
    [ClientRpc]
    public void RpcIsDiving(bool _diving)
    {
        if (isLocalPlayer == true)
            return;

        if (_diving == true)
        {
            npMasterScript.PIPScript.gartetiaPlayerMoveScript.isDiving = _diving;
        }
        else
        {
            npMasterScript.PIPScript.gartetiaPlayerMoveScript.ForcePlayerStandUpAndFixRot();
        }
    }








    private void UNetVersion()
    {

    }







    /// <summary>
    /// Server-side entry point for CmdSendPos. After the server check it reads one Vector3,
    /// matching the single Vector3 that CallCmdSendPos writes after the netId.
    /// </summary>
    protected static void InvokeCmdCmdSendPos(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdSendPos called on client.");
            return;
        }
        ((NetPlayerMove)obj).CmdSendPos(reader.ReadVector3());
    }

    /// <summary>
    /// Reads the world position in the same way, for CmdSendWorldPos.
    /// </summary>
    protected static void InvokeCmdCmdSendWorldPos(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdSendWorldPos called on client.");
            return;
        }
        ((NetPlayerMove)obj).CmdSendWorldPos(reader.ReadVector3());
    }

    /// <summary>
    /// Reads the three-angle Vector3 that CallCmdSendRot writes.
    /// </summary>
    protected static void InvokeCmdCmdSendRot(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdSendRot called on client.");
            return;
        }
        ((NetPlayerMove)obj).CmdSendRot(reader.ReadVector3());
    }

    /// <summary>
    /// Reads the pitch as a single-precision float, matching Write(float) in CallCmdSendXRot.
    /// </summary>
    protected static void InvokeCmdCmdSendXRot(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdSendXRot called on client.");
            return;
        }
        ((NetPlayerMove)obj).CmdSendXRot(reader.ReadSingle());
    }

    /// <summary>
    /// Reads the yaw as a float, for CmdSendYRot.
    /// </summary>
    protected static void InvokeCmdCmdSendYRot(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdSendYRot called on client.");
            return;
        }
        ((NetPlayerMove)obj).CmdSendYRot(reader.ReadSingle());
    }

    /// <summary>
    /// Reads the velocity vector for CmdSendVel.
    /// </summary>
    protected static void InvokeCmdCmdSendVel(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdSendVel called on client.");
            return;
        }
        ((NetPlayerMove)obj).CmdSendVel(reader.ReadVector3());
    }

    /// <summary>
    /// Reads the head hitbox position for CmdSendPosHeadless.
    /// </summary>
    protected static void InvokeCmdCmdSendPosHeadless(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdSendPosHeadless called on client.");
            return;
        }
        ((NetPlayerMove)obj).CmdSendPosHeadless(reader.ReadVector3());
    }

    /// <summary>
    /// Reads the head hitbox angles for CmdSendRotHeadless.
    /// </summary>
    protected static void InvokeCmdCmdSendRotHeadless(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdSendRotHeadless called on client.");
            return;
        }
        ((NetPlayerMove)obj).CmdSendRotHeadless(reader.ReadVector3());
    }

    /// <summary>
    /// Reads the id as a packed uint and casts it back to int, mirroring WritePackedUInt32 in
    /// CallCmdAnimPlay.
    /// </summary>
    protected static void InvokeCmdCmdAnimPlay(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdAnimPlay called on client.");
            return;
        }
        ((NetPlayerMove)obj).CmdAnimPlay((int)reader.ReadPackedUInt32());
    }

    /// <summary>
    /// Reads the animation id in the same packed form, for CmdAnimStop.
    /// </summary>
    protected static void InvokeCmdCmdAnimStop(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdAnimStop called on client.");
            return;
        }
        ((NetPlayerMove)obj).CmdAnimStop((int)reader.ReadPackedUInt32());
    }

    /// <summary>
    /// CmdLetGoOfLedge takes no arguments, so nothing is read after the server check.
    /// </summary>
    protected static void InvokeCmdCmdLetGoOfLedge(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdLetGoOfLedge called on client.");
            return;
        }
        ((NetPlayerMove)obj).CmdLetGoOfLedge();
    }

    /// <summary>
    /// Reads three Vector3 values in the order left hand, right hand, angles. C# evaluates
    /// arguments left to right, so this order matches the writes in CallCmdGrabLedge.
    /// </summary>
    protected static void InvokeCmdCmdGrabLedge(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdGrabLedge called on client.");
            return;
        }
        ((NetPlayerMove)obj).CmdGrabLedge(reader.ReadVector3(), reader.ReadVector3(), reader.ReadVector3());
    }

    /// <summary>
    /// Reads two floats, volume first and pitch second, in the order CallCmdPlayerImpactSound
    /// writes them.
    /// </summary>
    protected static void InvokeCmdCmdPlayerImpactSound(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdPlayerImpactSound called on client.");
            return;
        }
        ((NetPlayerMove)obj).CmdPlayerImpactSound(reader.ReadSingle(), reader.ReadSingle());
    }

    /// <summary>
    /// Reads only the bottom player's index. The top player is resolved on the server.
    /// </summary>
    protected static void InvokeCmdCmdStackPlayer(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdStackPlayer called on client.");
            return;
        }
        ((NetPlayerMove)obj).CmdStackPlayer((int)reader.ReadPackedUInt32());
    }

    /// <summary>
    /// Reads two packed indices in bottom, top order. Swapping either side breaks the pairing
    /// without any error.
    /// </summary>
    protected static void InvokeCmdCmdUnStackPlayer(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdUnStackPlayer called on client.");
            return;
        }
        ((NetPlayerMove)obj).CmdUnStackPlayer((int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32());
    }

    /// <summary>
    /// Reads the diving flag as a boolean.
    /// </summary>
    protected static void InvokeCmdCmdIsDiving(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdIsDiving called on client.");
            return;
        }
        ((NetPlayerMove)obj).CmdIsDiving(reader.ReadBoolean());
    }

    /// <summary>
    /// Runs once, before the class is first used, and registers each Invoke handler under its id
    /// for this type: 16 commands and 15 RPCs. Each k field assigned here is also the id that the
    /// matching Call wrapper writes, so sender and handler agree only while both use the same
    /// field.
    /// </summary>
    static NetPlayerMove()
    {
        kCmdCmdSendPos = -923315011;
        NetworkBehaviour.RegisterCommandDelegate(typeof(NetPlayerMove), kCmdCmdSendPos, InvokeCmdCmdSendPos);
        kCmdCmdSendWorldPos = -1365961575;
        NetworkBehaviour.RegisterCommandDelegate(typeof(NetPlayerMove), kCmdCmdSendWorldPos, InvokeCmdCmdSendWorldPos);
        kCmdCmdSendRot = -923313088;
        NetworkBehaviour.RegisterCommandDelegate(typeof(NetPlayerMove), kCmdCmdSendRot, InvokeCmdCmdSendRot);
        kCmdCmdSendXRot = 1442216182;
        NetworkBehaviour.RegisterCommandDelegate(typeof(NetPlayerMove), kCmdCmdSendXRot, InvokeCmdCmdSendXRot);
        kCmdCmdSendYRot = 1442245973;
        NetworkBehaviour.RegisterCommandDelegate(typeof(NetPlayerMove), kCmdCmdSendYRot, InvokeCmdCmdSendYRot);
        kCmdCmdSendVel = -923309562;
        NetworkBehaviour.RegisterCommandDelegate(typeof(NetPlayerMove), kCmdCmdSendVel, InvokeCmdCmdSendVel);
        kCmdCmdSendPosHeadless = -1907545258;
        NetworkBehaviour.RegisterCommandDelegate(typeof(NetPlayerMove), kCmdCmdSendPosHeadless, InvokeCmdCmdSendPosHeadless);
        kCmdCmdSendRotHeadless = 1281032153;
        NetworkBehaviour.RegisterCommandDelegate(typeof(NetPlayerMove), kCmdCmdSendRotHeadless, InvokeCmdCmdSendRotHeadless);
        kCmdCmdAnimPlay = -601048076;
        NetworkBehaviour.RegisterCommandDelegate(typeof(NetPlayerMove), kCmdCmdAnimPlay, InvokeCmdCmdAnimPlay);
        kCmdCmdAnimStop = -600950590;
        NetworkBehaviour.RegisterCommandDelegate(typeof(NetPlayerMove), kCmdCmdAnimStop, InvokeCmdCmdAnimStop);
        kCmdCmdLetGoOfLedge = 1892292158;
        NetworkBehaviour.RegisterCommandDelegate(typeof(NetPlayerMove), kCmdCmdLetGoOfLedge, InvokeCmdCmdLetGoOfLedge);
        kCmdCmdGrabLedge = 139944974;
        NetworkBehaviour.RegisterCommandDelegate(typeof(NetPlayerMove), kCmdCmdGrabLedge, InvokeCmdCmdGrabLedge);
        kCmdCmdPlayerImpactSound = 526037913;
        NetworkBehaviour.RegisterCommandDelegate(typeof(NetPlayerMove), kCmdCmdPlayerImpactSound, InvokeCmdCmdPlayerImpactSound);
        kCmdCmdStackPlayer = -541799910;
        NetworkBehaviour.RegisterCommandDelegate(typeof(NetPlayerMove), kCmdCmdStackPlayer, InvokeCmdCmdStackPlayer);
        kCmdCmdUnStackPlayer = 558766465;
        NetworkBehaviour.RegisterCommandDelegate(typeof(NetPlayerMove), kCmdCmdUnStackPlayer, InvokeCmdCmdUnStackPlayer);
        kCmdCmdIsDiving = -462759286;
        NetworkBehaviour.RegisterCommandDelegate(typeof(NetPlayerMove), kCmdCmdIsDiving, InvokeCmdCmdIsDiving);
        kRpcRpcSendPos = 1845974055;
        NetworkBehaviour.RegisterRpcDelegate(typeof(NetPlayerMove), kRpcRpcSendPos, InvokeRpcRpcSendPos);
        kRpcRpcSendWorldPos = -1282529425;
        NetworkBehaviour.RegisterRpcDelegate(typeof(NetPlayerMove), kRpcRpcSendWorldPos, InvokeRpcRpcSendWorldPos);
        kRpcRpcSendRot = 1845975978;
        NetworkBehaviour.RegisterRpcDelegate(typeof(NetPlayerMove), kRpcRpcSendRot, InvokeRpcRpcSendRot);
        kRpcRpcSendXRot = 1390831308;
        NetworkBehaviour.RegisterRpcDelegate(typeof(NetPlayerMove), kRpcRpcSendXRot, InvokeRpcRpcSendXRot);
        kRpcRpcSendYRot = 1390861099;
        NetworkBehaviour.RegisterRpcDelegate(typeof(NetPlayerMove), kRpcRpcSendYRot, InvokeRpcRpcSendYRot);
        kRpcRpcSendVel = 1845979504;
        NetworkBehaviour.RegisterRpcDelegate(typeof(NetPlayerMove), kRpcRpcSendVel, InvokeRpcRpcSendVel);
        kRpcRpcSendPosHeadless = 1128538304;
        NetworkBehaviour.RegisterRpcDelegate(typeof(NetPlayerMove), kRpcRpcSendPosHeadless, InvokeRpcRpcSendPosHeadless);
        kRpcRpcSendRotHeadless = 22148419;
        NetworkBehaviour.RegisterRpcDelegate(typeof(NetPlayerMove), kRpcRpcSendRotHeadless, InvokeRpcRpcSendRotHeadless);
        kRpcRpcAnimPlay = -652432950;
        NetworkBehaviour.RegisterRpcDelegate(typeof(NetPlayerMove), kRpcRpcAnimPlay, InvokeRpcRpcAnimPlay);
        kRpcRpcAnimStop = -652335464;
        NetworkBehaviour.RegisterRpcDelegate(typeof(NetPlayerMove), kRpcRpcAnimStop, InvokeRpcRpcAnimStop);
        kRpcRpcLetGoOfLedge = 1975724308;
        NetworkBehaviour.RegisterRpcDelegate(typeof(NetPlayerMove), kRpcRpcLetGoOfLedge, InvokeRpcRpcLetGoOfLedge);
        kRpcRpcGrabLedge = -1452986120;
        NetworkBehaviour.RegisterRpcDelegate(typeof(NetPlayerMove), kRpcRpcGrabLedge, InvokeRpcRpcGrabLedge);
        kRpcRpcPlayerImpactSound = 1919547011;
        NetworkBehaviour.RegisterRpcDelegate(typeof(NetPlayerMove), kRpcRpcPlayerImpactSound, InvokeRpcRpcPlayerImpactSound);
        kRpcRpcUnStackPlayer = -1149804181;
        NetworkBehaviour.RegisterRpcDelegate(typeof(NetPlayerMove), kRpcRpcUnStackPlayer, InvokeRpcRpcUnStackPlayer);
        kRpcRpcIsDiving = -514144160;
        NetworkBehaviour.RegisterRpcDelegate(typeof(NetPlayerMove), kRpcRpcIsDiving, InvokeRpcRpcIsDiving);
        NetworkCRC.RegisterBehaviour("NetPlayerMove", 0);
    }

    static int kCmdCmdSendPos;
    /// <summary>
    /// Owner-side entry point for CmdSendPos. It logs and returns without an active client. On a
    /// host (isServer) it runs the command directly with no message. Otherwise it writes two
    /// leading shorts, the command id, this object's netId and the argument, then sends the message
    /// on channel 0.
    /// </summary>
    public void CallCmdSendPos(Vector3 _localpos)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdSendPos called on server.");
            return;
        }

        // On a host the command runs in-process, so the relaying RPC goes out straight from this
        // call.
        if (isServer)
        {
            CmdSendPos(_localpos);
            return;
        }

        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)kCmdCmdSendPos);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(_localpos);
        SendCommandInternal(networkWriter, 0, "CmdSendPos");
    }

    static int kCmdCmdSendWorldPos;
    /// <summary>
    /// Used by Update for players with no parent. It writes the world position that was already
    /// rounded to one decimal.
    /// </summary>
    public void CallCmdSendWorldPos(Vector3 _worldpos)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdSendWorldPos called on server.");
            return;
        }

        if (isServer)
        {
            CmdSendWorldPos(_worldpos);
            return;
        }

        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)kCmdCmdSendWorldPos);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(_worldpos);
        SendCommandInternal(networkWriter, 0, "CmdSendWorldPos");
    }

    static int kCmdCmdSendRot;
    /// <summary>
    /// Called only while diving, with angles rounded to whole degrees.
    /// </summary>
    public void CallCmdSendRot(Vector3 _localeular)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdSendRot called on server.");
            return;
        }

        if (isServer)
        {
            CmdSendRot(_localeular);
            return;
        }

        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)kCmdCmdSendRot);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(_localeular);
        SendCommandInternal(networkWriter, 0, "CmdSendRot");
    }

    static int kCmdCmdSendXRot;
    /// <summary>
    /// Carries the pitch as a float, although Update rounds it to a whole number before calling.
    /// </summary>
    public void CallCmdSendXRot(float _x)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdSendXRot called on server.");
            return;
        }

        if (isServer)
        {
            CmdSendXRot(_x);
            return;
        }

        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)kCmdCmdSendXRot);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(_x);
        SendCommandInternal(networkWriter, 0, "CmdSendXRot");
    }

    static int kCmdCmdSendYRot;
    /// <summary>
    /// Carries the whole-degree yaw used outside diving.
    /// </summary>
    public void CallCmdSendYRot(float _y)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdSendYRot called on server.");
            return;
        }

        if (isServer)
        {
            CmdSendYRot(_y);
            return;
        }

        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)kCmdCmdSendYRot);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(_y);
        SendCommandInternal(networkWriter, 0, "CmdSendYRot");
    }

    static int kCmdCmdSendVel;
    /// <summary>
    /// Writes the velocity vector after its one-decimal rounding in Update.
    /// </summary>
    public void CallCmdSendVel(Vector3 _vec)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdSendVel called on server.");
            return;
        }

        if (isServer)
        {
            CmdSendVel(_vec);
            return;
        }

        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)kCmdCmdSendVel);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(_vec);
        SendCommandInternal(networkWriter, 0, "CmdSendVel");
    }

    static int kCmdCmdSendPosHeadless;
    /// <summary>
    /// Writes the head hitbox position. Update calls it only while the player is headless.
    /// </summary>
    public void CallCmdSendPosHeadless(Vector3 _vec3)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdSendPosHeadless called on server.");
            return;
        }

        if (isServer)
        {
            CmdSendPosHeadless(_vec3);
            return;
        }

        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)kCmdCmdSendPosHeadless);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(_vec3);
        SendCommandInternal(networkWriter, 0, "CmdSendPosHeadless");
    }

    static int kCmdCmdSendRotHeadless;
    /// <summary>
    /// Writes the head hitbox angles, rounded to whole degrees.
    /// </summary>
    public void CallCmdSendRotHeadless(Vector3 _vec3)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdSendRotHeadless called on server.");
            return;
        }

        if (isServer)
        {
            CmdSendRotHeadless(_vec3);
            return;
        }

        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)kCmdCmdSendRotHeadless);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(_vec3);
        SendCommandInternal(networkWriter, 0, "CmdSendRotHeadless");
    }

    static int kCmdCmdAnimPlay;
    /// <summary>
    /// Writes the animation id as a packed uint, which keeps the small ids 1–11 compact.
    /// </summary>
    public void CallCmdAnimPlay(int _animID)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdAnimPlay called on server.");
            return;
        }

        if (isServer)
        {
            CmdAnimPlay(_animID);
            return;
        }

        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)kCmdCmdAnimPlay);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.WritePackedUInt32((uint)_animID);
        SendCommandInternal(networkWriter, 0, "CmdAnimPlay");
    }

    static int kCmdCmdAnimStop;
    /// <summary>
    /// Writes the stop id the same way, so CmdAnimPlay and CmdAnimStop can share one id table.
    /// </summary>
    public void CallCmdAnimStop(int _animID)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdAnimStop called on server.");
            return;
        }

        if (isServer)
        {
            CmdAnimStop(_animID);
            return;
        }

        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)kCmdCmdAnimStop);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.WritePackedUInt32((uint)_animID);
        SendCommandInternal(networkWriter, 0, "CmdAnimStop");
    }

    static int kCmdCmdLetGoOfLedge;
    /// <summary>
    /// Writes only the header and the netId, since the command takes no arguments.
    /// </summary>
    public void CallCmdLetGoOfLedge()
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdLetGoOfLedge called on server.");
            return;
        }

        if (isServer)
        {
            CmdLetGoOfLedge();
            return;
        }

        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)kCmdCmdLetGoOfLedge);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        SendCommandInternal(networkWriter, 0, "CmdLetGoOfLedge");
    }

    static int kCmdCmdGrabLedge;
    /// <summary>
    /// Writes the three vectors in the order that InvokeCmdCmdGrabLedge reads them.
    /// </summary>
    public void CallCmdGrabLedge(Vector3 leftHandPos, Vector3 rightHandPos, Vector3 handsEularNonLocal)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdGrabLedge called on server.");
            return;
        }

        if (isServer)
        {
            CmdGrabLedge(leftHandPos, rightHandPos, handsEularNonLocal);
            return;
        }

        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)kCmdCmdGrabLedge);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(leftHandPos);
        networkWriter.Write(rightHandPos);
        networkWriter.Write(handsEularNonLocal);
        SendCommandInternal(networkWriter, 0, "CmdGrabLedge");
    }

    static int kCmdCmdPlayerImpactSound;
    /// <summary>
    /// Writes volume and then pitch as floats.
    /// </summary>
    public void CallCmdPlayerImpactSound(float _Vol, float _pitch)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdPlayerImpactSound called on server.");
            return;
        }

        if (isServer)
        {
            CmdPlayerImpactSound(_Vol, _pitch);
            return;
        }

        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)kCmdCmdPlayerImpactSound);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(_Vol);
        networkWriter.Write(_pitch);
        SendCommandInternal(networkWriter, 0, "CmdPlayerImpactSound");
    }

    static int kCmdCmdStackPlayer;
    /// <summary>
    /// Writes only the bottom player's index. The server identifies the top player itself.
    /// </summary>
    public void CallCmdStackPlayer(int bottomPlayerID)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdStackPlayer called on server.");
            return;
        }

        if (isServer)
        {
            CmdStackPlayer(bottomPlayerID);
            return;
        }

        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)kCmdCmdStackPlayer);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.WritePackedUInt32((uint)bottomPlayerID);
        SendCommandInternal(networkWriter, 0, "CmdStackPlayer");
    }

    static int kCmdCmdUnStackPlayer;
    /// <summary>
    /// Writes both indices. A negative int keeps its bits through the uint cast and comes back
    /// unchanged on the other side.
    /// </summary>
    public void CallCmdUnStackPlayer(int bottomPlayerID, int topplayer)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdUnStackPlayer called on server.");
            return;
        }

        if (isServer)
        {
            CmdUnStackPlayer(bottomPlayerID, topplayer);
            return;
        }

        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)kCmdCmdUnStackPlayer);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.WritePackedUInt32((uint)bottomPlayerID);
        networkWriter.WritePackedUInt32((uint)topplayer);
        SendCommandInternal(networkWriter, 0, "CmdUnStackPlayer");
    }

    static int kCmdCmdIsDiving;
    /// <summary>
    /// Writes the diving flag as a single boolean.
    /// </summary>
    public void CallCmdIsDiving(bool _diving)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdIsDiving called on server.");
            return;
        }

        if (isServer)
        {
            CmdIsDiving(_diving);
            return;
        }

        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)kCmdCmdIsDiving);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(_diving);
        SendCommandInternal(networkWriter, 0, "CmdIsDiving");
    }

    static int kRpcRpcSendPos;
    /// <summary>
    /// Client-side entry point for RpcSendPos. After the client check it reads one Vector3 and
    /// passes it to the RPC body, which ignores it on the owner.
    /// </summary>
    protected static void InvokeRpcRpcSendPos(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcSendPos called on server.");
            return;
        }
        ((NetPlayerMove)obj).RpcSendPos(reader.ReadVector3());
    }

    static int kRpcRpcSendWorldPos;
    /// <summary>
    /// Reads the world position for RpcSendWorldPos.
    /// </summary>
    protected static void InvokeRpcRpcSendWorldPos(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcSendWorldPos called on server.");
            return;
        }
        ((NetPlayerMove)obj).RpcSendWorldPos(reader.ReadVector3());
    }

    static int kRpcRpcSendRot;
    /// <summary>
    /// Reads the full rotation vector for RpcSendRot.
    /// </summary>
    protected static void InvokeRpcRpcSendRot(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcSendRot called on server.");
            return;
        }
        ((NetPlayerMove)obj).RpcSendRot(reader.ReadVector3());
    }

    static int kRpcRpcSendXRot;
    /// <summary>
    /// Reads the pitch float for RpcSendXRot.
    /// </summary>
    protected static void InvokeRpcRpcSendXRot(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcSendXRot called on server.");
            return;
        }
        ((NetPlayerMove)obj).RpcSendXRot(reader.ReadSingle());
    }

    static int kRpcRpcSendYRot;
    /// <summary>
    /// Reads the yaw float for RpcSendYRot.
    /// </summary>
    protected static void InvokeRpcRpcSendYRot(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcSendYRot called on server.");
            return;
        }
        ((NetPlayerMove)obj).RpcSendYRot(reader.ReadSingle());
    }

    static int kRpcRpcSendVel;
    /// <summary>
    /// Reads the velocity vector for RpcSendVel.
    /// </summary>
    protected static void InvokeRpcRpcSendVel(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcSendVel called on server.");
            return;
        }
        ((NetPlayerMove)obj).RpcSendVel(reader.ReadVector3());
    }

    static int kRpcRpcSendPosHeadless;
    /// <summary>
    /// Reads the head hitbox position for RpcSendPosHeadless.
    /// </summary>
    protected static void InvokeRpcRpcSendPosHeadless(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcSendPosHeadless called on server.");
            return;
        }
        ((NetPlayerMove)obj).RpcSendPosHeadless(reader.ReadVector3());
    }

    static int kRpcRpcSendRotHeadless;
    /// <summary>
    /// Reads the head hitbox angles for RpcSendRotHeadless.
    /// </summary>
    protected static void InvokeRpcRpcSendRotHeadless(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcSendRotHeadless called on server.");
            return;
        }
        ((NetPlayerMove)obj).RpcSendRotHeadless(reader.ReadVector3());
    }

    static int kRpcRpcAnimPlay;
    /// <summary>
    /// Reads the packed animation id and casts it to int before the table lookup in RpcAnimPlay.
    /// </summary>
    protected static void InvokeRpcRpcAnimPlay(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcAnimPlay called on server.");
            return;
        }
        ((NetPlayerMove)obj).RpcAnimPlay((int)reader.ReadPackedUInt32());
    }

    static int kRpcRpcAnimStop;
    /// <summary>
    /// Reads the packed id for RpcAnimStop.
    /// </summary>
    protected static void InvokeRpcRpcAnimStop(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcAnimStop called on server.");
            return;
        }
        ((NetPlayerMove)obj).RpcAnimStop((int)reader.ReadPackedUInt32());
    }

    static int kRpcRpcLetGoOfLedge;
    /// <summary>
    /// No payload to read. It calls RpcLetGoOfLedge directly.
    /// </summary>
    protected static void InvokeRpcRpcLetGoOfLedge(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcLetGoOfLedge called on server.");
            return;
        }
        ((NetPlayerMove)obj).RpcLetGoOfLedge();
    }

    static int kRpcRpcGrabLedge;
    /// <summary>
    /// Reads the three grab vectors in the order that CallRpcGrabLedge writes them.
    /// </summary>
    protected static void InvokeRpcRpcGrabLedge(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcGrabLedge called on server.");
            return;
        }
        ((NetPlayerMove)obj).RpcGrabLedge(reader.ReadVector3(), reader.ReadVector3(), reader.ReadVector3());
    }

    static int kRpcRpcPlayerImpactSound;
    /// <summary>
    /// Reads volume and then pitch for the impact sound.
    /// </summary>
    protected static void InvokeRpcRpcPlayerImpactSound(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcPlayerImpactSound called on server.");
            return;
        }
        ((NetPlayerMove)obj).RpcPlayerImpactSound(reader.ReadSingle(), reader.ReadSingle());
    }

    static int kRpcRpcUnStackPlayer;
    /// <summary>
    /// Reads bottom and then top index, which RpcUnStackPlayer range-checks before use.
    /// </summary>
    protected static void InvokeRpcRpcUnStackPlayer(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcUnStackPlayer called on server.");
            return;
        }
        ((NetPlayerMove)obj).RpcUnStackPlayer((int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32());
    }

    static int kRpcRpcIsDiving;
    /// <summary>
    /// Reads the diving flag for RpcIsDiving.
    /// </summary>
    protected static void InvokeRpcRpcIsDiving(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcIsDiving called on server.");
            return;
        }
        ((NetPlayerMove)obj).RpcIsDiving(reader.ReadBoolean());
    }

    /// <summary>
    /// Server-side sender used by CmdSendPos. It logs and returns without an active server.
    /// Otherwise it writes a header whose second short is 2 (commands write 5), then the RPC id,
    /// the netId and the value, and sends it to clients on channel 0.
    /// </summary>
    public void CallRpcSendPos(Vector3 _localpos)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcSendPos called on client.");
            return;
        }

        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcSendPos);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(_localpos);
        SendRPCInternal(networkWriter, 0, "RpcSendPos");
    }

    /// <summary>
    /// Broadcasts the world position that CmdSendWorldPos received.
    /// </summary>
    public void CallRpcSendWorldPos(Vector3 _worldpos)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcSendWorldPos called on client.");
            return;
        }

        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcSendWorldPos);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(_worldpos);
        SendRPCInternal(networkWriter, 0, "RpcSendWorldPos");
    }

    /// <summary>
    /// Broadcasts the diving rotation.
    /// </summary>
    public void CallRpcSendRot(Vector3 _localeular)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcSendRot called on client.");
            return;
        }

        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcSendRot);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(_localeular);
        SendRPCInternal(networkWriter, 0, "RpcSendRot");
    }

    /// <summary>
    /// Broadcasts the pitch float.
    /// </summary>
    public void CallRpcSendXRot(float _x)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcSendXRot called on client.");
            return;
        }

        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcSendXRot);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(_x);
        SendRPCInternal(networkWriter, 0, "RpcSendXRot");
    }

    /// <summary>
    /// Broadcasts the yaw float. Receivers turn it into a level (0, y, 0) rotation.
    /// </summary>
    public void CallRpcSendYRot(float _y)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcSendYRot called on client.");
            return;
        }

        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcSendYRot);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(_y);
        SendRPCInternal(networkWriter, 0, "RpcSendYRot");
    }

    /// <summary>
    /// Broadcasts the velocity vector.
    /// </summary>
    public void CallRpcSendVel(Vector3 _vec)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcSendVel called on client.");
            return;
        }

        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcSendVel);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(_vec);
        SendRPCInternal(networkWriter, 0, "RpcSendVel");
    }

    /// <summary>
    /// Broadcasts the head hitbox position.
    /// </summary>
    public void CallRpcSendPosHeadless(Vector3 _vec3)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcSendPosHeadless called on client.");
            return;
        }

        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcSendPosHeadless);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(_vec3);
        SendRPCInternal(networkWriter, 0, "RpcSendPosHeadless");
    }

    /// <summary>
    /// Broadcasts the head hitbox angles.
    /// </summary>
    public void CallRpcSendRotHeadless(Vector3 _vec3)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcSendRotHeadless called on client.");
            return;
        }

        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcSendRotHeadless);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(_vec3);
        SendRPCInternal(networkWriter, 0, "RpcSendRotHeadless");
    }

    /// <summary>
    /// Broadcasts the animation id as a packed uint, matching the read in InvokeRpcRpcAnimPlay.
    /// </summary>
    public void CallRpcAnimPlay(int _animID)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcAnimPlay called on client.");
            return;
        }

        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcAnimPlay);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.WritePackedUInt32((uint)_animID);
        SendRPCInternal(networkWriter, 0, "RpcAnimPlay");
    }

    /// <summary>
    /// Broadcasts the stop id in the same packed form.
    /// </summary>
    public void CallRpcAnimStop(int _animID)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcAnimStop called on client.");
            return;
        }

        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcAnimStop);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.WritePackedUInt32((uint)_animID);
        SendRPCInternal(networkWriter, 0, "RpcAnimStop");
    }

    /// <summary>
    /// Broadcasts a message with no payload beyond the header, the id and the netId.
    /// </summary>
    public void CallRpcLetGoOfLedge()
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcLetGoOfLedge called on client.");
            return;
        }

        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcLetGoOfLedge);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        SendRPCInternal(networkWriter, 0, "RpcLetGoOfLedge");
    }

    /// <summary>
    /// Broadcasts both hand positions and the hand angles, in the order the handler reads them.
    /// </summary>
    public void CallRpcGrabLedge(Vector3 leftHandPos, Vector3 rightHandPos, Vector3 handsEularNonLocal)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcGrabLedge called on client.");
            return;
        }

        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcGrabLedge);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(leftHandPos);
        networkWriter.Write(rightHandPos);
        networkWriter.Write(handsEularNonLocal);
        SendRPCInternal(networkWriter, 0, "RpcGrabLedge");
    }

    /// <summary>
    /// Broadcasts volume and then pitch.
    /// </summary>
    public void CallRpcPlayerImpactSound(float _Vol, float _pitch)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcPlayerImpactSound called on client.");
            return;
        }

        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcPlayerImpactSound);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(_Vol);
        networkWriter.Write(_pitch);
        SendRPCInternal(networkWriter, 0, "RpcPlayerImpactSound");
    }

    /// <summary>
    /// Broadcasts both player indices in bottom, top order.
    /// </summary>
    public void CallRpcUnStackPlayer(int bottomPlayerID, int topplayer)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcUnStackPlayer called on client.");
            return;
        }

        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcUnStackPlayer);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.WritePackedUInt32((uint)bottomPlayerID);
        networkWriter.WritePackedUInt32((uint)topplayer);
        SendRPCInternal(networkWriter, 0, "RpcUnStackPlayer");
    }

    /// <summary>
    /// Broadcasts the diving flag.
    /// </summary>
    public void CallRpcIsDiving(bool _diving)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcIsDiving called on client.");
            return;
        }

        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcIsDiving);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(_diving);
        SendRPCInternal(networkWriter, 0, "RpcIsDiving");
    }

    /// <summary>
    /// Writes nothing and returns false. All state in this class travels through the commands and
    /// RPCs above instead.
    /// </summary>
    public override bool OnSerialize(NetworkWriter writer, bool forceAll)
    {
        return false;
    }

    public override void OnDeserialize(NetworkReader reader, bool initialState)
    {
    }
}
