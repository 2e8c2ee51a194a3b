/*
 * Runs the lobby of a networked game. It loads and unloads the playable level on every peer, flips
 * the lobby stage over, and finds spawn points on the lobby pad. A client asks through
 * CallCmdLoadLevel, and the server relays the id to all clients with CallRpcLoadLevel. Each peer's
 * LoadLevel then instantiates the level prefab, sets its game mode and switches skybox, fog and
 * particles. Unloading runs on the server through CmdUnLoadLevel and is echoed to non-host clients
 * with RpcUnLoadLevel2. loadedLevelID is the shared state: 0 means the lobby, and loading returns
 * early when the id already matches, while unloading returns early when it is 0.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Networking;
using UnityEngine.UI;

/// <summary>
/// The channel and send interval set here are also returned by GetNetworkChannel and
/// GetNetworkSendInterval at the end of the class, and the two places need to agree.
/// </summary>
[NetworkSettings (channel = 1, sendInterval = 0.2f)]
public class LobbyPIL : NetworkBehaviour {

	/// <summary>
	/// Set in Awake so other scripts can reach the lobby through the class; the last instance to
	/// wake is the one kept.
	/// </summary>
	public static LobbyPIL instance;
	public MeshRenderer spawnBoundsLobbyPadMeshRend;
	public PlugInLevel loadedPIL_Script;
	public Object loadedLevelAsset;
	public GameObject lobbyCenterTeleporterLid;
	public GameObject[] levelPads;
	/// <summary>
	/// Id of the level currently shown, where 0 means no level and the lobby is active. Ids 4–8,
	/// 10–14 and 15–19 each pick a map plus game mode 0–4, and ids 1 and 2 are single-mode levels.
	/// </summary>
	public int loadedLevelID = 0;
	public Skybox skybox;
	public GameObject cloudSystem;
	public Text versionText;

	public Transform mainStageTrans;
	public MeshRenderer mainStageMr;
	public AudioSource mainStageAudioSource;
	public Transform logoTrans;
	/// <summary>
	/// True while FlipStage is turning the stage, from its first step until the stage is level
	/// again.
	/// </summary>
	public bool isStageDumpingPlayers;
	public Transform leaveLobbyTriggerTrans;
	/// <summary>
	/// Degrees per second the stage turns during a flip, scaled by Time.deltaTime each frame.
	/// </summary>
	float rotateSpeed = 12.0f;
	public GameObject[] doors;
	/// <summary>
	/// Set only when an asynchronous map load finishes, so until then it keeps its previous value.
	/// </summary>
	public Object loadedLevelResource;

	void Awake () {
		instance = this;
	}

	// Use this for initialization
	void Start () {
		if (versionText != null) {
			versionText.text   = ("Version " + CanvasMainMenu.instance.currentVersionString);
		}
		if (isServer) {
			
		}
		// Quality level 0 turns the clouds off; level 1 and above plays the desert depth
		// particles, which UnloadLevel also restores for the lobby.
		if (QualitySettings.GetQualityLevel () == 0) {
			cloudSystem.SetActive (false);
		}
		if (QualitySettings.GetQualityLevel () >= 1) {
			PreLoadedObjects.instance.depthPariclesDesert.Play ();
			PreLoadedObjects.instance.depthPariclesEvergreen.Stop ();
			PreLoadedObjects.instance.depthPariclesMusic.Stop ();
		}
	}

	void Update () {
		if (logoTrans != null) {
			// Spins the logo at 10 degrees per second whatever the frame rate.
			logoTrans.Rotate (0.0f, 10.0f * Time.deltaTime, 0.0f);
		}
	}

	/// <summary>
	/// Invoked by name from LoadLevel four seconds after a level is chosen, on the server only. It
	/// flips the stage locally and tells clients to do the same, and RpcFlipLobbyStage skips the
	/// host so the flip doesn't run twice there.
	/// </summary>
	void CallFlipStage () {
		StartCoroutine(FlipStage());
		CallRpcFlipLobbyStage ();
	}

	IEnumerator FlipStage () {
		mainStageAudioSource.volume = 0.2f;
		mainStageAudioSource.Play ();
		isStageDumpingPlayers = true;
		foreach (GameObject door in doors) {
			door.SetActive (false);
		}
		// One step before the check: at rest eulerAngles.x is 0, so without this step the loop
		// below would exit at once.
		mainStageTrans.Rotate (-rotateSpeed * Time.deltaTime, 0.0f, 0.0f);
		// eulerAngles.x stays within 0–90 or 270–360, so turning about x brings it back near 0
		// twice in a full turn: once when the stage is upside down and once when it is level
		// again. A frame's step has to land within 0.5 degrees of that point for the loop to stop.
		while (mainStageTrans.eulerAngles.x > 0.5f) {
			mainStageTrans.Rotate (-rotateSpeed * Time.deltaTime, 0.0f, 0.0f);	
			// Keeps the leave-lobby trigger 4 units below the bottom of the stage's world bounds,
			// which change as the stage rotates.
			leaveLobbyTriggerTrans.position =  mainStageMr.bounds.center - new Vector3(0.0f, mainStageMr.bounds.extents.y, 0.0f) + new Vector3(0.0f, -4.0f, 0.0f);
			yield return null;
		}
		// up.y tells the two exits apart. Near -1 means upside down, so another pass is started to
		// turn the stage the rest of the way. Near 1 means level, so the angle is snapped to zero,
		// the doors come back and the sound stops.
		if (mainStageTrans.up.y < 0.98f) {
			StartCoroutine(FlipStage());
		} else {
			mainStageTrans.eulerAngles = Vector3.zero;
			isStageDumpingPlayers = false;
			foreach (GameObject door in doors) {
				door.SetActive (true);
			}
			mainStageAudioSource.Stop ();
		}
		yield return null;
	}

	/// <summary>
	/// Runs on the server and only relays the id, so the server itself loads through RpcLoadLevel
	/// like every client.
	/// </summary>
	[Command]
	public void CmdLoadLevel (int _id) {
		CallRpcLoadLevel (_id);
	}
			
	[ClientRpc]
	public void RpcLoadLevel (int _id) {
		if (SceneTroubleShootAndDebug.instance != null) {
			SceneTroubleShootAndDebug.instance.DebugString ("RpcLoadLevel");
		}
		LoadLevel (_id);
	}

	/// <summary>
	/// Runs on the server, which unloads first; UnloadLevel itself then sends RpcUnLoadLevel2 to
	/// the clients.
	/// </summary>
	[Command]
	public void CmdUnLoadLevel () {
		UnloadLevel ();
	}

	[ClientRpc]
	public void RpcUnLoadLevel2 () {
		if (SceneTroubleShootAndDebug.instance != null) {
			SceneTroubleShootAndDebug.instance.DebugString ("RpcUnLoadLevel");
		}
		// The host already ran UnloadLevel through CmdUnLoadLevel, so only non-host clients unload
		// here.
		if (isServer) {
			return;
		}
		UnloadLevel ();
	}

	/// <summary>
	/// Loads the prefab asynchronously. The yield waits until the request completes, so the code
	/// after it runs on a later frame, after LoadLevel has returned.
	/// </summary>
	IEnumerator LoadLevelDesertTown () {
		ResourceRequest request = Resources.LoadAsync ("PIL_DesertTown", typeof(GameObject));
		yield return request;

		loadedLevelResource = request.asset;
		Instantiate (request.asset as GameObject, Vector3.zero, Quaternion.Euler(Vector3.zero));
		// Maps ids 15–19 to game modes 0–4, so for id 17 the mode is 17 - 15 = 2. Any other id
		// instantiates the map without setting a mode.
		if (PlugInLevel.instance != null) {
			if (loadedLevelID == 15) {
				PlugInLevel.instance.SetGameMode (0);
			}
			if (loadedLevelID == 16) {
				PlugInLevel.instance.SetGameMode (1);
			}
			if (loadedLevelID == 17) {
				PlugInLevel.instance.SetGameMode (2);
			}
			if (loadedLevelID == 18) {
				PlugInLevel.instance.SetGameMode (3);
			}
			if (loadedLevelID == 19) {
				PlugInLevel.instance.SetGameMode (4);
			}
		} else {
			DebugConsole.Log ("Error: PlugInLevelInstanceNotFound");
		}
		if (isServer && NetworkSceneMaster.instance.isDedicatedServer) {LogToTextFile.instance.WriteToServerLogIfDed ("Loaded Level: Desert Town");}
	}

	/// <summary>
	/// Same steps as LoadLevelDesertTown with its own prefab, where ids 10–14 give modes 0–4.
	/// </summary>
	IEnumerator LoadLevelHugeTown () {
		ResourceRequest request = Resources.LoadAsync ("PIL_HugeTown", typeof(GameObject));
		yield return request;

		loadedLevelResource = request.asset;
		Instantiate (request.asset as GameObject, Vector3.zero, Quaternion.Euler(Vector3.zero));
		if (PlugInLevel.instance != null) {
			if (loadedLevelID == 10) {
				PlugInLevel.instance.SetGameMode (0);
			}
			if (loadedLevelID == 11) {
				PlugInLevel.instance.SetGameMode (1);
			}
			if (loadedLevelID == 12) {
				PlugInLevel.instance.SetGameMode (2);
			}
			if (loadedLevelID == 13) {
				PlugInLevel.instance.SetGameMode (3);
			}
			if (loadedLevelID == 14) {
				PlugInLevel.instance.SetGameMode (4);
			}
		} else {
			DebugConsole.Log ("Error: PlugInLevelInstanceNotFound");
		}
		if (isServer && NetworkSceneMaster.instance.isDedicatedServer) {LogToTextFile.instance.WriteToServerLogIfDed ("Loaded Level: Huge Town");}
	}

	/// <summary>
	/// Same steps again, with ids 4–8 giving modes 0–4. LoadLevel sets the fog and camera colours
	/// for this map directly while this coroutine waits.
	/// </summary>
	IEnumerator LoadLevelEvergreen () {
		ResourceRequest request = Resources.LoadAsync ("PIL_EvergreenForest", typeof(GameObject));
		yield return request;

		loadedLevelResource = request.asset;
		Instantiate (request.asset as GameObject, Vector3.zero, Quaternion.Euler(Vector3.zero));
		if (PlugInLevel.instance != null) {
			if (loadedLevelID == 4) {
				PlugInLevel.instance.SetGameMode (0);
			}
			if (loadedLevelID == 5) {
				PlugInLevel.instance.SetGameMode (1);
			}
			if (loadedLevelID == 6) {
				PlugInLevel.instance.SetGameMode (2);
			}
			if (loadedLevelID == 7) {
				PlugInLevel.instance.SetGameMode (3);
			}
			if (loadedLevelID == 8) {
				PlugInLevel.instance.SetGameMode (4);
			}
		} else {
			DebugConsole.Log ("Error: PlugInLevelInstanceNotFound");
		}
		if (isServer && NetworkSceneMaster.instance.isDedicatedServer) {LogToTextFile.instance.WriteToServerLogIfDed ("Loaded Level: Evergreen Forest");}
	}

	/// <summary>
	/// Runs on every peer from RpcLoadLevel. It hides the level pads, schedules the stage flip on
	/// the server and then picks a branch by id. Ids 1 and 2 load synchronously, while the three
	/// map ranges start a coroutine. An id that no branch covers still hides the pads and flips the
	/// stage, but loads no level.
	/// </summary>
	public void LoadLevel (int levelID) {
		// Id 0 acts as a first-contact signal. The first time it arrives on a peer with a
		// NetPlayerMaster, that peer asks the server for a master sync and shows the pick-level
		// announcement, and the flag limits this to one call.
		if (levelID == 0 && NetPlayerMaster.instance != null && !NetPlayerMaster.instance.hasCalledMasterSync) {
			NetPlayerMaster.instance.CallCmdAskServerCallMasterSync ();
			NetPlayerMaster.instance.hasCalledMasterSync = true;
			CanvasHUD.instance.AnnounceEvent_PickLevel ();
		}
		// Zero and repeated ids stop here, so a second RpcLoadLevel with the same id changes
		// nothing.
		if (loadedLevelID == levelID || levelID == 0) {
			return;
		}
		// Set before the branches because the coroutines read this field, not an argument, when
		// choosing the game mode.
		loadedLevelID = levelID;
		if (isServer) {
			// Delays the stage flip by four seconds after the level is picked.
			Invoke ("CallFlipStage", 4.0f);
		}
		if (isServer) {
			// On the server, records the connection address of the player controlling each
			// plugged-in player script; ResetPlayersAfterLevelUnload clears it again.
			foreach (playerPlugInScript script in PreLoadedObjects.instance.playerGARTETIA_PIPScripts) {
				if (script.playerWhoIsControllingMeMasterScript != null) {
					script.ipOfControllingPlayer = script.playerWhoIsControllingMeMasterScript.netID.clientAuthorityOwner.address;
				}
			}
		}
		foreach (GameObject levelPad in levelPads) {
			levelPad.SetActive (false);
		}
		if (levelID == 1) {
			CanvasToolTip.instance.Use ("Experimental Music Level, Collect The Gold Music Notes", 5, 4.0f);
			// Loaded synchronously, unlike the map ranges below, so the mode is set in the same
			// frame.
			GameObject loadedLevel = Resources.Load ("PIL_Music") as GameObject;
			Instantiate (loadedLevel, new Vector3 (0, 0, 0), Quaternion.Euler (Vector3.zero));
			PlugInLevel.instance.SetGameMode (5);
			if (isServer && NetworkSceneMaster.instance.isDedicatedServer) {LogToTextFile.instance.WriteToServerLogIfDed ("Loaded Level: Music");}
			RenderSettings.skybox = PreLoadedObjects.instance.skyboxMusicLevel;
			RenderSettings.fog = false;
			PreLoadedObjects.instance.sceneMainCam.clearFlags = CameraClearFlags.Skybox;
			cloudSystem.SetActive (false);
			if (QualitySettings.GetQualityLevel () >= 1) {
				PreLoadedObjects.instance.depthPariclesDesert.Stop ();
				PreLoadedObjects.instance.depthPariclesEvergreen.Stop ();
				PreLoadedObjects.instance.depthPariclesMusic.Play ();
			}
		}
		if (levelID == 2) {
			CanvasToolTip.instance.Use ("Experimental Nuke Level, Try To Escape The Nuke Town", 5, 4.0f);
			GameObject loadedLevel = Resources.Load ("PIL_NukeTown") as GameObject;
			Instantiate (loadedLevel, new Vector3 (0, 0, 0), Quaternion.Euler (Vector3.zero));
			PlugInLevel.instance.SetGameMode (6);
			if (isServer && NetworkSceneMaster.instance.isDedicatedServer) {LogToTextFile.instance.WriteToServerLogIfDed ("Loaded Level: NukeTown");}
		}
		if (levelID == 4 || levelID == 5 || levelID == 6 || levelID == 7 || levelID == 8) {
			StartCoroutine(LoadLevelEvergreen());
			RenderSettings.fogColor = PreLoadedObjects.instance.fogColorEvergreen;
			RenderSettings.fogMode = FogMode.ExponentialSquared;
			RenderSettings.fogDensity = 0.015f;
			RenderSettings.fog = true;
			if (NetworkSceneMaster.instance.isDedicatedServer == false) {
				// A dedicated server has no local player, so the sniper scope camera is tinted to
				// the fog colour only on the other peers.
				Camera scopeCam = NetPlayerMaster.instance.PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponSniperScript.sniperScopeCamGM.GetComponent<Camera> ();
				scopeCam.backgroundColor = PreLoadedObjects.instance.fogColorEvergreen;
				scopeCam.clearFlags = CameraClearFlags.SolidColor;
			}
			PreLoadedObjects.instance.sceneMainCam.backgroundColor = PreLoadedObjects.instance.fogColorEvergreen;
			PreLoadedObjects.instance.sceneMainCam.clearFlags = CameraClearFlags.SolidColor;
			if (isServer && NetworkSceneMaster.instance.isDedicatedServer) {LogToTextFile.instance.WriteToServerLogIfDed ("Loaded Level: EvergreenForest");}

			cloudSystem.SetActive (false);
			if (QualitySettings.GetQualityLevel () >= 1) {
				PreLoadedObjects.instance.depthPariclesDesert.Stop ();
				PreLoadedObjects.instance.depthPariclesEvergreen.Play ();
				PreLoadedObjects.instance.depthPariclesMusic.Stop ();
			}
		}
		if (levelID == 10 || levelID == 11 || levelID == 12 || levelID == 13 || levelID == 14) {
			StartCoroutine (LoadLevelHugeTown ());
		}
		// loadedLevelID equals levelID at this point because it was assigned above.
		if (loadedLevelID == 15 || loadedLevelID == 16 || loadedLevelID == 17 || loadedLevelID == 18 || loadedLevelID == 19) {
			StartCoroutine(LoadLevelDesertTown());
		}
		if (isServer && NetworkSceneMaster.instance.isDedicatedServer) {NetworkSceneMaster.instance.DedServerGetALLPlayerStatsToLog();}
	}

	/// <summary>
	/// Returns this peer to the lobby, and on the server also broadcasts RpcUnLoadLevel2 so the
	/// clients do the same. Players are reset while loadedLevelID still holds the old id. Then the
	/// id is cleared, the lobby skybox is restored, the level objects are destroyed and the pads
	/// reappear after two seconds.
	/// </summary>
	public void UnloadLevel () {
		if (loadedLevelID == 0) {
			return;
		}
		EndRound.instance.isRoundEnding = false;
		mainStageTrans.eulerAngles = Vector3.zero;
		if (isServer) {
			LogToTextFile.instance.WriteToServerLogIfDed ("Unloading level");
			CallRpcUnLoadLevel2 ();
		}

		// Mirrors Start: clouds and desert particles return only at quality level 1 and above.
		if (QualitySettings.GetQualityLevel () >= 1) {
			cloudSystem.SetActive (true);
		}
		if (QualitySettings.GetQualityLevel () >= 1) {
			PreLoadedObjects.instance.depthPariclesDesert.Play ();
			PreLoadedObjects.instance.depthPariclesEvergreen.Stop ();
			PreLoadedObjects.instance.depthPariclesMusic.Stop ();
		}

		ResetPlayersAfterLevelUnload ();
		ResetVehicles ();
		loadedLevelID = 0;
		RenderSettings.skybox = PreLoadedObjects.instance.skyboxLobby;
		RenderSettings.fog = false;
		PreLoadedObjects.instance.sceneMainCam.clearFlags = CameraClearFlags.Skybox;
		if (NetworkSceneMaster.instance.isDedicatedServer == false) {
			Camera scopeCam = NetPlayerMaster.instance.PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponSniperScript.sniperScopeCamGM.GetComponent<Camera> ();
			scopeCam.clearFlags = CameraClearFlags.Skybox;
		}
		PlugInLevel[] plugInLevels = FindObjectsOfType<PlugInLevel> ();
		foreach (PlugInLevel plugInLevel in plugInLevels) {
			if (NetworkSceneMaster.instance.isDedicatedServer) {LogToTextFile.instance.WriteToServerRPCDebugLogIfDed ("Destroy Called In - lobbyPIL UnloadLevel");}
			// Destroys the object that each PlugInLevel names for removal, which is not
			// necessarily the object the component sits on.
			Destroy (plugInLevel.gmToDeleteOnUndload);
		}
		// The pads are shown again two seconds later rather than at once.
		Invoke ("UnHideLevelLoadingTriggers", 2.0f);
		if (NetworkSceneMaster.instance.isDedicatedServer == false) {
			NetPlayerMaster.instance.PIPScript.gartetiaPlayerInventoryScript.SetAmmoToZero ();
			NetPlayerMaster.instance.PIPScript.gartetiaPlayerInventoryScript.SelectItem (0);
			NetPlayerMaster.instance.PIPScript.gartetiaPlayerCamScript.SetCamToPlayerPrefsForLocalPlayer ();
		}
		lobbyCenterTeleporterLid.SetActive (true);
		CanvasHUD.instance.UpdateGameMode_TurnOffHUDS ();
		if (isServer && NetworkSceneMaster.instance.isDedicatedServer) {NetworkSceneMaster.instance.DedServerGetALLPlayerStatsToLog();}

		PreLoadedObjects.instance.ResetBloodSphereArray ();
		PreLoadedObjects.instance.ResetDesertHitArray ();
		if (NetPlayerMaster.instance != null) {
			NetPlayerMaster.instance.PIPScript.gartetiaPlayerCamScript.SetCamToPlayerPrefsForLocalPlayer ();
			NetPlayerMaster.instance.PIPScript.gartetiaPlayerMoveScript.enabled = true;
			NetPlayerMaster.instance.CustCharacterSync();
		}
		foreach (ItemBox box in PreLoadedObjects.instance.itemBoxSmallArray) {
			if (box.gameObject.activeSelf) {
				box.OpenBox (0, 0);
			}
		}
	}
		
	/// <summary>
	/// Ejects the occupant of seat 1 from each jeep and biplane, then deactivates the vehicle; only
	/// seat 1 is checked.
	/// </summary>
	void ResetVehicles () {
		foreach (GartetiaVehicleJeep gartetiaVehicle in PreLoadedObjects.instance.vehicleJeepArray) {
			if (gartetiaVehicle.seat1_PIPscript != null) {
				gartetiaVehicle.EnterExit (gartetiaVehicle.seat1_PIPscript, gartetiaVehicle.seat1_PIPscript.gartetiaPlayerVehiclesScript.seatID, false);
			}
			gartetiaVehicle.gameObject.SetActive (false);
		}
		foreach (GartetiaVehicleBiPlane gartetiaVehicle in PreLoadedObjects.instance.vehicleBiplaneArray) {
			if (gartetiaVehicle.seat1_PIPscript != null) {
				gartetiaVehicle.EnterExit (gartetiaVehicle.seat1_PIPscript, gartetiaVehicle.seat1_PIPscript.gartetiaPlayerVehiclesScript.seatID, false);
			}
			gartetiaVehicle.gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// Clears the per-level state of every plugged-in player script: score, ammo, parent, team,
	/// badge, flags and the recorded controller address.
	/// </summary>
	void ResetPlayersAfterLevelUnload () {
		foreach (playerPlugInScript pip in PreLoadedObjects.instance.playerGARTETIA_PIPScripts) {
			pip.gartetiaPlayerScoreScript.ResetScore ();
			pip.gartetiaPlayerInventoryScript.SetAmmoToZero ();
			pip.trans.parent = null;
			pip.isInLobby = true;
			pip.team = 0;
			pip.SetTeamBadge (false);
			pip.gartetiaPlayerScoreScript.OverHeadScoreCanvas.SetActive (false);
			pip.gartetiaPlayerInventoryScript.goldRushBag.SetActive (false);
			if (pip.gartetiaPlayerScoreScript.isCaryingFlag) {
				pip.gartetiaPlayerScoreScript.isCaryingFlag = false;
				pip.gartetiaPlayerScoreScript.flagTeam1GM.SetActive (false);
				pip.gartetiaPlayerScoreScript.flagTeam2GM.SetActive (false);
			}
			pip.ipOfControllingPlayer = string.Empty;
			// Only active bots are unplugged; inactive ones keep their state.
			if (pip.isBot && pip.gameObject.activeSelf) {
				pip.ResetAndUnplugPlayer ();
			}
			// For the local player, the camera is reset and a suicide command is sent through the
			// controlling player's health script.
			if (pip.isLocalPlayer) {
				pip.gartetiaPlayerCamScript.SetCamToPlayerPrefsForLocalPlayer ();
				pip.playerWhoIsControllingMeMasterScript.npHealthScript.CallCmdSuicide ();
			}
		}
		if (isServer) {
		}
	}
	/// <summary>
	/// Called by name two seconds after UnloadLevel. It resets the local player's camera once more
	/// and re-enables every level pad that LoadLevel hid.
	/// </summary>
	void UnHideLevelLoadingTriggers () {
		foreach (playerPlugInScript pip in PreLoadedObjects.instance.playerGARTETIA_PIPScripts) {
			if (pip.isLocalPlayer) {
				
				pip.gartetiaPlayerCamScript.SetCamToPlayerPrefsForLocalPlayer ();
			}
		}
		foreach (GameObject levelPad in levelPads) {
			levelPad.SetActive (true);
		}
	}

	public Vector3 RayCastForLobbySpawnPos () {
		if (PlugInLevel.instance != null) {
			// With a level loaded, returns a point within 5 units of the origin on x and z at
			// height 1, with no collision check. For example, a sphere sample of (0.4, -0.9, 0.2)
			// becomes (2, 1, 1).
			Vector3 targetPosRand = Random.insideUnitSphere * 5;
			targetPosRand.y = 1.0f;
			return (targetPosRand);
		}
		MeshRenderer meshRend = spawnBoundsLobbyPadMeshRend;
		// Makes up to 100 random tries over the pad's bounds. Each try casts a ray down from the
		// top of the bounds, for the full bounds height, against the blood-splat mask while
		// ignoring triggers.
		for (int i=0; i<100; i++) {
			RaycastHit hit;
			float height = Mathf.Abs (meshRend.bounds.max.y - meshRend.bounds.min.y);
			float xMax = meshRend.bounds.max.x;
			float xMin = meshRend.bounds.min.x;
			float yMax = meshRend.bounds.max.y;
			float zMax = meshRend.bounds.max.z;
			float zMin = meshRend.bounds.min.z;
			Vector3 targetPos = new Vector3 (Random.Range (xMin, xMax), yMax, Random.Range (zMin, zMax));
			// -transform.up is this object's down, which equals world down only while the lobby
			// object isn't tilted.
			if (Physics.Raycast (targetPos, -transform.up, out hit, height, PreLoadedObjects.instance.maskBloodSplat, QueryTriggerInteraction.Ignore)) {
				// A hit counts only if a 1×1×1 box centred one unit above it overlaps nothing; the
				// point returned is that box centre.
				if (Physics.CheckBox (hit.point + new Vector3 (0.0f, 1.0f, 0.0f), new Vector3 (0.5f, 0.5f, 0.5f), Quaternion.Euler (Vector3.zero)) == false) {
					return (hit.point + new Vector3 (0.0f, 1.0f, 0.0f));
				}
			}
		}
		// After 100 failed tries the caller gets the world origin.
		DebugConsole.Log ("didn't find a lobby spawn");
		return (Vector3.zero);
	}

	[ClientRpc]
	void RpcFlipLobbyStage () {
		// The host already started the flip in CallFlipStage.
		if (isServer) {
			return;
		}
		StartCoroutine (FlipStage ());
	}

	void UNetVersion () {}

	/// <summary>
	/// Server side of CmdLoadLevel. It reads the packed id written by CallCmdLoadLevel and casts it
	/// back, so -1 sent as 4294967295 arrives as -1.
	/// </summary>
	protected static void InvokeCmdCmdLoadLevel(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdLoadLevel called on client.");
			return;
		}
		((LobbyPIL)obj).CmdLoadLevel((int)reader.ReadPackedUInt32());
	}

	protected static void InvokeCmdCmdUnLoadLevel(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("Command CmdUnLoadLevel called on client.");
			return;
		}
		((LobbyPIL)obj).CmdUnLoadLevel();
	}

	/// <summary>
	/// Client entry point for CmdLoadLevel, which calls the command directly on the host. Otherwise
	/// it writes the two header shorts, this command's registered hash, the object's netId so the
	/// server finds this instance, and then the id, and sends on channel 0.
	/// </summary>
	public void CallCmdLoadLevel(int _id)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("Command function CmdLoadLevel called on server.");
			return;
		}
		if (isServer)
		{
			CmdLoadLevel(_id);
			return;
		}
		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write((short)5);
		networkWriter.WritePackedUInt32((uint)LobbyPIL.kCmdCmdLoadLevel);
		networkWriter.Write(this.GetComponent<NetworkIdentity>().netId);
		networkWriter.WritePackedUInt32((uint)_id);
		this.SendCommandInternal(networkWriter, 0, "CmdLoadLevel");
	}

	/// <summary>
	/// Same steps as CallCmdLoadLevel, with nothing written after the netId.
	/// </summary>
	public void CallCmdUnLoadLevel()
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("Command function CmdUnLoadLevel called on server.");
			return;
		}
		if (isServer)
		{
			CmdUnLoadLevel();
			return;
		}
		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write((short)5);
		networkWriter.WritePackedUInt32((uint)LobbyPIL.kCmdCmdUnLoadLevel);
		networkWriter.Write(this.GetComponent<NetworkIdentity>().netId);
		this.SendCommandInternal(networkWriter, 0, "CmdUnLoadLevel");
	}

	/// <summary>
	/// Runs on clients and reads the id in the order CallRpcLoadLevel wrote it.
	/// </summary>
	protected static void InvokeRpcRpcLoadLevel(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcLoadLevel called on server.");
			return;
		}
		((LobbyPIL)obj).RpcLoadLevel((int)reader.ReadPackedUInt32());
	}

	protected static void InvokeRpcRpcUnLoadLevel2(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcUnLoadLevel2 called on server.");
			return;
		}
		((LobbyPIL)obj).RpcUnLoadLevel2();
	}

	protected static void InvokeRpcRpcFlipLobbyStage(NetworkBehaviour obj, NetworkReader reader)
	{
		if (!NetworkClient.active)
		{
			Debug.LogError("RPC RpcFlipLobbyStage called on server.");
			return;
		}
		((LobbyPIL)obj).RpcFlipLobbyStage();
	}

	/// <summary>
	/// Server side of RpcLoadLevel. It uses the same layout as the command writer, but with 2 as
	/// the second header short and the RPC's hash, and it reaches every client of this object, the
	/// host included.
	/// </summary>
	public void CallRpcLoadLevel(int _id)
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("RPC Function RpcLoadLevel called on client.");
			return;
		}
		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write((short)2);
		networkWriter.WritePackedUInt32((uint)LobbyPIL.kRpcRpcLoadLevel);
		networkWriter.Write(this.GetComponent<NetworkIdentity>().netId);
		networkWriter.WritePackedUInt32((uint)_id);
		this.SendRPCInternal(networkWriter, 0, "RpcLoadLevel");
	}

	public void CallRpcUnLoadLevel2()
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("RPC Function RpcUnLoadLevel2 called on client.");
			return;
		}
		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write((short)2);
		networkWriter.WritePackedUInt32((uint)LobbyPIL.kRpcRpcUnLoadLevel2);
		networkWriter.Write(this.GetComponent<NetworkIdentity>().netId);
		this.SendRPCInternal(networkWriter, 0, "RpcUnLoadLevel2");
	}

	public void CallRpcFlipLobbyStage()
	{
		if (!NetworkServer.active)
		{
			Debug.LogError("RPC Function RpcFlipLobbyStage called on client.");
			return;
		}
		NetworkWriter networkWriter = new NetworkWriter();
		networkWriter.Write((short)0);
		networkWriter.Write((short)2);
		networkWriter.WritePackedUInt32((uint)LobbyPIL.kRpcRpcFlipLobbyStage);
		networkWriter.Write(this.GetComponent<NetworkIdentity>().netId);
		this.SendRPCInternal(networkWriter, 0, "RpcFlipLobbyStage");
	}

	/// <summary>
	/// Registers each command and RPC hash with its invoker, so incoming messages reach the right
	/// static method; sender and receiver must use the same hash.
	/// </summary>
	static LobbyPIL()
	{
		LobbyPIL.kCmdCmdLoadLevel = 908035201;
		NetworkBehaviour.RegisterCommandDelegate(typeof(LobbyPIL), LobbyPIL.kCmdCmdLoadLevel, new NetworkBehaviour.CmdDelegate(LobbyPIL.InvokeCmdCmdLoadLevel));
		LobbyPIL.kCmdCmdUnLoadLevel = 335506728;
		NetworkBehaviour.RegisterCommandDelegate(typeof(LobbyPIL), LobbyPIL.kCmdCmdUnLoadLevel, new NetworkBehaviour.CmdDelegate(LobbyPIL.InvokeCmdCmdUnLoadLevel));
		LobbyPIL.kRpcRpcLoadLevel = -684895893;
		NetworkBehaviour.RegisterRpcDelegate(typeof(LobbyPIL), LobbyPIL.kRpcRpcLoadLevel, new NetworkBehaviour.CmdDelegate(LobbyPIL.InvokeRpcRpcLoadLevel));
		LobbyPIL.kRpcRpcUnLoadLevel2 = 1894206176;
		NetworkBehaviour.RegisterRpcDelegate(typeof(LobbyPIL), LobbyPIL.kRpcRpcUnLoadLevel2, new NetworkBehaviour.CmdDelegate(LobbyPIL.InvokeRpcRpcUnLoadLevel2));
		LobbyPIL.kRpcRpcFlipLobbyStage = -688484856;
		NetworkBehaviour.RegisterRpcDelegate(typeof(LobbyPIL), LobbyPIL.kRpcRpcFlipLobbyStage, new NetworkBehaviour.CmdDelegate(LobbyPIL.InvokeRpcRpcFlipLobbyStage));
		// Registers the behaviour name with NetworkCRC so peers can compare their networked
		// scripts.
		NetworkCRC.RegisterBehaviour("LobbyPIL", 1);
	}

	private static int kCmdCmdLoadLevel;

	private static int kCmdCmdUnLoadLevel;

	private static int kRpcRpcLoadLevel;

	private static int kRpcRpcUnLoadLevel2;

	private static int kRpcRpcFlipLobbyStage;

	/// <summary>
	/// Matches the NetworkSettings attribute on the class.
	/// </summary>
	public override int GetNetworkChannel()
	{
		return 1;
	}

	public override float GetNetworkSendInterval()
	{
		return 0.2f;
	}

	/// <summary>
	/// No state is serialized, so returning false marks nothing as changed, and OnDeserialize reads
	/// nothing in turn.
	/// </summary>
	public override bool OnSerialize(NetworkWriter writer, bool forceAll)
	{
		return false;
	}

	public override void OnDeserialize(NetworkReader reader, bool initialState)
	{
	}
}
