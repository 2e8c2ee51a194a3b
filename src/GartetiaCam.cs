/*
 * Drives the scene's shared main camera for the local player or the menu character: each frame it
 * places the third-person anchor in front of walls, snaps or eases the camera toward targetTrans,
 * aims and scales the crosshair, and handles death, view toggling and free look. Position,
 * rotation and field of view are eased in FixedUpdate by LerpCamFixedUpdate, while LerpCam in
 * Update snaps whichever of position and rotation is not being eased. targetTrans is the state
 * every mode shares: the first-person, third-person, vehicle, bullet-cam and end-of-round setters
 * each swap it. While the ReliableLerpToTrans coroutine runs, it owns the camera position and both
 * lerp methods stand aside. The chosen view is saved under the PlayerPrefs key "PlayerView" as 1
 * or 3 and reapplied by SetCamToPlayerPrefsForLocalPlayer.
 */
using UnityEngine;
using System.Collections;

public class GartetiaCam : MonoBehaviour {
    public GameObject hideHeadMeshGM;
    public Transform thirdPersonCamTrans;
    public Transform thirdPersonRayCastForWallsTrans;
    public Transform firstPersonCamTrans1;
    public Transform thirdPersonZoomedCamTrans;
    public Transform targetTrans;
    public bool isFirstPerson;
    public bool isThirdPerson = true;
    /// <summary>
    /// When true, LerpCamFixedUpdate eases this value toward targetTrans. When position or rotation
    /// is false, LerpCam snaps it every Update instead.
    /// </summary>
    public bool isLerpingPos = true;
    public bool isLerpingRot = true;
    public bool isLerpingFOV = true;
    public playerPlugInScript PIPScript;
    public Transform camLookAtTrans;
    public Transform crosshair;
    public Transform crosshairBarTop;
    public Transform crosshairBarBottom;
    public Transform crosshairBarLeft;
    public Transform crosshairBarRight;
    public bool isUsingBulletCam;
    public bool isLookingAround;
    /// <summary>
    /// Each speed times the frame time is the Lerp fraction per step. With a 0.02 s fixed step, 10
    /// × 0.02 = 0.2, so the camera closes 20% of the remaining gap each step.
    /// </summary>
    private float lerpSpeedPos = 10f;
    private float lerpSpeedRot = 14f;
    private float lerpSpeedFOV = 7f;
    /// <summary>
    /// If either flag is true, LerpCam and LerpCamFixedUpdate both return early. Every method in
    /// this class only ever clears them.
    /// </summary>
    public bool isLerpingTo1stPersionView;
    public bool isLerpingToSniperScope;
    /// <summary>
    /// Handle of the running ReliableLerpToTrans. While it is non-null, both lerp methods leave the
    /// camera to the coroutine.
    /// </summary>
    public Coroutine coroutineReliableLerpToTrans;
    public float targetFov = 60f;
    /// <summary>
    /// Vector3.zero means "no hit reported yet". Until a hit is set, the bullet cam follows
    /// targetTrans.
    /// </summary>
    public Vector3 bulletHitPos = Vector3.zero;

    void Awake() {
        // Every non-menu character starts with this component disabled.
        // SetCamToPlayerPrefsForLocalPlayer turns it back on.
        if (!PIPScript.gartetiaPlayerMenuScript.isMenuCharacter) {
            this.enabled = false;
        }
        crosshair.gameObject.SetActive(false);
        // The crosshair is detached to the scene root until one of the view setters reparents it
        // under the new targetTrans.
        crosshair.parent = null;
    }
    void Start() {
    }
    // Update is called once per frame
    void Update() {
        if (PIPScript.isLocalPlayer) {
            if (isThirdPerson) {
                // This runs before LerpCam so the third-person anchor is already pulled in front
                // of walls when the camera snaps to it.
                thirdPersonCamTrans.position = RayCastForWalls3rdPersion();
            }
            LerpCam();
            AutoHideHeadWhenCamIsCloseEnough();
            Crosshair();
            DeadPlayerCam();
            ChangeView();
            LookAround();
            HideBodyMeshWhenLookingUp();
        }
        // The menu character runs the same per-frame steps in a different order and without the
        // wall raycast.
        if (PIPScript.gartetiaPlayerMenuScript.isMenuCharacter) {
            AutoHideHeadWhenCamIsCloseEnough();
            Crosshair();
            DeadPlayerCam();
            HideBodyMeshWhenLookingUp();
            LerpCam();
            ChangeView();
            LookAround();
        }
    }
    void FixedUpdate() {
        if (PIPScript.isLocalPlayer) {
            LerpCamFixedUpdate();
        }
        if (PIPScript.gartetiaPlayerMenuScript.isMenuCharacter) {
            LerpCamFixedUpdate();
        }
    }
    /// <summary>
    /// Free look works only while Fire2 is held, the player is in seat 1 and is not dead. The mouse
    /// rotates the camera directly and its position is pinned to targetTrans.
    /// </summary>
    void LookAround() {
        if (Input.GetButton("Fire2") 
            && PIPScript.gartetiaPlayerVehiclesScript.seatID == 1 
            && !PIPScript.gartetiaPlayerHealthScript.isDead) { 
            isLookingAround = true;
        }
        else {
            isLookingAround = false;
        }
        // isLookingAround stops both lerp methods from overwriting rotation. Forcing isLerpingRot
        // on means that when the button is released, the camera eases back to targetTrans instead
        // of snapping.
        if (isLookingAround) { 
            if (!isLerpingRot) {
                isLerpingRot = true;
            }
            // Pitch comes from Mouse Y (negated) and yaw from Mouse X. Each is scaled by
            // rotateSpeed, the controlling player's mouseSensitivity and deltaTime.
            PreLoadedObjects.instance.sceneMainCam.transform.Rotate (-Input.GetAxisRaw ("Mouse Y") * PIPScript.gartetiaPlayerMoveScript.rotateSpeed * PIPScript.playerWhoIsControllingMeMasterScript.npMoveScript.mouseSensitivity * Time.deltaTime, Input.GetAxisRaw ("Mouse X") * PIPScript.gartetiaPlayerMoveScript.rotateSpeed * PIPScript.playerWhoIsControllingMeMasterScript.npMoveScript.mouseSensitivity * Time.deltaTime, 0);
            PreLoadedObjects.instance.sceneMainCam.transform.position = targetTrans.position;
        }
    }
    void ChangeView() {
        // The toggle is ignored while CanvasesMaster blocks character input.
        if (Input.GetButtonDown ("ChangeView")) {
            if (CanvasesMaster.instance.isDisablingCharacterInput) {
                return;
            }
            if (isFirstPerson) {
                SetViewThirdPerson ();
                // Reapplying through the PlayerPrefs path re-reads the value that was just saved.
                // It also lets an active vehicle, bullet cam or round end override the toggle.
                SetCamToPlayerPrefsForLocalPlayer ();
            } else {
                SetViewFirstPerson1 ();
                SetCamToPlayerPrefsForLocalPlayer ();
            }
        }
    }
    /// <summary>
    /// Applies only to the local player while in a vehicle. It first zeroes the pitch transform and
    /// the weapon holder's local rotation.
    /// </summary>
    public void SetVehicleView() {
        if (!PIPScript.gartetiaPlayerVehiclesScript.isInVehicle || !PIPScript.isLocalPlayer) {
            return;
        }
        PIPScript.gartetiaPlayerMoveScript.RotateX_Trans.localEulerAngles = Vector3.zero;
        PIPScript.gartetiaPlayerAttackScript.WeaponHolder.localEulerAngles = Vector3.zero;
        if (isFirstPerson) {
            isLerpingRot = true;
            CallReliableLerpToTrans (firstPersonCamTrans1);
        } else { 
            CancelLerpToFuctions ();
            isLerpingPos = true;
            isLerpingRot = true;
            if (PIPScript.gartetiaPlayerVehiclesScript.vehicleID == 2) {
                if (PIPScript.gartetiaPlayerVehiclesScript.vehicleBiplaneScript != null) {
                    targetTrans = PIPScript.gartetiaPlayerVehiclesScript.vehicleBiplaneScript.camThirdPersonTrans;
                }
            }
            if (PIPScript.gartetiaPlayerVehiclesScript.vehicleID == 1) {
                if (PIPScript.gartetiaPlayerVehiclesScript.vehicleJeepScript != null) {
                    targetTrans = PIPScript.gartetiaPlayerVehiclesScript.vehicleJeepScript.thirdPersonTrans;
                }
            }           
        }
    }
    public void CancelLerpToFuctions() {
        // This stops every coroutine on the component, including ReliableLerpToTrans. The handle
        // is then nulled, because the lerp methods treat a non-null handle as a move still in
        // progress.
        StopAllCoroutines ();
        coroutineReliableLerpToTrans = null;
        isLerpingTo1stPersionView = false;
        isLerpingToSniperScope = false;
    }
    public void SetCamValuesForRespawn() {
        isUsingBulletCam = false;
        bulletHitPos = Vector3.zero;
        isLerpingTo1stPersionView = false;
        isLerpingToSniperScope = false;
        StopAllCoroutines ();        
        coroutineReliableLerpToTrans = null;
        // Brings back the head mesh that AutoHideHeadWhenCamIsCloseEnough hides in first person.
        hideHeadMeshGM.SetActive(true);
    }
    public Vector3 RayCastForCrosshairPos() {
        RaycastHit rcHit;
        Vector3 returnPos;
        // The ray starts this distance, plus 0.3, ahead of targetTrans. For example, if the camera
        // is 2 units from the weapon holder, the ray begins 2.3 units forward.
        float addedDist = Vector3.Distance (PreLoadedObjects.instance.sceneMainCam.transform.position, PIPScript.gartetiaPlayerAttackScript.WeaponHolder.position);
        if(Physics.Raycast(targetTrans.position + targetTrans.forward * (addedDist + 0.3f), targetTrans.forward, out rcHit, 100f, PreLoadedObjects.instance.maskWeaponBullet, QueryTriggerInteraction.Ignore)){
            returnPos = rcHit.point;
        }
        else {
            // On a miss, the point is 100 units ahead of targetTrans itself, not ahead of the
            // ray's start.
            returnPos = targetTrans.position + targetTrans.forward * 100f;
        }
        return returnPos;
    }
    public Vector3 RayCastForWalls3rdPersion() {
        RaycastHit rcHit;
        Vector3 returnPos = Vector3.zero;
        // The hit point, or the full-length endpoint, becomes the third-person camera anchor. At
        // scale 1, a wall 1.2 units away puts the anchor at 1.2 units; with no wall it sits at 3
        // units.
        if (Physics.Raycast (thirdPersonRayCastForWallsTrans.position, thirdPersonRayCastForWallsTrans.forward, out rcHit, 3f * PIPScript.scale, PreLoadedObjects.instance.maskCamRayCastForWalls3rdPersion, QueryTriggerInteraction.Ignore)) {
            returnPos = rcHit.point;
        }
        else{
            returnPos = thirdPersonRayCastForWallsTrans.position + thirdPersonRayCastForWallsTrans.forward * (3f * PIPScript.scale);
        }
        return returnPos;
    }
    /// <summary>
    /// Once targetTrans points at the bullet's camera, LerpCam stops snapping and
    /// LerpCamFixedUpdate follows that transform.
    /// </summary>
    public void SetBulletCam(Transform _bulletCamTrans) {
        
        isUsingBulletCam = true;
        targetTrans = _bulletCamTrans;
    }
    public void SetBulletCamHitPos(Vector3 _pos) {
        if (!isUsingBulletCam) {
            return;
        }
        // The camera aims for a point 4.5 units back from the hit along its current forward. Two
        // seconds later EndBulletCam hands control back.
        bulletHitPos = _pos + PreLoadedObjects.instance.sceneMainCam.transform.forward * (-4.5f);
        Invoke("EndBulletCam", 2f);
    }
    public void EndBulletCam() {
        if (!isUsingBulletCam) {
            return;
        }
        // SetCamToPlayerPrefsForLocalPlayer sees the bullet cam still on and moves the camera to
        // the sniper's zoomed transform.
        SetCamToPlayerPrefsForLocalPlayer();
    }
    public void SetCamToEndRoundState() {
        // Only the ReliableLerpToTrans coroutine is stopped here, not every coroutine. The easing
        // flags are turned on so LerpCamFixedUpdate glides to the end-game transform.
        CancelReliableLerpToTransIfActive ();
        isUsingBulletCam = false;
        bulletHitPos = Vector3.zero;
        isLerpingTo1stPersionView = false;
        isLerpingToSniperScope = false;
        isLerpingPos = true;
        isLerpingRot = true;
        targetFov = 60f;
        targetTrans = EndRound.instance.endGameCamLerpTargetTrans;
    }
    /// <summary>
    /// Order of priority: round ending, then vehicle, then bullet cam, then the saved view. Each
    /// earlier case returns before the later ones run.
    /// </summary>
    public void SetCamToPlayerPrefsForLocalPlayer() {
        if (!PIPScript.isLocalPlayer && !PIPScript.gartetiaPlayerMenuScript.isMenuCharacter) {
            return;
        }
        if (!this.isActiveAndEnabled) {
            this.enabled = true;
        }
        if (EndRound.instance != null) {
            if (EndRound.instance.isRoundEnding) {
                SetCamToEndRoundState ();
                return;
            }
        }
        if (PIPScript.gartetiaPlayerVehiclesScript.isInVehicle) {
            SetVehicleView ();
            return;
        }
        if (isUsingBulletCam) {
            isUsingBulletCam = false;
            bulletHitPos = Vector3.zero;
            CallReliableLerpToTrans (PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponSniperScript.ZoomedCamTargetTrans);
            return;
        }
        // Resets the pitch transform's scale to 1 before the saved view is applied.
        PIPScript.gartetiaPlayerMoveScript.RotateX_Trans.localScale = new Vector3(1f, 1f, 1f);
        // The defaults passed to GetInt never apply, because the key is known to exist. A stored 1
        // gives first person and a stored 3 gives third person; any other stored value changes
        // nothing. With no key saved, third person is used.
        if (PlayerPrefs.HasKey ("PlayerView")) {
            if (PlayerPrefs.GetInt ("PlayerView", 1) == 1) {													
                SetViewFirstPerson1 ();
            }
            if (PlayerPrefs.GetInt ("PlayerView", 3) == 3) {												
                SetViewThirdPerson ();
            }
        } else {											
            SetViewThirdPerson ();
        }
    }
    public void SetViewFirstPerson1() {
        // The camera is retargeted only when EndRound exists and the round is not ending.
        // Otherwise only the head mesh is shown. The menu character is always retargeted below.
        if (EndRound.instance != null && !EndRound.instance.isRoundEnding) {
            targetTrans = firstPersonCamTrans1;
            crosshair.parent = targetTrans;
            crosshair.position = targetTrans.position;
            crosshair.rotation = targetTrans.rotation;
        } else {
            hideHeadMeshGM.SetActive (true);
        }

        if (PIPScript.gartetiaPlayerMenuScript.isMenuCharacter) {
            targetTrans = firstPersonCamTrans1;
            crosshair.parent = targetTrans;
            crosshair.position = targetTrans.position;
            crosshair.rotation = targetTrans.rotation;
        }

        // A coroutine move runs only when coming from third person. Calling this while already in
        // first person changes no position.
        if (isThirdPerson) {
            CallReliableLerpToTrans (firstPersonCamTrans1);
        }
        targetFov = 60f;
        isFirstPerson = true;
        isThirdPerson = false;
        PlayerPrefs.SetInt("PlayerView", 1);
    }
    public void SetViewThirdPerson() {
        targetFov = 60f;
        isFirstPerson = false;
        isThirdPerson = true;
        // All three easing flags are turned on and any move is cancelled, so the camera glides to
        // the third-person anchor through LerpCamFixedUpdate.
        isLerpingFOV = true;
        isLerpingRot = true;
        isLerpingPos = true;
        isLerpingToSniperScope = false;
        isLerpingTo1stPersionView = false;
        CancelReliableLerpToTransIfActive ();
        // The target is swapped only when EndRound exists and the round is not ending. With no
        // EndRound instance, targetTrans is left as it was.
        if (EndRound.instance != null) {
            if (!EndRound.instance.isRoundEnding) {
                targetTrans = thirdPersonCamTrans;
                crosshair.parent = targetTrans;
                crosshair.position = targetTrans.position;
                crosshair.rotation = targetTrans.rotation;
            }
        }
        hideHeadMeshGM.SetActive(true);

        if (PIPScript.gartetiaPlayerMenuScript.isMenuCharacter) {
            targetTrans = thirdPersonCamTrans;
            crosshair.parent = targetTrans;
            crosshair.position = targetTrans.position;
            crosshair.rotation = targetTrans.rotation;
        }

        if (PIPScript.gartetiaPlayerMeshesScript.PIMScript != null) {
            // Only element 0 is checked, standing for the whole array. HideBodyMeshWhenLookingUp
            // always switches every part together.
            if (!PIPScript.gartetiaPlayerMeshesScript.PIMScript.bodyGMToHideWhileLookingUpArray[0].activeSelf) {
                foreach (GameObject bodyPart in PIPScript.gartetiaPlayerMeshesScript.PIMScript.bodyGMToHideWhileLookingUpArray) {
                    bodyPart.SetActive(true);
                }
            }
        }
        PlayerPrefs.SetInt("PlayerView", 3);
    }
    /// <summary>
    /// Acts only from first person for the local player. It snaps the camera instead of easing: the
    /// camera is parented to thirdPersonCamTrans and placed there at once, and FOV is set directly
    /// to 60.
    /// </summary>
    public void SetViewForChat() {
        if (!isFirstPerson || !PIPScript.isLocalPlayer) {
            return;
        }
        PreLoadedObjects.instance.sceneMainCam.fieldOfView = 60f;
        // isFirstPerson stays true and no PlayerPrefs value is written, so the saved view is
        // unchanged.
        isThirdPerson = true;
        // The switch happens when there is no PlugInLevel or its round is not ending.
        if ((PlugInLevel.instance != null && !PlugInLevel.instance.isRoundEnding) || PlugInLevel.instance == null) {
            targetTrans = thirdPersonCamTrans;
            PreLoadedObjects.instance.sceneMainCam.transform.parent = targetTrans;
            PreLoadedObjects.instance.sceneMainCam.transform.position = targetTrans.position;
            PreLoadedObjects.instance.sceneMainCam.transform.rotation = targetTrans.rotation;
        }
        hideHeadMeshGM.SetActive (true);
        if (PIPScript.gartetiaPlayerMeshesScript.PIMScript != null) {
            if (!PIPScript.gartetiaPlayerMeshesScript.PIMScript.bodyGMToHideWhileLookingUpArray[0].activeSelf) {
                foreach (GameObject bodyPart in PIPScript.gartetiaPlayerMeshesScript.PIMScript.bodyGMToHideWhileLookingUpArray) {
                    bodyPart.SetActive(true);
                }
            }
        }
    }
    public void CancelReliableLerpToTransIfActive() {
        if (coroutineReliableLerpToTrans != null) {
            StopCoroutine (coroutineReliableLerpToTrans);
            coroutineReliableLerpToTrans = null;
        }
    }
    /// <summary>
    /// Only one move runs at a time. A new call replaces any move already in progress.
    /// </summary>
    public void CallReliableLerpToTrans(Transform _targetTrans) {
        if (coroutineReliableLerpToTrans != null) {
            StopCoroutine (coroutineReliableLerpToTrans);
            coroutineReliableLerpToTrans = null;
        }
        coroutineReliableLerpToTrans = StartCoroutine (ReliableLerpToTrans (_targetTrans));
    }
    /// <summary>
    /// Setting targetTrans here means LerpCam keeps tracking the same anchor once the move ends.
    /// </summary>
    IEnumerator ReliableLerpToTrans(Transform _targetTrans) {
        targetTrans = _targetTrans;
        float totalDist = Vector3.Distance (PreLoadedObjects.instance.sceneMainCam.transform.position, targetTrans.position);
        while (Vector3.Distance (PreLoadedObjects.instance.sceneMainCam.transform.position, targetTrans.position) > 0.5f) {
            // When the player dies, the handle is stopped and cleared from inside the loop.
            if (PIPScript.gartetiaPlayerHealthScript.isDead) {
                StopCoroutine (coroutineReliableLerpToTrans);
                coroutineReliableLerpToTrans = null;
            }
            // Farther than 1.8 units, the Lerp fraction is (10 + impact speed) × fixedDeltaTime.
            // At 0.02 s with no impact speed, that closes 20% of the gap per frame.
            if (Vector3.Distance (PreLoadedObjects.instance.sceneMainCam.transform.position, targetTrans.position) > 1.8f) {
                PreLoadedObjects.instance.sceneMainCam.transform.position = Vector3.Lerp (PreLoadedObjects.instance.sceneMainCam.transform.position, targetTrans.position, (lerpSpeedPos + (PIPScript.gartetiaPlayerHealthScript.velBeforeImpact.magnitude)) * Time.fixedDeltaTime);
            } else {
                PreLoadedObjects.instance.sceneMainCam.transform.position = Vector3.MoveTowards (PreLoadedObjects.instance.sceneMainCam.transform.position, targetTrans.position, ((lerpSpeedPos + (PIPScript.gartetiaPlayerHealthScript.velBeforeImpact.magnitude * 1.4f)) * Time.deltaTime));
            }
            yield return null;
        }
        // On arrival the camera snaps onto the target. isLerpingPos goes false, so LerpCam keeps
        // the position snapped from then on, while rotation keeps easing.
        PreLoadedObjects.instance.sceneMainCam.transform.position = targetTrans.position;
        isLerpingPos = false;
        isLerpingRot = true;
        // The handle is cleared one frame later, so both lerp methods stay blocked for that extra
        // frame.
        yield return new WaitForSeconds(0f);
        coroutineReliableLerpToTrans = null;
    }
    /// <summary>
    /// In first person, the head is hidden once the camera is within 0.5 units of the first-person
    /// anchor, which is when the move in finishes. This method only ever hides the head.
    /// </summary>
    void AutoHideHeadWhenCamIsCloseEnough() {
        if (PIPScript.gartetiaPlayerHealthScript.isDead) {
            return;
        }
        if (isFirstPerson) {
            if (hideHeadMeshGM.activeSelf) {
                if (Vector3.Distance(PreLoadedObjects.instance.sceneMainCam.transform.position, firstPersonCamTrans1.position) < 0.5f) {
                    hideHeadMeshGM.SetActive(false);
                }
            }
        }
    }
    void LerpCam() {
        // While dead, DeadPlayerCam owns the camera. During bullet cam, a move or a scope lerp,
        // FixedUpdate or the coroutine own it.
        if (PIPScript.gartetiaPlayerHealthScript.isDead || isLerpingTo1stPersionView || isLerpingToSniperScope || isUsingBulletCam || coroutineReliableLerpToTrans != null) {
            return;
        }
        if (!isLerpingRot && !isLookingAround) {
            PreLoadedObjects.instance.sceneMainCam.transform.rotation = targetTrans.rotation;
        }
        if (!isLerpingPos) {
            PreLoadedObjects.instance.sceneMainCam.transform.position = targetTrans.position;
        }
    }
    void LerpCamFixedUpdate() {
        if (PIPScript.gartetiaPlayerHealthScript.isDead || isLerpingTo1stPersionView || isLerpingToSniperScope || coroutineReliableLerpToTrans != null) {
            return;
        }
        // Before a hit is reported, the camera follows the bullet transform's position and
        // rotation. After the hit, only position eases toward bulletHitPos and the last rotation
        // is kept.
        if (isUsingBulletCam) {
            if (bulletHitPos != Vector3.zero) {
                PreLoadedObjects.instance.sceneMainCam.transform.position = Vector3.Lerp(PreLoadedObjects.instance.sceneMainCam.transform.position, bulletHitPos, lerpSpeedPos * Time.deltaTime);
            }
            else {
                PreLoadedObjects.instance.sceneMainCam.transform.position = Vector3.Lerp(PreLoadedObjects.instance.sceneMainCam.transform.position, targetTrans.position, lerpSpeedPos * Time.deltaTime);
                PreLoadedObjects.instance.sceneMainCam.transform.rotation = Quaternion.Lerp(PreLoadedObjects.instance.sceneMainCam.transform.rotation, targetTrans.rotation, lerpSpeedRot * Time.deltaTime);
            }
            return;
        }
        if (isLerpingPos) {
            PreLoadedObjects.instance.sceneMainCam.transform.position = Vector3.Lerp(PreLoadedObjects.instance.sceneMainCam.transform.position, targetTrans.position, lerpSpeedPos * Time.deltaTime);
        }
        if (isLerpingRot) {
            if (!isLookingAround) {
                PreLoadedObjects.instance.sceneMainCam.transform.rotation = Quaternion.Lerp(PreLoadedObjects.instance.sceneMainCam.transform.rotation, targetTrans.rotation, lerpSpeedRot * Time.deltaTime);                    
            }
        }
        // Eases FOV back to targetFov, which restores it after DeadPlayerCam or SetViewForChat
        // changed it directly.
        if (isLerpingFOV) {
            PreLoadedObjects.instance.sceneMainCam.fieldOfView = Mathf.Lerp (PreLoadedObjects.instance.sceneMainCam.fieldOfView, targetFov, lerpSpeedFOV * Time.deltaTime);
        }
    }
    void HideBodyMeshWhenLookingUp() {
        if (PIPScript.gartetiaPlayerMenuScript.isMenuCharacter) {
            return;
        }
        if (isFirstPerson && PIPScript.gartetiaPlayerMeshesScript.PIMScript != null && !PIPScript.gartetiaPlayerHealthScript.isDead && !EndRound.instance.isRoundEnding) {
            // Unity reports negative pitch wrapped into 0–360, so 260–320 means a local X rotation
            // between −100 and −40 degrees.
            if (PIPScript.gartetiaPlayerMoveScript.RotateX_Trans.localEulerAngles.x > 260f && PIPScript.gartetiaPlayerMoveScript.RotateX_Trans.localEulerAngles.x < 320f) {
                if (PIPScript.gartetiaPlayerMeshesScript.PIMScript.bodyGMToHideWhileLookingUpArray[0].activeSelf) {
                    foreach (GameObject bodyPart in PIPScript.gartetiaPlayerMeshesScript.PIMScript.bodyGMToHideWhileLookingUpArray) {
                        bodyPart.SetActive(false);
                    }
                }
            } else {
                if (!PIPScript.gartetiaPlayerMeshesScript.PIMScript.bodyGMToHideWhileLookingUpArray[0].activeSelf) {
                    foreach (GameObject bodyPart in PIPScript.gartetiaPlayerMeshesScript.PIMScript.bodyGMToHideWhileLookingUpArray) {
                        bodyPart.SetActive(true);
                    }
                }
            }
        } else {
            if (PIPScript.gartetiaPlayerMeshesScript.PIMScript != null && !PIPScript.gartetiaPlayerMeshesScript.PIMScript.bodyGMToHideWhileLookingUpArray[0].activeSelf) {
                foreach (GameObject bodyPart in PIPScript.gartetiaPlayerMeshesScript.PIMScript.bodyGMToHideWhileLookingUpArray) {
                    bodyPart.SetActive(true);
                }
            }
            if (!hideHeadMeshGM.activeSelf) {
                hideHeadMeshGM.SetActive(true);
            }
        }
    }
    void Crosshair() {
        // The crosshair sits at the aim raycast hit. Its base scale grows with distance: 0.4 +
        // d/25, so 15 units gives 1.0.
        if (crosshair.gameObject.activeSelf) {
            crosshair.position = RayCastForCrosshairPos();
            float distTargetCam = Vector3.Distance (targetTrans.position, crosshair.position);
            float scaleValue = 0.4f + (distTargetCam / 25);

            float crosshairScaleValue = 1f;
            // With nothing in the left hand, only the main recoil level scales the crosshair.
            // Otherwise both levels are averaged, so 1.2 and 0.8 give 1.0.
            if (PIPScript.gartetiaPlayerInventoryScript.selectedItem2Left == 0) {
                crosshairScaleValue = PIPScript.gartetiaWeaponRecoilScript.recoilLevel;
            } else {
                crosshairScaleValue = PIPScript.gartetiaWeaponRecoilScript.recoilLevel / 2 + PIPScript.gartetiaWeaponRecoilScript.recoilLevel2Left / 2;
            }
            crosshair.localScale = new Vector3 (scaleValue * crosshairScaleValue, scaleValue * crosshairScaleValue, scaleValue * crosshairScaleValue);

            // Both recoil bases turn toward the crosshair point, aiming the weapons where it
            // lands.
            PIPScript.gartetiaWeaponRecoilScript.RecoilBaseTrans.LookAt(crosshair);
            PIPScript.gartetiaWeaponRecoilScript.RecoilBaseTrans2Left.LookAt(crosshair);

            // The four bars spread to 0.2 × the recoil factor from the centre in local space,
            // widening as recoil rises.
            crosshairBarTop.localPosition = new Vector3(0f, 0.2f * crosshairScaleValue, 0f);
            crosshairBarBottom.localPosition = new Vector3(0f, - 0.2f * crosshairScaleValue, 0f);
            crosshairBarLeft.localPosition = new Vector3(- 0.2f * crosshairScaleValue, 0f, 0f);
            crosshairBarRight.localPosition = new Vector3(0.2f * crosshairScaleValue, 0f, 0f);
        }
    }
    void DeadPlayerCam() {
        // The camera is unparented and, at 4 × deltaTime per frame, eases toward a point 1 unit
        // above and 2 units behind the torso top, along its own current forward. It looks at
        // camLookAtTrans if one is set, or else at the torso.
        if (PIPScript.gartetiaPlayerHealthScript.isDead) {
            if (camLookAtTrans != null) {
                if (PreLoadedObjects.instance.sceneMainCam.transform.parent != null) {
                    PreLoadedObjects.instance.sceneMainCam.transform.parent = null;
                }
                Quaternion camToTargetDir = Quaternion.LookRotation((camLookAtTrans.transform.position - PreLoadedObjects.instance.sceneMainCam.transform.position).normalized);
                Vector3 targetCamPos = PIPScript.gartetiaPlayerHealthScript.gartetiaHitboxTorsoTop.transform.position + new Vector3(0, 1f, 0) + -PreLoadedObjects.instance.sceneMainCam.transform.forward * 2;
                // FOV narrows with distance and is clamped to 10–60: a target 20 units away gives
                // 40, and 55 or more gives 10.
                float targetCamFOV = Mathf.Clamp((60f - Vector3.Distance(camLookAtTrans.transform.position, PreLoadedObjects.instance.sceneMainCam.transform.position)), 10f, 60f);
                PreLoadedObjects.instance.sceneMainCam.transform.rotation = Quaternion.Lerp(PreLoadedObjects.instance.sceneMainCam.transform.rotation, camToTargetDir, 4f * Time.deltaTime);
                PreLoadedObjects.instance.sceneMainCam.transform.position = Vector3.Lerp(PreLoadedObjects.instance.sceneMainCam.transform.position, targetCamPos, 4f * Time.deltaTime);
                PreLoadedObjects.instance.sceneMainCam.fieldOfView = Mathf.Lerp(PreLoadedObjects.instance.sceneMainCam.fieldOfView, targetCamFOV, 4f * Time.deltaTime);
            } else {
                if (PreLoadedObjects.instance.sceneMainCam.transform.parent != null) {
                    PreLoadedObjects.instance.sceneMainCam.transform.parent = null;
                }
                Quaternion camToTargetDir = Quaternion.LookRotation ((PIPScript.gartetiaPlayerHealthScript.gartetiaHitboxTorsoTop.transform.position - PreLoadedObjects.instance.sceneMainCam.transform.position).normalized);
                Vector3 targetCamPos = PIPScript.gartetiaPlayerHealthScript.gartetiaHitboxTorsoTop.transform.position + new Vector3 (0, 1f, 0) + -PreLoadedObjects.instance.sceneMainCam.transform.forward * 2;
                float targetCamFOV = Mathf.Clamp ((60f - Vector3.Distance(PIPScript.gartetiaPlayerHealthScript.gartetiaHitboxTorsoTop.transform.position, PreLoadedObjects.instance.sceneMainCam.transform.position)), 10f, 60f);
                PreLoadedObjects.instance.sceneMainCam.transform.rotation = Quaternion.Lerp (PreLoadedObjects.instance.sceneMainCam.transform.rotation, camToTargetDir, 4f * Time.deltaTime);
                PreLoadedObjects.instance.sceneMainCam.transform.position = Vector3.Lerp (PreLoadedObjects.instance.sceneMainCam.transform.position, targetCamPos, 4f * Time.deltaTime);
                PreLoadedObjects.instance.sceneMainCam.fieldOfView = Mathf.Lerp (PreLoadedObjects.instance.sceneMainCam.fieldOfView, targetCamFOV, 4f * Time.deltaTime);
            }
        } else {
            if (camLookAtTrans != null) {
                // Clearing the focus while alive means the next death starts looking at the torso
                // unless a new target is assigned.
                camLookAtTrans = null;
            }
        }
    }
}
