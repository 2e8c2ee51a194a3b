/*
 * A pooled world pickup that starts inactive. Use activates it, places and throws it, stores its
 * ammo and an optional hat, makes it pickable after 1.5 seconds and schedules Off. Off hides any
 * hat and deactivates it so it can be reused. On first activation, Start makes each of its
 * colliders ignore the right upper arm, lower arm and hand hitboxes of every preloaded player.
 */
using UnityEngine;

public class GartetiaDropItem : MonoBehaviour {
    public bool isCoin;
    public bool isGrenade;
    public bool isSniper;
    public bool isBazooka;
    public bool isM4;
    public bool isAK;
    public bool isFlagT1;
    public bool isFlagT2;
    public bool isFlagBaseT1;
    public bool isFlagBaseT2;

    public bool isHat_USHelmet;
    public bool isHat_AviatorMask;
    public bool isHat_SupHat;
    public bool isHat_HockyMask;
    public bool isHat_Football;
    public bool isHat_Cowboy;
    public bool isHat_usCel;

    public int hatID;
    public int ammo;
    public int ammoInClip;
    public bool isReadyToPickup = false;
    public Rigidbody rb;

    public Collider[] colArray;
    public GameObject hatGM_us;
    public GameObject hatGM_aviator;
    public GameObject hatGM_Sup;
    public GameObject hatGM_football;
    public GameObject hatGM_Hocky;
    public GameObject hatGM_Cowboy;
    public GameObject hatGM_usCel;
    public int arrayID = -1;

    void Awake() {
        // The Rigidbody is cached before the object is deactivated, because Use sets its
        // velocities.
        rb = GetComponent<Rigidbody>();
        gameObject.SetActive (false);
    }
    void Start() {
        // Unity runs Start on the first activation, so these collision exclusions are set up at
        // the first Use.
        foreach (Collider col in colArray) {
            foreach (playerPlugInScript PIPScript in PreLoadedObjects.instance.playerGARTETIA_PIPScripts) {
                Physics.IgnoreCollision (PIPScript.gartetiaPlayerHealthScript.gartetiaHitboxArmTopR, col);
                Physics.IgnoreCollision (PIPScript.gartetiaPlayerHealthScript.gartetiaHitboxArmBottomR, col);
                Physics.IgnoreCollision (PIPScript.gartetiaPlayerHealthScript.gartetiaHitboxHandR, col);
            }
        }
    }
    public void Use(Vector3 pos, Vector3 eularAnglesNonLocal, Vector3 vel, int velAngularSeed, int _ammo, int _ammoInClip, float secondsUntilDisabled, int _hatID) {
        // Clearing pending timers stops an Off or pickup timer left from an earlier use from
        // acting on this reuse.
        CancelInvoke ();
        ammo = _ammo;
        ammoInClip = _ammoInClip;
        gameObject.SetActive (true);
        transform.position = pos;
        transform.eulerAngles = eularAnglesNonLocal;
        isReadyToPickup = false;
        rb.velocity = vel;
        // The angular velocity is set to the same vector as the linear velocity.
        rb.angularVelocity = vel;
        // A hat ID of 0 leaves the current hat as it is. Off always resets it to 0 before the item
        // returns to the pool.
        if (_hatID != 0) {
            SetHat (_hatID);
        }
        // Picking up is blocked for the first 1.5 seconds after the throw.
        Invoke ("SetIsReadyToPickupToTrue", 1.5f);
        Invoke ("Off", secondsUntilDisabled);
    }
    void SetIsReadyToPickupToTrue() {
        isReadyToPickup = true;
    }
    public void Off() {
        // Cancels a pending pickup timer so a disabled item can't become pickable. Hats are
        // cleared only when one is set.
        CancelInvoke ();
        if (hatID != 0) {
            SetHat (0);
        }
        gameObject.SetActive (false);
    }
    /// <summary>
    /// All seven hats are hidden and their flags cleared first, then IDs 1–7 each show one hat and
    /// set its flag. ID 0 or any other value leaves every hat hidden.
    /// </summary>
    void SetHat(int _hatID) {
        hatID = _hatID;
        hatGM_us.SetActive (false);
        hatGM_aviator.SetActive (false);
        hatGM_football.SetActive (false);
        hatGM_Hocky.SetActive (false);
        hatGM_Cowboy.SetActive (false);
        hatGM_Sup.SetActive (false);
        hatGM_usCel.SetActive (false);
        isHat_USHelmet = isHat_AviatorMask = isHat_SupHat = isHat_HockyMask = isHat_Football = isHat_Cowboy = isHat_usCel = false;
        if (hatID == 1) {
            isHat_USHelmet = true;
            hatGM_us.SetActive (true);
        }
        if (hatID == 2) {
            isHat_AviatorMask = true;
            hatGM_aviator.SetActive (true);
        }
        if (hatID == 3) {
            isHat_Football = true;
            hatGM_football.SetActive (true);
        }
        if (hatID == 4) {
            isHat_SupHat = true;
            hatGM_Sup.SetActive (true);
        }
        if (hatID == 5) {
            isHat_usCel = true;
            hatGM_usCel.SetActive (true);
        }
        if (hatID == 6) {
            isHat_HockyMask = true;
            hatGM_Hocky.SetActive (true);
        }
        if (hatID == 7) {
            isHat_Cowboy = true;
            hatGM_Cowboy.SetActive (true);
        }
    }
}
