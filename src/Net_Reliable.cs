/*
 * Lets the server spawn a pooled vehicle on clients through a single scene-wide instance, set in
 * Awake so the last one awoken wins.
 */
using UnityEngine;
using UnityEngine.Networking;

[NetworkSettings (channel = 1, sendInterval=0.1f)]
public class Net_Reliable : NetworkBehaviour {
	public static Net_Reliable instance;

	void Awake () {
		instance = this;
	}

	void Update () {

	}






	// vehicle ================================================================================================
	
	public void ServerSpawnVehicle(Vector3 _pos, Vector3 eular, int itemID){
		// Clients return here; the server picks the next pooled index for this item id and sends
		// it with the pose to all clients.
		if(!isServer)
			return;
		
		int nextVehicle = PreLoadedObjects.instance.ServerGetNextAvailableVehicleIdToSync(itemID);
		RpcSpawnVehicle(_pos, eular, itemID, nextVehicle);
	}

	[ClientRpc]
	public void RpcSpawnVehicle(Vector3 _pos, Vector3 eular, int itemID, int gartetiaArrayID){
		// Item id 1 is a jeep and 2 a biplane; a vehicle whose object is already active is left
		// alone, so a repeated message does not place it twice.
		if(itemID == 1 && !PreLoadedObjects.instance.vehicleJeepArray[gartetiaArrayID].gameObject.activeSelf){
			PreLoadedObjects.instance.UseVehicleJeep(_pos, eular, gartetiaArrayID);
		}
		if(itemID == 2 && !PreLoadedObjects.instance.vehicleBiplaneArray[gartetiaArrayID].gameObject.activeSelf){
			PreLoadedObjects.instance.UseVehicleBiplane(_pos, eular, gartetiaArrayID);
		}
	}

	[TargetRpc]
	public void TargetSpawnVehicle(NetworkConnection target, Vector3 _pos, Vector3 eular, int itemID, int gartetiaArrayID){
		if(itemID == 1 && !PreLoadedObjects.instance.vehicleJeepArray[gartetiaArrayID].gameObject.activeSelf){
			PreLoadedObjects.instance.UseVehicleJeep(_pos, eular, gartetiaArrayID);
		}
		if(itemID == 2 && !PreLoadedObjects.instance.vehicleBiplaneArray[gartetiaArrayID].gameObject.activeSelf){
			PreLoadedObjects.instance.UseVehicleBiplane(_pos, eular, gartetiaArrayID);
		}
	}
}
