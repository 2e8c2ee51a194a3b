/*
 * Simulates a rocket in the same stepped way as the bullet: Rocket() places it and runs
 * IterateBullet, and FireBullet box-casts one segment ahead, then either reacts to the hit or
 * advances, pitches down and reschedules itself with Invoke. Speed grows by speedUpRate each step
 * up to maxRocketSpeed, so segments lengthen and waits shorten. Update moves the unparented tracer
 * after the rocket, tracks flight distance from the tracer, and calls BulletOff once the rocket
 * has hit and the tracer has arrived. Close-range hits on players push them instead of exploding.
 */
using UnityEngine;


public class GartetiaWeaponRocket : MonoBehaviour {

    LayerMask mask;
    Vector3 bulletStartPos;
    float bulletDist;
    bool bulletHasHit;
    Vector3 posAtStartOfIteration;

    public Transform bulletCamTrans;
    public GameObject bulletTracer;
    [SerializeField]
    GameObject bulletTracerMesh;
	Vector3 bulletTracerTrargetPos;

    bool isExploded;
    public bool isClientTracerDummy;
    public bool isServerBullet;
    public bool isLocalPlayerBullet;

    public bool isInUse;
    public MeshRenderer[] mrArray;
    public NetPlayer_Attack npAttackScript;

    float bulletIterDist = 1;
    float bulletIterWait = 1;
    float bulletTracerMetersPerSecond = 1;

    /// <summary>
    /// Starting step length in meters; Rocket overwrites it and each step raises it.
    /// </summary>
    float bulletSpeed = 3f;
    float speedUpRate = .5f;
    float maxRocketSpeed = 10f;
    public float maxBulletDist = 600f;
    float bulletDrop = 1.5f;
    public int damage = 80;
    public float forceMultiplier = 2f;
    public AudioSource thrusterAudioSource;
    public GameObject rocketTrail;
    public bool isCamStillFollowingBullet = true;
    public TrailRenderer trailRenderer;
    public float scale = 1f;

    void Awake()
    {
        bulletTracer.transform.parent = null;
        trailRenderer.minVertexDistance = 5f;
        BulletOff();
    }

	void Update()
	{
        // Flight distance comes from the tracer, so the range check in FireBullet trails the
        // rocket.
        bulletDist = Vector3.Distance(bulletStartPos, bulletTracer.transform.position);
        // The tracer moves at bulletSpeed squared per second, the rocket's step length over its
        // wait, so it keeps pace as speed rises.
        bulletTracer.transform.position = Vector3.MoveTowards(bulletTracer.transform.position, this.transform.position, (bulletTracerMetersPerSecond * bulletSpeed) * (bulletIterDist * bulletSpeed) * Time.deltaTime);

        if (bulletHasHit && Vector3.Distance(bulletTracer.transform.position, this.transform.position) < .1f)
        {
            BulletOff();
        }
        bulletTracer.transform.rotation = Quaternion.Lerp(bulletTracer.transform.rotation, this.transform.rotation,20 * Time.deltaTime);
    }

    /// <summary>
    /// The role argument is 0 for local player, 1 for tracer dummy and 2 for server bot; the role
    /// flags are set here and never cleared.
    /// </summary>
    public void Rocket(Vector3 _pos, Vector3 _rotEularNOTLOCAL, int _id_0localplayer_1dummy_2serverbot, int _damage, float _scale, float _speed, float _maxRocketSpeed, float _bulletDrop, float _maxDist, string _rocketName)
	{
        trailRenderer.enabled = true;
        mask = PreLoadedObjects.instance.maskWeaponRocket;
        bulletHasHit = false;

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
            mask = PreLoadedObjects.instance.maskWeaponRocket;
        }

        //re set variables to defualt
        bulletDist = 0;
        bulletHasHit = false;
        // Cancels any step chain left over from a previous shot of this reused object.
        this.CancelInvoke();

        //turn on rocket trail
        if (rocketTrail != null)
        {
            rocketTrail.SetActive(true);
        }

        //save settings
        maxRocketSpeed = _maxRocketSpeed;
		damage = _damage;
		bulletSpeed = _speed;
		scale = _scale;
		maxBulletDist = _maxDist;
		bulletDrop = _bulletDrop;

        thrusterAudioSource.Play();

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

        // Only the local shooter's rocket carries scaled damage; for the other roles, scale is
        // forced to 1.
        if (_id_0localplayer_1dummy_2serverbot == 0)
        {
            //scale damage for server and do the math in the bullet!
            damage = Mathf.RoundToInt(damage * scale);
        }
        else
        {
            //do no damage here - rpc will tell um what it should do
            scale = 1f;
        }
        

        bulletStartPos = this.transform.position;

        IterateBullet();

        isInUse = true;
	}

	void BulletOff()
	{
        bulletHasHit = true;
        trailRenderer.enabled = false;
        foreach (MeshRenderer mr in mrArray)
            {
                mr.enabled = false;
            }
            if (rocketTrail != null)
            {
                rocketTrail.SetActive(false);
        }

        thrusterAudioSource.Stop();

        bulletTracer.transform.position = this.transform.position;
        bulletTracer.transform.rotation = this.transform.rotation;

        bulletDist = 0;
        bulletHasHit = false;
        this.CancelInvoke();

		bulletTracerMesh.transform.localScale = new Vector3(1, 1, 1);
       
        isInUse = false;
	}

    public void DestroyRocketShotInAir()
    {
        BulletOff();
    }

    void FireBullet()
	{
        posAtStartOfIteration = this.transform.position;
        RaycastHit hit;
        // A 0.04 m box instead of a ray gives the rocket a little thickness; triggers count as
        // hits.
        if (Physics.BoxCast(this.transform.position,new Vector3(.02f,.02f,.02f),this.transform.forward, out hit, this.transform.rotation, bulletIterDist * bulletSpeed, ((int)mask), QueryTriggerInteraction.Collide))
        {
            // Tracer dummies never push or explode; they only stop at the hit point.
            if (!isClientTracerDummy)
            {
                // A player hitbox within 8 m of the launch point is pushed rather than blown up,
                // unless a push is already active or a team level puts both on the same side. In
                // those cases the rocket just stops without exploding.
                if (Vector3.Distance(bulletStartPos, hit.point) < 8 && hit.collider.CompareTag("PlayerHitboxes"))
                {
                    GartetiaPlayerHitbox hitScript = hit.collider.GetComponent<GartetiaPlayerHitbox>();

                    if (!hitScript.pipScript.gartetiaPlayerPushedByRocketScript.pushRocketGM.activeSelf)
                    {
                        bool canPushPlayer = true;

                        if ((PlugInLevel.instance != null) && !PlugInLevel.instance.isDM && NetPlayerMaster.instance.PIPScript.team == hitScript.pipScript.team)
                        {
                            canPushPlayer = false;
                        }

                        if (canPushPlayer)
                        {
                            NetPlayerMaster.instance.npAttackScript.CallCmdPushPlayerWithRocket(this.transform.forward, NetPlayerMaster.instance.PIPScript.playerArrayID, hitScript.pipScript.playerArrayID);
                            if (!hitScript.pipScript.isBot)
                            {
                                hitScript.pipScript.gartetiaPlayerPushedByRocketScript.StartRocketPush(this.transform.forward, NetPlayerMaster.instance.PIPScript.playerArrayID);
                            }

                            BulletOff();
                            bulletHasHit = true;
                            this.transform.position = hit.point;
                        }
                        else
                        {
                            this.transform.position = hit.point;
                            bulletHasHit = true;
                        }
                    }
                    else
                    {
                        this.transform.position = hit.point;
                        bulletHasHit = true;
                    }
                }

                // Any other hit explodes at the impact point through the owner's attack script.
                if (!bulletHasHit)
                {
                    npAttackScript.npMasterScript.PIPScript.gartetiaPlayerAttackScript.Explode(0, npAttackScript.npMasterScript.PIPScript.playerArrayID, hit.point, 1,npAttackScript, 4);
                    this.transform.position = hit.point;
                    bulletHasHit = true;
                }
            }
            else
            {
                this.transform.position = hit.point;
                bulletHasHit = true;
            }
        }

        if (!bulletHasHit)
        {
            bulletTracerTrargetPos = this.transform.position;

            this.transform.Translate(0, 0, bulletIterDist * bulletSpeed);

            // Constant pitch-down of bulletDrop degrees each step, unlike the bullet's
            // distance-scaled drop.
            this.transform.localEulerAngles += new Vector3(1f * (bulletDrop), 0, 0); 

            // Example: starting at 3 with rate 0.5 and max 10, speed climbs 3.5, 4, … and reaches
            // 10 after 14 steps; the first wait is 1 / 3.5 ≈ 0.29 s.
            if (bulletSpeed < maxRocketSpeed)
            {
                bulletSpeed += speedUpRate;
            }

            Invoke("IterateBullet", (bulletIterWait / bulletSpeed));
        }

        if (bulletDist > maxBulletDist)
        {
            BulletOff();
        }
    }

    /// <summary>
    /// There is no hit-count guard here: the chain ends only when FireBullet stops rescheduling or
    /// BulletOff cancels it.
    /// </summary>
    void IterateBullet()
    {
        FireBullet();
    }
}
