/*
 * A trigger volume with three roles chosen by flags. Master bounds catch whatever falls out of the
 * world: they unplug players and deactivate stray bodies. Lobby bounds put local players who enter
 * them back on a lobby spawn, or send them into a running level. Level bounds respawn players,
 * return flags, eject drivers and deactivate empty vehicles resting inside them. After a lobby
 * join request, isDelaying blocks every non-master OnTriggerEnter for three seconds, until
 * DelayFause clears it.
 */
using UnityEngine;

public class PlugInLevelBounds : MonoBehaviour
{
    public string rayCastSpawnDest = "lobby";
    public bool isLobby;
    public bool killPlayer;
    public bool choseTeleportDestBasedPlayersTeam;
    /// <summary>
    /// Set for three seconds after a lobby join request; while it is set, non-master entries are
    /// ignored.
    /// </summary>
    private bool isDelaying;

    /// <summary>
    /// Checked before isLobby in OnTriggerEnter, so a volume with both flags acts as master bounds.
    /// </summary>
    public bool isMasterBounds;

    /// <summary>
    /// Only level bounds act here, on each physics step while a collider stays inside.
    /// </summary>
    private void OnTriggerStay(Collider _col)
    {
        if (isMasterBounds || isLobby)
        {
            return;
        }
        //for vehicles with no one on them, cause they activate from entering crowded level vehicle too quickly
        if (_col.CompareTag("Vehicle"))
        {
            GartetiaVehicleJeep tempJeep = _col.GetComponentInParent<GartetiaVehicleJeep>();
            GartetiaVehicleBiPlane tempBiplane = _col.GetComponentInParent<GartetiaVehicleBiPlane>();
            if (tempJeep != null)
            {
                // Only the first seat is checked: a vehicle whose seat1_PIPscript is null is
                // switched off.
                if (tempJeep.seat1_PIPscript == null)
                {
                    tempJeep.gameObject.SetActive(false);
                }
            }
            if (tempBiplane != null)
            {
                if (tempBiplane.seat1_PIPscript == null)
                {
                    tempBiplane.gameObject.SetActive(false);
                }
            }
        }
    }

    void OnTriggerEnter(Collider _col)
    {
        if (isMasterBounds)
        {
            if (_col.CompareTag("PlayerPlatformTrigger"))
            {

                playerPlugInScript tempPPI = _col.GetComponentInParent<playerPlugInScript>();
                //make player cancel spawn with inner bounds
                tempPPI.ResetAndUnplugPlayer();
                // Only a dedicated server writes the catch to its log.
                if (NetworkSceneMaster.instance.isDedicatedServer)
                {
                    LogToTextFile.instance.WriteToServerMasterBoundsLogIfDed("Caught Player: " + _col.attachedRigidbody.gameObject.name + " unplugedAndReset");
                }
            }
            // A character's other colliders (its stack trigger follows a ragdoll's falling head) have the character's
            // body as their rigidbody: only its platform trigger means that the character fell out of the world.
            else if (!_col.CompareTag("Player") && !_col.CompareTag("PlayerHitboxes") && (_col.attachedRigidbody == null || _col.attachedRigidbody.GetComponent<playerPlugInScript>() == null))
            {
                // The rigidbody's whole object is switched off, so a body made of several
                // colliders disappears at once. A collider with no rigidbody switches off only its
                // own object.
                if (_col.attachedRigidbody != null)
                {
                    _col.attachedRigidbody.gameObject.SetActive(false);
                    if (NetworkSceneMaster.instance.isDedicatedServer)
                    {
                        LogToTextFile.instance.WriteToServerMasterBoundsLogIfDed("Caught Object: " + _col.attachedRigidbody.gameObject.name);
                    }
                }
                else
                {
                    _col.gameObject.SetActive(false);
                    if (NetworkSceneMaster.instance.isDedicatedServer)
                    {
                        LogToTextFile.instance.WriteToServerMasterBoundsLogIfDed("Caught Object: Null AttachedRB: " + _col.gameObject.name);
                    }
                }

            }
        }
        else
        {
            if (isDelaying)
            {
                return;
            }//prevent lobby bounds from doubling up things, for now...
            if (!isLobby)
            {
                // In level bounds, a hitbox collider ends the handling. A living player's head
                // hitbox is moved to a lobby spawn point; other hitboxes and dead players' heads
                // are ignored.
                if (_col.CompareTag("PlayerHitboxes"))
                {
                    GartetiaPlayerHitbox tempHitbox = _col.GetComponent<GartetiaPlayerHitbox>();
                    if (tempHitbox.isHead)
                    {
                        if (!tempHitbox.pipScript.gartetiaPlayerHealthScript.isDead)
                        {
                            _col.transform.position = LobbyPIL.instance.RayCastForLobbySpawnPos();
                        }
                    }
                    return;
                }
            }
            if (_col.CompareTag("Vehicle"))
            {
                // Lobby bounds leave vehicles alone while a level is loaded.
                if (isLobby)
                {
                    if (PlugInLevel.instance != null)
                    {
                        return;
                    }
                }
                GartetiaVehicleJeep tempJeep = _col.GetComponentInParent<GartetiaVehicleJeep>();
                GartetiaVehicleBiPlane tempBiplane = _col.GetComponentInParent<GartetiaVehicleBiPlane>();
                if (tempJeep != null)
                {
                    // Only the client whose local player sits in seat 1 sends the exit command.
                    // Jeeps pass 1 as the last argument and biplanes pass their vehicleID.
                    if (tempJeep.seat1_PIPscript != null)
                    {
                        if (tempJeep.seat1_PIPscript.isLocalPlayer)
                        {
                            tempJeep.seat1_PIPscript.playerWhoIsControllingMeMasterScript.npNetReliableScript.
                                CallCmdPlayerEnterExitVehicle(tempJeep.isGARTETIA, tempJeep.arrayID, tempJeep.seat1_PIPscript.gartetiaPlayerVehiclesScript.seatID, false, 1);
                        }
                    }
                }
                if (tempBiplane != null)
                {
                    if (tempBiplane.seat1_PIPscript != null)
                    {
                        if (tempBiplane.seat1_PIPscript.isLocalPlayer)
                        {
                            tempBiplane.seat1_PIPscript.playerWhoIsControllingMeMasterScript.npNetReliableScript.
                                CallCmdPlayerEnterExitVehicle(tempBiplane.isGARTETIA, tempBiplane.arrayID, tempBiplane.seat1_PIPscript.gartetiaPlayerVehiclesScript.seatID, false, tempBiplane.vehicleID);
                        }
                    }
                }
            }

            if (isLobby)
            {
                if (_col.CompareTag("PlayerPlatformTrigger"))
                {
                    playerPlugInScript tempPPI = _col.GetComponentInParent<playerPlugInScript>();
                    if (tempPPI.isLocalPlayer)
                    {
                        if (tempPPI.isInLobby)
                        {
                            // The local player first leaves any vehicle. With a level loaded, the
                            // server is asked to move them from the lobby into the game, and the
                            // volume locks itself for three seconds. Otherwise they are stopped,
                            // stood up if diving and placed on a lobby spawn point.
                            tempPPI.gartetiaPlayerVehiclesScript.LocalPlayerExitVehicle();
                            if (PlugInLevel.instance != null)
                            {
                                if (tempPPI.isInLobby)
                                {
                                    if (NetPlayerMaster.instance != null)
                                    {
                                        NetPlayerMaster.instance.npToPIL.CallCmdPlayerLeaveLobbyAndJoinGame();//gets subscribed by playerPlugIn                               
                                    }
                                    isDelaying = true;
                                    Invoke("DelayFause", 3f);
                                }
                            }
                            else
                            {
                                if (tempPPI.isInLobby)
                                {
                                    tempPPI.isInLobby = true;
                                }
                                tempPPI.rb.velocity = Vector3.zero;
                                tempPPI.rb.angularVelocity = Vector3.zero;
                                if (tempPPI.gartetiaPlayerMoveScript.isDiving)
                                {
                                    tempPPI.gartetiaPlayerMoveScript.ForcePlayerStandUpAndFixRot();
                                }
                                tempPPI.trans.position = LobbyPIL.instance.RayCastForLobbySpawnPos();
                            }
                        }
                    }
                }
            }
            else //level only
            {
                if (NetworkSceneMaster.instance.isServer)
                {
                    // Only the server returns a flag, through the RPC for that flag's team.
                    if (_col.CompareTag("Flag"))
                    {
                        Flag tempFlag = _col.GetComponentInParent<Flag>();
                        if (tempFlag.isFlag1)
                        {
                            NetworkPIL.instance.CallRpcReturnFlagTeam1();
                        }
                        if (tempFlag.isFlag2)
                        {
                            NetworkPIL.instance.CallRpcReturnFlagTeam2();
                        }
                    }
                }
                if (_col.CompareTag("PlayerPlatformTrigger"))
                {
                    playerPlugInScript tempPPI = _col.GetComponentInParent<playerPlugInScript>();
                    // Bots are unplugged on whichever peer sees them enter. The local player is
                    // instead detached from a crate parachute on this client and on the server,
                    // taken out of any vehicle, stopped, stood up and respawned through
                    // FindSpawnPosAndRot.
                    if (tempPPI.isBot)
                    {
                        tempPPI.ResetAndUnplugPlayer();
                    }
                    if (tempPPI.isLocalPlayer)
                    {
                        if (tempPPI.gartetiaPlayerParachuteScript.paraCrateScript != null)
                        {
                            tempPPI.gartetiaPlayerParachuteScript.DetachChute();
                            tempPPI.playerWhoIsControllingMeMasterScript.npToPIL.CallCmdDetachPlayerChute();
                        }
                        tempPPI.gartetiaPlayerVehiclesScript.LocalPlayerExitVehicle();
                        tempPPI.rb.velocity = Vector3.zero;
                        tempPPI.rb.angularVelocity = Vector3.zero;
                        if (tempPPI.gartetiaPlayerMoveScript.isDiving)
                        {
                            tempPPI.gartetiaPlayerMoveScript.ForcePlayerStandUpAndFixRot();
                        }
                        tempPPI.gartetiaPlayerHealthScript.FindSpawnPosAndRot();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Invoked three seconds after a lobby join request, to let OnTriggerEnter act again.
    /// </summary>
    void DelayFause()
    {
        isDelaying = false;
    }
}
