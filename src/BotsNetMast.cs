using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// The server's bots act through this scene object: their commands go through a NetPlayerMaster,
/// their bullets damage players here, a bot's death reaches every client, and a co-op round's bots
/// are placed on every client.
/// </summary>
[NetworkSettings(channel = 1, sendInterval = 0.2f)]
public class BotsNetMast : NetworkBehaviour
{
    public static BotsNetMast instance;

    // The bots of a co-op round, enough for the players of team 1 to play against.
    int numOfCoOpBots = 3;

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
    /// Server: a co-op round starts (PlugInLevel.ServerStartInvoking). Bots take free bot slots and
    /// join it on team 2 at the level's spawn area, on every machine.
    /// </summary>
    public void ServerUseCoOpBots()
    {
        for (int i = 0; i < numOfCoOpBots; i++)
        {
            int botArrayID = PreLoadedObjects.instance.ServerGetNextAvailableBotIttorToSync();
            Vector3 pos = PlugInLevel.instance.RayCastForPlayerSpawnPos(0);
            Vector3 rot = new Vector3(0, Random.Range(-180, 180), 0);
            UseBotInLevel(botArrayID, pos, rot, 2, 1, "Bot" + botArrayID);
            CallRpcUseBot(botArrayID, pos, rot, 2, 1, "Bot" + botArrayID);
        }
    }

    // A bot in the level is out of the lobby, so that it respawns in the level.
    static void UseBotInLevel(int _botArrayID, Vector3 _pos, Vector3 _rot, int _team, float _scale, string _name)
    {
        PreLoadedObjects.instance.playerGARTETIA_PIPScripts[_botArrayID].isInLobby = false;
        PreLoadedObjects.instance.playerGARTETIA_PIPScripts[_botArrayID].UseBot(_pos, _rot, _team, _scale, _name);
    }

    // The server has placed its bots already (ServerUseCoOpBots), the clients follow.
    [ClientRpc]
    public void RpcUseBot(int _botArrayID, Vector3 _pos, Vector3 _rot, int _team, float _scale, string _name)
    {
        if (isServer)
        {
            return;
        }
        UseBotInLevel(_botArrayID, _pos, _rot, _team, _scale, _name);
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

    protected static void InvokeRpcRpcUseBot(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcUseBot called on server.");
            return;
        }
        ((BotsNetMast)obj).RpcUseBot((int)reader.ReadPackedUInt32(), reader.ReadVector3(), reader.ReadVector3(), (int)reader.ReadPackedUInt32(), reader.ReadSingle(), reader.ReadString());
    }

    static BotsNetMast()
    {
        kRpcRpcKillBot = 1245049325;
        NetworkBehaviour.RegisterRpcDelegate(typeof(BotsNetMast), kRpcRpcKillBot, InvokeRpcRpcKillBot);
        kRpcRpcUseBot = 1720915420;
        NetworkBehaviour.RegisterRpcDelegate(typeof(BotsNetMast), kRpcRpcUseBot, InvokeRpcRpcUseBot);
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

    static int kRpcRpcUseBot;
    public void CallRpcUseBot(int _botArrayID, Vector3 _pos, Vector3 _rot, int _team, float _scale, string _name)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcUseBot called on client.");
            return;
        }

        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcUseBot);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.WritePackedUInt32((uint)_botArrayID);
        networkWriter.Write(_pos);
        networkWriter.Write(_rot);
        networkWriter.WritePackedUInt32((uint)_team);
        networkWriter.Write(_scale);
        networkWriter.Write(_name);
        SendRPCInternal(networkWriter, 0, "RpcUseBot");
    }

    public override bool OnSerialize(NetworkWriter writer, bool forceAll)
    {
        return false;
    }

    public override void OnDeserialize(NetworkReader reader, bool initialState)
    {
    }
}
