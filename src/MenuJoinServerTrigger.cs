/*
 * Runs a menu join trigger that hides its mesh and collider and spins its label while searching.
 * Once Use hands it a found server, it shows itself, turns its label toward the main camera and
 * joins that server when the player's platform trigger touches it. The isPubDed, isLAN,
 * isUserCustOnline and isDiscord flags are checked independently, so if several are set the last
 * matching label wins and each matching join runs. The three server join paths end in TurnOff,
 * which hides the trigger and returns to the searching spin.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using UnityEngine.Networking.NetworkSystem;
using UnityEngine.Networking.Types;
using System;

public class MenuJoinServerTrigger : MonoBehaviour {
	public GameObject masterGM;
	public int arrayID;
	public bool isPubDed, isUserCustOnline, isLAN, isDiscord, updateDed;

	public string serverIP, serverName = string.Empty, serverVersion;
	public int serverPort;
	public Transform textTrans, textTransLerpTarget;
	public Text textJoinServer;

	public bool hasFoundGame;

	public GameObject triggerGM;
	public Transform triggerTrans;
	Vector3 lerpScaleTarget = new Vector3(1,1,1);

	void Awake () {
		OnMenuLoad();
	}

	public void OnMenuLoad(){
		// Clearing invokes first keeps a second InvokeRepeating from stacking when the menu loads
		// again.
		CancelInvoke ();

		// Scale starts at zero and grows toward the random target in Update; the Discord trigger
		// keeps its mesh and collider.
		triggerTrans.localScale = Vector3.zero;
		if(!isDiscord){
			triggerGM.GetComponent<MeshRenderer>().enabled = false;
			triggerGM.GetComponent<Collider>().enabled = false;
		}

		if(isPubDed)
			textJoinServer.text = "Auto-Searching For Public Dedicated Server";
		if(isLAN)
			textJoinServer.text = "Auto-Searching For LAN Games";
		if(isUserCustOnline)
			textJoinServer.text = "Auto-Searching User Hosted Online Games";

		InvokeRepeating("SetNewTriggerScaleLerpTarget", 0.15f, 0.15f);
	}

	void SetNewTriggerScaleLerpTarget(){
		// Width and depth stay between 0.8 and 1 and height between 0.5 and 1.2, giving a new
		// flicker target every 0.15 seconds.
		lerpScaleTarget = new Vector3(UnityEngine.Random.Range(0.8f,1f), UnityEngine.Random.Range(0.5f,1.2f), UnityEngine.Random.Range(0.8f,1f));
	}

	public void Use(string _ip, int _port, string _serverName, string _serverVersion){
		if(isUserCustOnline)
			masterGM.SetActive(true);

		triggerGM.GetComponent<MeshRenderer>().enabled = true;
		triggerGM.GetComponent<Collider>().enabled = true;

		serverIP = _ip;
		serverPort = _port;
		serverName = _serverName;
		serverVersion = _serverVersion;

		hasFoundGame = true;
		if(isPubDed)
			textJoinServer.text = "Join Public Dedicated Server";
		if(isLAN)
			textJoinServer.text = "Join LAN Game";
		if(isUserCustOnline)
			textJoinServer.text = "Join Users Online Game: " + _serverName;
	}
	public void TurnOff(){
		hasFoundGame = false;
		triggerGM.GetComponent<MeshRenderer>().enabled = false;
		triggerGM.GetComponent<Collider>().enabled = false;
	}
	
	void Update () {
		if(!hasFoundGame && !isDiscord)
			textTransLerpTarget.Rotate(0, 100 * Time.deltaTime, 0);
		else{
			textTransLerpTarget.LookAt(PreLoadedObjects.instance.sceneMainCam.transform.position);
		}

		textTrans.rotation = Quaternion.Lerp(textTrans.rotation, textTransLerpTarget.rotation, (3) * Time.deltaTime);
		// Moves 13 times the frame time toward the target each frame, about 0.22 of the gap at 60
		// frames per second, so the scale eases rather than jumps.
		triggerTrans.localScale = Vector3.Lerp(triggerTrans.localScale, lerpScaleTarget, (13) * Time.deltaTime);
	}

	void OnTriggerEnter(Collider _col){
		if(_col.CompareTag("PlayerPlatformTrigger")){
			if(isPubDed){
				JoinDed();
			}
			if(isLAN){
				JoinLan();
			}
			if(isUserCustOnline){
				JoinUserCust();
			}
			if(isDiscord){
				CanvasMainMenu.instance.OnjoinDiscordServerButton();
			}
		}
	}

	void JoinDed(){
		// With updateDed set, touching opens a download for the Mac or Windows player, chosen by
		// the supporter flag, instead of joining; on other platforms nothing opens but the trigger
		// still turns off.
		if(updateDed){
			if(UnityEngine.Application.platform == RuntimePlatform.OSXPlayer){
				if(CanvasMainMenu.instance.isSup)
					UnityEngine.Application.OpenURL("http://www.galdetro.com/assets/Temp/plaToon_Mac64SupporterEdition.zip");
				else
					UnityEngine.Application.OpenURL("http://www.galdetro.com/assets/plaToon_Mac64.zip");
			}
			else if(UnityEngine.Application.platform == RuntimePlatform.WindowsPlayer){
				if(CanvasMainMenu.instance.isSup)
					UnityEngine.Application.OpenURL("http://www.galdetro.com/assets/Temp/plaToon_Win64SupporterEdition.zip");
				else
					UnityEngine.Application.OpenURL("http://www.galdetro.com/assets/plaToon_Win64.zip");
			}
			TurnOff();
		}else{
			// Stores the address and port for reconnecting before the network manager starts the
			// client.
			CanvasMainMenu.instance.autoReconnectIfDroppedString = serverIP;
			CanvasMainMenu.instance.autoReconnectIfDroppedPortString = serverPort;
			NetManagerPlayerSelector.instance.networkAddress = serverIP;
			NetManagerPlayerSelector.instance.networkPort = serverPort;
			NetManagerPlayerSelector.instance.StartClient();
			TurnOff();
		}
	}

	void JoinLan(){
		CanvasMainMenu.instance.JoinGame(serverIP, serverPort, serverVersion, serverName, 2);
		TurnOff();
	}

	void JoinUserCust(){
		CanvasMainMenu.instance.JoinGame(serverIP, serverPort, serverVersion, serverName, 1);
		TurnOff();
	}
}
