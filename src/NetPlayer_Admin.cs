using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// The player's admin commands: the escape menu's player list, and the supporter options' vehicle
/// spawn and player scale (CanvasSupporterOptions, which checks the supporter edition).
/// </summary>
[NetworkSettings(channel = 1, sendInterval = 0.1f)]
public class NetPlayer_Admin : NetworkBehaviour
{
    public NetPlayerMaster npMasterScript;
    // While it is active the escape menu stays closed and the player cannot leave to the menu
    // (CanvasesMaster, CanvasMainMenu).
    public GameObject adminBullet;

    static bool IsPlayerArrayID(int _arrayID)
    {
        System.Collections.ICollection players = PreLoadedObjects.instance.playerGARTETIA_PIPScripts;
        return players != null && _arrayID >= 0 && _arrayID < players.Count;
    }

    // The escape menu lists every player's team, kills and deaths (CanvasesMaster.OnGUI); the
    // server's numbers are sent to the clients.
    [Command]
    public void CmdGetPlayerListData()
    {
        foreach (playerPlugInScript pip in PreLoadedObjects.instance.playerGARTETIA_PIPScripts)
        {
            if (pip.playerWhoIsControllingMeMasterScript != null)
            {
                CallRpcPlayerListData(pip.playerArrayID, pip.team, pip.gartetiaPlayerScoreScript.kills, pip.gartetiaPlayerScoreScript.deaths);
            }
        }
    }

    [ClientRpc]
    public void RpcPlayerListData(int _playerArrayID, int _team, int _kills, int _deaths)
    {
        if (isServer)
        {
            return;
        }
        playerPlugInScript pip = PreLoadedObjects.instance.playerGARTETIA_PIPScripts[_playerArrayID];
        pip.team = _team;
        pip.gartetiaPlayerScoreScript.kills = _kills;
        pip.gartetiaPlayerScoreScript.deaths = _deaths;
    }

    // Vehicle 1 is a jeep, 2 a biplane.
    [Command]
    public void CmdSpawnVehicle(Vector3 _pos, Vector3 _eular, int _vehicleID)
    {
        if (_vehicleID != 1 && _vehicleID != 2)
        {
            return;
        }
        if (npMasterScript.PIPScript.gartetiaPlayerHealthScript.isDead)
        {
            return;
        }
        Net_Reliable.instance.ServerSpawnVehicle(_pos, _eular, _vehicleID);
    }

    [Command]
    public void CmdScalePlayer(int _playerArrayID, float _scale)
    {
        if (!IsPlayerArrayID(_playerArrayID))
        {
            return;
        }
        if (PreLoadedObjects.instance.playerGARTETIA_PIPScripts[_playerArrayID].gartetiaPlayerHealthScript.isDead)
        {
            return;
        }
        CallRpcScalePlayer(_playerArrayID, _scale);
    }

    [ClientRpc]
    public void RpcScalePlayer(int _playerArrayID, float _scale)
    {
        PreLoadedObjects.instance.playerGARTETIA_PIPScripts[_playerArrayID].gartetiaPlayerScaleScript.CallScalePlayer(_scale);
    }

    void UNetVersion()
    {

    }

    protected static void InvokeCmdCmdGetPlayerListData(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdGetPlayerListData called on client.");
            return;
        }
        ((NetPlayer_Admin)obj).CmdGetPlayerListData();
    }

    protected static void InvokeCmdCmdSpawnVehicle(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdSpawnVehicle called on client.");
            return;
        }
        ((NetPlayer_Admin)obj).CmdSpawnVehicle(reader.ReadVector3(), reader.ReadVector3(), (int)reader.ReadPackedUInt32());
    }

    protected static void InvokeCmdCmdScalePlayer(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdScalePlayer called on client.");
            return;
        }
        ((NetPlayer_Admin)obj).CmdScalePlayer((int)reader.ReadPackedUInt32(), reader.ReadSingle());
    }

    protected static void InvokeRpcRpcPlayerListData(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcPlayerListData called on server.");
            return;
        }
        ((NetPlayer_Admin)obj).RpcPlayerListData((int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32());
    }

    protected static void InvokeRpcRpcScalePlayer(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcScalePlayer called on server.");
            return;
        }
        ((NetPlayer_Admin)obj).RpcScalePlayer((int)reader.ReadPackedUInt32(), reader.ReadSingle());
    }

    static NetPlayer_Admin()
    {
        kCmdCmdGetPlayerListData = 1605008465;
        NetworkBehaviour.RegisterCommandDelegate(typeof(NetPlayer_Admin), kCmdCmdGetPlayerListData, InvokeCmdCmdGetPlayerListData);
        kCmdCmdSpawnVehicle = -1156798465;
        NetworkBehaviour.RegisterCommandDelegate(typeof(NetPlayer_Admin), kCmdCmdSpawnVehicle, InvokeCmdCmdSpawnVehicle);
        kCmdCmdScalePlayer = 1794497085;
        NetworkBehaviour.RegisterCommandDelegate(typeof(NetPlayer_Admin), kCmdCmdScalePlayer, InvokeCmdCmdScalePlayer);
        kRpcRpcPlayerListData = 1650729485;
        NetworkBehaviour.RegisterRpcDelegate(typeof(NetPlayer_Admin), kRpcRpcPlayerListData, InvokeRpcRpcPlayerListData);
        kRpcRpcScalePlayer = -3926873;
        NetworkBehaviour.RegisterRpcDelegate(typeof(NetPlayer_Admin), kRpcRpcScalePlayer, InvokeRpcRpcScalePlayer);
        NetworkCRC.RegisterBehaviour("NetPlayer_Admin", 1);
    }

    static int kCmdCmdGetPlayerListData;
    public void CallCmdGetPlayerListData()
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdGetPlayerListData called on server.");
            return;
        }

        if (isServer)
        {
            CmdGetPlayerListData();
            return;
        }

        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)kCmdCmdGetPlayerListData);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        SendCommandInternal(networkWriter, 0, "CmdGetPlayerListData");
    }

    static int kCmdCmdSpawnVehicle;
    public void CallCmdSpawnVehicle(Vector3 _pos, Vector3 _eular, int _vehicleID)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdSpawnVehicle called on server.");
            return;
        }

        if (isServer)
        {
            CmdSpawnVehicle(_pos, _eular, _vehicleID);
            return;
        }

        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)kCmdCmdSpawnVehicle);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(_pos);
        networkWriter.Write(_eular);
        networkWriter.WritePackedUInt32((uint)_vehicleID);
        SendCommandInternal(networkWriter, 0, "CmdSpawnVehicle");
    }

    static int kCmdCmdScalePlayer;
    public void CallCmdScalePlayer(int _playerArrayID, float _scale)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdScalePlayer called on server.");
            return;
        }

        if (isServer)
        {
            CmdScalePlayer(_playerArrayID, _scale);
            return;
        }

        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)kCmdCmdScalePlayer);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.WritePackedUInt32((uint)_playerArrayID);
        networkWriter.Write(_scale);
        SendCommandInternal(networkWriter, 0, "CmdScalePlayer");
    }

    static int kRpcRpcPlayerListData;
    public void CallRpcPlayerListData(int _playerArrayID, int _team, int _kills, int _deaths)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcPlayerListData called on client.");
            return;
        }

        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcPlayerListData);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.WritePackedUInt32((uint)_playerArrayID);
        networkWriter.WritePackedUInt32((uint)_team);
        networkWriter.WritePackedUInt32((uint)_kills);
        networkWriter.WritePackedUInt32((uint)_deaths);
        SendRPCInternal(networkWriter, 0, "RpcPlayerListData");
    }

    static int kRpcRpcScalePlayer;
    public void CallRpcScalePlayer(int _playerArrayID, float _scale)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcScalePlayer called on client.");
            return;
        }

        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcScalePlayer);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.WritePackedUInt32((uint)_playerArrayID);
        networkWriter.Write(_scale);
        SendRPCInternal(networkWriter, 0, "RpcScalePlayer");
    }

    public override bool OnSerialize(NetworkWriter writer, bool forceAll)
    {
        return false;
    }

    public override void OnDeserialize(NetworkReader reader, bool initialState)
    {
    }
}
