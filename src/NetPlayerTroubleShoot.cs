/*
 * Checks whether one networked player's state on a client matches the server's copy. The server
 * command fans out to each controlled player and sends an RPC. The owning client answers by
 * gathering its local values and sending them back in a command. The server compares them with its
 * own getters and logs each mismatch. The Call methods write arguments with a NetworkWriter, and
 * the invoke methods registered in the static constructor read them back in the same order, so
 * parameter order must stay aligned across all of them.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;

public class NetPlayerTroubleShoot : NetworkBehaviour
{
	/// <summary>
	/// Player master that supplies health, inventory, score, team and mesh data to the getters
	/// below; every getter except the level-name and count getters dereferences it without a null
	/// check.
	/// </summary>
	public NetPlayerMaster npMasterScript;


	/// <summary>
	/// Reads the static NetPlayerMaster.instance rather than npMasterScript, so it reports that
	/// instance's team; if the instance is missing it returns a fixed string instead.
	/// </summary>
	public string GetStats()
	{
		if(NetPlayerMaster.instance == null)
		{
			return "NetPlayerMasterInstance=Null";
		}
		string stformessage = string.Empty;


		stformessage += "team:" + NetPlayerMaster.instance.PIPScript.team;


		return stformessage;
	}
	//-------------------------------------

	[Command]//to be called from a client
	public void CmdCompareScenes(string _levelName, int numOfPILSLoaded, int numOfActivePIPs, int health, int selectedITemID, int kills, int deaths, int team, int modelID, bool hasPlugInModel)
	{
		// Collects one fragment per differing field, and an empty result means every field
		// matched; for example, client health 80 against server health 100 adds " HealthMisMatch
		// Client: 80 Server: 100".
		string message = string.Empty;//------------------------------
		// Each server-side value comes from the same getter run on the server's copy of this
		// object, so every check compares the server's view with the client's report.
		if( _levelName != GetLevelNameString())
		{
			message += "LevelNameMisMatch Client: " + _levelName + " Server: " + GetLevelNameString();
		}
		if( numOfPILSLoaded != GetNumOfPILSLoaded())
		{
			message += " NumOfPILsMisMatch Client: " + numOfPILSLoaded.ToString() + " Server: " + GetNumOfPILSLoaded().ToString();
		}
		if( numOfActivePIPs != GetNumActivePIPS())
		{
			message += " NumActivePIPsMisMatch Client: " + numOfActivePIPs.ToString() + " Server: " + GetNumActivePIPS().ToString();
		}
		if( health != GetHealth())
		{
			message += " HealthMisMatch Client: " + health.ToString() + " Server: " + GetHealth().ToString();
		}
		if( selectedITemID != GetSelectedItemID())
		{
			message += " SelectedITemIDMisMatch Client: " + selectedITemID.ToString() + " Server: " + GetSelectedItemID().ToString();
		}
		if( kills != GetKills())
		{
			message += " KillsMisMatch Client: " + kills.ToString() + " Server: " + GetKills().ToString();
		}
		if( deaths != GetDeaths())
		{
			message += " DeathsMisMatch Client: " + deaths.ToString() + " Server: " + GetDeaths().ToString();
		}
		if( team != GetTeam())
		{
			message += " TeamIDMisMatch Client: " + team.ToString() + " Server: " + GetTeam().ToString();
		}
		if( modelID != GetMeshID())
		{
			message += " ModelIDMisMatch Client: " + modelID.ToString() + " Server: " + GetMeshID().ToString();
		}
		if( hasPlugInModel != GetPlugInMeshBool())
		{
			message += " HasPlugInModelBoolMisMatch Client: " + hasPlugInModel.ToString() + " Server: " + GetPlugInMeshBool().ToString();
		}
		if( message != string.Empty)
		{
			// The player name is appended only when at least one mismatch was found.
			message += "playerName: " + npMasterScript.PIPScript.playerName;
		}
		if(message != string.Empty)
		{
			// On a dedicated server the report also goes to the server text log, as well as to the
			// debug console.
			if(NetworkSceneMaster.instance.isDedicatedServer)
			{
				LogToTextFile.instance.WriteToServerLogIfDed(message);
			}
			DebugConsole.Log(message);
		}
		else
		{
			DebugConsole.Log("NoMismatchesFound");
		}
	}
	//------------------------------------

	[ClientRpc]//to be called from server
	public void RpcCompareWithServer()
	{
		if(SceneTroubleShootAndDebug.instance != null)
		{
			SceneTroubleShootAndDebug.instance.DebugString("RpcCompareWithServer");
		}
		// Every client's copy of this player receives the RPC, but only the owning client replies,
		// so the server gets one report per player.
		if(isLocalPlayer)
		{
			ClientCompareWithServer();
		}
	}
	//---------------------------
	public void ClientCompareWithServer()
	{
		// Goes through CallCmdCompareScenes, which runs the command body directly when this
		// instance is also the server.
		CallCmdCompareScenes(GetLevelNameString(), GetNumOfPILSLoaded(), GetNumActivePIPS(), GetHealth(), GetSelectedItemID(), GetKills(), GetDeaths(), GetTeam(), GetMeshID(), GetPlugInMeshBool());

	}
	//-----------------
	string GetLevelNameString()
	{
		// "Null" is used when no PlugInLevel singleton exists, so a client and server that both
		// lack it compare as equal.
		string levelName = "Null";

		if(PlugInLevel.instance !=null)
			levelName = PlugInLevel.instance.levelName;

		return levelName;
	}
	//--------------------
	int GetNumOfPILSLoaded()
	{
		// Counts the PlugInLevel components that FindObjectsOfType returns, which are those on
		// active objects.
		int numOfPILsFound = GameObject.FindObjectsOfType<PlugInLevel>().Length;
		return numOfPILsFound;
	}
	//----------------
	int GetNumActivePIPS()
	{
		int numActivePIPs = 0;
		// Counts pooled player scripts whose own GameObject is active; activeSelf ignores whether
		// any parent is active.
		foreach(playerPlugInScript p in PreLoadedObjects.instance.playerGARTETIA_PIPScripts)
		{
			if(p.gameObject.activeSelf)
			{
				numActivePIPs ++;
			}
		}

		return numActivePIPs;
	}
	//-----------------
	int GetHealth()
	{
		int health = 0;
		health = npMasterScript.npHealthScript.ReadNetPlayerHeath();
		return health;
	}
	//-----------------------------
	int GetSelectedItemID()
	{
		int selectedItemID = 0;
		selectedItemID = npMasterScript.PIPScript.gartetiaPlayerInventoryScript.selectedItem;
		return selectedItemID;
	}
	//--------------
	int GetKills()
	{
		int kills = 0;
		kills = npMasterScript.PIPScript.gartetiaPlayerScoreScript.kills;
		return kills;
	}
	//---------------
	int GetDeaths()
	{
		int deaths = 0;
		deaths = npMasterScript.PIPScript.gartetiaPlayerScoreScript.deaths;
		return deaths;
	}
	//-----------------
	int GetTeam()
	{
		int team = 0;
		team = npMasterScript.PIPScript.team;
		return team;
	}
	//------------------
	int GetMeshID()
	{
		int meshID = 0;
		meshID = npMasterScript.PIPScript.gartetiaPlayerMeshesScript.selectedMeshID;
		return meshID;
	}
	//------------------

	bool GetPlugInMeshBool()
	{
		bool plugInMeshActive = false;
		// Reports whether a plug-in mesh script reference is set, not whether that mesh's object
		// is active.
		if(npMasterScript.PIPScript.gartetiaPlayerMeshesScript.PIMScript != null)
		{
			plugInMeshActive = true;
		}
		return plugInMeshActive;
	}
		

	//--------------------------
	[Command]
	public void CmdCallServerVsClientCompareOnAllPlayers()
	{
		// Runs on the server and triggers the RPC for each pooled player that has a controlling
		// master, so every controlled player reports back.
		foreach(playerPlugInScript p in PreLoadedObjects.instance.playerGARTETIA_PIPScripts)
		{
			if(p.playerWhoIsControllingMeMasterScript != null)
			{
				p.playerWhoIsControllingMeMasterScript.npTroubleShootScript.CallRpcCompareWithServer();
			}
		}
	}

	void UNetVersion()
	{
	}

	/// <summary>
	/// Reads a string, eight packed integers and a bool, matching the write order in
	/// CallCmdCompareScenes; changing one side without the other misaligns every later field.
	/// </summary>
	protected static void InvokeCmdCmdCompareScenes(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdCompareScenes called on client.");
			return;
		}
		((NetPlayerTroubleShoot)obj).CmdCompareScenes(reader.ReadString(), (int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32(), (int)reader.ReadPackedUInt32(), reader.ReadBoolean());
	}

	/// <summary>
	/// Registers the command and RPC handlers under fixed ids, so incoming messages with those ids
	/// reach the invoke methods below; both ends must use the same ids.
	/// </summary>
	static NetPlayerTroubleShoot()
	{
		kCmdCmdCompareScenes = -670986554;
		NetworkBehaviour.RegisterCommandDelegate(typeof(NetPlayerTroubleShoot), kCmdCmdCompareScenes, InvokeCmdCmdCompareScenes);
		kRpcRpcCompareWithServer = 583381106;
		NetworkBehaviour.RegisterRpcDelegate(typeof(NetPlayerTroubleShoot), kRpcRpcCompareWithServer, InvokeRpcRpcCompareWithServer);
		NetworkCRC.RegisterBehaviour("NetPlayerTroubleShoot", 0);
	}

	static int kCmdCmdCompareScenes;
	public void CallCmdCompareScenes(string _levelName, int numOfPILSLoaded, int numOfActivePIPs, int health, int selectedITemID, int kills, int deaths, int team, int modelID, bool hasPlugInModel)
	{
		// Requires an active client, and a host takes the direct path below without serializing
		// anything.
		if (!NetworkClient.active)
		{
			Debug.LogError("Command function CmdCompareScenes called on server.");
			return;
		}

		if (isServer)
		{
			CmdCompareScenes(_levelName, numOfPILSLoaded, numOfActivePIPs, health, selectedITemID, kills, deaths, team, modelID, hasPlugInModel);
			return;
		}

		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write((short)5);
		networkWriter.WritePackedUInt32((uint)kCmdCmdCompareScenes);
		// The netId lets the receiving side find this same player object.
		networkWriter.Write(GetComponent<NetworkIdentity>().netId);
		networkWriter.Write(_levelName);
		// Each int is cast to uint for packed writing, so -1 goes out as 4294967295 and the (int)
		// cast on read restores -1.
		networkWriter.WritePackedUInt32((uint)numOfPILSLoaded);
		networkWriter.WritePackedUInt32((uint)numOfActivePIPs);
		networkWriter.WritePackedUInt32((uint)health);
		networkWriter.WritePackedUInt32((uint)selectedITemID);
		networkWriter.WritePackedUInt32((uint)kills);
		networkWriter.WritePackedUInt32((uint)deaths);
		networkWriter.WritePackedUInt32((uint)team);
		networkWriter.WritePackedUInt32((uint)modelID);
		networkWriter.Write(hasPlugInModel);
		SendCommandInternal(networkWriter, 0, "CmdCompareScenes");
	}

	static int kRpcRpcCompareWithServer;
	protected static void InvokeRpcRpcCompareWithServer(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcCompareWithServer called on server.");
			return;
		}
		((NetPlayerTroubleShoot)obj).RpcCompareWithServer();
	}

	public void CallRpcCompareWithServer()
	{
		// Only an active server may send this RPC, which carries no arguments beyond the id and
		// netId.
		if (!NetworkServer.active)
		{
			Debug.LogError("RPC Function RpcCompareWithServer called on client.");
			return;
		}

		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write((short)2);
		networkWriter.WritePackedUInt32((uint)kRpcRpcCompareWithServer);
		networkWriter.Write(GetComponent<NetworkIdentity>().netId);
		SendRPCInternal(networkWriter, 0, "RpcCompareWithServer");
	}
}
