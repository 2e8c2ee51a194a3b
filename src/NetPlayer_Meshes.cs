using UnityEngine.Networking;
using UnityEngine;
using UnityEngine.UI;
using System;
using Random = UnityEngine.Random;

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
        // Runs on the server and passes the ID as received to every client.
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

        // If this instance is missing, the change is logged and dropped, not retried.
        if (GartetiaIsLoaded.instance == null)
        {
            Debug.LogError("GartetiaIsLoaded.instance == null");
            return;
        }

        // The owning client also receives this call but returns here, so only the other clients
        // apply the mesh.
        if (isLocalPlayer)
        {
            return;
        }

        npMasterScript.PIPScript.gartetiaPlayerMeshesScript.ChangeMesh(_meshIDToChangeTo); 

    }

    [ClientRpc]
    public void RpcChangePlayerMeshSupCellShadeTest()
    {
        // This RPC has no local-player or load check, so every client, the owner included, applies
        // mesh 3 and hat 0.
        npMasterScript.PIPScript.gartetiaPlayerMeshesScript.ChangeMesh(3);
        npMasterScript.PIPScript.gartetiaPlayerMeshesScript.ChangeHat(0);
    }

    void UNetVersion()
    {

    }
}
