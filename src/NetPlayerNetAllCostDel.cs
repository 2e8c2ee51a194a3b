using UnityEngine;
using UnityEngine.Networking;

[NetworkSettings (channel = 2, sendInterval=0.1f)]
public class NetPlayerNetAllCostDel : NetworkBehaviour {
	public NetPlayerMaster npMasterScript;

	void Start () {
		if(isLocalPlayer)
			CmdAskServerToAssignGartetiaToNetPlayer();		
	}

	void Update () {

	}

	/// <summary>
	/// Runs on the server: hands this player the first character that is unowned, inactive and has
	/// an empty controller IP.
	/// </summary>
	[Command]
	void CmdAskServerToAssignGartetiaToNetPlayer(){
		foreach(playerPlugInScript s in PreLoadedObjects.instance.playerGARTETIA_PIPScripts){
			// The loop variable is ignored; each pass asks for the next index, so the loop only
			// bounds the attempts to the array length. If none qualifies the player gets no
			// character.
			playerPlugInScript z = PreLoadedObjects.instance.playerGARTETIA_PIPScripts[PreLoadedObjects.instance.ServerGetNextAvailablePIPIttorToSync()];

			if(z.playerWhoIsControllingMeMasterScript == null && !z.gameObject.activeSelf && z.ipOfControllingPlayer == string.Empty){
				// Connect on the server first, then tell all clients, so both sides agree on the
				// same array ID.
				npMasterScript.ConnectThisToPlayerObject(z.playerArrayID, false);
				npMasterScript.RpcConnectNetPlayerToGartetiaCharacter(z.playerArrayID, false);
				return;
			}
		}
	}
}
