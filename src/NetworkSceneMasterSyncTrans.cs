/*
 * Relays a dropped item's position from the server to every client. The Command runs on the server
 * and calls the ClientRpc, which runs on each client and moves the matching entry of
 * PreLoadedObjects.itemDropM4Array. The static instance is set in Awake. Both the attribute and
 * the override give a 0.2 second send interval.
 */
using UnityEngine;
using UnityEngine.Networking;


[NetworkSettings(channel = 0, sendInterval = 0.2f)]
public class NetworkSceneMasterSyncTrans : NetworkBehaviour {

    public static NetworkSceneMasterSyncTrans instance;

	void Awake () {
         instance = this;
    }

    [Command]
    public void CmdDropItemM4SyncPos(Vector3 pos, int dropArrayID) {
        RpcDropItemM4SyncPos(pos, dropArrayID);
    }

    [ClientRpc]
    public void RpcDropItemM4SyncPos(Vector3 pos, int dropArrayID) {

        if (SceneTroubleShootAndDebug.instance != null) SceneTroubleShootAndDebug.instance.DebugString("RpcChangePlayerMesh");
        if (GartetiaIsLoaded.instance == null) {
            Debug.LogError("GartetiaIsLoaded.instance == null");
            return;
        }
        // Rejects indices outside the array and empty slots, e.g. with four entries, IDs 0 to 3
        // pass and ID 4 is logged and ignored.
        if (dropArrayID < 0 || dropArrayID >= PreLoadedObjects.instance.itemDropM4Array.Length || PreLoadedObjects.instance.itemDropM4Array[dropArrayID] == null) {
            Debug.LogError("dropArrayID out of range: " + dropArrayID);
            return;
        }
        PreLoadedObjects.instance.itemDropM4Array[dropArrayID].transform.position = pos;
   }

    public override float GetNetworkSendInterval()
    {
        return 0.2f;
    }
}
