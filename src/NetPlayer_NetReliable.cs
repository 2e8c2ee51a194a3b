/*
 * Carries a player's request to enter or leave a pooled jeep or biplane. The client calls
 * CallCmdPlayerEnterExitVehicle, the server checks the request in CmdPlayerEnterExitVehicle, and
 * CallRpcPlayerEnterExitVehicle then has every client run EnterExit on that vehicle. The static
 * constructor registers the command and RPC ids with their Invoke methods, which read the
 * arguments back in the order the Call methods wrote them.
 */
using UnityEngine;
using UnityEngine.Networking;

[NetworkSettings (channel = 1, sendInterval=0.1f)]
public class NetPlayer_NetReliable : NetworkBehaviour {
	public NetPlayerMaster npMasterScript;

	void Start () {
	
	}

	void Update () {

	}

	[Command]
	public void CmdPlayerEnterExitVehicle(bool _isPLOvehicle, int vehicleArrayID, int seatID, bool enter, int _vehicleID){
		// Entering is refused while the round is ending or when the player is dead; leaving is
		// still let through.
		if(PlugInLevel.instance != null && PlugInLevel.instance.isRoundEnding && enter)
			return;
		if(enter && npMasterScript.PIPScript.gartetiaPlayerHealthScript.isDead)
			return;
		// Indexes are bounds-checked only for vehicle ids 1 and 2; other ids pass, but the RPC
		// ignores them.
		if(_isPLOvehicle){
			if(_vehicleID == 1 && !IsValidVehicleIndex(PreLoadedObjects.instance.vehicleJeepArray, vehicleArrayID))
				return;
			if(_vehicleID == 2 && !IsValidVehicleIndex(PreLoadedObjects.instance.vehicleBiplaneArray, vehicleArrayID))
				return;
		}
		if(_isPLOvehicle && enter){
			// Seat 1 already holding a player blocks entry; other seats are not checked here.
			if(_vehicleID == 1 && seatID == 1 && PreLoadedObjects.instance.vehicleJeepArray[vehicleArrayID].seat1_PIPscript != null)
				return;
			if(_vehicleID == 2 && seatID == 1 && PreLoadedObjects.instance.vehicleBiplaneArray[vehicleArrayID].seat1_PIPscript != null)
				return;
		}
		CallRpcPlayerEnterExitVehicle(_isPLOvehicle, vehicleArrayID, seatID, enter, _vehicleID);
	}

	private static bool IsValidVehicleIndex(System.Collections.ICollection _vehicles, int _index){
		// False for a null list or an index outside 0..Count-1, so with 3 vehicles both index 3
		// and -1 are rejected.
		return _vehicles != null && _index >= 0 && _index < _vehicles.Count;
	}

	[ClientRpc]
	public void RpcPlayerEnterExitVehicle(bool _isPLOvehicle, int vehicleArrayID, int seatID, bool enter, int _vehicleID){
		if(_isPLOvehicle){
			if(_vehicleID == 1)
				PreLoadedObjects.instance.vehicleJeepArray[vehicleArrayID].EnterExit(npMasterScript.PIPScript, seatID, enter);
			if(_vehicleID == 2)
				PreLoadedObjects.instance.vehicleBiplaneArray[vehicleArrayID].EnterExit(npMasterScript.PIPScript, seatID, enter);
		}
	}

	[TargetRpc]
	public void TargetPlayerEnterExitVehicle(NetworkConnection _target,bool _isPLOvehicle, int vehicleArrayID, int seatID, bool enter, int _vehicleID){
		if(_isPLOvehicle){
			if(_vehicleID == 1)
				PreLoadedObjects.instance.vehicleJeepArray[vehicleArrayID].EnterExit(npMasterScript.PIPScript, seatID, enter);
			if(_vehicleID == 2)
				PreLoadedObjects.instance.vehicleBiplaneArray[vehicleArrayID].EnterExit(npMasterScript.PIPScript, seatID, enter);
		}
	}

	void UNetVersion()
	{
	}

	/// <summary>
	/// Reads the five arguments in the order CallCmd writes them. Packed values are cast back to
	/// int, so a negative index sent in its uint form arrives negative again and fails the bounds
	/// check.
	/// </summary>
	protected static void InvokeCmdCmdPlayerEnterExitVehicle(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdPlayerEnterExitVehicle called on client.");
			return;
		}
		((NetPlayer_NetReliable)obj).CmdPlayerEnterExitVehicle(reader.ReadBoolean(), (int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32(), reader.ReadBoolean(), (int)reader.ReadPackedUInt32());
	}

	static int kRpcRpcPlayerEnterExitVehicle;
	protected static void InvokeRpcRpcPlayerEnterExitVehicle(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcPlayerEnterExitVehicle called on server.");
			return;
		}
		((NetPlayer_NetReliable)obj).RpcPlayerEnterExitVehicle(reader.ReadBoolean(), (int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32(), reader.ReadBoolean(), (int)reader.ReadPackedUInt32());
	}

	static NetPlayer_NetReliable()
	{
		// Ties each id to its Invoke method, so incoming messages carrying that id reach this
		// type.
		kCmdCmdPlayerEnterExitVehicle = 780956413;
		NetworkBehaviour.RegisterCommandDelegate(typeof(NetPlayer_NetReliable), kCmdCmdPlayerEnterExitVehicle, InvokeCmdCmdPlayerEnterExitVehicle);
		kRpcRpcPlayerEnterExitVehicle = -1677430189;
		NetworkBehaviour.RegisterRpcDelegate(typeof(NetPlayer_NetReliable), kRpcRpcPlayerEnterExitVehicle, InvokeRpcRpcPlayerEnterExitVehicle);
		NetworkCRC.RegisterBehaviour("NetPlayer_NetReliable", 1);
	}

	static int kCmdCmdPlayerEnterExitVehicle;
	public void CallCmdPlayerEnterExitVehicle(bool _isPLOvehicle, int vehicleArrayID, int seatID, bool enter, int _vehicleID)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("Command function CmdPlayerEnterExitVehicle called on server.");
			return;
		}

		// On a host the command runs directly, with no message sent.
		if (isServer)
		{
			CmdPlayerEnterExitVehicle(_isPLOvehicle, vehicleArrayID, seatID, enter, _vehicleID);
			return;
		}

		NetworkWriter networkWriter = new NetworkWriter();
		// Writes a zero short, then message type 5 for a command, then the command id, this
		// object's netId and the arguments.
		networkWriter.Write((short)0);
		networkWriter.Write((short)5);
		networkWriter.WritePackedUInt32((uint)kCmdCmdPlayerEnterExitVehicle);
		networkWriter.Write(GetComponent<NetworkIdentity>().netId);
		networkWriter.Write(_isPLOvehicle);
		networkWriter.WritePackedUInt32((uint)vehicleArrayID);
		networkWriter.WritePackedUInt32((uint)seatID);
		networkWriter.Write(enter);
		networkWriter.WritePackedUInt32((uint)_vehicleID);
		SendCommandInternal(networkWriter, 0, "CmdPlayerEnterExitVehicle");
	}

	public void CallRpcPlayerEnterExitVehicle(bool _isPLOvehicle, int vehicleArrayID, int seatID, bool enter, int _vehicleID)
	{
		// Only an active server may broadcast; a call from a client logs an error and sends
		// nothing.
		if (!NetworkServer.active)
		{
			Debug.LogError("RPC Function RpcPlayerEnterExitVehicle called on client.");
			return;
		}

		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		// Uses the same layout as the command, but with message type 2 for an RPC.
		networkWriter.Write((short)2);
		networkWriter.WritePackedUInt32((uint)kRpcRpcPlayerEnterExitVehicle);
		networkWriter.Write(GetComponent<NetworkIdentity>().netId);
		networkWriter.Write(_isPLOvehicle);
		networkWriter.WritePackedUInt32((uint)vehicleArrayID);
		networkWriter.WritePackedUInt32((uint)seatID);
		networkWriter.Write(enter);
		networkWriter.WritePackedUInt32((uint)_vehicleID);
		SendRPCInternal(networkWriter, 0, "RpcPlayerEnterExitVehicle");
	}
}
