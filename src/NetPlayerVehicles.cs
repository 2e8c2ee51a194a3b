/*
 * Lets the player who owns this object drive a jeep or a biplane and mirrors that vehicle's state
 * on every other client. On the owning client, Update reads input and calls the vehicle scripts
 * directly. At most once per send tick it sends rounded position, rotation and velocity to the
 * server through commands, and only when they drift past a tolerance. The server relays each value
 * to all clients through a ClientRpc. Remote copies store the values in the three sync fields, and
 * their Update blends the vehicle toward them. Motor and horn events go through the same
 * command-to-RPC relay.
 */
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Unity networking sends this behaviour's traffic on channel 0, with a send interval of 0.1
/// seconds.
/// </summary>
[NetworkSettings (channel = 0, sendInterval = 0.1f)]
public class NetPlayerVehicles : NetworkBehaviour
{
    public NetPlayerMaster npMasterScript;

    /// <summary>
    /// Blend factor per second for remote smoothing. At 60 frames per second, 10 * (1/60) moves
    /// about 17% of the remaining gap each frame.
    /// </summary>
    float lerpSpeed = 10;

    /// <summary>
    /// The three sync fields have two roles. On the owning client they hold the last values sent,
    /// which are compared against for the tolerances. On remote copies they hold the last values
    /// received by RPC. The jeep and the biplane share them, because only one vehicle path runs for
    /// a given vehicleID.
    /// </summary>
    Vector3 vehicleSyncPos;
    Vector3 vehicleSyncEular;
    Vector3 vehicleSyncVel;

    void Start ()
    {
		
	}

    /// <summary>
    /// Both branches read through npMasterScript.PIPScript, so nothing runs until that reference is
    /// set.
    /// </summary>
    void Update()
    {
        if (npMasterScript.PIPScript == null)
            return;

        if (isLocalPlayer)
        {
            // Input is only read while seated. When the character input is disabled, the early
            // return also skips the network sends inside the control methods.
            if (npMasterScript.PIPScript.gartetiaPlayerVehiclesScript.isInVehicle)
            {
                if (CanvasesMaster.instance.isDisablingCharacterInput)
                    return;

                // Both are called every frame. Each one checks vehicleID (1 for the jeep, 2 for
                // the biplane) and seatID, so at most one of them does anything.
                ControlJeep();
                ControlBiplane();
            }       
        }
        else
        {
            if (npMasterScript.PIPScript.gartetiaPlayerVehiclesScript.isInVehicle)
            {
                // Only seat 1 is synced, which matches the seat the control methods require before
                // they send anything.
                if (npMasterScript.PIPScript.gartetiaPlayerVehiclesScript.vehicleJeepScript != null && npMasterScript.PIPScript.gartetiaPlayerVehiclesScript.seatID == 1) //Update the jeeps here for clients
                {
                    // Small gaps under 5 units are smoothed with Lerp. Larger gaps, such as after
                    // a teleport or lost updates, snap straight to the synced value so the vehicle
                    // does not visibly glide across the map.
                    if(Vector3.Distance(npMasterScript.PIPScript.gartetiaPlayerVehiclesScript.vehicleJeepScript.transform.position, vehicleSyncPos) < 5)
                    {
                        npMasterScript.PIPScript.gartetiaPlayerVehiclesScript.vehicleJeepScript.transform.position = Vector3.Lerp(npMasterScript.PIPScript.gartetiaPlayerVehiclesScript.vehicleJeepScript.transform.position, vehicleSyncPos, lerpSpeed * Time.deltaTime); ;
                    }
                    else
                    {
                        npMasterScript.PIPScript.gartetiaPlayerVehiclesScript.vehicleJeepScript.transform.position = vehicleSyncPos;
                    }

                    npMasterScript.PIPScript.gartetiaPlayerVehiclesScript.vehicleJeepScript.transform.rotation = Quaternion.Lerp(npMasterScript.PIPScript.gartetiaPlayerVehiclesScript.vehicleJeepScript.transform.rotation, Quaternion.Euler(vehicleSyncEular), lerpSpeed * Time.deltaTime);

                    // The synced velocity is only pushed into the rigidbody above 2 units per
                    // second. Near-stationary values are left to the local physics.
                    if (vehicleSyncVel.magnitude > 2)
                    {
                        npMasterScript.PIPScript.gartetiaPlayerVehiclesScript.vehicleJeepScript.rb.velocity = vehicleSyncVel;
                    }
                }

                // Same blend, snap and velocity rules as the jeep block above, applied to the
                // biplane.
                if (npMasterScript.PIPScript.gartetiaPlayerVehiclesScript.vehicleBiplaneScript != null && npMasterScript.PIPScript.gartetiaPlayerVehiclesScript.seatID == 1) //Update the biplane here for clients
                {
                    if (Vector3.Distance(npMasterScript.PIPScript.gartetiaPlayerVehiclesScript.vehicleBiplaneScript.transform.position, vehicleSyncPos) < 5)
                    {
                        npMasterScript.PIPScript.gartetiaPlayerVehiclesScript.vehicleBiplaneScript.transform.position = Vector3.Lerp(npMasterScript.PIPScript.gartetiaPlayerVehiclesScript.vehicleBiplaneScript.transform.position, vehicleSyncPos, lerpSpeed * Time.deltaTime); ;
                    }
                    else
                    {
                        npMasterScript.PIPScript.gartetiaPlayerVehiclesScript.vehicleBiplaneScript.transform.position = vehicleSyncPos;
                    }

                    npMasterScript.PIPScript.gartetiaPlayerVehiclesScript.vehicleBiplaneScript.transform.rotation = Quaternion.Lerp(npMasterScript.PIPScript.gartetiaPlayerVehiclesScript.vehicleBiplaneScript.transform.rotation, Quaternion.Euler(vehicleSyncEular), lerpSpeed * Time.deltaTime);

                    if (vehicleSyncVel.magnitude > 2)
                    {
                        npMasterScript.PIPScript.gartetiaPlayerVehiclesScript.vehicleBiplaneScript.rb.velocity = vehicleSyncVel;
                    }
                }
            }
        }      
    }

    void ControlJeep()
    {
        // Requires a jeep script, vehicleID 1 and seat 1. Other seats never drive or send updates.
        if (npMasterScript.PIPScript.gartetiaPlayerVehiclesScript.vehicleJeepScript != null && npMasterScript.PIPScript.gartetiaPlayerVehiclesScript.vehicleID == 1 && npMasterScript.PIPScript.gartetiaPlayerVehiclesScript.seatID == 1)
        {
            // The second argument to MotorOn is 2 while Run is held and 1 otherwise. The command
            // only carries the direction, so remote copies always start the motor with 1.
            if (Input.GetButtonDown("Forward"))
            {
                if (Input.GetButton("Run"))
                    npMasterScript.PIPScript.gartetiaPlayerVehiclesScript.vehicleJeepScript.MotorOn(true, 2);
                else
                    npMasterScript.PIPScript.gartetiaPlayerVehiclesScript.vehicleJeepScript.MotorOn(true, 1);

                CmdJeepMotor(true);
            }

            // Pressing Run while Forward is already held raises the jeep to setting 2 locally. No
            // command is sent here, so remote copies keep the motor state from the Forward press.
            if(Input.GetButtonDown("Run"))
            {
                if(Input.GetButton("Forward"))
                    npMasterScript.PIPScript.gartetiaPlayerVehiclesScript.vehicleJeepScript.MotorOn(true, 2);
            }

            if (Input.GetButtonDown("Backwards"))
            {
                if (Input.GetButton("Run"))
                    npMasterScript.PIPScript.gartetiaPlayerVehiclesScript.vehicleJeepScript.MotorOn(false, 2);
                else
                    npMasterScript.PIPScript.gartetiaPlayerVehiclesScript.vehicleJeepScript.MotorOn(false, 1);

                CmdJeepMotor(false);
            }

            // Releasing either direction stops the motor locally and on remote copies, even if the
            // other direction is still held.
            if (Input.GetButtonUp("Forward") || Input.GetButtonUp("Backwards"))
            {
                npMasterScript.PIPScript.gartetiaPlayerVehiclesScript.vehicleJeepScript.MotorOff();
                CmdJeepMotorOff();
            }
               
            // Steering is called every frame the button is held, not just on the press.
            if (Input.GetButton("Strafe Left"))
            {
                npMasterScript.PIPScript.gartetiaPlayerVehiclesScript.vehicleJeepScript.SteerLeft();
            }

            if (Input.GetButton("Strafe Right"))
            {
                npMasterScript.PIPScript.gartetiaPlayerVehiclesScript.vehicleJeepScript.SteerRight();
            }

            if (Input.GetButtonDown("Fire1"))
            {
                // The horn only fires when it is not already playing, which also keeps repeated
                // clicks from sending a command each time.
                if (!npMasterScript.PIPScript.gartetiaPlayerVehiclesScript.vehicleJeepScript.hornAudioSource.isPlaying)
                {
                    npMasterScript.PIPScript.gartetiaPlayerVehiclesScript.vehicleJeepScript.HonkHorn();
                    CmdHonkJeepHorn();
                }
            }

            // The shared send-tick gate limits how often any of the three values can be sent,
            // whatever the frame rate.
            if (NetworkSceneMaster.instance.IsReadyToSendNetUpdate())
            {
                // A position is only sent after it moves more than 0.3 units from the last one
                // sent.
                if (Vector3.Distance(npMasterScript.PIPScript.gartetiaPlayerVehiclesScript.vehicleJeepScript.transform.localPosition, vehicleSyncPos) > 0.3f) // tolerance
                {
                    //Send Pos
                    Vector3 pos = npMasterScript.PIPScript.gartetiaPlayerVehiclesScript.vehicleJeepScript.transform.localPosition;

                    // power is 10, which rounds to one decimal. For example, x = 3.14159 becomes
                    // Round(31.4159) = 31, then 31 / 10 = 3.1.
                    float power = Mathf.Pow(10, 1F); //decimal places

                    pos.x = Mathf.Round(pos.x * power) / power;
                    pos.y = Mathf.Round(pos.y * power) / power;
                    pos.z = Mathf.Round(pos.z * power) / power;

                    CmdSendPos(pos);
                    // The unrounded position is stored, so the next tolerance check measures from
                    // where the vehicle actually was, not from the rounded value that went out.
                    vehicleSyncPos = npMasterScript.PIPScript.gartetiaPlayerVehiclesScript.vehicleJeepScript.transform.localPosition;
                }

                // Rotation is sent past 0.6 degrees of difference. Each Euler angle is rounded to
                // a whole degree, so 45.6 becomes 46.
                if (Quaternion.Angle(npMasterScript.PIPScript.gartetiaPlayerVehiclesScript.vehicleJeepScript.transform.localRotation, Quaternion.Euler(vehicleSyncEular)) > 0.6f) // tolerance
                {
                    //Send Rot
                    CmdSendRot(new Vector3(Mathf.RoundToInt(npMasterScript.PIPScript.gartetiaPlayerVehiclesScript.vehicleJeepScript.transform.localEulerAngles.x), Mathf.RoundToInt(npMasterScript.PIPScript.gartetiaPlayerVehiclesScript.vehicleJeepScript.transform.localEulerAngles.y), Mathf.RoundToInt(npMasterScript.PIPScript.gartetiaPlayerVehiclesScript.vehicleJeepScript.transform.localEulerAngles.z)));
                    vehicleSyncEular = npMasterScript.PIPScript.gartetiaPlayerVehiclesScript.vehicleJeepScript.transform.localEulerAngles;
                }

                // Velocity is sent only when it changes by more than 2 units per second. Like
                // position, each component is rounded to one decimal.
                if (Vector3.Distance(npMasterScript.PIPScript.gartetiaPlayerVehiclesScript.vehicleJeepScript.rb.velocity, vehicleSyncVel) > 2f) // tolerance
                {
                    //Send Vel

                    Vector3 vel = npMasterScript.PIPScript.gartetiaPlayerVehiclesScript.vehicleJeepScript.rb.velocity;

                    float power = Mathf.Pow(10, 1F); //decimal places

                    vel.x = Mathf.Round(vel.x * power) / power;
                    vel.y = Mathf.Round(vel.y * power) / power;
                    vel.z = Mathf.Round(vel.z * power) / power;

                    CmdSendVel(vel);
                    vehicleSyncVel = npMasterScript.PIPScript.gartetiaPlayerVehiclesScript.vehicleJeepScript.rb.velocity;
                }
            }
        }
    }

    void ControlBiplane()
    {
        // Requires a biplane script, vehicleID 2 and seat 1.
        if (npMasterScript.PIPScript.gartetiaPlayerVehiclesScript.vehicleBiplaneScript != null && npMasterScript.PIPScript.gartetiaPlayerVehiclesScript.vehicleID == 2 && npMasterScript.PIPScript.gartetiaPlayerVehiclesScript.seatID == 1)
        {
            // Throttle, brakes, rudder and mouse input are applied every frame they are held.
            // Biplane controls are not relayed as events; remote copies see only the synced
            // transform and velocity.
            if (Input.GetButton("Forward"))
            {
                npMasterScript.PIPScript.gartetiaPlayerVehiclesScript.vehicleBiplaneScript.ControlForward();
            }        

            if (Input.GetButton("Backwards"))
            {
                npMasterScript.PIPScript.gartetiaPlayerVehiclesScript.vehicleBiplaneScript.ControlBreaks();
            }
                
            // Mouse X drives roll and Mouse Y drives pitch, but only when the camera is not in
            // look-around mode, so looking around does not also steer the plane.
            if (!npMasterScript.PIPScript.gartetiaPlayerCamScript.isLookingAround)
            {
                npMasterScript.PIPScript.gartetiaPlayerVehiclesScript.vehicleBiplaneScript.ControlRoll(Input.GetAxis("Mouse X"));
                npMasterScript.PIPScript.gartetiaPlayerVehiclesScript.vehicleBiplaneScript.ControlPitch(Input.GetAxis("Mouse Y"));
            }
               
            if (Input.GetButton("Strafe Left"))
            {
                npMasterScript.PIPScript.gartetiaPlayerVehiclesScript.vehicleBiplaneScript.ControlRudder(true);
            }

            if (Input.GetButton("Strafe Right"))
            {
                npMasterScript.PIPScript.gartetiaPlayerVehiclesScript.vehicleBiplaneScript.ControlRudder(false);
            }

            // Same send tick, tolerances and rounding as the jeep path, read from the biplane's
            // transform and rigidbody.
            if (NetworkSceneMaster.instance.IsReadyToSendNetUpdate())
            {
                if (Vector3.Distance(npMasterScript.PIPScript.gartetiaPlayerVehiclesScript.vehicleBiplaneScript.transform.localPosition, vehicleSyncPos) > 0.3f) // tolerance
                {
                    //Send Pos
                    Vector3 pos = npMasterScript.PIPScript.gartetiaPlayerVehiclesScript.vehicleBiplaneScript.transform.localPosition;

                    float power = Mathf.Pow(10, 1F); //decimal places

                    pos.x = Mathf.Round(pos.x * power) / power;
                    pos.y = Mathf.Round(pos.y * power) / power;
                    pos.z = Mathf.Round(pos.z * power) / power;

                    CmdSendPos(pos);
                    vehicleSyncPos = npMasterScript.PIPScript.gartetiaPlayerVehiclesScript.vehicleBiplaneScript.transform.localPosition;
                }

                if (Quaternion.Angle(npMasterScript.PIPScript.gartetiaPlayerVehiclesScript.vehicleBiplaneScript.transform.localRotation, Quaternion.Euler(vehicleSyncEular)) > 0.6f) // tolerance
                {
                    //Send Rot
                    CmdSendRot(new Vector3(Mathf.RoundToInt(npMasterScript.PIPScript.gartetiaPlayerVehiclesScript.vehicleBiplaneScript.transform.localEulerAngles.x), Mathf.RoundToInt(npMasterScript.PIPScript.gartetiaPlayerVehiclesScript.vehicleBiplaneScript.transform.localEulerAngles.y), Mathf.RoundToInt(npMasterScript.PIPScript.gartetiaPlayerVehiclesScript.vehicleBiplaneScript.transform.localEulerAngles.z)));
                    vehicleSyncEular = npMasterScript.PIPScript.gartetiaPlayerVehiclesScript.vehicleBiplaneScript.transform.localEulerAngles;
                }

                if (Vector3.Distance(npMasterScript.PIPScript.gartetiaPlayerVehiclesScript.vehicleBiplaneScript.rb.velocity, vehicleSyncVel) > 2f) // tolerance
                {
                    //Send Vel

                    Vector3 vel = npMasterScript.PIPScript.gartetiaPlayerVehiclesScript.vehicleBiplaneScript.rb.velocity;

                    float power = Mathf.Pow(10, 1F); //decimal places

                    vel.x = Mathf.Round(vel.x * power) / power;
                    vel.y = Mathf.Round(vel.y * power) / power;
                    vel.z = Mathf.Round(vel.z * power) / power;

                    CmdSendVel(vel);
                    vehicleSyncVel = npMasterScript.PIPScript.gartetiaPlayerVehiclesScript.vehicleBiplaneScript.rb.velocity;
                }
            }
        }
    }

    void FixedUpdate () 
	{
    }

    //Sync Pos
    [Command]
    void CmdSendPos(Vector3 _localpos)
    {
        // Runs on the server, which forwards the value to every client, including the sender.
        RpcSendPos(_localpos);
    }

    [ClientRpc]
    public void RpcSendPos(Vector3 _localpos)
    {
        // The owning client already holds the real state, so it ignores its own echo. Without this
        // check it would overwrite its last-sent value with the rounded copy.
        if (isLocalPlayer)
            return;

        vehicleSyncPos = _localpos;
    }

    //Sync Rot
    [Command]
    void CmdSendRot(Vector3 _localeular)
    {
        // The server relays the whole-degree Euler angles unchanged.
        RpcSendRot(_localeular);
    }

    [ClientRpc]
    void RpcSendRot(Vector3 _localeular)
    {
        if (isLocalPlayer)
            return;

        // Remote Update rebuilds the target rotation with Quaternion.Euler from these angles.
        vehicleSyncEular = _localeular;
    }

    //Sync Vel
    [Command]
    void CmdSendVel(Vector3 _vel)
    {
        RpcSendVel(_vel);
    }

    [ClientRpc]
    void RpcSendVel(Vector3 _vel)
    {
        if (isLocalPlayer)
            return;

        // Remote Update only applies this when its magnitude is above 2.
        vehicleSyncVel = _vel;
    }

    //Sync Jeep Motor
    [Command]
    void CmdJeepMotor(bool _forward)
    {
        RpcJeepMotor(_forward);
    }

    [ClientRpc]
    void RpcJeepMotor(bool _forward)
    {
        // The owner already started its motor locally when it sent the command.
        if (isLocalPlayer)
            return;

        // The null check skips the call on clients whose copy of this player has no jeep assigned.
        if (npMasterScript.PIPScript.gartetiaPlayerVehiclesScript.vehicleJeepScript != null)
        {
           npMasterScript.PIPScript.gartetiaPlayerVehiclesScript.vehicleJeepScript.MotorOn(_forward, 1);
        }
    }

    //Sync Jeep Motor Off
    [Command]
    void CmdJeepMotorOff()
    {
        RpcJeepMotorOff();
    }

    [ClientRpc]
    void RpcJeepMotorOff()
    {
        if (isLocalPlayer)
            return;

        if (npMasterScript.PIPScript.gartetiaPlayerVehiclesScript.vehicleJeepScript != null)
        {
            // Stops the remote jeep whichever direction was released on the owner.
            npMasterScript.PIPScript.gartetiaPlayerVehiclesScript.vehicleJeepScript.MotorOff();
        }
    }

    //Sync Jeep Honk Horn
    [Command]
    void CmdHonkJeepHorn()
    {
        RpcHonkJeepHorn();
    }

    [ClientRpc]
    void RpcHonkJeepHorn()
    {
        if (isLocalPlayer)
            return;

        if (npMasterScript.PIPScript.gartetiaPlayerVehiclesScript.vehicleJeepScript != null)
        {
            // Remote copies play the horn without checking whether it is already playing. The
            // owner made that check before sending.
            npMasterScript.PIPScript.gartetiaPlayerVehiclesScript.vehicleJeepScript.HonkHorn();
        }
    }
}
