using UnityEngine;

public class PIL_TeleportPlayerFromLobby : MonoBehaviour {
    public Transform pointA;
    public Transform pointB;
    public Camera camToDisable;
    public Transform renderTexturePlane;

    // Update is called once per frame
    void Update () {
	
	}

    void OnTriggerEnter(Collider _col) {
        if (_col.CompareTag("Player"))
        {
            playerPlugInScript pp = _col.GetComponent<playerPlugInScript>();
            // Every machine moves the player on contact, so remote copies jump too before the
            // server update arrives.
            pp.trans.position = pointB.position;

            // Only the local player asks the server to join and turns off its own lobby trigger
            // and camera.
            if (pp.isLocalPlayer)
            {
                // send message to server to get me teleported too.
                NetPlayerMaster.instance.npToPIL.CmdPlayerLeaveLobbyAndJoinGame();

                gameObject.SetActive(false);
                camToDisable.enabled = false;
            }
        }
    }
}
