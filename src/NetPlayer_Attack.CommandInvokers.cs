/*
 * Relays a player's attack, damage, sound and destructible-structure events between clients and
 * the server over UNET. Clients go through the Call methods. On a host these run the command
 * directly. Otherwise they append the arguments to a header built by StartCommandWriter and send
 * it with SendCommandInternal. On the server, the static InvokeCmd methods read the same fields
 * back in the same order and call the matching Cmd method, so each caller and its invoker must
 * agree field by field. The punch-sound commands turn straight into ClientRpc calls that play on
 * the other clients' copies of this player, and the structure commands find a piece in
 * PlugInLevel's nested arrays by three indices, bound-checking each index before using it.
 */
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Used by the server. Handels server commands to clients to play audio, effects and attack.
/// </summary>
public partial class NetPlayer_Attack : NetworkBehaviour
{
    #region Commands

    /// <summary>
    /// Runs on each client's copy of this player and breaks one destructible piece, found at
    /// de_structs[structID].de_clusterScript[structClusterID].de_pieceScripts[structPieceID]. The
    /// piece is pushed with a force rebuilt from three integer components, applied at forcePos.
    /// </summary>
    [ClientRpc]
    public void RpcBreakDe_StructPiece(int structID, int structClusterID, int structPieceID, Vector3 forcePos, int forceX, int forceY, int forceZ)
    {
        // The debug hook is optional. Without the SceneTroubleShootAndDebug singleton the message
        // is skipped, and the break still goes ahead.
        if (SceneTroubleShootAndDebug.instance != null)
        {
            SceneTroubleShootAndDebug.instance.DebugString("RpcChangePlayerMesh");
        }

        // The copy owned by this machine's own player leaves here, so only the copies of this
        // player on other clients apply the break.
        if (isLocalPlayer)
        {
            return;
        }
        // Without a loaded PlugInLevel there are no structures to index, so the call is dropped
        // quietly instead of being logged.
        if (PlugInLevel.instance == null)
        {
            return;
        }

        // The force can only hold whole-number components because it arrives as ints. For example,
        // forceX 3, forceY 0 and forceZ -2 give (3, 0, -2).
        Vector3 force = new Vector3(forceX, forceY, forceZ);

        // Each index is checked against its own array, from the outer array to the inner one, so a
        // bad ID logs an error and returns instead of throwing. A negative ID fails the first half
        // of the test, and an ID equal to Length fails the second: with 4 structs, structID 4 is
        // rejected.
        if (structID < 0 || PlugInLevel.instance.de_structs.Length <= structID)
        {
            Debug.LogError("de_structGroup 1 null in RpcBreakDe_StructPiece");
            return;
        }

        // Reaching this check means structID is in range, so de_structs[structID] can be read
        // here. The cluster index is tested against that struct's own cluster array.
        if (structClusterID < 0 || PlugInLevel.instance.de_structs[structID].de_clusterScript.Length <= structClusterID)
        {
            Debug.LogError("de_structGroup 2 null in RpcBreakDe_StructPiece");
            return;
        }

        // Both outer indices are in range by now, and the piece index is tested against the chosen
        // cluster's piece array. Each cluster can have a different length.
        if (structPieceID < 0 || PlugInLevel.instance.de_structs[structID].de_clusterScript[structClusterID].de_pieceScripts.Length <= structPieceID)
        {
            Debug.LogError("de_structGroup 3 null in RpcBreakDe_StructPiece");
            return;
        }

        // BreakPiece takes the force first and the position second, which is the reverse of the
        // order this RPC receives them in.
        PlugInLevel.instance.de_structs[structID].de_clusterScript[structClusterID].de_pieceScripts[structPieceID].BreakPiece(force, forcePos);

    }


    /// <summary>
    /// Server-side command that applies _damage to one destructible piece. It uses the same
    /// three-level bound checks as RpcBreakDe_StructPiece but has no local-player skip, because it
    /// runs only once, on the server.
    /// </summary>
    [Command]
    public void CmdDamageDe_StructPiece(int structID, int structClusterID, int structPieceID, int _damage)
    {
        // With no PlugInLevel instance the damage is discarded without a log entry.
        if (PlugInLevel.instance == null)
        {
            return;
        }

        if (structID < 0 || PlugInLevel.instance.de_structs.Length <= structID)
        {
            Debug.LogError("de_structGroup 1 null in CmdDamageDe_StructPiece");
            return;
        }

        if (structClusterID < 0 || PlugInLevel.instance.de_structs[structID].de_clusterScript.Length <= structClusterID)
        {
            Debug.LogError("de_structGroup 2 null in CmdDamageDe_StructPiece");
            return;
        }

        if (structPieceID < 0 || PlugInLevel.instance.de_structs[structID].de_clusterScript[structClusterID].de_pieceScripts.Length <= structPieceID)
        {
            Debug.LogError("de_structGroup 3 null in CmdDamageDe_StructPiece");
            return;
        }

        // The damage is credited to the player owning this script, through
        // npMasterScript.PIPScript.playerArrayID, not to an attacker ID supplied by the client.
        PlugInLevel.instance.de_structs[structID].de_clusterScript[structClusterID].de_pieceScripts[structPieceID].TakeDamageFromServer(_damage, npMasterScript.PIPScript.playerArrayID);
    }


    #region Sounds

    /// <summary>
    /// The server runs this on a client's request and forwards the same volume and pitch through
    /// CallRpcPunchWoosh, so the other clients' copies of this player receive RpcPunchWoosh.
    /// </summary>
    [Command]
    public void CmdPunchWoosh(float vol, float pitch)
    {
        CallRpcPunchWoosh(vol, pitch);
    }

    /// <summary>
    /// Plays the preloaded punch woosh clips on the attack audio source of this player's copy,
    /// using the volume and pitch chosen by the sender.
    /// </summary>
    [ClientRpc]
    public void RpcPunchWoosh(float vol, float pitch)
    {
        if (isLocalPlayer)
        {
            //dont play the same sound again
            return;
        }

        // The sound comes from this player's own audio script, so on each client it plays at the
        // attacking player's object.
        npMasterScript.PIPScript.gartetiaPlayerAudioScript.AudioSourceAttack(PreLoadedObjects.instance.audioClips_playerPunchWoosh, true, vol, pitch, 15f, false);
    }



    /// <summary>
    /// This is the hit counterpart of CmdPunchWoosh: the server only rebroadcasts the volume and
    /// pitch through CallRpcPunchHit.
    /// </summary>
    [Command]
    public void CmdPunchHit(float vol, float pitch)
    {
        CallRpcPunchHit(vol, pitch);
    }

    /// <summary>
    /// This behaves the same as RpcPunchWoosh, including the local-player skip, but plays
    /// audioClips_playerPunchHit.
    /// </summary>
    [ClientRpc]
    public void RpcPunchHit(float vol, float pitch)
    {
        if (isLocalPlayer)
        {
            //dont play the same sound again
            return;
        }

        npMasterScript.PIPScript.gartetiaPlayerAudioScript.AudioSourceAttack(PreLoadedObjects.instance.audioClips_playerPunchHit, true, vol, pitch, 15f, false);
    }

    #endregion Sounds

    #endregion Commands



    #region Command Invokers

    /// <summary>
    /// Server-side entry for a CmdDamagePlayerKnockOverAddForceAtPos message. It reads five packed
    /// integers and then two Vector3 values, in exactly the order
    /// CallCmdDamagePlayerKnockOverAddForceAtPos writes them, and runs the command on the targeted
    /// object.
    /// </summary>
    protected static void InvokeCmdCmdDamagePlayerKnockOverAddForceAtPos(NetworkBehaviour obj, NetworkReader reader)
    {
        // If no server is active in this process, the message is logged and dropped, so the
        // command body never runs on a pure client.
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdDamagePlayerKnockOverAddForceAtPos called on client.");
            return;
        }

        // obj is the behaviour the message was addressed to, and the cast assumes it is a
        // NetPlayer_Attack.
        NetPlayer_Attack attackScript = (NetPlayer_Attack)obj;
        // Values travel as packed unsigned integers and are cast back to int without overflow
        // checks, so negatives round-trip. For example, -1 is sent as 4294967295 and comes back
        // here as -1.
        int attackedPlayerID = (int)reader.ReadPackedUInt32();
        int attackerID = (int)reader.ReadPackedUInt32();
        int damage = (int)reader.ReadPackedUInt32();
        int damageTypeID = (int)reader.ReadPackedUInt32();
        int hitBoxArrayID = (int)reader.ReadPackedUInt32();
        // The vectors come after all five integers. Reading them earlier would shift every later
        // field and corrupt the whole call.
        Vector3 force = reader.ReadVector3();
        Vector3 forcePosLocal = reader.ReadVector3();
        attackScript.CmdDamagePlayerKnockOverAddForceAtPos(attackedPlayerID, attackerID, damage, damageTypeID, hitBoxArrayID, force, forcePosLocal);
    }

    /// <summary>
    /// Uses the same layout as the knock-over invoker without the two trailing vectors: five packed
    /// integers, read in the order CallCmdDamagePlayerAndCalForce writes them.
    /// </summary>
    protected static void InvokeCmdCmdDamagePlayerAndCalForce(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdDamagePlayerAndCalForce called on client.");
            return;
        }

        NetPlayer_Attack attackScript = (NetPlayer_Attack)obj;
        int attackedPlayerID = (int)reader.ReadPackedUInt32();
        int attackerID = (int)reader.ReadPackedUInt32();
        int damage = (int)reader.ReadPackedUInt32();
        int damageTypeID = (int)reader.ReadPackedUInt32();
        int hitBoxArrayID = (int)reader.ReadPackedUInt32();
        attackScript.CmdDamagePlayerAndCalForce(attackedPlayerID, attackerID, damage, damageTypeID, hitBoxArrayID);
    }

    /// <summary>
    /// Reads four packed integers for the hit, then three more for the force, matching the write
    /// order in CallCmdExplosionDamage.
    /// </summary>
    protected static void InvokeCmdCmdExplosionDamage(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdExplosionDamage called on client.");
            return;
        }

        NetPlayer_Attack attackScript = (NetPlayer_Attack)obj;
        int attackedPlayerID = (int)reader.ReadPackedUInt32();
        int attackerID = (int)reader.ReadPackedUInt32();
        int damage = (int)reader.ReadPackedUInt32();
        int damageTypeID = (int)reader.ReadPackedUInt32();
        // The force components arrive as integers, so the command only ever receives whole-number
        // force values.
        int forceX = (int)reader.ReadPackedUInt32();
        int forceY = (int)reader.ReadPackedUInt32();
        int forceZ = (int)reader.ReadPackedUInt32();
        attackScript.CmdExplosionDamage(attackedPlayerID, attackerID, damage, damageTypeID, forceX, forceY, forceZ);
    }

    /// <summary>
    /// Commands without arguments read nothing from reader. Only the server check and the cast
    /// happen before the call.
    /// </summary>
    protected static void InvokeCmdCmdAttackAK_Opt(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdAttackAK_Opt called on client.");
            return;
        }

        ((NetPlayer_Attack)obj).CmdAttackAK_Opt();
    }

    protected static void InvokeCmdCmdAttackBiplaneL_Opt(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdAttackBiplaneL_Opt called on client.");
            return;
        }

        ((NetPlayer_Attack)obj).CmdAttackBiplaneL_Opt();
    }

    protected static void InvokeCmdCmdAttackBiplaneR_Opt(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdAttackBiplaneR_Opt called on client.");
            return;
        }

        ((NetPlayer_Attack)obj).CmdAttackBiplaneR_Opt();
    }

    protected static void InvokeCmdCmdAttackAK2Left_Opt(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdAttackAK2Left_Opt called on client.");
            return;
        }

        ((NetPlayer_Attack)obj).CmdAttackAK2Left_Opt();
    }

    protected static void InvokeCmdCmdAttackM4_Opt(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdAttackM4_Opt called on client.");
            return;
        }

        ((NetPlayer_Attack)obj).CmdAttackM4_Opt();
    }

    protected static void InvokeCmdCmdAttackM42Left_Opt(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdAttackM42Left_Opt called on client.");
            return;
        }

        ((NetPlayer_Attack)obj).CmdAttackM42Left_Opt();
    }

    /// <summary>
    /// Reads two Vector3 values, the bullet position and then its Euler angles, in the order
    /// CallCmdAttackAK writes them.
    /// </summary>
    protected static void InvokeCmdCmdAttackAK(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdAttackAK called on client.");
            return;
        }

        NetPlayer_Attack attackScript = (NetPlayer_Attack)obj;
        Vector3 bulletPos = reader.ReadVector3();
        Vector3 bulletEuler = reader.ReadVector3();
        attackScript.CmdAttackAK(bulletPos, bulletEuler);
    }

    /// <summary>
    /// Uses the same two-vector layout as InvokeCmdCmdAttackAK; only the target command differs.
    /// </summary>
    protected static void InvokeCmdCmdAttackBiplaneL(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdAttackBiplaneL called on client.");
            return;
        }

        NetPlayer_Attack attackScript = (NetPlayer_Attack)obj;
        Vector3 bulletPos = reader.ReadVector3();
        Vector3 bulletEuler = reader.ReadVector3();
        attackScript.CmdAttackBiplaneL(bulletPos, bulletEuler);
    }

    protected static void InvokeCmdCmdAttackBiplaneR(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdAttackBiplaneR called on client.");
            return;
        }

        NetPlayer_Attack attackScript = (NetPlayer_Attack)obj;
        Vector3 bulletPos = reader.ReadVector3();
        Vector3 bulletEuler = reader.ReadVector3();
        attackScript.CmdAttackBiplaneR(bulletPos, bulletEuler);
    }

    protected static void InvokeCmdCmdAttackAK2Left(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdAttackAK2Left called on client.");
            return;
        }

        NetPlayer_Attack attackScript = (NetPlayer_Attack)obj;
        Vector3 bulletPos = reader.ReadVector3();
        Vector3 bulletEuler = reader.ReadVector3();
        attackScript.CmdAttackAK2Left(bulletPos, bulletEuler);
    }

    protected static void InvokeCmdCmdAttackM4(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdAttackM4 called on client.");
            return;
        }

        NetPlayer_Attack attackScript = (NetPlayer_Attack)obj;
        Vector3 bulletPos = reader.ReadVector3();
        Vector3 bulletEuler = reader.ReadVector3();
        attackScript.CmdAttackM4(bulletPos, bulletEuler);
    }

    protected static void InvokeCmdCmdAttackM42Left(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdAttackM42Left called on client.");
            return;
        }

        NetPlayer_Attack attackScript = (NetPlayer_Attack)obj;
        Vector3 bulletPos = reader.ReadVector3();
        Vector3 bulletEuler = reader.ReadVector3();
        attackScript.CmdAttackM42Left(bulletPos, bulletEuler);
    }

    /// <summary>
    /// The rocket uses the same position-then-angles layout as the bullet commands.
    /// </summary>
    protected static void InvokeCmdCmdAttackBazooka(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdAttackBazooka called on client.");
            return;
        }

        NetPlayer_Attack attackScript = (NetPlayer_Attack)obj;
        Vector3 rocketPos = reader.ReadVector3();
        Vector3 rocketEuler = reader.ReadVector3();
        attackScript.CmdAttackBazooka(rocketPos, rocketEuler);
    }

    protected static void InvokeCmdCmdMeleePunchCockBack(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdMeleePunchCockBack called on client.");
            return;
        }

        ((NetPlayer_Attack)obj).CmdMeleePunchCockBack();
    }

    protected static void InvokeCmdCmdMeleePunchRight(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdMeleePunchRight called on client.");
            return;
        }

        ((NetPlayer_Attack)obj).CmdMeleePunchRight();
    }

    /// <summary>
    /// The single Vector3 payload is read straight into the call, which is enough when a message
    /// has only one field.
    /// </summary>
    protected static void InvokeCmdCmdExplosionRocket(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdExplosionRocket called on client.");
            return;
        }

        ((NetPlayer_Attack)obj).CmdExplosionRocket(reader.ReadVector3());
    }

    protected static void InvokeCmdCmdExplosionGrenade(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdExplosionGrenade called on client.");
            return;
        }

        ((NetPlayer_Attack)obj).CmdExplosionGrenade(reader.ReadVector3());
    }

    /// <summary>
    /// The only payload is one packed integer, cast back to int.
    /// </summary>
    protected static void InvokeCmdCmdThrowGrenade(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdThrowGrenade called on client.");
            return;
        }

        ((NetPlayer_Attack)obj).CmdThrowGrenade((int)reader.ReadPackedUInt32());
    }

    /// <summary>
    /// The payload is two packed integers, two vectors, a third packed integer and a float, in that
    /// order. The local names describe only position, so the command's parameter list defines their
    /// meaning.
    /// </summary>
    protected static void InvokeCmdCmdBloodEffect(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdBloodEffect called on client.");
            return;
        }

        NetPlayer_Attack attackScript = (NetPlayer_Attack)obj;
        int firstValue = (int)reader.ReadPackedUInt32();
        int secondValue = (int)reader.ReadPackedUInt32();
        Vector3 firstVector = reader.ReadVector3();
        Vector3 secondVector = reader.ReadVector3();
        int thirdValue = (int)reader.ReadPackedUInt32();
        float floatValue = reader.ReadSingle();
        attackScript.CmdBloodEffect(firstValue, secondValue, firstVector, secondVector, thirdValue, floatValue);
    }

    protected static void InvokeCmdCmdSendGrenade1Pos(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdSendGrenade1Pos called on client.");
            return;
        }

        ((NetPlayer_Attack)obj).CmdSendGrenade1Pos(reader.ReadVector3());
    }

    protected static void InvokeCmdCmdSendGrenade2Pos(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdSendGrenade2Pos called on client.");
            return;
        }

        ((NetPlayer_Attack)obj).CmdSendGrenade2Pos(reader.ReadVector3());
    }

    protected static void InvokeCmdCmdSendGrenade3Pos(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdSendGrenade3Pos called on client.");
            return;
        }

        ((NetPlayer_Attack)obj).CmdSendGrenade3Pos(reader.ReadVector3());
    }

    /// <summary>
    /// Each reload command carries one packed integer and nothing else.
    /// </summary>
    protected static void InvokeCmdCmdReloadStart(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdReloadStart called on client.");
            return;
        }

        ((NetPlayer_Attack)obj).CmdReloadStart((int)reader.ReadPackedUInt32());
    }

    protected static void InvokeCmdCmdReloadFinished(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdReloadFinished called on client.");
            return;
        }

        ((NetPlayer_Attack)obj).CmdReloadFinished((int)reader.ReadPackedUInt32());
    }

    protected static void InvokeCmdCmdReloadCancel(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdReloadCancel called on client.");
            return;
        }

        ((NetPlayer_Attack)obj).CmdReloadCancel((int)reader.ReadPackedUInt32());
    }

    protected static void InvokeCmdCmdDryFire(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdDryFire called on client.");
            return;
        }

        ((NetPlayer_Attack)obj).CmdDryFire((int)reader.ReadPackedUInt32());
    }

    /// <summary>
    /// The laser-sight toggles carry a single boolean read with ReadBoolean.
    /// </summary>
    protected static void InvokeCmdCmdLaserSightM4(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdLaserSightM4 called on client.");
            return;
        }

        ((NetPlayer_Attack)obj).CmdLaserSightM4(reader.ReadBoolean());
    }

    protected static void InvokeCmdCmdLaserSightAK(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdLaserSightAK called on client.");
            return;
        }

        ((NetPlayer_Attack)obj).CmdLaserSightAK(reader.ReadBoolean());
    }

    /// <summary>
    /// Both chat bubble commands carry one string, read with ReadString.
    /// </summary>
    protected static void InvokeCmdCmdChatBubble(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdChatBubble called on client.");
            return;
        }

        ((NetPlayer_Attack)obj).CmdChatBubble(reader.ReadString());
    }

    protected static void InvokeCmdCmdChatBubbleFinal(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdChatBubbleFinal called on client.");
            return;
        }

        ((NetPlayer_Attack)obj).CmdChatBubbleFinal(reader.ReadString());
    }

    /// <summary>
    /// Unlike most invokers here, the vector comes first, followed by two packed IDs.
    /// </summary>
    protected static void InvokeCmdCmdPushPlayerWithRocket(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdPushPlayerWithRocket called on client.");
            return;
        }

        NetPlayer_Attack attackScript = (NetPlayer_Attack)obj;
        Vector3 pushVector = reader.ReadVector3();
        int firstID = (int)reader.ReadPackedUInt32();
        int secondID = (int)reader.ReadPackedUInt32();
        attackScript.CmdPushPlayerWithRocket(pushVector, firstID, secondID);
    }

    /// <summary>
    /// Reads three indices, the force position, then three integer force components. This is the
    /// same argument set RpcBreakDe_StructPiece receives.
    /// </summary>
    protected static void InvokeCmdCmdBreakDe_StructPiece(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdBreakDe_StructPiece called on client.");
            return;
        }

        NetPlayer_Attack attackScript = (NetPlayer_Attack)obj;
        int structID = (int)reader.ReadPackedUInt32();
        int structClusterID = (int)reader.ReadPackedUInt32();
        int structPieceID = (int)reader.ReadPackedUInt32();
        Vector3 forcePos = reader.ReadVector3();
        int forceX = (int)reader.ReadPackedUInt32();
        int forceY = (int)reader.ReadPackedUInt32();
        int forceZ = (int)reader.ReadPackedUInt32();
        attackScript.CmdBreakDe_StructPiece(structID, structClusterID, structPieceID, forcePos, forceX, forceY, forceZ);
    }

    /// <summary>
    /// Reads four packed integers with the damage last, matching CmdDamageDe_StructPiece's
    /// parameter order.
    /// </summary>
    protected static void InvokeCmdCmdDamageDe_StructPiece(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdDamageDe_StructPiece called on client.");
            return;
        }

        NetPlayer_Attack attackScript = (NetPlayer_Attack)obj;
        int structID = (int)reader.ReadPackedUInt32();
        int structClusterID = (int)reader.ReadPackedUInt32();
        int structPieceID = (int)reader.ReadPackedUInt32();
        int damage = (int)reader.ReadPackedUInt32();
        attackScript.CmdDamageDe_StructPiece(structID, structClusterID, structPieceID, damage);
    }

    /// <summary>
    /// Reads volume and then pitch as floats with ReadSingle, in the same order CmdPunchWoosh takes
    /// them.
    /// </summary>
    protected static void InvokeCmdCmdPunchWoosh(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdPunchWoosh called on client.");
            return;
        }

        NetPlayer_Attack attackScript = (NetPlayer_Attack)obj;
        float vol = reader.ReadSingle();
        float pitch = reader.ReadSingle();
        attackScript.CmdPunchWoosh(vol, pitch);
    }

    protected static void InvokeCmdCmdPunchHit(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdPunchHit called on client.");
            return;
        }

        NetPlayer_Attack attackScript = (NetPlayer_Attack)obj;
        float vol = reader.ReadSingle();
        float pitch = reader.ReadSingle();
        attackScript.CmdPunchHit(vol, pitch);
    }

    #endregion Command Invokers



    #region Command Callers

    /// <summary>
    /// Builds the shared prefix of every outgoing command: two short values, the packed command
    /// hash, and this object's netId. The hash and netId let the server pick the invoker and the
    /// target object. Callers append their arguments after this prefix.
    /// </summary>
    NetworkWriter StartCommandWriter(int commandHash)
    {
        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)commandHash);
        // Reads the netId from the NetworkIdentity on the same GameObject on every call, so that
        // component has to be present when a command is sent.
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        return networkWriter;
    }

    /// <summary>
    /// Static hash for CmdDamagePlayerKnockOverAddForceAtPos, shared by every instance and written
    /// into the header by StartCommandWriter.
    /// </summary>
    static int kCmdCmdDamagePlayerKnockOverAddForceAtPos;
    /// <summary>
    /// Client-side way to request CmdDamagePlayerKnockOverAddForceAtPos. It runs the command in
    /// place on a host, or serializes it for the server otherwise.
    /// </summary>
    public void CallCmdDamagePlayerKnockOverAddForceAtPos(int _attackedPlayerID, int _attackerID, int _damage, int _damageTypeID, int _hitBoxArrayID, Vector3 _force, Vector3 _forcePosLOCAL)
    {
        // Without an active client, nothing is sent and the call only logs.
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdDamagePlayerKnockOverAddForceAtPos called on server.");
            return;
        }

        // On a host the server is in the same process, so the command runs directly with the
        // original values, skipping serialization and the invoker.
        if (isServer)
        {
            CmdDamagePlayerKnockOverAddForceAtPos(_attackedPlayerID, _attackerID, _damage, _damageTypeID, _hitBoxArrayID, _force, _forcePosLOCAL);
            return;
        }

        // The writes below must match the reads in InvokeCmdCmdDamagePlayerKnockOverAddForceAtPos.
        // Adding or reordering a field shifts everything after it on the server.
        NetworkWriter networkWriter = StartCommandWriter(kCmdCmdDamagePlayerKnockOverAddForceAtPos);

        // Casting to uint keeps the bit pattern, so a negative ID sent here comes back as the same
        // negative value through the invoker's int cast.
        networkWriter.WritePackedUInt32((uint)_attackedPlayerID);
        networkWriter.WritePackedUInt32((uint)_attackerID);
        networkWriter.WritePackedUInt32((uint)_damage);
        networkWriter.WritePackedUInt32((uint)_damageTypeID);
        networkWriter.WritePackedUInt32((uint)_hitBoxArrayID);
        networkWriter.Write(_force);
        networkWriter.Write(_forcePosLOCAL);

        // The message is sent on channel 0, and the command name travels with the writer to
        // SendCommandInternal.
        SendCommandInternal(networkWriter, 0, "CmdDamagePlayerKnockOverAddForceAtPos");
    }

    /// <summary>
    /// Static hash used in the header of CmdDamagePlayerAndCalForce messages.
    /// </summary>
    static int kCmdCmdDamagePlayerAndCalForce;
    /// <summary>
    /// Follows the same host-or-send pattern as the knock-over caller, with five integers and no
    /// vectors.
    /// </summary>
    public void CallCmdDamagePlayerAndCalForce(int _attackedPlayerID, int _attackerID, int _damage, int _damageTypeID, int _hitBoxArrayID)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdDamagePlayerAndCalForce called on server.");
            return;
        }

        if (isServer)
        {
            CmdDamagePlayerAndCalForce(_attackedPlayerID, _attackerID, _damage, _damageTypeID, _hitBoxArrayID);
            return;
        }

        // The five integers are written in the order InvokeCmdCmdDamagePlayerAndCalForce reads
        // them back.
        NetworkWriter networkWriter = StartCommandWriter(kCmdCmdDamagePlayerAndCalForce);

        networkWriter.WritePackedUInt32((uint)_attackedPlayerID);
        networkWriter.WritePackedUInt32((uint)_attackerID);
        networkWriter.WritePackedUInt32((uint)_damage);
        networkWriter.WritePackedUInt32((uint)_damageTypeID);
        networkWriter.WritePackedUInt32((uint)_hitBoxArrayID);

        SendCommandInternal(networkWriter, 0, "CmdDamagePlayerAndCalForce");
    }

    /// <summary>
    /// Static hash used in the header of CmdExplosionDamage messages.
    /// </summary>
    static int kCmdCmdExplosionDamage;
    /// <summary>
    /// The force arrives here already split into int components, so any fractional part is gone
    /// before serialization.
    /// </summary>
    public void CallCmdExplosionDamage(int _attackedPlayerID, int _attackerID, int _damage, int _damageTypeID, int _forceX, int _forceY, int _forceZ)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdExplosionDamage called on server.");
            return;
        }

        if (isServer)
        {
            CmdExplosionDamage(_attackedPlayerID, _attackerID, _damage, _damageTypeID, _forceX, _forceY, _forceZ);
            return;
        }

        NetworkWriter networkWriter = StartCommandWriter(kCmdCmdExplosionDamage);

        networkWriter.WritePackedUInt32((uint)_attackedPlayerID);
        networkWriter.WritePackedUInt32((uint)_attackerID);
        networkWriter.WritePackedUInt32((uint)_damage);
        networkWriter.WritePackedUInt32((uint)_damageTypeID);
        // The force components follow the four hit values, matching the invoker's read order.
        networkWriter.WritePackedUInt32((uint)_forceX);
        networkWriter.WritePackedUInt32((uint)_forceY);
        networkWriter.WritePackedUInt32((uint)_forceZ);

        SendCommandInternal(networkWriter, 0, "CmdExplosionDamage");
    }

    /// <summary>
    /// Static hash for the argument-free CmdAttackAK_Opt.
    /// </summary>
    static int kCmdCmdAttackAK_Opt;
    /// <summary>
    /// No-argument callers send only the header from StartCommandWriter, with no payload.
    /// </summary>
    public void CallCmdAttackAK_Opt()
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdAttackAK_Opt called on server.");
            return;
        }

        // On a host the command runs locally, and no message is built.
        if (isServer)
        {
            CmdAttackAK_Opt();
            return;
        }

        SendCommandInternal(StartCommandWriter(kCmdCmdAttackAK_Opt), 0, "CmdAttackAK_Opt");
    }

    /// <summary>
    /// Static hash for CmdAttackBiplaneL_Opt.
    /// </summary>
    static int kCmdCmdAttackBiplaneL_Opt;
    public void CallCmdAttackBiplaneL_Opt()
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdAttackBiplaneL_Opt called on server.");
            return;
        }

        if (isServer)
        {
            CmdAttackBiplaneL_Opt();
            return;
        }

        SendCommandInternal(StartCommandWriter(kCmdCmdAttackBiplaneL_Opt), 0, "CmdAttackBiplaneL_Opt");
    }

    /// <summary>
    /// Static hash for CmdAttackBiplaneR_Opt.
    /// </summary>
    static int kCmdCmdAttackBiplaneR_Opt;
    public void CallCmdAttackBiplaneR_Opt()
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdAttackBiplaneR_Opt called on server.");
            return;
        }

        if (isServer)
        {
            CmdAttackBiplaneR_Opt();
            return;
        }

        SendCommandInternal(StartCommandWriter(kCmdCmdAttackBiplaneR_Opt), 0, "CmdAttackBiplaneR_Opt");
    }

    /// <summary>
    /// Static hash for CmdAttackAK2Left_Opt.
    /// </summary>
    static int kCmdCmdAttackAK2Left_Opt;
    public void CallCmdAttackAK2Left_Opt()
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdAttackAK2Left_Opt called on server.");
            return;
        }

        if (isServer)
        {
            CmdAttackAK2Left_Opt();
            return;
        }

        SendCommandInternal(StartCommandWriter(kCmdCmdAttackAK2Left_Opt), 0, "CmdAttackAK2Left_Opt");
    }

    /// <summary>
    /// Static hash for CmdAttackM4_Opt.
    /// </summary>
    static int kCmdCmdAttackM4_Opt;
    public void CallCmdAttackM4_Opt()
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdAttackM4_Opt called on server.");
            return;
        }

        if (isServer)
        {
            CmdAttackM4_Opt();
            return;
        }

        SendCommandInternal(StartCommandWriter(kCmdCmdAttackM4_Opt), 0, "CmdAttackM4_Opt");
    }

    /// <summary>
    /// Static hash for CmdAttackM42Left_Opt.
    /// </summary>
    static int kCmdCmdAttackM42Left_Opt;
    public void CallCmdAttackM42Left_Opt()
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdAttackM42Left_Opt called on server.");
            return;
        }

        if (isServer)
        {
            CmdAttackM42Left_Opt();
            return;
        }

        SendCommandInternal(StartCommandWriter(kCmdCmdAttackM42Left_Opt), 0, "CmdAttackM42Left_Opt");
    }

    /// <summary>
    /// Static hash for CmdAttackAK messages.
    /// </summary>
    static int kCmdCmdAttackAK;
    /// <summary>
    /// Sends the bullet position and world-space Euler angles. A host calls CmdAttackAK directly,
    /// and a client writes both vectors after the header.
    /// </summary>
    public void CallCmdAttackAK(Vector3 _bulletPos, Vector3 _bulletEularNonLocal)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdAttackAK called on server.");
            return;
        }

        if (isServer)
        {
            CmdAttackAK(_bulletPos, _bulletEularNonLocal);
            return;
        }

        NetworkWriter networkWriter = StartCommandWriter(kCmdCmdAttackAK);

        // Position is written before the angles because InvokeCmdCmdAttackAK reads bulletPos
        // first. Swapping these would hand the command swapped values without any error.
        networkWriter.Write(_bulletPos);
        networkWriter.Write(_bulletEularNonLocal);

        SendCommandInternal(networkWriter, 0, "CmdAttackAK");
    }

    #endregion Command Callers
}
