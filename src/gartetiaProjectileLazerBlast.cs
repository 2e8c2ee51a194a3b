/*
 * A projectile flies straight ahead and turns itself off on its first collision. In the server-bot
 * form, hitting a Player passes that player's array index to BotDamagePlayer.
 */
using UnityEngine;

public class gartetiaProjectileLazerBlast : MonoBehaviour {
	public bool isServerBot;
  public NetPlayerMaster npMasterScriptOfPlayer;

	public BotsNetMast nsmBotsScript;
	public bool isDummy = true;
	void Start () {
	}
	
	void Update() {
		// Scaled by frame time, so it moves 15 units per second at any frame rate.
		transform.position += transform.forward * 15f * Time.deltaTime;
	}
	
	void OnCollisionEnter (Collision _col) {
		if (isServerBot) {
			if (_col.collider.CompareTag ("Player")) {
                int containingIndex = _col.collider.GetComponent<playerPlugInScript>().playerArrayID;
                // The player's index comes from its playerPlugInScript; the other arguments are
                // fixed.
                nsmBotsScript.BotDamagePlayer(containingIndex, -1, 100, 0, -1);
            }
			gameObject.SetActive(false);
		} else {
			if (isDummy) {
				gameObject.SetActive(false);
			}
			if (!isDummy) {
				if (_col.collider.CompareTag ("Player")) {
				}
				gameObject.SetActive(false);
			}
		}
	}
}
