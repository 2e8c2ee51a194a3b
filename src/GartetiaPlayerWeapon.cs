/*
 * Runs one weapon a player holds: an M4 or AK in the right hand or as a second gun in the left, a
 * sniper, a bazooka, or one of a biplane's two guns, chosen by the boolean flags on the component.
 * PullTrigger is the entry point. With rounds in the clip it calls Shoot, which spawns the pooled
 * bullet or rocket and its effects, sends a network command and lowers the clip. With an empty
 * clip it dry-fires and flags a reload. Update then calls Reload every frame for the local player;
 * Reload runs ReloadStart once and ReloadFinish after reloadTime has passed, while OnFire2
 * switches zoom, laser and camera, and Equip shows or hides the weapon. isReadyToShoot is shared
 * by all of these: Shoot and Reload clear it, and the fire-rate timer, CancelReload, a local
 * ReloadFinish and Equip set it again.
 */
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using UnityEngine.Rendering;
using System;
using System.Linq;

public class GartetiaPlayerWeapon : MonoBehaviour
{
    /// <summary>
    /// The visible weapon object. Equip activates and deactivates it, and a reload re-parents it to
    /// the grenade hand transform and later puts it back.
    /// </summary>
    public GameObject weaponGM;
    /// <summary>
    /// IK hand targets handed to the player's animation script on Equip. Left-hand second guns
    /// assign only the left target.
    /// </summary>
    public Transform handTargetL;
    public Transform handTargetR;
    /// <summary>
    /// For weapons other than the biplane guns, PullTrigger passes this transform's world position
    /// and rotation to Shoot, and bullet shells eject from it.
    /// </summary>
    public Transform bulletSpawnTrans;
    public Transform shellEjectSpawnTrans;
    /// <summary>
    /// Parent and pose for the muzzle flash, and the point where rifle and sniper fire sounds play.
    /// </summary>
    public Transform muzzleFlashTrans;
    /// <summary>
    /// On Equip, each collider here is set to ignore collisions with every collider found under
    /// this component.
    /// </summary>
    public Collider[] col;
    /// <summary>
    /// Camera target while the sniper is zoomed. It is also where the camera goes back to after a
    /// bullet-cam shot.
    /// </summary>
    public Transform ZoomedCamTargetTrans;
    /// <summary>
    /// Laser object, shown only while one of the four rifle kinds is zoomed.
    /// </summary>
    public Transform laserTrans;

    public string weaponName = string.Empty;
    /// <summary>
    /// Reserve rounds outside the clip. ReloadFinish moves rounds from here into ammoInClip, up to
    /// clipSize.
    /// </summary>
    public int ammo = 90;
    public int ammoInClip = 30;
    public int clipSize = 30;
    /// <summary>
    /// Seconds until CanFireAgainDelay sets isReadyToShoot again after a shot with type 0. 0.09 s
    /// gives about 11 shots per second.
    /// </summary>
    public float rate_of_fire = 0.09f;
    /// <summary>
    /// Gate that PullTrigger checks before it shoots. Shoot clears it for type 0 and a timer sets
    /// it back; Reload also holds it false during a reload.
    /// </summary>
    public bool isReadyToShoot = true;
    bool canPlayDryFireSound = true;
    /// <summary>
    /// Limits DryFire to once per 0.4 s, through SetIsReadyToDryFireToTrue.
    /// </summary>
    bool isReadyToDryFire = true;
    /// <summary>
    /// Seconds a reload must run before Reload calls ReloadFinish.
    /// </summary>
    float reloadTime = 3.4f;

    /// <summary>
    /// Parent, local position and local rotation captured in Start. CancelReload and ReloadFinish
    /// restore them after a reload has moved the weapon to another parent.
    /// </summary>
    Transform weaponGMStartParrent;
    Vector3 weaponGMStartLocalPos;
    Vector3 weaponGMStartLocalEulerRot;

    /// <summary>
    /// Sniper scope camera and lens. Awake turns them off, and a local Equip turns them back on.
    /// </summary>
    public GameObject sniperScopeCamGM;
    public GameObject sniperScopeLenseGM;

    public bool isZoomed = false;
    public bool isReloading = false;
    /// <summary>
    /// Ensures ReloadStart's sound, animation and re-parenting happen once per reload, even though
    /// Reload calls it every frame.
    /// </summary>
    bool hasStartedReload = false;
    /// <summary>
    /// Time.time when the reload was flagged. 0 means no reload is running: CancelReload and
    /// ReloadFinish write 0, and Reload finishes a reload only when this value is above 0.1.
    /// </summary>
    float reloadStartTime;

    /// <summary>
    /// Shoot tests these flags with separate if blocks, so every flag that is set runs its own
    /// block within a single call.
    /// </summary>
    public bool isRifle = false;
    public bool isM4 = false;
    public bool isAK = false;
    public bool isBazooka = false;
    public bool isSniper = false;

    /// <summary>
    /// Left-hand second-gun variants. They use the second HUD ammo texts and Recoil2Left, and set
    /// only the left-hand IK target.
    /// </summary>
    public bool isM4_2Left = false;
    public bool isAK_2Left = false;

    /// <summary>
    /// Biplane guns skip Start's pose capture and Update's reload. Shoot takes their spawn point
    /// and velocity from the player's biplane.
    /// </summary>
    public bool isBiplaneGunL = false;
    public bool isBiplaneGunR = false;

    /// <summary>
    /// Bullet tuning values passed unchanged to every UseBullet call in Shoot.
    /// </summary>
    public int bulletDamage = 21;
    public float bulletMaxDist = 150f;
    public float bulletSpeed = 14f;
    public float bulletDrop = 5f;

    /// <summary>
    /// Rocket tuning values passed unchanged to the bazooka's UseRocket calls.
    /// </summary>
    public int rocketDamage = 100;
    public float rocketMaxDist = 300f;
    public float rocketSpeed = 3f;
    public float rocketMaxSpeed = 10f;
    public float rocketDrop = 5f;

    public Color muzzleFlashLightColor;

    /// <summary>
    /// Player script through which this component reaches the other player scripts, the controlling
    /// master and the isLocalPlayer flag.
    /// </summary>
    public playerPlugInScript PIPScript;

    /// <summary>
    /// Passed to Shoot by PullTrigger for weapons other than the biplane guns. Equip(false) clears
    /// it.
    /// </summary>
    public bool isBulletCam = false;

    /// <summary>
    /// Bazooka aim script with its line renderer. It is enabled only while the bazooka is zoomed.
    /// </summary>
    public WeaponProjectileAim projectTimeAimScript;

    /// <summary>
    /// Hides the sniper scope objects and the bazooka aim line when the component starts up. Equip
    /// and OnFire2 turn them back on when needed.
    /// </summary>
    void Awake()
    {
        if (isSniper)
        {
            sniperScopeCamGM.SetActive(false);
            sniperScopeLenseGM.SetActive(false);
        }
        if (isBazooka)
        {
            if (projectTimeAimScript != null)
            {
                projectTimeAimScript.enabled = false;
                projectTimeAimScript.lineRend.enabled = false;

            }
        }
    }

    void Start()
    {
        // Biplane guns return before the start pose is captured. Update also skips them, so they
        // never run a reload that would need that pose.
        if (isBiplaneGunL || isBiplaneGunR)
        {
            return;
        }

        weaponGMStartParrent = weaponGM.transform.parent;
        weaponGMStartLocalPos = weaponGM.transform.localPosition;
        weaponGMStartLocalEulerRot = weaponGM.transform.localEulerAngles;

        // OnFire2(false) makes M4 and AK start unzoomed with the laser hidden. For the local
        // player it also sends laser-off commands and sets the camera from player prefs.
        if (isM4 || isAK)
        {
            OnFire2(false);
        }
    }
        
    void Update()
    {
        if (isBiplaneGunL || isBiplaneGunR)
        {
            return;
        }

        //Reload stuff
        if (PIPScript.isLocalPlayer)
        {
            // The reload timer runs only where PIPScript.isLocalPlayer is true. ReloadStart and
            // ReloadFinish are reached through it there.
            Reload();
        }
    }

    /// <summary>
    /// Only an argument of 0 can fire. Any other value still dry-fires and can flag a reload when
    /// the clip is empty.
    /// </summary>
    public void PullTrigger(int _0local_1client_2bot)
    {
        //Check if player has ammo in clip
        if (ammoInClip > 0)
        {
            // isReadyToShoot stays false for rate_of_fire seconds after each shot, so holding the
            // trigger fires at that rate.
            if (isReadyToShoot && _0local_1client_2bot == 0)
            {
                if (isBiplaneGunL || isBiplaneGunR)
                {
                    // Biplane guns pass zero vectors and no bullet cam. For type 0, Shoot reads
                    // their position and rotation from the biplane's gun transform.
                    Shoot(0, false, Vector3.zero, Vector3.zero);
                }
                else
                {
                    Shoot(0, isBulletCam, bulletSpawnTrans.position, bulletSpawnTrans.eulerAngles);
                }
            }
        }
        else
        {
            //Player has no ammo in clip
            //Play Empty Sound
            if (isReadyToDryFire)
            {
                // An empty clip still dry-fires on every pull, but the isReadyToDryFire flag
                // limits it to once per 0.4 s.
                DryFire();
            }

            //Check if player has ammo in his inventory
            if (ammo <= 0)
            {
                //Player has no bullet left
                if (PIPScript.isLocalPlayer)
                {
                    // Both the clip and the reserve are empty, so no reload is possible. Only the
                    // local player sees the tip.
                    CanvasToolTip.instance.Use("Out Of Ammo! Press 'E' To Drop Weapon", 3, 4f);
                }
            }
            else
            {
                //Player can reload
                if (!isReloading)
                {
                    // Flagging the reload here lets Update's Reload pick it up on the next frame.
                    // Example: with clip 0 and ammo 90, a pull both dry-fires and starts the 3.4 s
                    // reload.
                    isReloading = true;
                    reloadStartTime = Time.time;
                }
            }
        }
    }

    /// <summary>
    /// Sets the zoom state, then updates the laser, the bazooka aim line and, for the local player,
    /// the laser commands and camera.
    /// </summary>
    public void OnFire2(bool _on)
    {
        // Zooming in is refused during a reload, but zooming out always goes through, which lets
        // Reload and ReloadStart unzoom.
        if (isReloading && _on)
        {
            return;
        }

        isZoomed = _on;

        if (isAK || isM4 || isAK_2Left || isM4_2Left)
        {
            laserTrans.gameObject.SetActive(isZoomed);
        }

        if (isBazooka)
        {
            if (isZoomed)
            {
                if (projectTimeAimScript != null)
                {
                    projectTimeAimScript.enabled = true;
                    projectTimeAimScript.lineRend.enabled = true;
                }
            }
            else
            {
                if (projectTimeAimScript != null)
                {
                    projectTimeAimScript.enabled = false;
                    projectTimeAimScript.lineRend.enabled = false;
                }
            }

        }

        // Network commands and camera changes apply only to the local player. Remote copies change
        // only the laser and aim line above.
        if (PIPScript.isLocalPlayer)
        {
            if (isM4)
            {
                PIPScript.playerWhoIsControllingMeMasterScript.npAttackScript.CallCmdLaserSightM4(isZoomed);
            }
            if (isAK)
            {
                PIPScript.playerWhoIsControllingMeMasterScript.npAttackScript.CallCmdLaserSightAK(isZoomed);
            }

            if (isM4 || isAK)
            {
                if (isZoomed)
                {
                    // If the player also carries a left-hand gun, zooming the main rifle restores
                    // the camera from player prefs and returns before any zoom camera or 45 field
                    // of view is set.
                    if (PIPScript.gartetiaPlayerInventoryScript.hasAK2Left || PIPScript.gartetiaPlayerInventoryScript.hasM42Left)
                    {
                        PIPScript.gartetiaPlayerCamScript.SetCamToPlayerPrefsForLocalPlayer();
                        return;
                    }
                    else
                    {
                        // In first person only the field of view narrows to 45. In third person
                        // the camera target also moves to the zoomed transform.
                        if (PIPScript.gartetiaPlayerCamScript.isThirdPerson)
                        {
                            PIPScript.gartetiaPlayerCamScript.targetTrans = PIPScript.gartetiaPlayerCamScript.thirdPersonZoomedCamTrans;
                        }

                        PIPScript.gartetiaPlayerCamScript.targetFov = 45f;
                    }
                }
                else
                {
                    PIPScript.gartetiaPlayerCamScript.SetCamToPlayerPrefsForLocalPlayer();
                }
            }

            if (isSniper)
            {
                if (isZoomed)
                {
                    // Sniper zoom lowers the main camera's near clip plane from 0.1 to 0.01 and
                    // lerps the camera to the scope target. A normal unzoom restores 0.1.
                    PreLoadedObjects.instance.sceneMainCam.nearClipPlane = 0.01f;
                    PIPScript.gartetiaPlayerCamScript.targetTrans = ZoomedCamTargetTrans;
                    PIPScript.gartetiaPlayerCamScript.CallReliableLerpToTrans(ZoomedCamTargetTrans);
                }
                else
                {
                    // A normal unzoom happens only when there is no bullet cam and the player is
                    // alive. Otherwise the call is turned back into a zoom: isZoomed is forced
                    // true, the bullet-cam state is cleared and the camera lerps back to the
                    // scope.
                    if (!PIPScript.gartetiaPlayerCamScript.isUsingBulletCam && !PIPScript.gartetiaPlayerHealthScript.isDead)
                    {
                        PreLoadedObjects.instance.sceneMainCam.nearClipPlane = 0.1f;
                        PIPScript.gartetiaPlayerCamScript.SetCamToPlayerPrefsForLocalPlayer();
                    }
                    else
                    {
                        isZoomed = true;
                        PIPScript.gartetiaPlayerCamScript.isUsingBulletCam = false;
                        PIPScript.gartetiaPlayerCamScript.bulletHitPos = Vector3.zero;
                        PIPScript.gartetiaPlayerCamScript.CallReliableLerpToTrans(ZoomedCamTargetTrans);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Shows or hides the weapon and sets up or tears down its IK, HUD, zoom, timers and reload
    /// state.
    /// </summary>
    public void Equip(bool _Equip)
    {
        if (_Equip == true)
        {
            weaponGM.SetActive(true);

            // Pairs every listed collider with every child collider. For example, 2 listed and 5
            // child colliders make 10 IgnoreCollision calls.
            foreach (Collider c in col)
            {
                foreach (Collider c2 in GetComponentsInChildren<Collider>())
                {
                    Physics.IgnoreCollision(c, c2);
                }
            }

            isReadyToShoot = true;

            // Equipping a left-hand gun zooms the selected main rifle too: selectedItem 1 calls
            // the M4 script and 2 calls the AK script. It then zooms itself, so the lasers of both
            // guns come on.
            if (isAK_2Left || isM4_2Left)
            {
                PIPScript.gartetiaPlayerAnimScript.ikTargetLeftHand = handTargetL;

                if (PIPScript.gartetiaPlayerInventoryScript.selectedItem == 1)
                {
                    PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponM4Script.OnFire2(true);
                }
                if (PIPScript.gartetiaPlayerInventoryScript.selectedItem == 2)
                {
                    PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponAKScript.OnFire2(true);
                }
                OnFire2(true);
            }
            else
            {
                PIPScript.gartetiaPlayerAnimScript.ikTargetLeftHand = handTargetL;
                PIPScript.gartetiaPlayerAnimScript.ikTargetRightHand = handTargetR;
            }

            // Right-hand weapons fill the main ammo texts, and left-hand guns fill the second-gun
            // texts, so both guns can be shown at once.
            if (PIPScript.isLocalPlayer)
            {
                if (!isAK_2Left && !isM4_2Left)
                {
                    CanvasHUD.instance.HudSetAmmoGM.SetActive(true);
                    CanvasHUD.instance.ammoInClipText.text = ammoInClip.ToString();
                    CanvasHUD.instance.ammoText.text = ammo.ToString();
                }
                else
                {
                    CanvasHUD.instance.HudSetSecondGunAmmoGM.SetActive(true);
                    CanvasHUD.instance.ammoInClipSecondGunText.text = ammoInClip.ToString();
                    CanvasHUD.instance.ammoSecondGunText.text = ammo.ToString();
                }

                if (isAK || isM4)
                {
                    PIPScript.gartetiaPlayerCamScript.crosshair.gameObject.SetActive(true);
                }

                // Only the local player's sniper turns on the scope camera and lens, and switches
                // the mouse sensitivity to the zoomed value.
                if (isSniper)
                {
                    if (sniperScopeCamGM.activeSelf == false)
                    {
                        sniperScopeCamGM.SetActive(true);
                    }
                    if (sniperScopeLenseGM.activeSelf == false)
                    {
                        sniperScopeLenseGM.SetActive(true);
                    }

                    NetPlayerMaster.instance.npMoveScript.currentSniperSensitivity = NetPlayerMaster.instance.npMoveScript.zoomSniperSensitivity;
                }
            }

        }
        else
        {
            //Deactivate Weapon GameObject
            if (weaponGM.activeSelf == false)
            {
                // Unequipping a weapon that is already hidden skips all the resets below.
                return;
            }

            isBulletCam = false;

            if (PIPScript.isLocalPlayer)
            {
                if (!isAK_2Left && !isM4_2Left)
                {
                    CanvasHUD.instance.HudSetAmmoGM.SetActive(false);
                }
                else
                {
                    CanvasHUD.instance.HudSetSecondGunAmmoGM.SetActive(false);
                }

                // The crosshair is hidden for every weapon kind, while Equip shows it only for the
                // M4 and AK.
                PIPScript.gartetiaPlayerCamScript.crosshair.gameObject.SetActive(false);

                //reset recoil
                PIPScript.gartetiaWeaponRecoilScript.RecoilBaseTrans.localEulerAngles = Vector3.zero;
                PIPScript.gartetiaWeaponRecoilScript.RecoilBaseTrans2Left.localEulerAngles = Vector3.zero;
            }

            if (isSniper)
            {
                if (PIPScript.isLocalPlayer)
                {
                    NetPlayerMaster.instance.npMoveScript.currentSniperSensitivity = NetPlayerMaster.instance.npMoveScript.unZoomSniperSensitivity;
                }
            }

            // Unzooming here also restores the camera for the local player. For the sniper it
            // resets the near clip plane, unless a bullet cam is active or the player is dead.
            if (isM4 || isAK || isSniper)
            {
                OnFire2(false);
            }

            PIPScript.gartetiaPlayerAnimScript.ResetHandIK();

            // Pending fire-rate and dry-fire timers are cancelled; the dry fire is made ready again,
            // as its cancelled timer would have.
            CancelInvoke();
            isReadyToDryFire = true;

            // A running reload is cancelled, so the weapon goes back to its start parent and pose
            // before it is hidden.
            if (isReloading)
            {
                CancelReload();
            }

            weaponGM.SetActive(false);
        }
    }

    /// <summary>
    /// Undoes ReloadStart without moving any ammo. It sends the cancel command when the controlling
    /// player is local, stops the reload animation, restores IK and head weights to 1, puts the
    /// weapon back in its captured pose, and clears all reload state.
    /// </summary>
    public void CancelReload()
    {
        if (PIPScript.playerWhoIsControllingMeMasterScript != null)
        {
            if (PIPScript.playerWhoIsControllingMeMasterScript.isLocalPlayer)
            {
                PIPScript.playerWhoIsControllingMeMasterScript.npAttackScript.CallCmdReloadCancel(PIPScript.gartetiaPlayerInventoryScript.selectedItem);
            }
        }

        PIPScript.gartetiaPlayerAnimScript.PlayAnim("Reload", false);
        PIPScript.gartetiaPlayerAnimScript.ikWeightLeftHand = 1f;
        PIPScript.gartetiaPlayerAnimScript.ikWeightRightHand = 1f;
        PIPScript.gartetiaPlayerAnimScript.HeadWeight = 1f;
        weaponGM.transform.parent = weaponGMStartParrent;
        weaponGM.transform.localPosition = weaponGMStartLocalPos;
        weaponGM.transform.localEulerAngles = weaponGMStartLocalEulerRot;
        isReloading = false;
        reloadStartTime = 0f;
        hasStartedReload = false;
        isReadyToShoot = true;
    }

    /// <summary>
    /// Flags a reload only when the clip is not full. With 30 of 30 nothing happens; with 12 of 30
    /// a reload starts. It checks neither the reserve nor a running reload, so a press during a
    /// reload sets the start time to now and restarts the 3.4 s wait.
    /// </summary>
    public void OnReloadButtonPressed()
    {
        if (ammoInClip < clipSize)
        {
            isReloading = true;
            reloadStartTime = Time.time;
        }
    }
    /// <summary>
    /// Called every frame by Update for the local player. Once isReloading is set, it keeps the
    /// weapon unzoomed and unable to fire, starts the reload once, and finishes it after
    /// reloadTime.
    /// </summary>
    void Reload()
    {
        if (isReloading)
        {
            if (isZoomed)
            {
                OnFire2(false);
            }
            if (isReadyToShoot) { isReadyToShoot = false; }

            ReloadStart();

            // Example: a reload flagged at Time.time 10.0 finishes on the first frame after 13.4.
            // The 0 written by CancelReload and ReloadFinish never passes the 0.1 check.
            if ((reloadStartTime > 0.1f) && Mathf.Abs(Time.time - reloadStartTime) > reloadTime)
            {
                ReloadFinish();
            }
        }
    }
    /// <summary>
    /// Runs the start of a reload once, guarded by hasStartedReload. The first call unzooms and
    /// sends the start command when the controlling player is local, then plays the sound and
    /// animation and moves the weapon into the hand.
    /// </summary>
    public void ReloadStart()
    {
        if (hasStartedReload)
        {
            return;
        }

        if (PIPScript.playerWhoIsControllingMeMasterScript != null)
        {
            if (PIPScript.playerWhoIsControllingMeMasterScript.isLocalPlayer)
            {
                OnFire2(false);

                PIPScript.playerWhoIsControllingMeMasterScript.npAttackScript.CallCmdReloadStart(PIPScript.gartetiaPlayerInventoryScript.selectedItem);
                isZoomed = false;
                // With no reserve rounds, it returns before the sound, the animation and setting
                // hasStartedReload, so the weapon stays in its normal pose.
                if (ammo <= 0) { return; }
            }
        }

        //Play Reload Sound
        PreLoadedObjects.instance.UseAudioSource
        (
            PreLoadedObjects.instance.audioClip_WeapAKReloadStart,
            PIPScript.trans,
            weaponGM.transform.position,
            20f,
            1f,
            1f,
            0.2f,
            true,
            1f,
            true
        );

        //Get Animation
        PIPScript.gartetiaPlayerAnimScript.PlayAnim("Reload", true);
        // IK and head weights drop to 0 so the reload animation drives the hands. ReloadFinish and
        // CancelReload set them back to 1.
        PIPScript.gartetiaPlayerAnimScript.ikWeightLeftHand = 0f;
        PIPScript.gartetiaPlayerAnimScript.ikWeightRightHand = 0f;
        PIPScript.gartetiaPlayerAnimScript.HeadWeight = 0f;
        // Only the parent changes here. The local pose captured in Start is written back when the
        // reload ends.
        weaponGM.transform.parent = PIPScript.gartetiaWeaponGrenadesScript.grenadeInHandTrans;

        hasStartedReload = true;
    }

    /// <summary>
    /// Ends the reload: it restores the animation, IK and weapon pose, moves rounds from the
    /// reserve into the clip, clears the reload state for the local controller, and refreshes the
    /// HUD.
    /// </summary>
    public void ReloadFinish()
    {
        //Stop Animation
        PIPScript.gartetiaPlayerAnimScript.PlayAnim("Reload", false);
        PIPScript.gartetiaPlayerAnimScript.ikWeightLeftHand = 1f;
        PIPScript.gartetiaPlayerAnimScript.ikWeightRightHand = 1f;
        PIPScript.gartetiaPlayerAnimScript.HeadWeight = 1f;
        weaponGM.transform.parent = weaponGMStartParrent;
        weaponGM.transform.localPosition = weaponGMStartLocalPos;
        weaponGM.transform.localEulerAngles = weaponGMStartLocalEulerRot;
        
        PreLoadedObjects.instance.UseAudioSource
        (
            PreLoadedObjects.instance.audioClip_WeapAKReloadFinish,
            PIPScript.trans,
            weaponGM.transform.position,
            20f,
            1f,
            1f,
            0.2f,
            true,
            1f,
            true
        );


        // Full refill: with clipSize 30, clip 12 and ammo 90, 18 rounds move, leaving clip 30 and
        // ammo 72. Partial: with ammo 10, 10 rounds move (the lesser of 18 and 10), leaving clip
        // 22 and ammo 0. With ammo 0 nothing changes.
        if (ammo >= clipSize)
        {
            //Enough Bullets
            int _FillStack = clipSize - ammoInClip;
            ammoInClip = clipSize;
            ammo -= _FillStack;
        }
        else if (ammo > 0)
        {
            //Not Enough Bullets
            int _FillStack = Mathf.Min(clipSize - ammoInClip, ammo);
            ammoInClip += _FillStack;
            ammo -= _FillStack;
        }

        // The reload flags and isReadyToShoot are reset only when the controlling master exists
        // and is the local player.
        if (PIPScript.playerWhoIsControllingMeMasterScript != null)
        {
            if (PIPScript.playerWhoIsControllingMeMasterScript.isLocalPlayer)
            {
                PIPScript.playerWhoIsControllingMeMasterScript.npAttackScript.CallCmdReloadFinished(PIPScript.gartetiaPlayerInventoryScript.selectedItem);

                isReloading = false;
                reloadStartTime = 0f;
                hasStartedReload = false;
                isReadyToShoot = true;
            }
        }

        // When a left-hand gun is selected, zoom comes back on after the reload, as Equip does for
        // second guns.
        if (PIPScript.gartetiaPlayerInventoryScript.selectedItem2Left != 0)
        {
            OnFire2(true);
        }

        if (PIPScript.isLocalPlayer)
        {
            if (!isAK_2Left && !isM4_2Left)
            {
                CanvasHUD.instance.ammoInClipText.text = ammoInClip.ToString();
                CanvasHUD.instance.ammoText.text = ammo.ToString();
            }
            else
            {
                CanvasHUD.instance.ammoInClipSecondGunText.text = ammoInClip.ToString();
                CanvasHUD.instance.ammoSecondGunText.text = ammo.ToString();
            }
        }
    }

    /// <summary>
    /// Plays the empty-clip face expression and sound, sends the dry-fire command when the
    /// controlling player is local, and blocks further dry fires for 0.4 s.
    /// </summary>
    public void DryFire()
    {
        PIPScript.gartetiaPlayerAnimScript.PlayFaceExpression(2, 3);

        if (PIPScript.playerWhoIsControllingMeMasterScript != null)
        {
            if (PIPScript.playerWhoIsControllingMeMasterScript.isLocalPlayer)
            {
                PIPScript.playerWhoIsControllingMeMasterScript.npAttackScript.CallCmdDryFire(PIPScript.gartetiaPlayerInventoryScript.selectedItem);
            }
        }

        PreLoadedObjects.instance.UseAudioSource
        (
            PreLoadedObjects.instance.audioClip_WeapAKDryFire,
            PIPScript.trans,
            weaponGM.transform.position,
            20f,
            1f,
            1f,
            0.2f,
            true,
            1f,
            true
        );


        isReadyToDryFire = false;
        // Invoke calls the method by its string name, so renaming SetIsReadyToDryFireToTrue
        // without changing this string stops the flag from being reset. Equip(false) cancels this
        // timer with CancelInvoke.
        Invoke("SetIsReadyToDryFireToTrue", 0.4f);
    }

    void SetIsReadyToDryFireToTrue()
    {
        isReadyToDryFire = true;
    }

    /// <summary>
    /// Fires one shot for whichever weapon flags are set. Type 0 spawns a type 0 projectile, sends
    /// the matching attack command and starts the fire-rate delay. Types 1 and 2 only spawn a
    /// projectile of their own type with the given position and rotation. Every path except an
    /// early biplane return then lowers the clip by one.
    /// </summary>
    public void Shoot(int _type_0Local_1Client_2ServerBot, bool _isBulletCam, Vector3 _bulletPos, Vector3 _bulletEularNonLocal)
    {
        PIPScript.gartetiaPlayerAnimScript.PlayFaceExpression(2, 3);

        // Id passed to UseBullet: 1 for M4 variants, 2 for AK variants, 3 for the sniper and 4 for
        // the biplane guns. Rockets do not receive it.
        int _deathCounterIDType = 1;//M4 or AK
        float _gunSoundVolume = 0.5f;
        // Player-count threshold for the type 0 commands. With 3 players the full command with
        // position and rotation is sent; with 4 or more the _Opt command without arguments is
        // sent.
        int _bulletTransKey = 4;

        if (isM4 || isAK || isM4_2Left || isAK_2Left)
        {
            if (isM4 || isM4_2Left)
            {
                _deathCounterIDType = 1;
            }
            // The AK check comes after the M4 check, so a component with both kinds of flag gets
            // id 2.
            if (isAK || isAK_2Left)
            {
                _deathCounterIDType = 2;
            }

            // Left-hand guns apply recoil through Recoil2Left, and the others through Recoil, each
            // with a strength of 1.
            if (isAK_2Left || isM4_2Left)
            {
                PIPScript.gartetiaWeaponRecoilScript.Recoil2Left(1f);
            }
            else
            {
                PIPScript.gartetiaWeaponRecoilScript.Recoil(1f);
            }

            //Turn on MuzzleFlash
            PreLoadedObjects.instance.UseMuzzleFlash
            (
                muzzleFlashTrans,
                muzzleFlashTrans.position,
                muzzleFlashTrans.eulerAngles,
                muzzleFlashLightColor,
                5f,
                1.5f,
                0.05f,
                0,
                PIPScript.scale
            );

            //Play Fire Sound
            if (isM4 || isM4_2Left)
            {
                PreLoadedObjects.instance.UseAudioSource
                (
                    PreLoadedObjects.instance.audioClip_WeapM4Fire,
                    PIPScript.trans,
                    muzzleFlashTrans.position,
                    100f,
                    _gunSoundVolume,
                    1f,
                    0.2f,
                    true,
                    1f,
                    true
                );
            }
            if (isAK || isAK_2Left)
            {
                PreLoadedObjects.instance.UseAudioSource
                (
                    PreLoadedObjects.instance.audioClip_WeapAKFire,
                    PIPScript.trans,
                    muzzleFlashTrans.position,
                    100f,
                    _gunSoundVolume,
                    1f,
                    0.2f,
                    true,
                    1f,
                    true
                );
            }

            //SpawnBullet
            if (_type_0Local_1Client_2ServerBot == 0)
            {
                //SERVER
                PreLoadedObjects.instance.UseBullet //server bullet
                (
                    _bulletPos,
                    _bulletEularNonLocal,
                    0,//type
                    bulletDamage,
                    PIPScript.scale,
                    bulletSpeed,
                    bulletDrop,
                    bulletMaxDist,
                    _isBulletCam,
                    _deathCounterIDType
                );

                // After spawning the local bullet, the command for each set rifle flag is sent.
                // Its variant depends on numOfPlayers compared with _bulletTransKey.
                if (isAK)
                {
                    if (NetworkSceneMaster.instance.numOfPlayers < _bulletTransKey)
                    {
                        PIPScript.playerWhoIsControllingMeMasterScript.npAttackScript.CallCmdAttackAK(_bulletPos, _bulletEularNonLocal);
                    }
                    else
                    {
                        PIPScript.playerWhoIsControllingMeMasterScript.npAttackScript.CallCmdAttackAK_Opt();
                    }
                }

                if (isAK_2Left)
                {
                    if (NetworkSceneMaster.instance.numOfPlayers < _bulletTransKey)
                    {
                        PIPScript.playerWhoIsControllingMeMasterScript.npAttackScript.CallCmdAttackAK2Left(_bulletPos, _bulletEularNonLocal);
                    }
                    else
                    {
                        PIPScript.playerWhoIsControllingMeMasterScript.npAttackScript.CallCmdAttackAK2Left_Opt();
                    }
                }

                if (isM4)
                {
                    if (NetworkSceneMaster.instance.numOfPlayers < _bulletTransKey)
                    {
                        PIPScript.playerWhoIsControllingMeMasterScript.npAttackScript.CallCmdAttackM4(_bulletPos, _bulletEularNonLocal);
                    }
                    else
                    {
                        PIPScript.playerWhoIsControllingMeMasterScript.npAttackScript.CallCmdAttackM4_Opt();
                    }
                }

                if (isM4_2Left)
                {
                    if (NetworkSceneMaster.instance.numOfPlayers < _bulletTransKey)
                    {
                        PIPScript.playerWhoIsControllingMeMasterScript.npAttackScript.CallCmdAttackM42Left(_bulletPos, _bulletEularNonLocal);
                    }
                    else
                    {
                        PIPScript.playerWhoIsControllingMeMasterScript.npAttackScript.CallCmdAttackM42Left_Opt();
                    }
                }
            }
            // Types 1 and 2 only spawn a bullet of their own type, at the position and rotation
            // passed in. They send no command and start no fire-rate timer.
            if (_type_0Local_1Client_2ServerBot == 1)
            {
                //CLIENT
                PreLoadedObjects.instance.UseBullet //Client bullet
                (
                    _bulletPos,
                    _bulletEularNonLocal,
                    1,//type
                    bulletDamage,
                    PIPScript.scale,
                    bulletSpeed,
                    bulletDrop,
                    bulletMaxDist,
                    _isBulletCam,
                    _deathCounterIDType
                );
            }
            if (_type_0Local_1Client_2ServerBot == 2)
            {
                //BOT
                PreLoadedObjects.instance.UseBullet //Client bullet
                (
                    _bulletPos,
                    _bulletEularNonLocal,
                    2,//type
                    bulletDamage,
                    PIPScript.scale,
                    bulletSpeed,
                    bulletDrop,
                    bulletMaxDist,
                    _isBulletCam,
                    _deathCounterIDType
                );
            }

            //Call FireRateDelay
            if (_type_0Local_1Client_2ServerBot == 0)
            {
                // Only type 0 shots start the fire-rate delay. CanFireAgainDelay sets
                // isReadyToShoot back after rate_of_fire seconds.
                isReadyToShoot = false;
                Invoke("CanFireAgainDelay", rate_of_fire);
            }

            // The shell is thrown sideways at 6 units, plus a random offset up to 1 and the
            // player's rigidbody velocity, so it moves with the player. Rifle shells use scale
            // 0.4.
            PreLoadedObjects.instance.UseBulletShell
            (
                bulletSpawnTrans.position,
                bulletSpawnTrans.eulerAngles,
                bulletSpawnTrans.right * 6f + UnityEngine.Random.insideUnitSphere * 1f + PIPScript.rb.velocity,
                0.4f
            );
        }

        // The sniper path uses id 3, recoil 2.5 and a shell at scale 1, with its own fire sound.
        if (isSniper)
        {
            _deathCounterIDType = 3;

            PIPScript.gartetiaWeaponRecoilScript.Recoil(2.5f);

            PreLoadedObjects.instance.UseBulletShell
            (
                bulletSpawnTrans.position,
                bulletSpawnTrans.eulerAngles,
                bulletSpawnTrans.right * 6f + UnityEngine.Random.insideUnitSphere * 1f + PIPScript.rb.velocity,
                1f
            );

            PreLoadedObjects.instance.UseMuzzleFlash
            (
                muzzleFlashTrans,
                muzzleFlashTrans.position,
                muzzleFlashTrans.eulerAngles,
                muzzleFlashLightColor,
                5f,
                1.5f,
                0.05f,
                0,
                PIPScript.scale
            );

            PreLoadedObjects.instance.UseAudioSource
            (
                PreLoadedObjects.instance.audioClip_WeapSniperFire,
                PIPScript.trans,
                muzzleFlashTrans.position,
                100f,
                _gunSoundVolume,
                1f,
                0.2f,
                true,
                1f,
                true
            );

            if (_type_0Local_1Client_2ServerBot == 0)
            {
                //SERVER
                PreLoadedObjects.instance.UseBullet //server bullet
                (
                    _bulletPos,
                    _bulletEularNonLocal,
                    0,//type
                    bulletDamage,
                    PIPScript.scale,
                    bulletSpeed,
                    bulletDrop,
                    bulletMaxDist,
                    _isBulletCam,
                    _deathCounterIDType
                );
                PIPScript.playerWhoIsControllingMeMasterScript.npAttackScript.CallCmdAttackAK(_bulletPos, _bulletEularNonLocal);
            }
            if (_type_0Local_1Client_2ServerBot == 1)
            {
                //CLIENT
                PreLoadedObjects.instance.UseBullet //Client bullet
                (
                    _bulletPos,
                    _bulletEularNonLocal,
                    1,//type
                    bulletDamage,
                    PIPScript.scale,
                    bulletSpeed,
                    bulletDrop,
                    bulletMaxDist,
                    _isBulletCam,
                    _deathCounterIDType
                );
            }
            if (_type_0Local_1Client_2ServerBot == 2)
            {
                //BOT
                PreLoadedObjects.instance.UseBullet //Client bullet
                (
                    _bulletPos,
                    _bulletEularNonLocal,
                    2,//type
                    bulletDamage,
                    PIPScript.scale,
                    bulletSpeed,
                    bulletDrop,
                    bulletMaxDist,
                    _isBulletCam,
                    _deathCounterIDType
                );
            }

            //Call FireRateDelay
            if (_type_0Local_1Client_2ServerBot == 0)
            {
                isReadyToShoot = false;
                Invoke("CanFireAgainDelay", rate_of_fire);
            }
        }

        // The bazooka path uses recoil 3 and spawns a rocket with the rocket tuning values,
        // passing string.Empty as the last argument.
        if (isBazooka)
        {
            //send go to weapon recoil scritp for recoil
            PIPScript.gartetiaWeaponRecoilScript.Recoil(3f);

            if (_type_0Local_1Client_2ServerBot == 0)
            {
                PreLoadedObjects.instance.UseRocket //Server Bazooka Rocket
                (
                    _bulletPos,
                    _bulletEularNonLocal,
                    0,//type
                    rocketDamage,
                    PIPScript.scale,
                    rocketSpeed,
                    rocketMaxSpeed,
                    rocketDrop,
                    rocketMaxDist,
                    string.Empty
                );
                PIPScript.playerWhoIsControllingMeMasterScript.npAttackScript.CallCmdAttackBazooka(_bulletPos, _bulletEularNonLocal);
            }
            if (_type_0Local_1Client_2ServerBot == 1)
            {
                PreLoadedObjects.instance.UseRocket //Client Bazooka Rocket 
                (
                    _bulletPos,
                    _bulletEularNonLocal,
                    1,//type
                    rocketDamage,
                    PIPScript.scale,
                    rocketSpeed,
                    rocketMaxSpeed,
                    rocketDrop,
                    rocketMaxDist,
                    string.Empty
                );
            }

            if (_type_0Local_1Client_2ServerBot == 2)
            {
                //BOT
                PreLoadedObjects.instance.UseRocket //Client bullet
                (
                    _bulletPos,
                    _bulletEularNonLocal,
                    2,//type
                    rocketDamage,
                    PIPScript.scale,
                    rocketSpeed,
                    rocketMaxSpeed,
                    rocketDrop,
                    rocketMaxDist,
                    string.Empty
                );
            }

            //Call FireRateDelay
            if (_type_0Local_1Client_2ServerBot == 0)
            {
                // No fire-rate timer is started for the bazooka. isReadyToShoot stays false until
                // Equip, CancelReload or a local ReloadFinish sets it.
                isReadyToShoot = false;
            }
        }

        if (isBiplaneGunL)
        {
            // Without a biplane, the method returns before any effect and before the clip
            // decrement.
            if (PIPScript.gartetiaPlayerVehiclesScript.vehicleBiplaneScript == null)
            {
                return;
            }

            _deathCounterIDType = 4;

            // The spawn point is the biplane's left gun, and all of its effects use scale 2
            // instead of PIPScript.scale.
            Transform _bulletSpawnTrans = PIPScript.gartetiaPlayerVehiclesScript.vehicleBiplaneScript.gunTransL;
            float _scale = 2f;

            // The left gun's shell starts 0.1 lower and ejects along -right with the biplane's
            // velocity. The right gun ejects along +right.
            PreLoadedObjects.instance.UseBulletShell
            (
                _bulletSpawnTrans.position + new Vector3(0f, -0.1f, 0f),
                _bulletSpawnTrans.eulerAngles,
                _bulletSpawnTrans.right * -6f + UnityEngine.Random.insideUnitSphere * 1f + PIPScript.gartetiaPlayerVehiclesScript.vehicleBiplaneScript.rb.velocity,
                _scale
            );

            PreLoadedObjects.instance.UseMuzzleFlash
            (
                _bulletSpawnTrans,
                _bulletSpawnTrans.position,
                _bulletSpawnTrans.eulerAngles,
                muzzleFlashLightColor,
                5f,
                1.5f,
                0.05f,
                0,
                _scale
            );

            PreLoadedObjects.instance.UseAudioSource
            (
                PreLoadedObjects.instance.audioClip_WeapBiplaneFire,
                PIPScript.trans,
                _bulletSpawnTrans.position,
                100f,
                _gunSoundVolume,
                1f,
                0.2f,
                true,
                1f,
                true
            );

            // The type 0 bullet and command use the gun transform and ignore the passed position.
            // Types 1 and 2 use the values passed in.
            if (_type_0Local_1Client_2ServerBot == 0)
            {
                //SERVER
                PreLoadedObjects.instance.UseBullet //server bullet
                (
                    _bulletSpawnTrans.position,
                    _bulletSpawnTrans.eulerAngles,
                    0,//type
                    bulletDamage,
                    _scale,
                    bulletSpeed,
                    bulletDrop,
                    bulletMaxDist,
                    _isBulletCam,
                    _deathCounterIDType
                );

                if (NetworkSceneMaster.instance.numOfPlayers < _bulletTransKey)
                {
                    PIPScript.playerWhoIsControllingMeMasterScript.npAttackScript.CallCmdAttackBiplaneL(_bulletSpawnTrans.position, _bulletSpawnTrans.eulerAngles);
                }
                else
                {
                    PIPScript.playerWhoIsControllingMeMasterScript.npAttackScript.CallCmdAttackBiplaneL_Opt();
                }
            }
            if (_type_0Local_1Client_2ServerBot == 1)
            {
                //CLIENT
                PreLoadedObjects.instance.UseBullet //Client bullet
                (
                    _bulletPos,
                    _bulletEularNonLocal,
                    1,//type
                    bulletDamage,
                    _scale,
                    bulletSpeed,
                    bulletDrop,
                    bulletMaxDist,
                    _isBulletCam,
                    _deathCounterIDType
                );
            }
            if (_type_0Local_1Client_2ServerBot == 2)
            {
                //BOT
                PreLoadedObjects.instance.UseBullet //Client bullet
                (
                    _bulletPos,
                    _bulletEularNonLocal,
                    2,//type
                    bulletDamage,
                    _scale,
                    bulletSpeed,
                    bulletDrop,
                    bulletMaxDist,
                    _isBulletCam,
                    _deathCounterIDType
                );
            }

            //Call FireRateDelay
            if (_type_0Local_1Client_2ServerBot == 0)
            {
                isReadyToShoot = false;
                Invoke("CanFireAgainDelay", rate_of_fire);
            }
        }

        if (isBiplaneGunR)
        {
            if (PIPScript.gartetiaPlayerVehiclesScript.vehicleBiplaneScript == null)
            {
                return;
            }

            _deathCounterIDType = 4;

            // Mirrors the left gun but uses the biplane's right gun transform and the right-gun
            // commands.
            Transform _bulletSpawnTrans = PIPScript.gartetiaPlayerVehiclesScript.vehicleBiplaneScript.gunTransR;
            float _scale = 2f;

            PreLoadedObjects.instance.UseBulletShell
            (
                _bulletSpawnTrans.position,
                _bulletSpawnTrans.eulerAngles,
                _bulletSpawnTrans.right * 6f + UnityEngine.Random.insideUnitSphere * 1f + PIPScript.gartetiaPlayerVehiclesScript.vehicleBiplaneScript.rb.velocity,
                _scale
            );

            PreLoadedObjects.instance.UseMuzzleFlash
            (
                _bulletSpawnTrans,
                _bulletSpawnTrans.position,
                _bulletSpawnTrans.eulerAngles,
                muzzleFlashLightColor,
                5f,
                1.5f,
                0.05f,
                0,
                _scale
            );

            PreLoadedObjects.instance.UseAudioSource
            (
                PreLoadedObjects.instance.audioClip_WeapSniperFire,
                PIPScript.trans,
                _bulletSpawnTrans.position,
                100f,
                _gunSoundVolume,
                1f,
                0.2f,
                true,
                1f,
                true
            );

            if (_type_0Local_1Client_2ServerBot == 0)
            {
                //SERVER
                PreLoadedObjects.instance.UseBullet //server bullet
                (
                    _bulletSpawnTrans.position,
                    _bulletSpawnTrans.eulerAngles,
                    0,//type
                    bulletDamage,
                    _scale,
                    bulletSpeed,
                    bulletDrop,
                    bulletMaxDist,
                    _isBulletCam,
                    _deathCounterIDType
                );
                if (NetworkSceneMaster.instance.numOfPlayers < _bulletTransKey)
                {
                    PIPScript.playerWhoIsControllingMeMasterScript.npAttackScript.CallCmdAttackBiplaneR(_bulletSpawnTrans.position, _bulletSpawnTrans.eulerAngles);
                }
                else
                {
                    PIPScript.playerWhoIsControllingMeMasterScript.npAttackScript.CallCmdAttackBiplaneR_Opt();
                }
            }
            if (_type_0Local_1Client_2ServerBot == 1)
            {
                //CLIENT
                PreLoadedObjects.instance.UseBullet //Client bullet
                (
                    _bulletPos,
                    _bulletEularNonLocal,
                    1,//type
                    bulletDamage,
                    _scale,
                    bulletSpeed,
                    bulletDrop,
                    bulletMaxDist,
                    _isBulletCam,
                    _deathCounterIDType
                );
            }
            if (_type_0Local_1Client_2ServerBot == 2)
            {
                //BOT
                PreLoadedObjects.instance.UseBullet //Client bullet
                (
                    _bulletPos,
                    _bulletEularNonLocal,
                    2,//type
                    bulletDamage,
                    _scale,
                    bulletSpeed,
                    bulletDrop,
                    bulletMaxDist,
                    _isBulletCam,
                    _deathCounterIDType
                );
            }

            //Call FireRateDelay
            if (_type_0Local_1Client_2ServerBot == 0)
            {
                isReadyToShoot = false;
                Invoke("CanFireAgainDelay", rate_of_fire);
            }
        }


        // Every call lowers the clip by one, even for client and bot replays. A biplane gun that
        // returns early skips this decrement.
        ammoInClip--;

        // Only a type 0 shot updates the HUD clip count. Left-hand guns write to the second-gun
        // text.
        if (_type_0Local_1Client_2ServerBot == 0)
        {
            if (!isAK_2Left && !isM4_2Left)
            {
                CanvasHUD.instance.ammoInClipText.text = ammoInClip.ToString();
            }
            else
            {
                CanvasHUD.instance.ammoInClipSecondGunText.text = ammoInClip.ToString();
            }
        }
    }

    /// <summary>
    /// Reached only through the Invoke string in Shoot, so a rename must change those strings too.
    /// Equip(false) can cancel it with CancelInvoke, and Equip(true) sets the flag again.
    /// </summary>
    void CanFireAgainDelay()
    {
        isReadyToShoot = true;
    }
}
