/*
 * On a local player's start, asks the server for a free character and binds this net player to it.
 */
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

	[Command]
	void CmdAskServerToAssignGartetiaToNetPlayer(){
		foreach(playerPlugInScript s in PreLoadedObjects.instance.playerGARTETIA_PIPScripts){
			// Each pass asks for the next index and takes the first character with no controller,
			// no IP and an inactive object, binding it on the server and then on clients; if none
			// qualify, nothing is bound.
			playerPlugInScript pip = PreLoadedObjects.instance.playerGARTETIA_PIPScripts[PreLoadedObjects.instance.ServerGetNextAvailablePIPIttorToSync()];

			if(pip.playerWhoIsControllingMeMasterScript == null && !pip.gameObject.activeSelf && pip.ipOfControllingPlayer == string.Empty){
				npMasterScript.ConnectThisToPlayerObject(pip.playerArrayID, false);
				npMasterScript.RpcConnectNetPlayerToGartetiaCharacter(pip.playerArrayID, false);
				return;
			}
		}
	}
}
