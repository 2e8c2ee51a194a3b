/*
 * Relays player mesh changes across the network: a client asks the server through a command, and
 * the server broadcasts an RPC that each client applies through npMasterScript's mesh script. The
 * test path forces a fixed mesh and hat on every client, while the normal path updates only remote
 * copies. The static constructor registers the test command's handler, which
 * CallCmdChangePlayerMeshSupCellShadeTest targets when it sends its request.
 */
using UnityEngine.Networking;
using UnityEngine;
using UnityEngine.UI;
using System;
using Random = UnityEngine.Random;

/// <summary>
/// State updates go out at most every 0.1 seconds on channel 1.
/// </summary>
[NetworkSettings(sendInterval = 0.1f, channel = 1)]
public class NetPlayer_Meshes : NetworkBehaviour
{
    //**VARIABLES
    [HideInInspector]
    public NetPlayerMaster npMasterScript;



    //**ON START FUNCTIONS
    void Start()
    {
        if (!isLocalPlayer)
        {
            return;
        }
    }



    //**COMMANDS

    //Change mesh 
    [Command]
    public void CmdChangePlayerMesh(int _meshIDToChangeTo)
    {
        // Runs on the server and forwards the ID unchanged to every client.
        RpcChangePlayerMesh(_meshIDToChangeTo);
    }

    [Command]
    public void CmdChangePlayerMeshSupCellShadeTest()
    {
        RpcChangePlayerMeshSupCellShadeTest();
    }


    //**RPC FUNCTIONS
    //Change mesh for others
    [ClientRpc]
    public void RpcChangePlayerMesh(int _meshIDToChangeTo)
    {
        if (SceneTroubleShootAndDebug.instance != null)
        {
            SceneTroubleShootAndDebug.instance.DebugString("RpcChangePlayerMesh");
        }

        // A client without this scene singleton logs an error and ignores the change.
        if (GartetiaIsLoaded.instance == null)
        {
            Debug.LogError("GartetiaIsLoaded.instance == null");
            return;
        }

        // The owning client stops here, so only remote copies of this player apply the broadcast
        // mesh.
        if (isLocalPlayer)
        {
            return;
        }

        npMasterScript.PIPScript.gartetiaPlayerMeshesScript.ChangeMesh(_meshIDToChangeTo); 

    }

    [ClientRpc]
    public void RpcChangePlayerMeshSupCellShadeTest()
    {
        // Unlike the other RPC, there is no owner or scene check, so every client sets mesh 3 and
        // hat 0.
        npMasterScript.PIPScript.gartetiaPlayerMeshesScript.ChangeMesh(3);
        npMasterScript.PIPScript.gartetiaPlayerMeshesScript.ChangeHat(0);
    }

    void UNetVersion()
    {

    }

    /// <summary>
    /// Receives the incoming command message and runs it only when a server is active.
    /// </summary>
    protected static void InvokeCmdCmdChangePlayerMeshSupCellShadeTest(NetworkBehaviour obj, NetworkReader reader)
    {
        if (!NetworkServer.active)
        {
            Debug.LogError("Command CmdChangePlayerMeshSupCellShadeTest called on client.");
            return;
        }
        ((NetPlayer_Meshes)obj).CmdChangePlayerMeshSupCellShadeTest();
    }

    static NetPlayer_Meshes()
    {
        kCmdCmdChangePlayerMeshSupCellShadeTest = -473180343;
        // Maps the stored hash to the invoker so matching incoming commands reach it.
        NetworkBehaviour.RegisterCommandDelegate(typeof(NetPlayer_Meshes), kCmdCmdChangePlayerMeshSupCellShadeTest, InvokeCmdCmdChangePlayerMeshSupCellShadeTest);
        NetworkCRC.RegisterBehaviour("NetPlayer_Meshes", 1);
    }

    static int kCmdCmdChangePlayerMeshSupCellShadeTest;
    public void CallCmdChangePlayerMeshSupCellShadeTest()
    {
        if (!NetworkClient.active)
        {
            Debug.LogError("Command function CmdChangePlayerMeshSupCellShadeTest called on server.");
            return;
        }

        // A host runs the command directly, and a remote client writes the hash and netId and
        // sends them on channel 0.
        if (isServer)
        {
            CmdChangePlayerMeshSupCellShadeTest();
            return;
        }

        NetworkWriter networkWriter = new NetworkWriter();
        networkWriter.Write((short)0);
        networkWriter.Write((short)5);
        networkWriter.WritePackedUInt32((uint)kCmdCmdChangePlayerMeshSupCellShadeTest);
        networkWriter.Write(GetComponent<NetworkIdentity>().netId);
        SendCommandInternal(networkWriter, 0, "CmdChangePlayerMeshSupCellShadeTest");
    }
}
