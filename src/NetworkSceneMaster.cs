using UnityEngine;
using UnityEngine.Networking;
using System.Collections.Generic;

/// <summary>
/// The online scene's network master: whether this process is a dedicated server, how many players
/// are connected, the send throttle for state updates, adding the local player once the client's
/// scene is ready, and resetting pooled characters that lost their controlling player.
/// </summary>
[NetworkSettings(channel = 1, sendInterval = 0.2f)]
public class NetworkSceneMaster : NetworkBehaviour
{
    public static NetworkSceneMaster instance;

    public bool isDedicatedServer;
    public int numOfPlayers;
    public bool isClientSceneReady;
    public PlugInLevel PIL_Script;

    // State updates (positions, rotations, grenades, the ball) are sent at most once per interval.
    float netUpdateInterval = 0.1f;
    float timeOfLastNetUpdate;
    bool isReadyToSendNetUpdate;

    // Kick votes against team killers, counted on the server per player connection.
    Dictionary<NetPlayerMaster, int> kickVotes = new Dictionary<NetPlayerMaster, int>();

    void Awake()
    {
        instance = this;
        // Both menus write this pref before hosting: 1 for a dedicated server (-isDedicatedServer,
        // or the F9 debug hosts), 0 otherwise.
        isDedicatedServer = PlayerPrefs.GetInt("isDedicatedServer", 0) == 1;
    }

    void Update()
    {
        isClientSceneReady = ClientScene.ready;

        isReadyToSendNetUpdate = false;
        if (Time.time >= timeOfLastNetUpdate + netUpdateInterval)
        {
            isReadyToSendNetUpdate = true;
            timeOfLastNetUpdate = Time.time;
        }

        // A player is a pooled character with a controlling NetPlayerMaster; bots have none.
        if (PreLoadedObjects.instance != null)
        {
            int players = 0;
            foreach (playerPlugInScript pip in PreLoadedObjects.instance.playerGARTETIA_PIPScripts)
            {
                if (pip.playerWhoIsControllingMeMasterScript != null)
                {
                    players++;
                }
            }
            numOfPlayers = players;
        }
    }

    /// <summary>
    /// True in the frames where the send interval has run out, so every sender sends together.
    /// </summary>
    public bool IsReadyToSendNetUpdate()
    {
        return isReadyToSendNetUpdate;
    }

    /// <summary>
    /// Called by GartetiaIsLoaded once the client's scene is ready: asks the server for this
    /// client's player object. A dedicated server plays no character of its own.
    /// </summary>
    public void AddPlayer()
    {
        if (isDedicatedServer)
        {
            return;
        }
        ClientScene.AddPlayer(0);
    }

    /// <summary>
    /// Server: counts a vote to kick a team killer. He is kicked once more than half of the other
    /// players on his team have voted.
    /// </summary>
    public void ServerCountKickVote(NetPlayerMaster _teamKiller)
    {
        int votes = 1;
        if (kickVotes.ContainsKey(_teamKiller))
        {
            votes = kickVotes[_teamKiller] + 1;
        }
        kickVotes[_teamKiller] = votes;

        int teamMates = 0;
        foreach (playerPlugInScript pip in PreLoadedObjects.instance.playerGARTETIA_PIPScripts)
        {
            if (pip != _teamKiller.PIPScript && pip.playerWhoIsControllingMeMasterScript != null && pip.team == _teamKiller.PIPScript.team)
            {
                teamMates++;
            }
        }
        if (votes * 2 > teamMates)
        {
            kickVotes.Remove(_teamKiller);
            if (isDedicatedServer) { LogToTextFile.instance.WriteToServerLogIfDed("Kicked team killer " + _teamKiller.PIPScript.playerName); }
            _teamKiller.npHealthScript.CallRpcKickTeamKiller();
        }
    }

    /// <summary>
    /// Dedicated server: writes every connected player's stats to the server log.
    /// </summary>
    public void DedServerGetALLPlayerStatsToLog()
    {
        foreach (playerPlugInScript pip in PreLoadedObjects.instance.playerGARTETIA_PIPScripts)
        {
            if (pip.playerWhoIsControllingMeMasterScript != null)
            {
                GartetiaPlayerScore score = pip.gartetiaPlayerScoreScript;
                LogToTextFile.instance.WriteToServerLogIfDed("Player " + pip.playerArrayID + " " + pip.playerName
                    + " IP: " + pip.playerWhoIsControllingMeMasterScript.netID.clientAuthorityOwner.address
                    + " Team: " + pip.team + " Kills: " + score.kills + " Deaths: " + score.deaths
                    + " TeamKills: " + score.teamKills + " Damage: " + score.totalDamageDone + " FlagCaptures: " + score.flagCaptures);
            }
        }
    }

    /// <summary>
    /// A character whose controlling player is gone is unplugged and returned to the pool on
    /// every machine.
    /// </summary>
    [ClientRpc]
    public void RpcResetPIPPlayer(int _playerArrayID)
    {
        PreLoadedObjects.instance.playerGARTETIA_PIPScripts[_playerArrayID].ResetAndUnplugPlayer();
    }

    void UNetVersion()
    {

    }

    protected static void InvokeRpcRpcResetPIPPlayer(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("RPC RpcResetPIPPlayer called on server.");
            return;
        }
        ((NetworkSceneMaster)obj).RpcResetPIPPlayer((int)reader.ReadPackedUInt32());
    }

    static NetworkSceneMaster()
    {
        kRpcRpcResetPIPPlayer = 259440799;
        NetworkBehaviour.RegisterRpcDelegate(typeof(NetworkSceneMaster), kRpcRpcResetPIPPlayer, InvokeRpcRpcResetPIPPlayer);
        NetworkCRC.RegisterBehaviour("NetworkSceneMaster", 1);
    }

    static int kRpcRpcResetPIPPlayer;
    public void CallRpcResetPIPPlayer(int _playerArrayID)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("RPC Function RpcResetPIPPlayer called on client.");
            return;
        }

        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)2);
        networkWriter.WritePackedUInt32((uint)kRpcRpcResetPIPPlayer);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        networkWriter.WritePackedUInt32((uint)_playerArrayID);
        SendRPCInternal(networkWriter, 0, "RpcResetPIPPlayer");
    }

    public override bool OnSerialize(NetworkWriter writer, bool forceAll)
    {
        return false;
    }

    public override void OnDeserialize(NetworkReader reader, bool initialState)
    {
    }
}
