/*
 * Creates weapon recoil by kicking a fire transform and letting a recover transform chase it every
 * frame, for the main weapon and the 2Left weapon separately. Recoil and Recoil2Left raise a heat
 * level and push the player's rigidbody backward unless the player is diving. They also switch to
 * fast lerp rates and add a random rotation and offset to the fire transform, scaled by heat.
 * After 0.07 s, RecoilEnd zeroes the fire transform and restores the slow rates so the recover
 * transform eases back. Update cools the heat toward 1 and runs the lerps. Both weapons share the
 * lerp-rate fields and randSeed.
 */
using UnityEngine;

public class GartetiaPlayerWeaponRecoil : MonoBehaviour {

    public Transform RecoilBaseTrans;
    public Transform RecoilLerpRecoverTrans;
    public Transform RecoilLerpFireTrans;

    public Transform RecoilBaseTrans2Left;
    public Transform RecoilLerpRecoverTrans2Left;
    public Transform RecoilLerpFireTrans2Left;

    /// <summary>
    /// A heat of 1 means at rest. Each shot adds 0.9 only while heat is below 4.2, so shots go 1 →
    /// 1.9 → 2.8 → 3.7 → 4.6 and can pass the cap by one step.
    /// </summary>
    public float recoilLevel2Left = 1;
    public float recoilLevel = 1;
    private float recoilLevelMax = 4.2f;
    private float recoilHeatUpRate = 0.9f;
    private float recoilCoolDownRate = 7;

    /// <summary>
    /// These switch between the fire rates (150, 11) and the recover rates (7, 3). They start at 0,
    /// so nothing lerps until the first shot.
    /// </summary>
    private float recoilCurrentPosLerpRate;
    private float recoilCurrentRotLerpRate;
    private float recoilPosLerpRate = 7;
    private float recoilRotLerpRate = 3;
    private float recoilFirePosLerpRate = 150;
    private float recoilFireRotLerpRate = 11;

    public Transform lootAtLerpTarget;

    private bool isLerpingRecoil = true;
    /// <summary>
    /// Runs from 0 to 99 and reseeds Unity's global Random before each shot, so the kick pattern
    /// repeats every 100 shots. It also resets the global Random state that other code shares.
    /// </summary>
    public int randSeed;

    //single player
    public playerPlugInScript PIPScript;

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Cooling and lerping run before the position lock below, so the lock uses this frame's
        // rotations.
        RecoilLevel();

        //if using 2Left-weapon lock position and let just rotation make gap
        if (PIPScript.gartetiaPlayerInventoryScript.selectedItem2Left != 0)
        {
            // With a left item in use, both base transforms are pinned 0.1 units in front of their
            // weapon holders, so only rotation shows recoil.
            RecoilBaseTrans.position = PIPScript.gartetiaPlayerAttackScript.WeaponHolder.position + RecoilBaseTrans.forward * 0.1f;
            RecoilBaseTrans2Left.position = PIPScript.gartetiaPlayerAttackScript.WeaponHolder2Left.position + RecoilBaseTrans2Left.forward * 0.1f;
        }
    }


    void weaponGM()
    {
    }


    //controlls the recoil over time before the fade to 1
    void RecoilLevel()
    {
        //lower recoil over time
        if (recoilLevel > 1)
        {
            // Cools by 7 per second. A heat of 1.05 at 60 fps drops to about 0.93, slightly below
            // 1.
            recoilLevel -= recoilCoolDownRate * Time.deltaTime;
        }
        if (recoilLevel2Left > 1)
        {
            recoilLevel2Left -= recoilCoolDownRate * Time.deltaTime;
        }

        //do the lerping
        if (isLerpingRecoil == true)
        {
            // Fast rates make the recover transform snap to the kick, and slow rates make it drift
            // back. Both weapons use the same rates.
            RecoilLerpRecoverTrans.position = Vector3.Lerp(RecoilLerpRecoverTrans.position, RecoilLerpFireTrans.position, Time.deltaTime * recoilCurrentPosLerpRate);
            RecoilLerpRecoverTrans.rotation = Quaternion.Lerp(RecoilLerpRecoverTrans.rotation, RecoilLerpFireTrans.rotation, Time.deltaTime * recoilCurrentRotLerpRate);

            RecoilLerpRecoverTrans2Left.position = Vector3.Lerp(RecoilLerpRecoverTrans2Left.position, RecoilLerpFireTrans2Left.position, Time.deltaTime * recoilCurrentPosLerpRate);
            RecoilLerpRecoverTrans2Left.rotation = Quaternion.Lerp(RecoilLerpRecoverTrans2Left.rotation, RecoilLerpFireTrans2Left.rotation, Time.deltaTime * recoilCurrentRotLerpRate);
        }

        // Stays null until the first shot sets it.
        if (lootAtLerpTarget != null)
        {
            // This uses the frame's deltaTime, so the look-at easing speed does not change with
            // frame rate.
            PIPScript.gartetiaPlayerAnimScript.LookAtTarget.position = Vector3.Lerp(PIPScript.gartetiaPlayerAnimScript.LookAtTarget.position, lootAtLerpTarget.position, Time.deltaTime * 8);
        }
    }


    public void Recoil(float _multiplier)
    {
        // With a left item, this factor doubles the heat step (1.8), the heat cap (8.4) and the
        // push.
        float cHLM = 1;//case * by 2 when using left item -->

        if (PIPScript.gartetiaPlayerInventoryScript.selectedItem2Left != 0)
        {
            cHLM = 2;
        }

        // Seeding before every Random.Range call makes each shot's values depend only on randSeed.
        Random.InitState(randSeed);
        randSeed++;
        if (randSeed > 99)
        {
            randSeed = 0;
        }

        //control the current recoilLevel
        if (recoilLevel < recoilLevelMax * cHLM)
        {
            recoilLevel += recoilHeatUpRate * cHLM;
        }

        //adjust recoil by adding force backward due to recoil
        if (PIPScript.gartetiaPlayerMoveScript.isDiving == false)
        {
            // The impulse is -17 * multiplier * factor along the recover transform's forward.
            // Multiplier 1 with a left item gives 34 backward.
            PIPScript.rb.AddForce(RecoilLerpRecoverTrans.forward * -17 * _multiplier * cHLM, ForceMode.Impulse);
        }

        //change lerp settings for fire-anim
        recoilCurrentPosLerpRate = recoilFirePosLerpRate;
        recoilCurrentRotLerpRate = recoilFireRotLerpRate;

        //set random ang and dis
        float randX = Random.Range(-5f, 1);
        float randY = Random.Range(-2f, 2f);
        float randZ = Random.Range(-0.2f, 0.2f);
        // Adds to the current angles, so kicks within 0.07 s pile up until RecoilEnd. At heat 1
        // the pitch changes by -5 to 1 degrees; at heat 4 it changes by -20 to 4.
        RecoilLerpFireTrans.localEulerAngles = RecoilLerpFireTrans.localEulerAngles + new Vector3(randX * recoilLevel * _multiplier, randY * recoilLevel * _multiplier, randZ * recoilLevel * _multiplier);

        float randX2 = Random.Range(-0.005f, 0.005f);
        float randY2 = Random.Range(-0.005f, 0.005f);
        float randZ2 = Random.Range(-0.09f, -0.12f);
        // The backward z offset ignores heat. Only x and y grow with recoilLevel.
        RecoilLerpFireTrans.localPosition += new Vector3(randX2 * recoilLevel * _multiplier, randY2 * recoilLevel * _multiplier, randZ2 * _multiplier);

        //lootAt recoil
        PIPScript.gartetiaPlayerAnimScript.playerLookAtTargetLerpTrans2.position += new Vector3(Random.Range(-1f, 1f), Random.Range(0f, 1f), Random.Range(-1f, 1f) * _multiplier);
        // Jitters the second look target by up to 1 unit per axis and makes it the easing target
        // until RecoilEnd.
        lootAtLerpTarget = PIPScript.gartetiaPlayerAnimScript.playerLookAtTargetLerpTrans2;

        // Each shot queues its own RecoilEnd, so rapid shots end several times.
        Invoke("RecoilEnd", 0.07f);
    }


    //end of new fire-recoil
    void RecoilEnd()
    {
        //set lerp settings for recovery-anim
        RecoilLerpFireTrans.localEulerAngles = new Vector3(0, 0, 0);
        // Zeroing the fire transform gives the recover transform a rest pose to return to at the
        // slow rates.
        RecoilLerpFireTrans.localPosition = new Vector3(0, 0, 0);
        recoilCurrentPosLerpRate = recoilPosLerpRate;
        recoilCurrentRotLerpRate = recoilRotLerpRate;

        //lootAt
        PIPScript.gartetiaPlayerAnimScript.playerLookAtTargetLerpTrans2.position = PIPScript.gartetiaPlayerAnimScript.playerLookAtTargetLerpTrans1.position + new Vector3(0, 3.5f, 0);
        // Trans2 is parked 3.5 units above Trans1 for the next shot's jitter, while the look
        // target eases back to Trans1.
        lootAtLerpTarget = PIPScript.gartetiaPlayerAnimScript.playerLookAtTargetLerpTrans1;
    }


    //fire recoil for the 2Left-weapon
    public void Recoil2Left(float _multiplier)
    {
        // The 2Left version uses a factor of 1.3 for heat step and cap, and its push is not scaled
        // by it.
        float cHLM = 1;//check is using 2Left-weapon-->

        if (PIPScript.gartetiaPlayerInventoryScript.selectedItem2Left != 0)
        {
            cHLM = 1.3f;
        }

        // Shares randSeed with Recoil, so alternating weapons move through one 0 to 99 cycle.
        Random.InitState(randSeed);
        randSeed++;
        if (randSeed > 99)
        {
            randSeed = 0;
        }

        if (recoilLevel2Left < recoilLevelMax * cHLM)
        {
            recoilLevel2Left += recoilHeatUpRate * cHLM;
        }

        //adjust recoil by adding force backward due to recoil
        if (PIPScript.gartetiaPlayerMoveScript.isDiving == false)
        {
            // Pushes along the 2Left recover transform's forward: -17 * multiplier.
            PIPScript.rb.AddForce(RecoilLerpRecoverTrans2Left.forward * -17 * _multiplier, ForceMode.Impulse);
        }

        //change lerp settings for fire-anim
        recoilCurrentPosLerpRate = recoilFirePosLerpRate;
        // These are the shared rate fields, so a 2Left shot also speeds up the main weapon's lerp
        // until a RecoilEnd runs.
        recoilCurrentRotLerpRate = recoilFireRotLerpRate;

        //set random ang and dis
        float randX = Random.Range(-5f, 1);
        float randY = Random.Range(-2f, 2f);
        float randZ = Random.Range(-0.2f, 0.2f);

        RecoilLerpFireTrans2Left.localEulerAngles = RecoilLerpFireTrans2Left.localEulerAngles + new Vector3(randX * recoilLevel2Left * _multiplier, randY * recoilLevel2Left * _multiplier, randZ * recoilLevel2Left * _multiplier);

        float randX2 = Random.Range(-0.005f, 0.005f);
        float randY2 = Random.Range(-0.005f, 0.005f);
        float randZ2 = Random.Range(-0.09f, -0.12f);
        RecoilLerpFireTrans2Left.localPosition += new Vector3(randX2 * recoilLevel2Left * _multiplier, randY2 * recoilLevel2Left * _multiplier, randZ2 * _multiplier);

        //lootAt recoil
        PIPScript.gartetiaPlayerAnimScript.playerLookAtTargetLerpTrans2.position += new Vector3(Random.Range(-1f, 1f), Random.Range(0f, 1f), Random.Range(-1f, 1f) * _multiplier);
        lootAtLerpTarget = PIPScript.gartetiaPlayerAnimScript.playerLookAtTargetLerpTrans2;

        // Left-hand end step, scheduled 0.07 s after the shot.
        Invoke("RecoilEnd2Left", 0.07f);
    }


    //end of new fire-recoil - 2Left
    void RecoilEnd2Left()
    {
        //set lerp settings for recovery-anim
        RecoilLerpFireTrans2Left.localEulerAngles = new Vector3(0, 0, 0);
        // Also resets the shared rates, which slows the main weapon's lerp as well.
        RecoilLerpFireTrans2Left.localPosition = new Vector3(0, 0, 0);
        recoilCurrentPosLerpRate = recoilPosLerpRate;
        recoilCurrentRotLerpRate = recoilRotLerpRate;

        //lootAt
        PIPScript.gartetiaPlayerAnimScript.playerLookAtTargetLerpTrans2.position = PIPScript.gartetiaPlayerAnimScript.playerLookAtTargetLerpTrans1.position + new Vector3(0, 3.5f, 0);
        lootAtLerpTarget = PIPScript.gartetiaPlayerAnimScript.playerLookAtTargetLerpTrans1;
    }


    void CancelRecoilLerp()
    {
        // Stops both lerps in RecoilLevel. Nothing in this class sets the flag back to true.
        isLerpingRecoil = false;
    }
}
