/*
 * Runs a pool of three physics grenades that the player throws one after another.
 * TryToThrowGrenade checks the throw state, the grenade count and the left-hand item, and cancels
 * any active reload. It then calls StartGrenadeThrow, which starts the animation and schedules
 * three steps with Invoke: PutGrenadeInHand at 0.2 s, ReleaseGrenade at 0.9 s and StopThrowAnim at
 * 1.5 s. ReleaseGrenade launches the pooled grenade, sets its fuse and moves the ID on in the
 * cycle 1→2→3→1. While any grenade is active, Update on the local controlling player sends rounded
 * positions, and other instances ease their grenades toward the grenadeNPosSV fields.
 */
using UnityEngine;

public class GartetiaPlayerWeaponGrenades : MonoBehaviour {

    //the actual grenade objects
    public GameObject grenade1GM, grenade2GM, grenade3GM;
    /// <summary>
    /// Target positions for remote copies. Nothing in this class writes them;
    /// RecieveAndLerpGrenadesPos only moves toward them.
    /// </summary>
    public Vector3 grenade1PosSV, grenade2PosSV, grenade3PosSV;

    public Transform grenadeInHandTrans;//the pos where the grenade is when the player tries to throw it - before it is actually positioned in the hand and thrown
    public GameObject GrenadeInHandDummy;//the grenade that represents the grenade when it is in the players hand - before it is actually thrown
    public bool isThrowingGrenade = false;

    //Grenades on the belt mockup
    public GameObject BeltGrenade1, BeltGrenade2, BeltGrenade3;

    //singleplayer
    public playerPlugInScript PIPScript;

    //netUpdate vars
    private float currentPosToLastPosTresh = 0.2f;
    /// <summary>
    /// Used as lerpSpeed * Time.deltaTime, so at 60 fps each frame covers about 0.23 of the
    /// remaining gap.
    /// </summary>
    private float lerpSpeed = 14;
    /// <summary>
    /// Unrounded position at the last send for each grenade. A new send happens only once the
    /// grenade has moved more than currentPosToLastPosTresh (0.2 units) from it.
    /// </summary>
    private Vector3 lastGrenade1SendPos = Vector3.zero;
    private Vector3 lastGrenade2SendPos = Vector3.zero;
    private Vector3 lastGrenade3SendPos = Vector3.zero;

    //grenade vars
    private int grenadeIDtoThrowNext = 1;
    private int grenadeIDtoExplodeNext = 1;
    /// <summary>
    /// Seconds from release to explosion, so a grenade explodes 0.9 + 3 = 3.9 s after its throw
    /// starts.
    /// </summary>
    private float fuseTime = 3;
    private float explotionRadius = 5.4f;

    void Awake()
    {
        // Detaching the grenades from the player lets them fly in world space without following
        // the player's movement or transform.
        grenade1GM.transform.parent = null;
        grenade2GM.transform.parent = null;
        grenade3GM.transform.parent = null;

        //Ignore collisions between grenades and hitboxes
        Physics.IgnoreCollision(grenade1GM.GetComponent<Collider>(), PIPScript.gartetiaPlayerHealthScript.gartetiaHitboxArmBottomR);
        // Each of the three pooled grenades needs its own set of three exclusions. Adding a
        // grenade or a hitbox means adding calls here.
        Physics.IgnoreCollision(grenade1GM.GetComponent<Collider>(), PIPScript.gartetiaPlayerHealthScript.gartetiaHitboxHandR);
        Physics.IgnoreCollision(grenade1GM.GetComponent<Collider>(), PIPScript.gartetiaPlayerHealthScript.gartetiaHitboxArmTopR);

        Physics.IgnoreCollision(grenade2GM.GetComponent<Collider>(), PIPScript.gartetiaPlayerHealthScript.gartetiaHitboxArmBottomR);
        Physics.IgnoreCollision(grenade2GM.GetComponent<Collider>(), PIPScript.gartetiaPlayerHealthScript.gartetiaHitboxHandR);
        Physics.IgnoreCollision(grenade2GM.GetComponent<Collider>(), PIPScript.gartetiaPlayerHealthScript.gartetiaHitboxArmTopR);

        Physics.IgnoreCollision(grenade3GM.GetComponent<Collider>(), PIPScript.gartetiaPlayerHealthScript.gartetiaHitboxArmBottomR);
        Physics.IgnoreCollision(grenade3GM.GetComponent<Collider>(), PIPScript.gartetiaPlayerHealthScript.gartetiaHitboxHandR);
        Physics.IgnoreCollision(grenade3GM.GetComponent<Collider>(), PIPScript.gartetiaPlayerHealthScript.gartetiaHitboxArmTopR);

        // Everything starts hidden. ReleaseGrenade activating a grenade is what marks it as in
        // flight, and Update reads that through activeSelf.
        grenade1GM.SetActive(false);
        grenade2GM.SetActive(false);
        grenade3GM.SetActive(false);

        BeltGrenade1.SetActive(false);
        BeltGrenade2.SetActive(false);
        BeltGrenade3.SetActive(false);

        GrenadeInHandDummy.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        //make hand-follow-pos while throwing a grenade
        if (isThrowingGrenade == true)
        {
            // RecoilLevel in the recoil script also lerps this same transform every frame, so the
            // two pulls combine. StopThrowAnim zeroes its local pose when the throw ends.
            PIPScript.gartetiaWeaponRecoilScript.RecoilLerpRecoverTrans.position = Vector3.Lerp(PIPScript.gartetiaWeaponRecoilScript.RecoilLerpRecoverTrans.position, PIPScript.gartetiaPlayerHealthScript.gartetiaHitboxHandL.transform.position, 10 * Time.deltaTime);
            PIPScript.gartetiaWeaponRecoilScript.RecoilLerpRecoverTrans.rotation = Quaternion.Lerp(PIPScript.gartetiaWeaponRecoilScript.RecoilLerpRecoverTrans.rotation, PIPScript.gartetiaPlayerHealthScript.gartetiaHitboxHandL.transform.rotation, 5 * Time.deltaTime);
        }

        //NetUpdate
        if (PIPScript.playerWhoIsControllingMeMasterScript != null)
        {
            // If there is no controlling player, neither branch runs and grenade positions are not
            // synced.
            if (PIPScript.playerWhoIsControllingMeMasterScript.isLocalPlayer == true)
            {
                if (grenade1GM.activeSelf == true || grenade2GM.activeSelf == true || grenade3GM.activeSelf == true)
                {
                    SendGrenadesPos();
                }
            }
            else
            {
                if (grenade1GM.activeSelf == true || grenade2GM.activeSelf == true || grenade3GM.activeSelf == true)
                {
                    RecieveAndLerpGrenadesPos();
                }
            }
        }
    }


    //try to throw the next grenade
    public void TryToThrowGrenade()
    {
        // isThrowingGrenade stays true until StopThrowAnim at 1.5 s, which blocks a second throw.
        // This matters because the count only drops at 0.2 s.
        if (isThrowingGrenade == true || PIPScript.gartetiaPlayerInventoryScript.numOfGrenades <= 0)
        {
            return;
        }

        // A grenade is thrown only when the left-hand slot value is 0.
        if (PIPScript.gartetiaPlayerInventoryScript.selectedItem2Left != 0)
        {
            return;
        }

        //cancel reload if item reloading
        if (PIPScript.gartetiaPlayerInventoryScript.selectedItem == 1 && PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponM4Script.isReloading == true)
        {
            // Reloads are cancelled only for the weapon that selectedItem (1 to 4) says is held.
            PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponM4Script.CancelReload();
        }
        if (PIPScript.gartetiaPlayerInventoryScript.selectedItem == 2 && PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponAKScript.isReloading == true)
        {
            PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponAKScript.CancelReload();
        }
        if (PIPScript.gartetiaPlayerInventoryScript.selectedItem == 3 && PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponSniperScript.isReloading == true)
        {
            PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponSniperScript.CancelReload();
        }
        if (PIPScript.gartetiaPlayerInventoryScript.selectedItem == 4 && PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponBazookaScript.isReloading == true)
        {
            PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponBazookaScript.CancelReload();
        }
        if (PIPScript.gartetiaPlayerInventoryScript.selectedItem2Left == 7)//slam grenade
        {
        }
        if (PIPScript.gartetiaPlayerInventoryScript.selectedItem2Left == 8)//sticky grenade
        {
        }

        // Passes the rotating ID, so the next free pooled grenade is used.
        StartGrenadeThrow(grenadeIDtoThrowNext);
    }


    //do the actual grenade-throw-preperation
    public void StartGrenadeThrow(int _grenadeID)
    {
        //NetUpdate
        if (PIPScript.playerWhoIsControllingMeMasterScript != null && PIPScript.playerWhoIsControllingMeMasterScript.isLocalPlayer == true)
        {
            // Only the local controlling player sends the network command. Other instances run the
            // rest of this method without sending.
            PIPScript.playerWhoIsControllingMeMasterScript.npAttackScript.CallCmdThrowGrenade(_grenadeID);
        }

        //set other vars
        grenadeIDtoThrowNext = _grenadeID;
        isThrowingGrenade = true;
        PIPScript.gartetiaPlayerAnimScript.PlayAnim("GrenadeThrow", true);

        // The left-hand IK is kept while grabbing a ledge, but the right-hand IK is always
        // dropped. StopThrowAnim restores both to 1.
        if (PIPScript.gartetiaPlayerMoveScript.isGrabbingLedge == false)
        {
            PIPScript.gartetiaPlayerAnimScript.ikWeightLeftHand = 0f;
        }

        PIPScript.gartetiaPlayerAnimScript.ikWeightRightHand = 0f;

        // These are string-based Invokes, so the names must match the methods exactly. Order in
        // time: dummy shown at 0.2 s, release at 0.9 s, animation end at 1.5 s.
        Invoke("StopThrowAnim", 1.5f);
        Invoke("PutGrenadeInHand", 0.2f);
        Invoke("ReleaseGrenade", 0.9f);
    }


    //show and set the grenade that represents the grenade in the players hand before throwing
    private void PutGrenadeInHand()
    {
        GrenadeInHandDummy.SetActive(true);

        //update the grenade numOfGrenades count
        if (PIPScript.isLocalPlayer == true)
        {
            // Only the local player lowers the inventory count, so remote copies show the throw
            // without changing it.
            PIPScript.gartetiaPlayerInventoryScript.UpdateNumOfGrenades(PIPScript.gartetiaPlayerInventoryScript.numOfGrenades - 1);
        }
    }


    //releases and throws the next grenade when it declared it is time to release it in the throw anim or attack scipt
    private void ReleaseGrenade()
    {
        GrenadeInHandDummy.SetActive(false);

        // Falls back to grenade 1 if the ID is outside 1 to 3.
        GameObject tempGrenade = grenade1GM;

        if (grenadeIDtoThrowNext == 1)
        {
            tempGrenade = grenade1GM;
        }
        if (grenadeIDtoThrowNext == 2)
        {
            tempGrenade = grenade2GM;
        }
        if (grenadeIDtoThrowNext == 3)
        {
            tempGrenade = grenade3GM;
        }

        // The grenade's scale matches the player's scale, since it no longer inherits it from a
        // parent.
        tempGrenade.transform.localScale = new Vector3(PIPScript.scale, PIPScript.scale, PIPScript.scale);

        tempGrenade.SetActive(true);
        tempGrenade.transform.position = grenadeInHandTrans.position;
        tempGrenade.transform.rotation = grenadeInHandTrans.rotation;
        // The player's own velocity is added to the throw. Facing +z and standing still gives
        // (0,0,14); running at 5 along +z gives (0,0,19).
        tempGrenade.GetComponent<Rigidbody>().velocity = PIPScript.gartetiaPlayerAttackScript.WeaponHolder.transform.forward * 14f + PIPScript.rb.velocity;

        if (grenadeIDtoThrowNext == 1)
        {
            // Through TryToThrowGrenade, throws start at least 1.5 s apart. So grenade 1 is
            // released again at 5.4 s at the earliest, after it exploded at 3.9 s.
            Invoke("ExplodeGrenade1", fuseTime);
        }
        if (grenadeIDtoThrowNext == 2)
        {
            Invoke("ExplodeGrenade2", fuseTime);
        }
        if (grenadeIDtoThrowNext == 3)
        {
            Invoke("ExplodeGrenade3", fuseTime);
        }

        // Wraps 3 back to 1.
        grenadeIDtoThrowNext++;
        if (grenadeIDtoThrowNext == 4)
        {
            grenadeIDtoThrowNext = 1;
        }
    }

    private void ExplodeGrenade1()
    {
        // Damage type 5 is fixed for these grenades. Hiding the grenade afterwards also stops its
        // network syncing once all three are inactive.
        Explode(grenade1GM.transform.position, 1, PIPScript.scale, 5);
        grenade1GM.SetActive(false);
    }
    private void ExplodeGrenade2()
    {
        Explode(grenade2GM.transform.position, 2, PIPScript.scale, 5);
        grenade2GM.SetActive(false);
    }
    private void ExplodeGrenade3()
    {
        Explode(grenade3GM.transform.position, 3, PIPScript.scale, 5);
        grenade3GM.SetActive(false);
    }


    //the actual explosion --> logic and call the netupdate
    public void Explode(Vector3 _pos, int nadeID, float _scaleFactor, int _damageTypeID)
    {
        //NetUpdate
        if (PIPScript.playerWhoIsControllingMeMasterScript != null && PIPScript.playerWhoIsControllingMeMasterScript.isLocalPlayer == true)
        {
            // Only the local controlling player runs the attack script's explosion with the
            // position and damage type. Other instances just hide their grenade.
            PIPScript.gartetiaPlayerAttackScript.Explode(0, PIPScript.playerArrayID, _pos, 0, PIPScript.playerWhoIsControllingMeMasterScript.npAttackScript, _damageTypeID);
        }
    }


    //stop the throw anim, grenade anim and show in-hand-dummy-grenade
    private void StopThrowAnim()
    {
        // Restores both IK weights and clears isThrowingGrenade, which allows TryToThrowGrenade to
        // run again.
        PIPScript.gartetiaPlayerAnimScript.PlayAnim("GrenadeThrow", false);
        PIPScript.gartetiaPlayerAnimScript.ikWeightLeftHand = 1;
        PIPScript.gartetiaPlayerAnimScript.ikWeightRightHand = 1;

        isThrowingGrenade = false;

        //reset recoil transform
        PIPScript.gartetiaWeaponRecoilScript.RecoilLerpRecoverTrans.localPosition = Vector3.zero;
        // Zeroing the local pose undoes the pull toward the left hand that Update applied during
        // the throw.
        PIPScript.gartetiaWeaponRecoilScript.RecoilLerpRecoverTrans.localEulerAngles = Vector3.zero;
    }


    //equip and unequip grenades in hand
    public void Equip(bool _Equip)
    {
        // Only the in-hand dummy is toggled. The pooled grenades and belt mockups are not touched.
        if (_Equip == true)
        {
            GrenadeInHandDummy.SetActive(true);
        }
        else
        {
            GrenadeInHandDummy.SetActive(false);
        }
    }


    //send the pos of active grenades
    private void SendGrenadesPos()
    {
        // NetworkSceneMaster decides the send rate. On frames where it says no, nothing is sent
        // and the last-sent positions stay unchanged.
        if (NetworkSceneMaster.instance.IsReadyToSendNetUpdate() == true)
        {
            // The distance is checked for each grenade, active or not. A grenade sitting still
            // after it is hidden stops sending once it has been sent.
            if (Vector3.Distance(grenade1GM.transform.position, lastGrenade1SendPos) > currentPosToLastPosTresh)
            {
                Vector3 _newPos = grenade1GM.transform.position;
                // Rounds each axis to one decimal place (10^1 = 10). For example, 3.47 →
                // round(34.7) = 35 → 3.5.
                float precisionValueX = Mathf.Pow(10, 1);
                _newPos.x = Mathf.Round(_newPos.x * precisionValueX) / precisionValueX;
                _newPos.y = Mathf.Round(_newPos.y * precisionValueX) / precisionValueX;
                _newPos.z = Mathf.Round(_newPos.z * precisionValueX) / precisionValueX;

                PIPScript.playerWhoIsControllingMeMasterScript.npAttackScript.CallCmdSendGrenade1Pos(_newPos);
                // The unrounded position is stored, so the 0.2 threshold compares real movement
                // rather than rounded values.
                lastGrenade1SendPos = grenade1GM.transform.position;
            }

            if (Vector3.Distance(grenade2GM.transform.position, lastGrenade2SendPos) > currentPosToLastPosTresh)
            {
                Vector3 _newPos = grenade2GM.transform.position;
                float precisionValueX = Mathf.Pow(10, 1);
                _newPos.x = Mathf.Round(_newPos.x * precisionValueX) / precisionValueX;
                _newPos.y = Mathf.Round(_newPos.y * precisionValueX) / precisionValueX;
                _newPos.z = Mathf.Round(_newPos.z * precisionValueX) / precisionValueX;

                PIPScript.playerWhoIsControllingMeMasterScript.npAttackScript.CallCmdSendGrenade2Pos(_newPos);
                lastGrenade2SendPos = grenade2GM.transform.position;
            }

            if (Vector3.Distance(grenade3GM.transform.position, lastGrenade3SendPos) > currentPosToLastPosTresh)
            {
                Vector3 _newPos = grenade3GM.transform.position;
                float precisionValueX = Mathf.Pow(10, 1);
                _newPos.x = Mathf.Round(_newPos.x * precisionValueX) / precisionValueX;
                _newPos.y = Mathf.Round(_newPos.y * precisionValueX) / precisionValueX;
                _newPos.z = Mathf.Round(_newPos.z * precisionValueX) / precisionValueX;

                PIPScript.playerWhoIsControllingMeMasterScript.npAttackScript.CallCmdSendGrenade3Pos(_newPos);
                lastGrenade3SendPos = grenade3GM.transform.position;
            }
        }
    }


    //recieve and Lerp pos to other player
    void RecieveAndLerpGrenadesPos()
    {
        if (grenade1GM.activeSelf == true)
        {
            // Snaps if the gap is more than 3 units, for example when a reused grenade appears far
            // from its last position. Otherwise it eases toward the target.
            if (Vector3.Distance(grenade1GM.transform.position, grenade1PosSV) > 3f)
            {
                grenade1GM.transform.position = grenade1PosSV;
            }
            else
            {
                grenade1GM.transform.position = Vector3.Lerp(grenade1GM.transform.position, grenade1PosSV, lerpSpeed * Time.deltaTime);
            }
        }

        if (grenade2GM.activeSelf == true)
        {
            if (Vector3.Distance(grenade2GM.transform.position, grenade2PosSV) > 3f)
            {
                grenade2GM.transform.position = grenade2PosSV;
            }
            else
            {
                grenade2GM.transform.position = Vector3.Lerp(grenade2GM.transform.position, grenade2PosSV, lerpSpeed * Time.deltaTime);
            }

        }

        if (grenade3GM.activeSelf == true)
        {
            if (Vector3.Distance(grenade3GM.transform.position, grenade3PosSV) > 3f)
            {
                grenade3GM.transform.position = grenade3PosSV;
            }
            else
            {
                grenade3GM.transform.position = Vector3.Lerp(grenade3GM.transform.position, grenade3PosSV, lerpSpeed * Time.deltaTime);
            }

        }
    }
}
