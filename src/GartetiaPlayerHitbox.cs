/*
 * Body-part collider for a player. Only the head reacts, turning hard impacts into fall damage for
 * a local, headless and living player. The impact score is relative speed times impulse divided by
 * 15. At scale 1, speed 10 and impulse 50 give 33.3, above the minimum of 26, so damage is
 * round(500/180) = 3, sent tripled as 9.
 */
using UnityEngine;
using UnityEngine.Networking;
public class GartetiaPlayerHitbox : MonoBehaviour {
	public playerPlugInScript pipScript;
	public int hitBoxArrayID;
	public float DamageMultiplier = 1;
	public bool isHead;
	public bool isTorsoUp;
	public bool isTorsoLow;
	public bool isLegUpL;
	public bool isLegLowL;
	public bool isFootL;
	public bool isLegUpR;
	public bool isLegLowR;
	public bool isFootR;
	public bool isArmUpL;
	public bool isArmLowL;
	public bool isHandL;
	public bool isArmUpR;
	public bool isArmLowR;
	public bool isHandR;
	public bool isM4;
	public bool isM42Left;
	public bool isAK;
	public bool isAK2Left;
	public bool isSniper;
	public bool isBazooka;
	public bool isBeltGrenade;
	void Start () {
		if (pipScript == null) {
			Debug.LogError ("GartetiaHitBoxPIPScript is null");
		}
	}
	void OnCollisionEnter (Collision _col) {
		if (!isHead) {
			return;
		}
		if (!pipScript.isLocalPlayer) { 
			return;
		}
		if (!pipScript.gartetiaPlayerHealthScript.isHeadless) {
			return;
		}
		if (pipScript.gartetiaPlayerHealthScript.isDead) {
			return;
		}
		float minimumImpulseReq = 26;
		float divider = 180;
		if (pipScript.scale > 1.1F) {
			// Bigger players need much harder hits. At scale 1.5 the minimum becomes 22×30 = 660
			// and the divider 177×6 = 1062.
			minimumImpulseReq = 22 * Mathf.Clamp (pipScript.scale * 20, 1, 99999);
			divider = 177 * Mathf.Clamp (pipScript.scale * 4, 1, 99999);
		}
		if (_col.relativeVelocity.magnitude * _col.impulse.magnitude / 15 > minimumImpulseReq) {
			if (!pipScript.gartetiaPlayerHealthScript.isDead) {
				int _damage = Mathf.RoundToInt (_col.relativeVelocity.magnitude * _col.impulse.magnitude / divider);
				pipScript.playerWhoIsControllingMeMasterScript.npHealthScript.CallCmdFallDamage (_damage*3);
			}
		}
	}
}
