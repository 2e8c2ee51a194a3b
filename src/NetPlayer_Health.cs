using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// The player's health on the network: the server deals damage to the player's character
/// (gartetiaPlayerHealth), decides death, kill and respawn, and every client follows by RPC.
/// </summary>
[NetworkSettings(channel = 1, sendInterval = 0.1f)]
public class NetPlayer_Health : NetworkBehaviour
{
    public NetPlayerMaster npMasterScript;

    float respawnTime = 5f;

    public bool isDead
    {
        get { return npMasterScript.PIPScript.gartetiaPlayerHealthScript.isDead; }
    }

    static bool IsPlayerArrayID(int _arrayID)
    {
        System.Collections.ICollection players = PreLoadedObjects.instance.playerGARTETIA_PIPScripts;
        return players != null && _arrayID >= 0 && _arrayID < players.Count;
    }

    public int ReadNetPlayerHeath()
    {
        return npMasterScript.PIPScript.gartetiaPlayerHealthScript.health;
    }

    /// <summary>
    /// Server: damage to this player's character, done to it as bots take it
    /// (gartetiaPlayerHealth.BotTakeDamageReturnTrueIfDead). A hit box of -1 is no particular hit
    /// box; an attacker of -1 is a suicide, -2 a fall and -3 the nuke.
    /// </summary>
    public void TakeDamage(int _damage, int _hitBoxArrayID, int _attackerID, int _attackedID)
    {
        gartetiaPlayerHealth health = npMasterScript.PIPScript.gartetiaPlayerHealthScript;
        if (health.isDead)
        {
            return;
        }

        bool isHitByOther = IsPlayerArrayID(_attackerID) && _attackerID != _attackedID;
        bool isTeamMate = isHitByOther && NetworkPIL.instance.IsSameTeam(_attackerID, _attackedID);
        if (isHitByOther)
        {
            GartetiaPlayerScore attackerScore = PreLoadedObjects.instance.playerGARTETIA_PIPScripts[_attackerID].gartetiaPlayerScoreScript;
            if (isTeamMate)
            {
                attackerScore.totalTeamDamageDone += _damage;
            }
            else
            {
                attackerScore.totalDamageDone += _damage;
            }
            attackerScore.shotsHit += 1;
        }

        health.health -= Mathf.RoundToInt(_damage / npMasterScript.PIPScript.scale);
        health.health = Mathf.Clamp(health.health, 0, 100);
        CallRpcUpdateHealth(health.health);

        if (health.health == 0)
        {
            health.isDead = true;

            bool headKill = false;
            if (_hitBoxArrayID == 6 && _damage >= 100)
            {
                if (health.hitboxCols[_hitBoxArrayID].GetComponent<GartetiaPlayerHitbox>().isHead)
                {
                    headKill = true;
                }
            }

            // The body flies away from the attacker.
            Vector3 velBody = Vector3.zero;
            if (isHitByOther)
            {
                velBody = (npMasterScript.PIPScript.trans.position - PreLoadedObjects.instance.playerGARTETIA_PIPScripts[_attackerID].trans.position).normalized * (10 + Mathf.Clamp(_damage / 9, 2, 20));
            }
            CallRpcPlayerDie(_hitBoxArrayID, Mathf.RoundToInt(velBody.x), Mathf.RoundToInt(velBody.y), Mathf.RoundToInt(velBody.z), headKill);

            NetworkPIL.instance.ServerPlayerKilled(_attackerID, _attackedID);

            // A team mate's victim is asked whether to kick him.
            if (isTeamMate && PreLoadedObjects.instance.playerGARTETIA_PIPScripts[_attackerID].playerWhoIsControllingMeMasterScript != null)
            {
                CallRpcAskToKickTeamKiller(_attackerID);
            }

            Invoke("ServerRespawn", respawnTime);
        }
    }

    public void TakeDamageFromNuke(int _damage)
    {
        TakeDamage(_damage, -1, -3, npMasterScript.PIPScript.playerArrayID);
    }

    void ServerRespawn()
    {
        CallRpcPlayerRespawn();
    }

    [Command]
    public void CmdSuicide()
    {
        if (npMasterScript.PIPScript == null)
        {
            return;
        }
        TakeDamage(1000, -1, -1, npMasterScript.PIPScript.playerArrayID);
    }

    [Command]
    public void CmdFallDamage(int _damage)
    {
        if (PlugInLevel.instance != null && PlugInLevel.instance.isRoundEnding)
        {
            return;
        }
        TakeDamage(_damage, -1, -2, npMasterScript.PIPScript.playerArrayID);
    }

    [Command]
    public void CmdHeadOff()
    {
        CallRpcHeadOff();
    }

    [Command]
    public void CmdKickHead(int _playerArrayID, int _x, int _y, int _z)
    {
        if (!IsPlayerArrayID(_playerArrayID))
        {
            return;
        }
        CallRpcKickHead(_playerArrayID, _x, _y, _z);
    }

    /// <summary>
    /// The victim of a team kill voted to kick the team killer (CanvasesMaster); the vote counts if
    /// he is a connected team mate who has team killed this round.
    /// </summary>
    [Command]
    public void CmdPlayerWantsTeamKillerKicked(int _teamKillerID)
    {
        if (!IsPlayerArrayID(_teamKillerID))
        {
            return;
        }
        playerPlugInScript teamKiller = PreLoadedObjects.instance.playerGARTETIA_PIPScripts[_teamKillerID];
        if (teamKiller.playerWhoIsControllingMeMasterScript == null || teamKiller == npMasterScript.PIPScript)
        {
            return;
        }
        if (!NetworkPIL.instance.IsSameTeam(_teamKillerID, npMasterScript.PIPScript.playerArrayID) || teamKiller.gartetiaPlayerScoreScript.teamKills < 1)
        {
            return;
        }
        NetworkSceneMaster.instance.ServerCountKickVote(teamKiller.playerWhoIsControllingMeMasterScript);
    }

    [ClientRpc]
    public void RpcUpdateHealth(int _health)
    {
        npMasterScript.PIPScript.gartetiaPlayerHealthScript.health = _health;
        if (isLocalPlayer)
        {
            CanvasHUD.instance.healthText.text = _health.ToString();
        }
    }

    [ClientRpc]
    public void RpcPlayerDie(int _hitBoxArrayID, int _velX, int _velY, int _velZ, bool _headOff)
    {
        npMasterScript.PIPScript.gartetiaPlayerHealthScript.PlayerDie(_hitBoxArrayID, new Vector3(_velX, _velY, _velZ), _headOff);
    }

    [ClientRpc]
    public void RpcPlayerRespawn()
    {
        npMasterScript.PIPScript.gartetiaPlayerHealthScript.PlayerRespawn();
    }

    // The owner took his head off himself (gartetiaPlayerHealth.Update, F2).
    [ClientRpc]
    public void RpcHeadOff()
    {
        if (isLocalPlayer)
        {
            return;
        }
        npMasterScript.PIPScript.gartetiaPlayerHealthScript.HeadOff(npMasterScript.PIPScript.gartetiaPlayerMoveScript.RotateX_Trans.up * 70);
    }

    [ClientRpc]
    public void RpcKickHead(int _playerArrayID, int _x, int _y, int _z)
    {
        PreLoadedObjects.instance.playerGARTETIA_PIPScripts[_playerArrayID].gartetiaPlayerHealthScript.KickHead(new Vector3(_x, _y, _z));
    }

    [ClientRpc]
    public void RpcAskToKickTeamKiller(int _teamKillerID)
    {
        if (!isLocalPlayer)
        {
            return;
        }
        CanvasesMaster.instance.idOfPlayerToKick = _teamKillerID;
        CanvasesMaster.instance.ShowPlayerKickTeamKillerFor15Seconds();
    }

    // The kicked player's client leaves the server; the server's own player is not kicked.
    [ClientRpc]
    public void RpcKickTeamKiller()
    {
        if (!isLocalPlayer || isServer)
        {
            return;
        }
        NetManagerPlayerSelector.instance.StopClient();
    }

    void UNetVersion()
    {

    }

    protected static void InvokeCmdCmdSuicide(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdSuicide called on client.");
            return;
        }
        ((NetPlayer_Health)obj).CmdSuicide();
    }

    protected static void InvokeCmdCmdFallDamage(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdFallDamage called on client.");
            return;
        }
        ((NetPlayer_Health)obj).CmdFallDamage((int)reader.ReadPackedUInt32());
    }

    protected static void InvokeCmdCmdHeadOff(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdHeadOff called on client.");
            return;
        }
        ((NetPlayer_Health)obj).CmdHeadOff();
    }

    protected static void InvokeCmdCmdKickHead(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdKickHead called on client.");
            return;
        }
        ((NetPlayer_Health)obj).CmdKickHead((int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32());
    }

    protected static void InvokeCmdCmdPlayerWantsTeamKillerKicked(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdPlayerWantsTeamKillerKicked called on client.");
            return;
        }
        ((NetPlayer_Health)obj).CmdPlayerWantsTeamKillerKicked((int)reader.ReadPackedUInt32());
    }

    protected static void InvokeRpcRpcUpdateHealth(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcUpdateHealth called on server.");
            return;
        }
        ((NetPlayer_Health)obj).RpcUpdateHealth((int)reader.ReadPackedUInt32());
    }

    protected static void InvokeRpcRpcPlayerDie(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcPlayerDie called on server.");
            return;
        }
        ((NetPlayer_Health)obj).RpcPlayerDie((int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32(), reader.ReadBoolean());
    }

    protected static void InvokeRpcRpcPlayerRespawn(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcPlayerRespawn called on server.");
            return;
        }
        ((NetPlayer_Health)obj).RpcPlayerRespawn();
    }

    protected static void InvokeRpcRpcHeadOff(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcHeadOff called on server.");
            return;
        }
        ((NetPlayer_Health)obj).RpcHeadOff();
    }

    protected static void InvokeRpcRpcKickHead(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcKickHead called on server.");
            return;
        }
        ((NetPlayer_Health)obj).RpcKickHead((int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32());
    }

    protected static void InvokeRpcRpcAskToKickTeamKiller(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcAskToKickTeamKiller called on server.");
            return;
        }
        ((NetPlayer_Health)obj).RpcAskToKickTeamKiller((int)reader.ReadPackedUInt32());
    }

    protected static void InvokeRpcRpcKickTeamKiller(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcKickTeamKiller called on server.");
            return;
        }
        ((NetPlayer_Health)obj).RpcKickTeamKiller();
    }

    static NetPlayer_Health()
    {
        kCmdCmdSuicide = -1328628719;
        NetworkBehaviour.RegisterCommandDelegate(typeof(NetPlayer_Health), kCmdCmdSuicide, InvokeCmdCmdSuicide);
        kCmdCmdFallDamage = 558839303;
        NetworkBehaviour.RegisterCommandDelegate(typeof(NetPlayer_Health), kCmdCmdFallDamage, InvokeCmdCmdFallDamage);
        kCmdCmdHeadOff = 1328282962;
        NetworkBehaviour.RegisterCommandDelegate(typeof(NetPlayer_Health), kCmdCmdHeadOff, InvokeCmdCmdHeadOff);
        kCmdCmdKickHead = -1520876605;
        NetworkBehaviour.RegisterCommandDelegate(typeof(NetPlayer_Health), kCmdCmdKickHead, InvokeCmdCmdKickHead);
        kCmdCmdPlayerWantsTeamKillerKicked = -1079337646;
        NetworkBehaviour.RegisterCommandDelegate(typeof(NetPlayer_Health), kCmdCmdPlayerWantsTeamKillerKicked, InvokeCmdCmdPlayerWantsTeamKillerKicked);
        kRpcRpcUpdateHealth = 1237947224;
        NetworkBehaviour.RegisterRpcDelegate(typeof(NetPlayer_Health), kRpcRpcUpdateHealth, InvokeRpcRpcUpdateHealth);
        kRpcRpcPlayerDie = 1938570220;
        NetworkBehaviour.RegisterRpcDelegate(typeof(NetPlayer_Health), kRpcRpcPlayerDie, InvokeRpcRpcPlayerDie);
        kRpcRpcPlayerRespawn = -122556780;
        NetworkBehaviour.RegisterRpcDelegate(typeof(NetPlayer_Health), kRpcRpcPlayerRespawn, InvokeRpcRpcPlayerRespawn);
        kRpcRpcHeadOff = -197395268;
        NetworkBehaviour.RegisterRpcDelegate(typeof(NetPlayer_Health), kRpcRpcHeadOff, InvokeRpcRpcHeadOff);
        kRpcRpcKickHead = -1572261479;
        NetworkBehaviour.RegisterRpcDelegate(typeof(NetPlayer_Health), kRpcRpcKickHead, InvokeRpcRpcKickHead);
        kRpcRpcAskToKickTeamKiller = 1031077359;
        NetworkBehaviour.RegisterRpcDelegate(typeof(NetPlayer_Health), kRpcRpcAskToKickTeamKiller, InvokeRpcRpcAskToKickTeamKiller);
        kRpcRpcKickTeamKiller = -1946611135;
        NetworkBehaviour.RegisterRpcDelegate(typeof(NetPlayer_Health), kRpcRpcKickTeamKiller, InvokeRpcRpcKickTeamKiller);
        NetworkCRC.RegisterBehaviour("NetPlayer_Health", 1);
    }

    static int kCmdCmdSuicide;
    public void CallCmdSuicide()
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdSuicide called on server.");
            return;
        }

        if (isServer)
        {
            CmdSuicide();
            return;
        }

        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)kCmdCmdSuicide);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        SendCommandInternal(networkWriter, 0, "CmdSuicide");
    }

    static int kCmdCmdFallDamage;
    public void CallCmdFallDamage(int _damage)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdFallDamage called on server.");
            return;
        }

        if (isServer)
        {
            CmdFallDamage(_damage);
            return;
        }

        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)kCmdCmdFallDamage);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.WritePackedUInt32((uint)_damage);
        SendCommandInternal(networkWriter, 0, "CmdFallDamage");
    }

    static int kCmdCmdHeadOff;
    public void CallCmdHeadOff()
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdHeadOff called on server.");
            return;
        }

        if (isServer)
        {
            CmdHeadOff();
            return;
        }

        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)kCmdCmdHeadOff);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        SendCommandInternal(networkWriter, 0, "CmdHeadOff");
    }

    static int kCmdCmdKickHead;
    public void CallCmdKickHead(int _playerArrayID, int _x, int _y, int _z)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdKickHead called on server.");
            return;
        }

        if (isServer)
        {
            CmdKickHead(_playerArrayID, _x, _y, _z);
            return;
        }

        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)kCmdCmdKickHead);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.WritePackedUInt32((uint)_playerArrayID);
        networkWriter.WritePackedUInt32((uint)_x);
        networkWriter.WritePackedUInt32((uint)_y);
        networkWriter.WritePackedUInt32((uint)_z);
        SendCommandInternal(networkWriter, 0, "CmdKickHead");
    }

    static int kCmdCmdPlayerWantsTeamKillerKicked;
    public void CallCmdPlayerWantsTeamKillerKicked(int _teamKillerID)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdPlayerWantsTeamKillerKicked called on server.");
            return;
        }

        if (isServer)
        {
            CmdPlayerWantsTeamKillerKicked(_teamKillerID);
            return;
        }

        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)kCmdCmdPlayerWantsTeamKillerKicked);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.WritePackedUInt32((uint)_teamKillerID);
        SendCommandInternal(networkWriter, 0, "CmdPlayerWantsTeamKillerKicked");
    }

    static int kRpcRpcUpdateHealth;
    public void CallRpcUpdateHealth(int _health)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcUpdateHealth called on client.");
            return;
        }

        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcUpdateHealth);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.WritePackedUInt32((uint)_health);
        SendRPCInternal(networkWriter, 0, "RpcUpdateHealth");
    }

    static int kRpcRpcPlayerDie;
    public void CallRpcPlayerDie(int _hitBoxArrayID, int _velX, int _velY, int _velZ, bool _headOff)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcPlayerDie called on client.");
            return;
        }

        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcPlayerDie);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.WritePackedUInt32((uint)_hitBoxArrayID);
        networkWriter.WritePackedUInt32((uint)_velX);
        networkWriter.WritePackedUInt32((uint)_velY);
        networkWriter.WritePackedUInt32((uint)_velZ);
        networkWriter.Write(_headOff);
        SendRPCInternal(networkWriter, 0, "RpcPlayerDie");
    }

    static int kRpcRpcPlayerRespawn;
    public void CallRpcPlayerRespawn()
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcPlayerRespawn called on client.");
            return;
        }

        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcPlayerRespawn);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        SendRPCInternal(networkWriter, 0, "RpcPlayerRespawn");
    }

    static int kRpcRpcHeadOff;
    public void CallRpcHeadOff()
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcHeadOff called on client.");
            return;
        }

        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcHeadOff);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        SendRPCInternal(networkWriter, 0, "RpcHeadOff");
    }

    static int kRpcRpcKickHead;
    public void CallRpcKickHead(int _playerArrayID, int _x, int _y, int _z)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcKickHead called on client.");
            return;
        }

        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcKickHead);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.WritePackedUInt32((uint)_playerArrayID);
        networkWriter.WritePackedUInt32((uint)_x);
        networkWriter.WritePackedUInt32((uint)_y);
        networkWriter.WritePackedUInt32((uint)_z);
        SendRPCInternal(networkWriter, 0, "RpcKickHead");
    }

    static int kRpcRpcAskToKickTeamKiller;
    public void CallRpcAskToKickTeamKiller(int _teamKillerID)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcAskToKickTeamKiller called on client.");
            return;
        }

        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcAskToKickTeamKiller);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.WritePackedUInt32((uint)_teamKillerID);
        SendRPCInternal(networkWriter, 0, "RpcAskToKickTeamKiller");
    }

    static int kRpcRpcKickTeamKiller;
    public void CallRpcKickTeamKiller()
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcKickTeamKiller called on client.");
            return;
        }

        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcKickTeamKiller);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        SendRPCInternal(networkWriter, 0, "RpcKickTeamKiller");
    }

    public override bool OnSerialize(NetworkWriter writer, bool forceAll)
    {
        return false;
    }

    public override void OnDeserialize(NetworkReader reader, bool initialState)
    {
    }
}
