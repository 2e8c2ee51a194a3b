using UnityEngine;
using UnityEngine.Networking;
using System.Linq;

/// <summary>
/// Top of the network player object, one per connection; instance is the local player's. It
/// controls one pooled character (PIPScript, a playerPlugInScript from PreLoadedObjects), which the
/// server hands it on joining (NetPlayerNetAllCostDel), and links the player's other network
/// scripts.
/// </summary>
[NetworkSettings(channel = 1, sendInterval = 0.1f)]
public class NetPlayerMaster : NetworkBehaviour
{
    public static NetPlayerMaster instance;

    [HideInInspector]
    public playerPlugInScript PIPScript;
    public int arrayID;
    public NetworkIdentity netID;
    public bool hasCalledMasterSync;

    public NetPlayer_Attack npAttackScript;
    public NetPlayerMove npMoveScript;
    public NetPlayer_Inventory npInventoryScript;
    public NetPlayer_NetReliable npNetReliableScript;
    public NetPlayer_Meshes npMeshesScripts;
    public NetPlayerTroubleShoot npTroubleShootScript;
    public NetPlayer_Health npHealthScript;
    public NetPlayer_ToPIL npToPIL;
    public NetPlayer_Admin npAdminScript;

    void Awake()
    {
        netID = GetComponent<NetworkIdentity>();
        // NetPlayer_Meshes hides its link to this script from the inspector.
        GetComponent<NetPlayer_Meshes>().npMasterScript = this;
    }

    void Start()
    {
        if (isLocalPlayer)
        {
            instance = this;
        }
    }

    /// <summary>
    /// Links this player to the pooled character _arrayID and brings it into the lobby. The
    /// server calls it when the player joins; the local player also gets the camera, the HUD and
    /// the bullets of the local player pools, and sends its name, hat and model.
    /// </summary>
    public void ConnectThisToPlayerObject(int _arrayID, bool _isBot)
    {
        PIPScript = PreLoadedObjects.instance.playerGARTETIA_PIPScripts[_arrayID];
        PIPScript.playerWhoIsControllingMeMasterScript = this;
        PIPScript.isBot = _isBot;
        PIPScript.isLocalPlayer = isLocalPlayer;
        PIPScript.isInLobby = true;
        PIPScript.team = 0;
        PIPScript.gameObject.SetActive(true);
        // The weapons' and belt grenades' colliders share the hitboxes' layer: others' are in reach of a punch and a bullet,
        // and none is in the world's layers that the pickup cast looks through.
        GartetiaPlayerWeaponGrenades grenades = PIPScript.gartetiaWeaponGrenadesScript;
        foreach (Collider hitbox in PIPScript.gartetiaPlayerHealthScript.hitboxCols.Concat(PIPScript.GetComponentsInChildren<GartetiaPlayerWeapon>(true).SelectMany(w => w.col))
            .Concat(new[] { grenades.BeltGrenade1, grenades.BeltGrenade2, grenades.BeltGrenade3 }.Select(b => b.GetComponent<Collider>())))
        {
            if (isLocalPlayer) { hitbox.gameObject.layer = 11; }
            else { hitbox.gameObject.layer = 10; }
        }
        PIPScript.gartetiaPlayerHealthScript.FindSpawnPosAndRot();

        if (isLocalPlayer)
        {
            foreach (GartetiaWeaponBullet bullet in PreLoadedObjects.instance.gartetiaBulletScriptsLocalPlayer)
            {
                bullet.npAttackScript = npAttackScript;
            }
            foreach (GartetiaWeaponRocket rocket in PreLoadedObjects.instance.gartetiaRocketScriptsLocalPlayer)
            {
                rocket.npAttackScript = npAttackScript;
            }
            CanvasHUD.instance.canvasGM.SetActive(true);
            PIPScript.gartetiaPlayerCamScript.SetCamToPlayerPrefsForLocalPlayer();
            PIPScript.gartetiaPlayerPhysicsCalScript.TurnOnFastMovingRBCatchersForLocalPlayer();
            CustCharacterSync();
        }
    }

    // The server has already connected its copy (NetPlayerNetAllCostDel), the clients follow.
    [ClientRpc]
    public void RpcConnectNetPlayerToGartetiaCharacter(int _arrayID, bool _isBot)
    {
        if (isServer)
        {
            return;
        }
        ConnectThisToPlayerObject(_arrayID, _isBot);
    }

    /// <summary>
    /// Sends the player's name, hat and model from the player prefs, as GartetiaPlayerMenu does
    /// for the menu character.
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

        if (playerName == string.Empty || playerName == "Player Name" || playerName == "Player")
        {
            playerName = "Player Name";
        }

        CallCmdCustCharacterSync(playerName, hat, mesh);
    }

    void SetCharacter(string _name, int _hat, int _mesh)
    {
        PIPScript.playerName = _name;
        PIPScript.playerNameText.text = _name;
        PIPScript.gartetiaPlayerMeshesScript.playerPrefsHatToSpawnWith = _hat;
        PIPScript.gartetiaPlayerMeshesScript.ChangeHat(_hat);
        PIPScript.gartetiaPlayerMeshesScript.ChangeMesh(_mesh);
    }

    [Command]
    public void CmdCustCharacterSync(string _name, int _hat, int _mesh)
    {
        if (PIPScript == null)
        {
            return;
        }
        CallRpcCustCharacterSync(_name, _hat, _mesh);
    }

    [ClientRpc]
    public void RpcCustCharacterSync(string _name, int _hat, int _mesh)
    {
        SetCharacter(_name, _hat, _mesh);
    }

    [Command]
    public void CmdChangeName(string _name)
    {
        if (PIPScript == null)
        {
            return;
        }
        CallRpcChangeName(_name);
    }

    [ClientRpc]
    public void RpcChangeName(string _name)
    {
        PIPScript.playerName = _name;
        PIPScript.playerNameText.text = _name;
    }

    /// <summary>
    /// A client that entered the lobby or loaded a level asks for every player as the server has
    /// them: character, name, hat, model, team and whether in the lobby; and for the bots.
    /// </summary>
    [Command]
    public void CmdAskServerCallMasterSync()
    {
        foreach (playerPlugInScript pip in PreLoadedObjects.instance.playerGARTETIA_PIPScripts)
        {
            if (pip.playerWhoIsControllingMeMasterScript != null)
            {
                pip.playerWhoIsControllingMeMasterScript.CallRpcMasterSync(pip.playerArrayID, pip.playerName, pip.gartetiaPlayerMeshesScript.playerPrefsHatToSpawnWith,
                    pip.gartetiaPlayerMeshesScript.selectedMeshID, pip.team, pip.isInLobby);
            }
            else if (pip.isBot && pip.gameObject.activeSelf)
            {
                BotsNetMast.instance.CallRpcUseBot(pip.playerArrayID, pip.trans.position, pip.trans.eulerAngles, pip.team, pip.scale, pip.playerName);
            }
        }
    }

    [ClientRpc]
    public void RpcMasterSync(int _arrayID, string _name, int _hat, int _mesh, int _team, bool _isInLobby)
    {
        if (isServer)
        {
            return;
        }
        if (PIPScript == null)
        {
            ConnectThisToPlayerObject(_arrayID, false);
        }
        SetCharacter(_name, _hat, _mesh);
        PIPScript.team = _team;
        PIPScript.isInLobby = _isInLobby;
        PIPScript.SetTeamBadge(true);
    }

    void UNetVersion()
    {

    }

    protected static void InvokeCmdCmdChangeName(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdChangeName called on client.");
            return;
        }
        ((NetPlayerMaster)obj).CmdChangeName(reader.ReadString());
    }

    protected static void InvokeCmdCmdCustCharacterSync(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdCustCharacterSync called on client.");
            return;
        }
        ((NetPlayerMaster)obj).CmdCustCharacterSync(reader.ReadString(), (int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32());
    }

    protected static void InvokeCmdCmdAskServerCallMasterSync(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdAskServerCallMasterSync called on client.");
            return;
        }
        ((NetPlayerMaster)obj).CmdAskServerCallMasterSync();
    }

    protected static void InvokeRpcRpcChangeName(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcChangeName called on server.");
            return;
        }
        ((NetPlayerMaster)obj).RpcChangeName(reader.ReadString());
    }

    protected static void InvokeRpcRpcCustCharacterSync(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcCustCharacterSync called on server.");
            return;
        }
        ((NetPlayerMaster)obj).RpcCustCharacterSync(reader.ReadString(), (int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32());
    }

    protected static void InvokeRpcRpcMasterSync(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcMasterSync called on server.");
            return;
        }
        ((NetPlayerMaster)obj).RpcMasterSync((int)reader.ReadPackedUInt32(), reader.ReadString(), (int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32(), reader.ReadBoolean());
    }

    static NetPlayerMaster()
    {
        kCmdCmdChangeName = -291521925;
        NetworkBehaviour.RegisterCommandDelegate(typeof(NetPlayerMaster), kCmdCmdChangeName, InvokeCmdCmdChangeName);
        kCmdCmdCustCharacterSync = 2147000753;
        NetworkBehaviour.RegisterCommandDelegate(typeof(NetPlayerMaster), kCmdCmdCustCharacterSync, InvokeCmdCmdCustCharacterSync);
        kCmdCmdAskServerCallMasterSync = -1473931465;
        NetworkBehaviour.RegisterCommandDelegate(typeof(NetPlayerMaster), kCmdCmdAskServerCallMasterSync, InvokeCmdCmdAskServerCallMasterSync);
        kRpcRpcChangeName = 1867221713;
        NetworkBehaviour.RegisterRpcDelegate(typeof(NetPlayerMaster), kRpcRpcChangeName, InvokeRpcRpcChangeName);
        kRpcRpcCustCharacterSync = -754457445;
        NetworkBehaviour.RegisterRpcDelegate(typeof(NetPlayerMaster), kRpcRpcCustCharacterSync, InvokeRpcRpcCustCharacterSync);
        kRpcRpcMasterSync = 1960155283;
        NetworkBehaviour.RegisterRpcDelegate(typeof(NetPlayerMaster), kRpcRpcMasterSync, InvokeRpcRpcMasterSync);
        NetworkCRC.RegisterBehaviour("NetPlayerMaster", 1);
    }

    static int kCmdCmdChangeName;
    public void CallCmdChangeName(string _name)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdChangeName called on server.");
            return;
        }

        if (isServer)
        {
            CmdChangeName(_name);
            return;
        }

        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)kCmdCmdChangeName);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(_name);
        SendCommandInternal(networkWriter, 0, "CmdChangeName");
    }

    static int kCmdCmdCustCharacterSync;
    public void CallCmdCustCharacterSync(string _name, int _hat, int _mesh)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdCustCharacterSync called on server.");
            return;
        }

        if (isServer)
        {
            CmdCustCharacterSync(_name, _hat, _mesh);
            return;
        }

        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)kCmdCmdCustCharacterSync);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(_name);
        networkWriter.WritePackedUInt32((uint)_hat);
        networkWriter.WritePackedUInt32((uint)_mesh);
        SendCommandInternal(networkWriter, 0, "CmdCustCharacterSync");
    }

    static int kCmdCmdAskServerCallMasterSync;
    public void CallCmdAskServerCallMasterSync()
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdAskServerCallMasterSync called on server.");
            return;
        }

        if (isServer)
        {
            CmdAskServerCallMasterSync();
            return;
        }

        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)kCmdCmdAskServerCallMasterSync);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        SendCommandInternal(networkWriter, 0, "CmdAskServerCallMasterSync");
    }

    static int kRpcRpcChangeName;
    public void CallRpcChangeName(string _name)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcChangeName called on client.");
            return;
        }

        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcChangeName);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(_name);
        SendRPCInternal(networkWriter, 0, "RpcChangeName");
    }

    static int kRpcRpcCustCharacterSync;
    public void CallRpcCustCharacterSync(string _name, int _hat, int _mesh)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcCustCharacterSync called on client.");
            return;
        }

        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcCustCharacterSync);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.Write(_name);
        networkWriter.WritePackedUInt32((uint)_hat);
        networkWriter.WritePackedUInt32((uint)_mesh);
        SendRPCInternal(networkWriter, 0, "RpcCustCharacterSync");
    }

    static int kRpcRpcMasterSync;
    public void CallRpcMasterSync(int _arrayID, string _name, int _hat, int _mesh, int _team, bool _isInLobby)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcMasterSync called on client.");
            return;
        }

        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcMasterSync);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.WritePackedUInt32((uint)_arrayID);
        networkWriter.Write(_name);
        networkWriter.WritePackedUInt32((uint)_hat);
        networkWriter.WritePackedUInt32((uint)_mesh);
        networkWriter.WritePackedUInt32((uint)_team);
        networkWriter.Write(_isInLobby);
        SendRPCInternal(networkWriter, 0, "RpcMasterSync");
    }

    public override bool OnSerialize(NetworkWriter writer, bool forceAll)
    {
        return false;
    }

    public override void OnDeserialize(NetworkReader reader, bool initialState)
    {
    }
}
