using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// The server's bots act through this scene object: their commands go through a NetPlayerMaster,
/// their bullets damage players here, and a bot's death reaches every client.
/// </summary>
[NetworkSettings(channel = 1, sendInterval = 0.2f)]
public class BotsNetMast : NetworkBehaviour
{
    public static BotsNetMast instance;

    void Awake()
    {
        instance = this;
    }

    static bool IsPlayerArrayID(int _arrayID)
    {
        System.Collections.ICollection players = PreLoadedObjects.instance.playerGARTETIA_PIPScripts;
        return players != null && _arrayID >= 0 && _arrayID < players.Count;
    }

    /// <summary>
    /// The net master whose commands the server's bots send: the server's own player, whose
    /// CallCmd wrappers run the command directly on the host.
    /// </summary>
    public NetPlayerMaster ServerBotUseNetMasterScript()
    {
        return NetPlayerMaster.instance;
    }

    /// <summary>
    /// Server: a bot's shot hits a player or bot, damage is dealt as for a player's shot
    /// (NetPlayer_Attack.CmdDamagePlayerAndCalForce).
    /// </summary>
    public void BotDamagePlayer(int _attackedPlayerID, int _attackerID, int _damage, int _damageTypeID, int _hitBoxArrayID)
    {
        if (PlugInLevel.instance != null && PlugInLevel.instance.isRoundEnding)
        {
            return;
        }
        if (!IsPlayerArrayID(_attackedPlayerID))
        {
            return;
        }
        playerPlugInScript attacked = PreLoadedObjects.instance.playerGARTETIA_PIPScripts[_attackedPlayerID];
        if (attacked.gartetiaPlayerHealthScript.isDead)
        {
            return;
        }
        if (attacked.isBot)
        {
            attacked.gartetiaPlayerHealthScript.BotTakeDamageReturnTrueIfDead(_damage, _hitBoxArrayID, _attackerID, _attackedPlayerID);
            return;
        }
        if (attacked.playerWhoIsControllingMeMasterScript == null)
        {
            NetworkSceneMaster.instance.CallRpcResetPIPPlayer(_attackedPlayerID);
            return;
        }
        attacked.playerWhoIsControllingMeMasterScript.npHealthScript.TakeDamage(_damage, _hitBoxArrayID, _attackerID, _attackedPlayerID);
    }

    /// <summary>
    /// The server found the bot dead (gartetiaPlayerHealth.BotTakeDamageReturnTrueIfDead); it dies
    /// on every machine.
    /// </summary>
    [ClientRpc]
    public void RpcKillBot(int _botArrayID, int _hitBoxArrayID, int _velX, int _velY, int _velZ, bool _headOff)
    {
        PreLoadedObjects.instance.playerGARTETIA_PIPScripts[_botArrayID].gartetiaPlayerHealthScript.PlayerDie(_hitBoxArrayID, new Vector3(_velX, _velY, _velZ), _headOff);
    }

    void UNetVersion()
    {

    }

    protected static void InvokeRpcRpcKillBot(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcKillBot called on server.");
            return;
        }
        ((BotsNetMast)obj).RpcKillBot((int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32(), reader.ReadBoolean());
    }

    static BotsNetMast()
    {
        kRpcRpcKillBot = 1245049325;
        NetworkBehaviour.RegisterRpcDelegate(typeof(BotsNetMast), kRpcRpcKillBot, InvokeRpcRpcKillBot);
        NetworkCRC.RegisterBehaviour("BotsNetMast", 1);
    }

    static int kRpcRpcKillBot;
    public void CallRpcKillBot(int _botArrayID, int _hitBoxArrayID, int _velX, int _velY, int _velZ, bool _headOff)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcKillBot called on client.");
            return;
        }

        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcKillBot);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.WritePackedUInt32((uint)_botArrayID);
        networkWriter.WritePackedUInt32((uint)_hitBoxArrayID);
        networkWriter.WritePackedUInt32((uint)_velX);
        networkWriter.WritePackedUInt32((uint)_velY);
        networkWriter.WritePackedUInt32((uint)_velZ);
        networkWriter.Write(_headOff);
        SendRPCInternal(networkWriter, 0, "RpcKillBot");
    }

    public override bool OnSerialize(NetworkWriter writer, bool forceAll)
    {
        bool flag = default(bool);
        return flag;
    }

    public override void OnDeserialize(NetworkReader reader, bool initialState)
    {
    }
}
