using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;

public class playerPlugInScript : MonoBehaviour {


    //------------------------------------------------------------------
    // The Meat and Bones of this script.

    // Use for Dedicated Managers.
    public bool isLobbyBot;
    public int team;
    public bool isSup;

    // Player Index Number for array. This might also be player's object network ID. This is also called "orderInPool" on other scripts.
    public int playerArrayID; 

    // This is if player is Local Player, for Checking them agains the network ID when Bullets steps through RCP to make even ID's.
    public bool isLocalPlayer;
    public bool isPlayerDropped;

    // Text.
    public Transform playerNamePlateTrans;
    public Text playerNameText;
    public bool isNamePlateCentered;

    // Team Badge
    public Transform sameTeamBadge;

    // Network Stats.
    public int ping;
    public int fps;

    // This Specific PIP SCript is the NetPlayerMaster script component attatched to a player object on the top most object within modelPackUser/player.
    public NetPlayerMaster playerWhoIsControllingMeMasterScript;

    // Regular Player Objects & Deep Access to parts of the player not controlled over the network.
    public GameObject player;
    public Transform trans;
    public Rigidbody rb;
    public Transform camTrans;
    public gartetiaPlayerMove gartetiaPlayerMoveScript;
    public gartetiaPlayerAnimations gartetiaPlayerAnimScript;

    public gartetiaPlayerHealth gartetiaPlayerHealthScript;

    public gartetiaPlayerInventory gartetiaPlayerInventoryScript;
    public gartetiaPlayerAttack gartetiaPlayerAttackScript;
    public GartetiaPlayerMelee gartetiaPlayerMeleeScript;
    public GartetiaPlayerWeapon gartetiaWeaponScript;
    public GartetiaPlayerWeaponRecoil gartetiaWeaponRecoilScript;
    public GartetiaPlayerWeaponGrenades gartetiaWeaponGrenadesScript;

    public GartetiaPlayerMeshes gartetiaPlayerMeshesScript;
    public GartetiaCam gartetiaPlayerCamScript;
    public GartetiaPlayerChatBubble gartetiaPlayerChatBubbleScript;
    public GartetiaPlayerScore gartetiaPlayerScoreScript;
    public GartetiaPlayerPushedByRocket gartetiaPlayerPushedByRocketScript;
    public GartetiaPlayerPhysicsCal gartetiaPlayerPhysicsCalScript;
    public GartetiaPlayerAudio gartetiaPlayerAudioScript;

    public GartetiaPlayerVehicles gartetiaPlayerVehiclesScript;

    public GartetiaPlayerScale gartetiaPlayerScaleScript;

    public GartetiaPlayerParachute gartetiaPlayerParachuteScript;

    // Bot
    public bool isBot = true;
    public GartetiaPlayerBot gartetiaBotScript;

    public GartetiaPlayerMenu gartetiaPlayerMenuScript;

    // Dynamically changes through shrink shoot or big shoot 
    public float scale = 1;

    // Name of last player to shot & hits local hitbox to cross check if name is differnt so as not to ckeck health etc...
    // This should prevent over spamming of of gun hits through RPC
    string nameOfLastDamager = string.Empty;

    // This is used to find if player is host, so he acn arbitrate the master arbritation and stop looping RCP's.
    public string ipOfControllingPlayer = string.Empty;



    public string playerName = "Player Name";

    // This tells us if the player is in the lobby or not. There is a list on the master that has the order of all the players in the lobby.
    public bool isInLobby = true;

    void Update () {

        if (PreLoadedObjects.instance == null) return;

        if(playerNamePlateTrans.gameObject.activeSelf){
    		playerNamePlateTrans.LookAt(PreLoadedObjects.instance.sceneMainCam.transform.position);
    		playerNamePlateTrans.position = gartetiaPlayerHealthScript.gartetiaHitboxHead.transform.position + trans.up * 0.57f * scale;
    	}

    	if (sameTeamBadge.gameObject.activeSelf) {

    		sameTeamBadge.LookAt(PreLoadedObjects.instance.sceneMainCam.transform.position);
     		sameTeamBadge.localScale = new Vector3(1,1,1)*Mathf.Clamp(Vector3.Distance(trans.position, PreLoadedObjects.instance.sceneMainCam.transform.position)/10, 0.8f, 2.5f);          
        }
    }

    public void UseBot (Vector3 _pos, Vector3 _rot, int _team, float _scale, string _name) {

        gameObject.SetActive(true);
        isBot = true;
        trans.position = _pos; // pos should not be sent unless this is a server.
        trans.eulerAngles = _rot;
        team = _team;
        trans.localScale = new Vector3 (_scale, _scale, _scale);
        scale = _scale;
        gartetiaPlayerScaleScript.targetScale = scale;
        playerName = _name;
        playerNameText.text = playerName;
    }


    public bool CanAcceptDamageFrom (string _nameOfDamager) {

        if (_nameOfDamager != nameOfLastDamager) {
            nameOfLastDamager = _nameOfDamager;
			Invoke ("ResetNameOfLastDamager", 0.3f);
            return true;
		} else {
			return false;
		}
	}

    void ResetNameOfLastDamager () {
        nameOfLastDamager = string.Empty;
    }

    public void ResetAndUnplugPlayer()
    {
        // Resets Player States & Animations & Components.
        if (gartetiaPlayerHealthScript.isDead) gartetiaPlayerHealthScript.PlayerRespawn(); // Accounts for player Death.

        gartetiaPlayerMoveScript.Stack_SubtractTopPlayer();
        gartetiaPlayerMoveScript.Stack_SubtractBottomPlayer();
        gartetiaPlayerMoveScript.enabled = true; 

        if (gartetiaPlayerHealthScript.isHeadless) gartetiaPlayerHealthScript.HeadOn(null); // Accounts for Headless Death.

        if (NetworkSceneMaster.instance != null && NetworkSceneMaster.instance.isServer) { // Accounts for Flags.

            if(gartetiaPlayerScoreScript.isCaryingFlag){
                if(team == 1) NetworkPIL.instance.CallRpcReturnFlagTeam2 ();
                if(team == 2) NetworkPIL.instance.CallRpcReturnFlagTeam1 ();
            }

            //GoldRush - Step 5
            if (gartetiaPlayerInventoryScript.numOfGold > 0) {
                NetworkPIL.instance.CallRpcDropGoldForDissconnectingPlayer (playerArrayID, gartetiaPlayerInventoryScript.numOfGold);
            }

        }

        if(gartetiaPlayerVehiclesScript.isInVehicle) gartetiaPlayerVehiclesScript.PlayerExitVehicle (); // Player gets off Vehilce if on.


        isBot = true;
        scale = 1;
        trans.localScale = new Vector3 (1, 1, 1);
        gameObject.SetActive(false);

        gartetiaPlayerScoreScript.isCaryingFlag = false;
        isSup = false;

        trans.parent = null;
    }

    public void SetTeamBadge (bool _on) {

        if (!gameObject.activeSelf || isLocalPlayer) return;

    	if (sameTeamBadge.gameObject.activeSelf) {
    		sameTeamBadge.gameObject.SetActive (false);
    	}

    	if (!_on) return;

        if(PlugInLevel.instance != null){

            if (PlugInLevel.instance.isTeamDM || PlugInLevel.instance.isCTF || PlugInLevel.instance.isCoOp || PlugInLevel.instance.isGoldRush) {
                if (NetPlayerMaster.instance != null) {
                    if (NetPlayerMaster.instance.PIPScript.team != 0) {
                        if (NetPlayerMaster.instance.PIPScript.team == team) {
                            sameTeamBadge.gameObject.SetActive (true);
                        } else {
                            sameTeamBadge.gameObject.SetActive (false);
                        }
                    } else {
                        sameTeamBadge.gameObject.SetActive (false);
                    }
                }
            } else {
                sameTeamBadge.gameObject.SetActive (false);
            }

        } else {
            sameTeamBadge.gameObject.SetActive (false);
        }
	}

}
