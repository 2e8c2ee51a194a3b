/*
 * Simulates a bullet in discrete steps: Bullet() places it and runs IterateBullet, which calls
 * FireBullet, and FireBullet reschedules IterateBullet with Invoke after each step. Each step
 * raycasts one segment ahead, reacts to the first tagged surface it hits, and then either moves on
 * or waits out the rest of the step. The bullet transform jumps ahead segment by segment while the
 * separate, unparented tracer object glides after it in Update, so what is drawn trails the
 * simulation. Hit count, damage falloff and pass-through loss decide when the loop ends. BulletOff
 * resets shared state so the same component can be fired again. Local-player bullets send damage
 * and effects over the network, server-bot bullets damage through the bot manager, and dummies
 * only show the shot.
 */
using UnityEngine;
using UnityEngine.UI;


public class GartetiaWeaponBullet : MonoBehaviour {

	/// <summary>
	/// Layers tested by both raycasts; Awake loads the weapon-bullet mask, and Bullet swaps in the
	/// server-bot mask for role 2 without ever swapping back.
	/// </summary>
	LayerMask mask;
	Vector3 bulletStartPos;
	float bulletDist;
	bool bulletHasHit;
	/// <summary>
	/// Damage at zero distance for the current stretch of flight; it is cut by 1.2 after each hit,
	/// so later segments fall off from a lower base.
	/// </summary>
	int startDamage;
    /// <summary>
    /// Surfaces hit so far; reaching bulletHitCountMax ends iteration, and several branches set it
    /// straight to the max to stop the bullet early.
    /// </summary>
    int bulletHitCount;
    /// <summary>
    /// Where the current raycast began, used to time the shortened wait after a hit.
    /// </summary>
    Vector3 posAtStartOfIteration;
    public bool isClientTracerDummy;
    public bool isServerBullet;
    public bool isLocalPlayerBullet;

    public AudioSource bulletWizzAudio;
    public NetPlayer_Attack npAttackScript;
    public Transform bulletCamTrans;
    public GameObject bulletTracer;
    public GameObject bulletTracerMesh;
    public Vector3 bulletTracerTrargetPos;
    public Transform ExitHoleRayCastTrans;
    public MeshRenderer[] mrArray;
    public bool isInUse;
    public Transform localPosAndRotCalTrans;
    public int damgeID;

    bool isUsingBulletCam;
    public TrailRenderer trailRenderer;
    int trailAndMeshSettingsID;

    /// <summary>
    /// Each step covers bulletIterDist * bulletSpeed meters and then waits bulletIterWait /
    /// bulletSpeed seconds; with both at 1 and speed 15.7, that is 15.7 m every 0.0637 s, about 246
    /// m/s.
    /// </summary>
    float bulletIterDist = 1;
    float bulletIterWait = 1;
    float bulletTracerMetersPerSecond = 1;

    public float bulletSpeed = 15.7f;
    public float maxBulletDist = 600f;
    public float bulletDrop = 1.7f;
    public int damage = 80;
    int bulletHitCountMax = 5;
    public int minDamageToPassThroughWalls = 19;
    public float scale = 1;
    Vector3 lastPosOfSoundPlayed = Vector3.zero;
    bool canPlaySoundOnImpactYet = true;
    public bool isCamStillFollowingBullet = true;
    void Awake()
    {
        mask = PreLoadedObjects.instance.maskWeaponBullet;

        // Unparenting lets the tracer move on its own in world space instead of jumping with the
        // bullet each step.
        bulletTracer.transform.parent = null;
        BulletOff();
        trailRenderer.minVertexDistance = 5f;
    }

    void Update()
	{
        // The tracer moves at bulletSpeed squared per second, which equals the bullet's step
        // length over its wait, so the visible tracer keeps pace; for 15.7 that is about 246.5
        // m/s.
        bulletTracer.transform.position = Vector3.MoveTowards(bulletTracer.transform.position, this.transform.position, (bulletTracerMetersPerSecond * bulletSpeed) * (bulletIterDist * bulletSpeed) * Time.deltaTime);

        // Once no more hits are allowed, hiding waits until the tracer is within 1.1 m, so the
        // shot doesn't vanish short of the impact.
        if (bulletHitCount >= bulletHitCountMax && Vector3.Distance(bulletTracer.transform.position, this.transform.position) < 1.1f)
        {
            BulletOff();
        }

        bulletTracer.transform.rotation = Quaternion.Lerp(bulletTracer.transform.rotation, this.transform.rotation, 20 * Time.deltaTime);
    }

	/// <summary>
	/// Starts or restarts a shot; the third argument picks the role (0 local player, 1 tracer
	/// dummy, 2 server bot). The role flags are only ever set here and are never cleared.
	/// </summary>
	public void Bullet(Vector3 _pos, Vector3 _rotEularNOTLOCAL, int _id_0localplayer_1dummy_2serverbot, int _damage, float _scale, float _speed, float _bulletDrop, float _maxDist, bool isBulletCam, int _trailAndMeshSettingsID)
	{

        isUsingBulletCam = isBulletCam;

        if (_id_0localplayer_1dummy_2serverbot == 0)
        {
            isLocalPlayerBullet = true;
        }

        if (_id_0localplayer_1dummy_2serverbot == 1)
        {
            isClientTracerDummy = true;
        }

        if (_id_0localplayer_1dummy_2serverbot == 2)
        {
            isServerBullet = true;
            mask = PreLoadedObjects.instance.maskServerBotBullet;
        }

        // The trail is switched off first, so settings other than 1 to 4 leave it off. Settings 1
        // and 2 use a 1 s trail, 3 a 4 s trail and 4 a 2 s trail, all 0.1 wide times scale.
        if (trailRenderer.enabled)
        {
            trailRenderer.enabled = false;
        }

        trailAndMeshSettingsID = _trailAndMeshSettingsID;

        if (trailAndMeshSettingsID == 1)
        {
            trailRenderer.enabled = true;
            trailRenderer.time = 1f;
            trailRenderer.startWidth = .1f * _scale;
        }

        if (trailAndMeshSettingsID == 2)
        {
            trailRenderer.enabled = true;
            trailRenderer.time = 1f;
            trailRenderer.startWidth = .1f * _scale;
        }

        if (trailAndMeshSettingsID == 3)
        {
            trailRenderer.enabled = true;
            trailRenderer.time = 4f;
            trailRenderer.startWidth = .1f * _scale;
        }

        if (trailAndMeshSettingsID == 4)
        {
            trailRenderer.enabled = true;
            trailRenderer.time = 2f;
            trailRenderer.startWidth = .1f * _scale;
        }

        if (isUsingBulletCam && NetPlayerMaster.instance != null)
        {
            NetPlayerMaster.instance.PIPScript.gartetiaPlayerCamScript.SetBulletCam(bulletTracer.transform);
        }

        // When a bullet still in flight is reused, its pending IterateBullet is cancelled and its
        // hit state cleared, so the old and new step chains don't run at once.
        if (isInUse)
        {
            bulletDist = 0;
            bulletHitCount = 0;
            bulletHasHit = false;
            this.CancelInvoke();
        }
        
        //save settings
		damage = _damage;
		bulletSpeed = _speed;
		scale = _scale;
		maxBulletDist = _maxDist;
		bulletDrop = _bulletDrop;

        //set tracer transform
        bulletTracer.transform.position = _pos;
        bulletTracer.transform.eulerAngles = _rotEularNOTLOCAL;

        //set weapon bullet transform
        this.transform.position = _pos;
        this.transform.eulerAngles = _rotEularNOTLOCAL;

        //turn on bullet mesh
        foreach (MeshRenderer mr in mrArray)
		{
			mr.enabled = true;
		}

		startDamage = damage;
        // Example: damage 80 with scale 0.5 gives a base of 40.
        startDamage = Mathf.RoundToInt(startDamage * scale);

		//adjust bullet tracer to be long
		bulletTracerMesh.transform.localScale = new Vector3(scale, scale, scale * bulletSpeed);
        bulletStartPos = this.transform.position;

        // Only bullets fired by others get the whiz sound, with random volume and pitch, audible
        // within 21 m.
        if (_id_0localplayer_1dummy_2serverbot == 1 || _id_0localplayer_1dummy_2serverbot == 2)
        {
            bulletWizzAudio.rolloffMode = AudioRolloffMode.Linear;
            bulletWizzAudio.maxDistance = 21f;
            bulletWizzAudio.volume = UnityEngine.Random.Range(0.8f, 1f);
            bulletWizzAudio.pitch = UnityEngine.Random.Range(1.8f, 2f);
            bulletWizzAudio.Play();
        }
        // The first step runs right away; later steps are scheduled by FireBullet itself.
        IterateBullet();

        isInUse = true;
	}

	/// <summary>
	/// Hides the bullet and parks the tracer at its position, cancels pending steps and ends any
	/// bullet cam. Trails for settings 3 and 4 stay enabled here and are switched off at the start
	/// of the next Bullet call.
	/// </summary>
	void BulletOff()
	{
        foreach (MeshRenderer mr in mrArray)
        {
            mr.enabled = false;
        }

        bulletTracer.transform.position = this.transform.position;
        bulletTracer.transform.rotation = this.transform.rotation;

        bulletDist = 0;
        bulletHitCount = 0;
		bulletHasHit = false;
		this.CancelInvoke();

		bulletTracerMesh.transform.localScale = new Vector3(1, 1, 1);
        bulletWizzAudio.Stop();
        isInUse = false;

        if (isUsingBulletCam && NetPlayerMaster.instance != null)
        {
            NetPlayerMaster.instance.PIPScript.gartetiaPlayerCamScript.EndBulletCam();
        }
        if (trailAndMeshSettingsID == 1)
        {
            trailRenderer.enabled = false;
        }

        if (trailAndMeshSettingsID == 2)
        {
            trailRenderer.enabled = false;       
        }

        isUsingBulletCam = false;
    }

	/// <summary>
	/// One simulation step: recompute falloff, apply the pass-through penalty from the previous
	/// hit, raycast one segment ahead, react to at most one surface, then either advance and
	/// reschedule or schedule a shortened wait from the hit point.
	/// </summary>
	void FireBullet()
	{
        Transform hitTrans = null;

        // Distance is measured to the tracer, not the bullet, so falloff and the range limit lag
        // behind the simulated position.
        bulletDist = Vector3.Distance(bulletStartPos, bulletTracer.transform.position);

        // Linear falloff loses 1% of half the base per meter, clamped to 1..1000; startDamage / 2
        // is integer division. Example: base 80 at 100 m gives 80 - 100 * 0.4 = 40, and at 200 m
        // or more it clamps to 1.
        damage = Mathf.RoundToInt (Mathf.Clamp ((startDamage - (bulletDist * (.01f * (startDamage / 2)))),1,1000));

        if (bulletHasHit && bulletHitCount < bulletHitCountMax)
        {
            // The 0.1 m nudge past the last hit point keeps the next raycast from starting on the
            // surface it just struck.
            this.transform.position = this.transform.position + (this.transform.forward * .1f);
        }

        if (bulletHasHit)
        {
            // Each surface passed through lowers the base by a factor of 1.2; for example, 80
            // becomes 67.
            startDamage = Mathf.RoundToInt(startDamage / 1.2f);

            //if damage after effects of distance and punching through materials is less then... clear bullet
            if (Mathf.RoundToInt(damage / 1.2f) < minDamageToPassThroughWalls)
            {
                bulletHitCount = bulletHitCountMax;
            }
        }
        bulletHasHit = false;

        // The impact-sound flag is re-armed once the bullet is more than 14 m from where it was
        // last set after the first hit.
        if (bulletHitCount > 0 && Vector3.Distance(lastPosOfSoundPlayed, this.transform.position) > 14)
        {
            canPlaySoundOnImpactYet = true;
        }

        posAtStartOfIteration = this.transform.position;
		RaycastHit hit;
        // Triggers are included, so trigger colliders on the mask also stop the bullet.
        if (Physics.Raycast(this.transform.position, this.transform.forward, out hit, bulletIterDist * bulletSpeed, ((int)mask), QueryTriggerInteraction.Collide))
        {
            hitTrans = hit.collider.transform;

            // The first hit point goes to the bullet cam once; after that the cam is no longer
            // updated.
            if (isUsingBulletCam && NetPlayerMaster.instance != null)
            {
                NetPlayerMaster.instance.PIPScript.gartetiaPlayerCamScript.SetBulletCamHitPos(hit.point);
                isUsingBulletCam = false;
            }

            // Each tag branch checks bulletHasHit, so only the first matching branch reacts in a
            // step, and the final fallback catches every other surface.
            if (!bulletHasHit && hit.collider.tag == "PlayerHitboxes")
            {
                GartetiaPlayerHitbox hitScript = hit.collider.GetComponent<GartetiaPlayerHitbox>();

                // The local shooter decides the hit and sends it; permission is checked against
                // the shooter's array ID as a string.
                if (isLocalPlayerBullet && hitScript.pipScript.CanAcceptDamageFrom(npAttackScript.npMasterScript.PIPScript.playerArrayID.ToString()))
                {
                    int hitPlayerArrayID = hitScript.pipScript.playerArrayID;
                    // The hitbox multiplier scales the falloff damage; for example, 40 with 2.5
                    // gives 100.
                    int localDamage = Mathf.RoundToInt(damage * hitScript.DamageMultiplier);
                    npAttackScript.CallCmdDamagePlayerAndCalForce(hitPlayerArrayID, npAttackScript.npMasterScript.PIPScript.playerArrayID, localDamage, damgeID, hitScript.hitBoxArrayID);

                    //calculate local hit pos and rotation offset from ragdoll moving in different ways
                    localPosAndRotCalTrans.position = hit.point;
                    localPosAndRotCalTrans.rotation = Quaternion.LookRotation(hit.normal);
                    localPosAndRotCalTrans.parent = hit.collider.transform;
                    Vector3 localPosCal = localPosAndRotCalTrans.localPosition;
                    Vector3 localRotCal = localPosAndRotCalTrans.localEulerAngles;

                    //do a blood spurt to local player
                    int bloodAmount = Mathf.RoundToInt(localDamage / 10);
                    PreLoadedObjects.instance.UseBulletHitBlood(hitPlayerArrayID, hitScript.hitBoxArrayID, bloodAmount, bloodAmount, localPosCal, localRotCal, this.scale);

                    //tell the sever to do a blood spurt to whole server using same settings
                    npAttackScript.CallCmdBloodEffect(hitPlayerArrayID, hitScript.hitBoxArrayID, localPosCal, localRotCal, bloodAmount, this.scale);

                    localPosAndRotCalTrans.parent = null;
                }

                // Server-bot bullets check permission against this object's name and send damage
                // through the bot manager; if the manager is missing, an error is logged.
                if (isServerBullet && hitScript.pipScript.CanAcceptDamageFrom(this.gameObject.name))
                {
                    if (BotsNetMast.instance != null)
                    {
                        BotsNetMast.instance.BotDamagePlayer(hitScript.pipScript.playerArrayID, 99, Mathf.RoundToInt(damage * hitScript.DamageMultiplier), 0, hitScript.hitBoxArrayID);
                    }
                    else
                    {
                        Debug.LogError("No Bot Script Instance Found In Bullet Script");
                    }
                }

                this.transform.position = hit.point;
                bulletHasHit = true;
                bulletHitCount = bulletHitCount + 1;
                
                RayCastExitHole();
            }

            // Destructible pieces take damage and a push of forward * damage only from the local
            // shooter, but every role spawns the surface hit effect.
            if (!bulletHasHit && hit.collider.tag == "De_StructPiece")
            {
                //set local dust amount
                if (isLocalPlayerBullet)
                {
                    hit.collider.GetComponent<De_Struct_Group3>().TakeDamageFromLocalPlayer(damage, this.transform.forward * damage, hit.point);
                }

                //also do desert and non desert hit for dirt effect on ground/wall/missing desert effect for non drsert levels
                hitTrans = hit.collider.transform;
                PreLoadedObjects.instance.UseBulletHitDesert(hitTrans, hit.point, hit.normal, scale);
                
                this.transform.position = hit.point;
                bulletHasHit = true;
                bulletHitCount = bulletHitCount + 1;

                RayCastExitHole();
            }

            // Hitting a grenade on someone's belt lets the local shooter explode it at the hit
            // point and remove it from that player's inventory.
            if (!bulletHasHit && hit.collider.CompareTag("BeltGrenade"))
            {
                GartetiaPlayerHitbox hitScript = hit.collider.GetComponent<GartetiaPlayerHitbox>();

                if (isLocalPlayerBullet && hitScript.pipScript.CanAcceptDamageFrom(npAttackScript.npMasterScript.PIPScript.playerArrayID.ToString()))
                {
                    NetPlayerMaster.instance.PIPScript.gartetiaWeaponGrenadesScript.Explode(hit.point, 0, hitScript.pipScript.scale, 6);
                    NetPlayerMaster.instance.npInventoryScript.CallCmdSubtractShotBeltGrenade(hitScript.pipScript.playerArrayID);
                    CanvasToolTip.instance.Use("You Shot A Grenade Off Of "+ hitScript.pipScript.playerName+"'s Blet!", 2, 4);
                }

                if (isServerBullet && hitScript.pipScript.CanAcceptDamageFrom(this.gameObject.name))
                {
                    if (BotsNetMast.instance != null)
                    { }
                    else
                    {
                        Debug.LogError("No Bot Script Instance Found In Bullet Script");
                    }
                }
                
                this.transform.position = hit.point;
                bulletHasHit = true;
                bulletHitCount = bulletHitCount + 1;
                RayCastExitHole();
            }

            // Rockets only stop the step and allow an exit raycast; no effect is spawned here.
            if (!bulletHasHit && hit.collider.CompareTag("LiveRocket"))
            {
                this.transform.position = hit.point;
                bulletHasHit = true;
                bulletHitCount = bulletHitCount + 1;
                RayCastExitHole();
            }

            if (!bulletHasHit && hit.collider.CompareTag("ShootPlayerItem"))
            {
                GartetiaPlayerHitbox hitScript = hit.collider.GetComponent<GartetiaPlayerHitbox>();

                if (isLocalPlayerBullet)
                {
                    if (hitScript.pipScript.CanAcceptDamageFrom(npAttackScript.npMasterScript.PIPScript.playerArrayID.ToString()))
                    {
                        // Later flags override earlier ones, so if several are set, the last one
                        // checked wins.
                        int selectedWeaponID = 0;//knife 5, other = knife i.e., nothing

                        if (hitScript.isM4)
                        {
                            selectedWeaponID = 1;
                        }
                        if (hitScript.isAK)
                        {
                            selectedWeaponID = 2;
                        }
                        if (hitScript.isSniper)
                        {
                            selectedWeaponID = 3;
                        }
                        if (hitScript.isBazooka)
                        {
                            selectedWeaponID = 4;
                        }
                        if (hitScript.isM42Left)
                        {
                            selectedWeaponID = 7;
                        }
                        if (hitScript.isAK2Left)
                        {
                            selectedWeaponID = 8;
                        }

                        // damage / 3 is integer division; for example, damage 40 gives a force
                        // vector 13 long, which is rounded per axis before sending.
                        Vector3 forceAmount = this.transform.forward * (damage / 3);
                        localPosAndRotCalTrans.rotation = Quaternion.LookRotation(hit.normal);
                        NetPlayerMaster.instance.npInventoryScript.CallCmdKnockWeaponOutOfHands(hitScript.pipScript.playerArrayID, selectedWeaponID, Mathf.RoundToInt(forceAmount.x), Mathf.RoundToInt(forceAmount.y), Mathf.RoundToInt(forceAmount.z), UnityEngine.Random.Range(0, 10), NetPlayerMaster.instance.PIPScript.playerArrayID, hit.point, localPosAndRotCalTrans.eulerAngles); //right/left, forward/back(-), up/down 
                        PreLoadedObjects.instance.UseBulletHitMetal(null,hit.point, localPosAndRotCalTrans.eulerAngles, 1f);
                        CanvasToolTip.instance.Use("You Shot Weapon Out Of " + hitScript.pipScript.playerName + "'s Hands!", 2, 4);
                    }

                    this.transform.position = hit.point;
                    bulletHasHit = true;
                    bulletHitCount = bulletHitCount + 1;
                    RayCastExitHole();
                }

                if (isServerBullet && hitScript.pipScript.CanAcceptDamageFrom(this.gameObject.name))
                {
                    if (BotsNetMast.instance != null)
                    { }
                    else
                    {
                        Debug.LogError("No Bot Script Instance Found In Bullet Script");
                    }
                }

                this.transform.position = hit.point;
                bulletHasHit = true;
                bulletHitCount = bulletHitCount + 1;
            }

            //hit nothing/ didnt hit human or desert thing
            if (!bulletHasHit)
            {
                // Any other surface gets the generic hit effect, and Terrain also ends the bullet
                // outright.
                PreLoadedObjects.instance.UseBulletHitDesert(hitTrans, hit.point, hit.normal, scale);

                this.transform.position = hit.point;
                bulletHasHit = true;
                bulletHitCount = bulletHitCount + 1;
                RayCastExitHole();

                if (hit.collider.tag == "Terrain")
                {
                    bulletHitCount = bulletHitCountMax;
                }
            }
        }

        // After the first impact, the code records where it happened and holds the impact-sound
        // flag off.
        if (bulletHitCount == 1)
        {
            lastPosOfSoundPlayed = this.transform.position;
            canPlaySoundOnImpactYet = false;
        }
        

        if (!bulletHasHit)
        {
            bulletTracerTrargetPos = this.transform.position;
            this.transform.Translate(0, 0, bulletIterDist * bulletSpeed);
            // Drop grows with distance: pitch rises by (bulletDist / maxBulletDist) * bulletDrop
            // degrees per step. For example, 300 of 600 m with drop 1.7 adds 0.85 degrees, tilting
            // forward downward.
            this.transform.localEulerAngles += new Vector3(1f * (bulletDist / maxBulletDist) * bulletDrop, 0, 0); //normalize then add double overall drop

            Invoke("IterateBullet", (bulletIterWait / bulletSpeed));
        }
        else
        {
            //we need to find how far bullet moved in last iteration, so we can see how much in previous iteration it went before hitting and then iterate the bullet to
            //start right where it hit and iterate the remaining distance it has.
            float distance = Vector3.Distance(posAtStartOfIteration, this.transform.position);
            // Example: if the bullet moved 5 m of a 15.7 m step before the hit, the next step
            // comes after 0.0637 * (1 - 5 / 15.7) ≈ 0.043 s.
            Invoke("IterateBullet", (bulletIterWait / bulletSpeed) * (1f - distance / (bulletIterDist * bulletSpeed)));
        }

        // The range limit ends the shot even when a step is already scheduled, since BulletOff
        // cancels pending invokes.
        if (bulletDist > maxBulletDist)
        {
            TellDamageDoneToplayers();
            BulletOff();
        }        
	}

    /// <summary>
    /// Each scheduled step enters here. Once the hit count reaches the max, rescheduling stops, and
    /// Update hides the bullet when the tracer catches up.
    /// </summary>
    void IterateBullet()
    {
        if (bulletHitCount < bulletHitCountMax)
        {
            FireBullet();
        }
    }

    /// <summary>
    /// Casts up to 2 m from the exit-hole transform, with the same mask but default trigger
    /// handling, to place an exit effect only: blood on hitboxes when the shooter is local, the
    /// surface effect otherwise. No damage is sent from here.
    /// </summary>
    void RayCastExitHole()
	{
        if (bulletHitCount >= bulletHitCountMax)
        {
            return;
        }

		RaycastHit hit;
		if (Physics.Raycast(ExitHoleRayCastTrans.position, ExitHoleRayCastTrans.forward, out hit, 2, ((int)mask)))
		{
			Transform hitTrans = hit.collider.transform;

            if (hit.collider.tag == "PlayerHitboxes" || hit.collider.tag == "BleedsWhenShot")
            {
                GartetiaPlayerHitbox hitScript = hit.collider.GetComponent<GartetiaPlayerHitbox>();

                if (isLocalPlayerBullet)
                {

                    //calculate local hit pos and rotation offset from ragdoll moving in different ways
                    int hitPlayerArrayID = hitScript.pipScript.playerArrayID;
                    int localHitBoxArrayID = hitScript.hitBoxArrayID;
                    int localDamage = Mathf.RoundToInt(damage * hitScript.DamageMultiplier);

                    localPosAndRotCalTrans.position = hit.point;
                    localPosAndRotCalTrans.rotation = Quaternion.LookRotation(hit.normal);
                    localPosAndRotCalTrans.parent = hit.collider.transform;
                    Vector3 localPosCal = localPosAndRotCalTrans.localPosition;
                    Vector3 localRotCal = localPosAndRotCalTrans.localEulerAngles;

                    //do a blood spurt to local player
                    int bloodAmount = Mathf.RoundToInt(localDamage / 10);
                    PreLoadedObjects.instance.UseBulletHitBlood(hitPlayerArrayID, localHitBoxArrayID, bloodAmount, bloodAmount, localPosCal, localRotCal, this.scale);

                    //tell the sever to do a blood spurt to whole server using same settings
                    npAttackScript.CallCmdBloodEffect(hitPlayerArrayID, localHitBoxArrayID, localPosCal, localRotCal, bloodAmount, this.scale);

                    localPosAndRotCalTrans.parent = null;
                }
            }
            else
            {
                PreLoadedObjects.instance.UseBulletHitDesert(hitTrans, hit.point, hit.normal, scale);
			}
		}
	}

    void TellDamageDoneToplayers()
    {
    }
}
