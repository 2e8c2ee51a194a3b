using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;


[NetworkSettings(channel = 0, sendInterval = 0.1f)]
public partial class NetPlayer_Attack : NetworkBehaviour
{




    // ------------------ MELEE COCK BACK PUNCH -----------------
    


    [ClientRpc]
    public void RpcMeleePunchCockBack()
    {
        anim.SetInteger("state", 51);
        anim.CrossFadeInFixedTime("MeleePunch",0.2f);
        Invoke("ResetPunch", 0.8f);

        if (isLocalPlayer)
            onlineMenu.handArmsAudioSource.PlayOneShot(sound_throat);
    }

    [ClientRpc]
    public void RpcMeleePunchRight()
    {
        anim.SetInteger("state", 52);
        anim.CrossFadeInFixedTime("MeleePunch", 0.15f);
        Invoke("ResetPunch", 0.6f);
        if (isLocalPlayer)
            onlineMenu.handArmsAudioSource.PlayOneShot(sound_throat);

    }


    // ---------------  ROCKET EXPLOSION


    [ClientRpc]
    public void RpcExplosionRocket(Vector3 _pos)
    {
        GameObject instO = Instantiate(rocketExplosionPrefab, _pos, Quaternion.identity);
        instO.transform.localScale = new Vector3(2, 2, 2);
    }

    // ------------------- USE GRENADE ----------------------
    List<GameObject> myGrenades = new List<GameObject>();
    [ClientRpc]
    public void RpcExplosionGrenade(Vector3 _Pos)
    {
        GameObject instO = Instantiate(grenadeExplosionPrefab, _Pos, Quaternion.identity);
        instO.transform.localScale = new Vector3(2, 2, 2);
        Destroy(instO, 1f);
    }

    [ClientRpc]
    public void RpcThrowGrenade(int grenadeNumber)
    {
        anim.SetBool("UseGrenade1", true);
        anim.SetBool("UseGrenade2", true);
        anim.SetBool("UseGrenade3", true);

        anim.SetBool("GrenadeCookStart1", false);
        anim.SetBool("GrenadeCookStart2", false);
        anim.SetBool("GrenadeCookStart3", false);
    }


    // -------------------- BLOOD EFFECT -----------------
    [ClientRpc]
    public void RpcBloodEffect(int arrayID, int attackType, Vector3 hitPosRelative, Vector3 _spawnRot, int modForceBloodType, float _dmg)
    {

        Transform g = onlineMenu.instance.allPlayers[arrayID].transform;

        if (onlineMenu.instance.allPlayers[arrayID].bot)
        {
            // BLOODY DAMAGED BOTS
            if ((onlineMenu.instance.allPlayers[arrayID].GetComponent<NetPlayerData>().health - _dmg) <= 0 || onlineMenu.instance.allPlayers[arrayID].GetComponent<NetPlayerData>().health <= 21)
            {
                if (modForceBloodType == 12)
                    g = g.FindChild("Xpl_Barrel_thrower_rig");
                else
                    g = g.FindChild("Xpl_Barrel_Taliban_rig");
            }
        }


        if (attackType <= 2) // PISTOL
        {
            g = g.FindChild("blood_body");
            _spawnRot.y = Random.Range(0f, 360f);
            _spawnRot.z = Random.Range(0f, 0f);
            GameObject _bloodEffectPrefab1 = (GameObject)Instantiate(Resources.Load("Blood_Effect_Prefabs/BloodBody_2/Blood_Ground"), g.position + hitPosRelative, Quaternion.Euler(_spawnRot));
            _bloodEffectPrefab1.transform.localScale = _bloodEffectPrefab1.transform.localScale * 1.8f;
            Destroy(_bloodEffectPrefab1, 1);

            _bloodEffectPrefab1 = (GameObject)Instantiate(Resources.Load("Blood_Effect_Prefabs/BloodBody_2/Blood_Wall Decal"), g.position + hitPosRelative, Quaternion.Euler(_spawnRot));
            _bloodEffectPrefab1.transform.localScale = _bloodEffectPrefab1.transform.localScale * 1.8f;
            Destroy(_bloodEffectPrefab1, 2);

            _bloodEffectPrefab1 = (GameObject)Instantiate(Resources.Load("Blood_Effect_Prefabs/BloodBody_2/Blood_TORSO"), g.position + hitPosRelative, Quaternion.Euler(_spawnRot));
            _bloodEffectPrefab1.transform.localScale = _bloodEffectPrefab1.transform.localScale * 1.8f;
            Destroy(_bloodEffectPrefab1, 1);


            _bloodEffectPrefab1 = (GameObject)Instantiate(Resources.Load("Blood_Effect_Prefabs/BloodBody_2/Blood_TORSO_ST"), g.position + hitPosRelative, Quaternion.Euler(_spawnRot));
            _bloodEffectPrefab1.transform.localScale = _bloodEffectPrefab1.transform.localScale * 1.8f;
            Destroy(_bloodEffectPrefab1, 1f);

            // -----------------------------
            if (Sett.blood)
            {
                if (modForceBloodType == 0) // no modifier blood
                    g = g.FindChild("blood_bloodBlastTest");
                else if (modForceBloodType == 11)
                    g = g.FindChild("blood_bloodBlastTest_Slug");

                ParticleSystem par = g.GetComponent<ParticleSystem>();
                g.position = transform.position + hitPosRelative;
                g.rotation = Quaternion.Euler(_spawnRot);

                UnityEngine.ParticleSystem.EmissionModule em = par.emission;
                em.enabled = true;
                par.Emit(35);
            }

        }



        Sound sound_deathsounds = new Sound();

        GameObject _gotoDeath = onlineMenu.instance.allPlayers[arrayID].gameObject;
        if (onlineMenu.instance.allPlayers[arrayID].bot)
        {
            if (modForceBloodType == 12)
            {
                _gotoDeath = _gotoDeath.transform.Find("_AiAgentDisabled/mixamorig_Hips").gameObject;
            }
            else
            {
                Transform pa = _gotoDeath.transform.Find("_AiAgentDisabled");
                if (pa == null)
                    pa = _gotoDeath.transform.Find("_AiAgentDisabled");


                _gotoDeath = onlineMenu.instance.allBots[_gotoDeath.GetComponent<NetPlayerPole>().botID].gameObject;
                // TURN OFF ALL VERIOUS PARTS OF THE BOT
                _gotoDeath.transform.Find("_AiAgent").gameObject.SetActive(false);
                _gotoDeath.transform.Find("_AiAgentDisabled").gameObject.SetActive(true);
                if (_gotoDeath.transform.Find("GFX/model_Bot_ZombieSilv1_New") != null)
                    _gotoDeath.transform.Find("GFX/model_Bot_ZombieSilv1_New").gameObject.SetActive(false);
                if (_gotoDeath.transform.Find("GFX/model_Bot_ZombieSilv1_NewClothic") != null)
                    _gotoDeath.transform.Find("GFX/model_Bot_ZombieSilv1_NewClothic").gameObject.SetActive(false);

                _gotoDeath.transform.Find("GameLogic/Canvas_HP").gameObject.SetActive(false);

                if (modForceBloodType == 0)
                {
                    // play generic sound
                    _gotoDeath = pa.Find("model_Mixamo_Bot_DEAD_A").gameObject;
                    sound_deathsounds = SoundDatabase.GetSoundByName("deathsounds");
                }
                else if (modForceBloodType == 3)
                {
                    _gotoDeath = pa.Find("model_Mixamo_Bot_DEAD_A_Clothic").gameObject;
                    _gotoDeath.transform.Find("model_Zombie_Male_Silvester_Mixamo_Hips/model_Zombie_Male_Silvester_Mixamo_Hips_001").gameObject.SetActive(false);
                    sound_deathsounds = SoundDatabase.GetSoundByName("blood_small_impact");
                }
                else if (modForceBloodType == 5)
                {
                    _gotoDeath = pa.Find("model_Mixamo_Bot_DEAD_A_Clothic").gameObject;
                    _gotoDeath.transform.Find("model_Zombie_Male_Silvester_Mixamo_Hips/model_Zombie_Male_Silvester_Mixamo_Hips_001").gameObject.SetActive(false);

                    Sound _s;
                    AudioSource _audio;
                    if(UnityEngine.Random.Range(0, 2) == 1)
                    {
                        _s = SoundDatabase.GetSoundByName("M42_ringOff");
                        _s.audioSource.pitch = Random.Range(0.9f, 1.1f);
                        _s.PlayAttached(this.gameObject);
                    }
                    else
                    {
                        _s = SoundDatabase.GetSoundByName("vocals_att_m4");
                        _s.audioSource.pitch = Random.Range(1.0f, 1.2f);
                        _audio = _s.PlayAttached(this.gameObject);
                        _audio.volume = 0.55f;
                    }
                }
                else if (modForceBloodType == 6)
                {
                    _gotoDeath = pa.Find("model_Mixamo_Bot_DEAD_Dogfight").gameObject;
                    Sound _s;

                    _s = SoundDatabase.GetSoundByName("m4_ricochet1");
                    _s.audioSource.pitch = Random.Range(0.9f, 1.1f);
                    _s.PlayAttached(this.gameObject);
                }
                else if (modForceBloodType == 7)
                {
                    _gotoDeath = pa.Find("model_Mixamo_Bot_Zombie_Deadly").gameObject;
                    Sound _s;
                    _s = SoundDatabase.GetSoundByName("bot_zombie_hurt");
                    _s.audioSource.pitch = Random.Range(0.9f, 1.1f);
                    _s.audioSource.volume = 1f;
                    _s.PlayAttached(_gotoDeath);
                }
                else if (modForceBloodType == 10)
                {
                    _gotoDeath = pa.Find("model_Mixamo_Bot_DEAD_A_Clothic").gameObject;
                    _gotoDeath.transform.Find("model_Zombie_Male_Silvester_Mixamo_Hips/model_Zombie_Male_Silvester_Mixamo_Hips_001").gameObject.SetActive(false);
                    // SHOTGUN SPECIFIC SOUND
                    Sound _s;
                    AudioSource _audio;
                    _s = SoundDatabase.GetSoundByName("M42_hit1");
                    _s.audioSource.pitch = UnityEngine.Random.Range(1.7f, 1.9f);
                    _audio = _s.PlayAtPoint(gameObject.transform.position);
                    _audio.volume = 0.6f;
                    Destroy(_audio, 4);
                    
                    _s = SoundDatabase.GetSoundByName("punch_large_impact");
                    _s.audioSource.pitch = UnityEngine.Random.Range(1.1f, 1.3f);
                    _audio = _s.PlayAtPoint(gameObject.transform.position);
                    _audio.volume = 0.5f;
                    Destroy(_audio, 4);
                }

            }

            deathClone.modifyBodyType = modForceBloodType;
            deathClone._instance = _gotoDeath;
            if (modForceBloodType == 8) // any ragdoll mod playe sound
                deathClone.sound_deathsounds = SoundDatabase.GetSoundByName("woosh");
        }
        else
        {
            _gotoDeath = _gotoDeath.transform.Find("_UnAvaivle_All/_UnAvaivle_Limbs/Root").gameObject;

            deathClone.modifyBodyType = modForceBloodType;
            deathClone._instance = _gotoDeath;
            if (modForceBloodType == 8) // any ragdoll mod playe sound
                deathClone.sound_deathsounds = SoundDatabase.GetSoundByName("woosh");
        }
    }




    /// <summary>
    /// ///////////////////// SECOND FIRE PERSON RIG GRENADE 
    /// </summary>
    [ClientRpc]
    public void RpcSendGrenade1Pos(Vector3 _SpawnNonLocalThrownGrenade)
    {
        _SpawnNonLocalThrownGrenade += transform.position;
        anim.SetBool("UseGrenade1", false);
        GameObject clone =  Instantiate(grenadeThrowPrefab, _SpawnNonLocalThrownGrenade, transform.rotation);
        clone.transform.localScale = new Vector3(2, 2, 2);
    }

    [ClientRpc]
    public void RpcSendGrenade2Pos(Vector3 _SpawnNonLocalThrownGrenade)
    {
        _SpawnNonLocalThrownGrenade += transform.position;
        anim.SetBool("UseGrenade2", false);
        GameObject clone =  Instantiate(grenadeThrowPrefab, _SpawnNonLocalThrownGrenade, transform.rotation);
        clone.transform.localScale = new Vector3(2, 2, 2);
    }
    [ClientRpc]
    public void RpcSendGrenade3Pos(Vector3 _SpawnNonLocalThrownGrenade)
    {
        _SpawnNonLocalThrownGrenade += transform.position;
        anim.SetBool("UseGrenade3", false);
        GameObject clone =  Instantiate(grenadeThrowPrefab, _SpawnNonLocalThrownGrenade, transform.rotation);
        clone.transform.localScale = new Vector3(2, 2, 2);
    }

    // ------------------- RELOAD -------------------
    [ClientRpc]
    public void RpcReloadStart(int wID)
    {
        if (isLocalPlayer)
            return;

        if (wID == ItemDatabase.ID.akL)
        {
            if (model_AK47_Rig_3.activeSelf)
                rigAk.GetComponent<AkRig>().pointer_bullets.SetActive(false);
        }
        else if(wID == ItemDatabase.ID.akR)
        {
            if (model_AK47_Rig_3_Clothic.activeSelf)
                rigAk.GetComponent<AkRig>().pointer_bullets.SetActive(false);
        }

        else if (wID == ItemDatabase.ID.m4L)
        {
            if (model_M4A1_Final.activeSelf)
                rigM4.GetComponent<M4Rig>().pointer_bullets.SetActive(false);
        }
        else if (wID == ItemDatabase.ID.m4R)
        {
            if (model_M4A1_Final_Clothic.activeSelf)
                rigM4.GetComponent<M4Rig>().pointer_bullets.SetActive(false);
        }

        else if (wID == ItemDatabase.ID.m4L2)
        {
            if (model_M4A1_Final_L.activeSelf)
                rigM4_Left.GetComponent<M4Rig>().pointer_bullets.SetActive(false);
        }
        else if (wID == ItemDatabase.ID.m4R2)
        {
            if (model_M4A1_Final_Clothic_L.activeSelf)
                rigM4_Left.GetComponent<M4Rig>().pointer_bullets.SetActive(false);
        }
        else if (wID == ItemDatabase.ID.plane_go)
        {
            if (model_M4A1_Final_L.activeSelf)
                rigM4_Left.GetComponent<M4Rig>().pointer_bullets.SetActive(false);
        }
        else if (wID == ItemDatabase.ID.plane_anti)
        {
            if (model_M4A1_Final_Clothic.activeSelf)
                rigM4.GetComponent<M4Rig>().pointer_bullets.SetActive(false);
        }
        else if (wID == ItemDatabase.ID.M42R2)
        {
            if (model_M42_Right_Final.activeSelf)
                rigM42.GetComponent<M42Rig>().pointer_bullets.SetActive(false);
        }
        else if (wID == ItemDatabase.ID.M42L2)
        {
            if (model_M42_Right_Final_L.activeSelf)
                rigM42_Left.GetComponent<M42Rig>().pointer_bullets.SetActive(false);
        }


        if (wID == ItemDatabase.ID.akL || wID == ItemDatabase.ID.akR)
        {
            anim.SetBool("isReloading1", true);
            rigAk.GetComponent<AkRig>().DoReload();
        }
        else if (wID == ItemDatabase.ID.m4L || wID == ItemDatabase.ID.m4R || wID == ItemDatabase.ID.plane_anti || wID == ItemDatabase.ID.plane_go)
        {
            anim.SetBool("isReloading2", true);
            rigM4.GetComponent<M4Rig>().DoReload();
        }
        else if (wID == ItemDatabase.ID.m4L2 || wID == ItemDatabase.ID.m4R2)
        {
            anim.SetBool("isReloading3", true);
            rigM4_Left.GetComponent<M4Rig>().DoReload();
        }
        else if (wID == ItemDatabase.ID.M42R2)
        {
            anim.SetBool("isReloading8", true);
            rigM42.GetComponent<M42Rig>().ShellMinus();
        }
        else if (wID == ItemDatabase.ID.M42L2)
        {
            anim.SetBool("isReloading5", true);
            rigM42_Left.GetComponent<M42Rig>().ShellMinus();
        }

        else if (wID == ItemDatabase.ID.M42L1)
        {
            anim.SetBool("isReloading5", true);
        }
        else if (wID == ItemDatabase.ID.M42C)
        {
            anim.SetBool("isReloading6", true);
        }
        else if (wID == ItemDatabase.ID.M42R1)
        {
            anim.SetBool("isReloading7", true);
        }

        else if (wID == ItemDatabase.ID.rocket)
        {
            anim.SetBool("isReloading4", true);
        }
    }
    [ClientRpc]
    public void RpcReloadFinished(int _wID)
    {
        if (isLocalPlayer)
            return;

        if (_wID == ItemDatabase.ID.akL || _wID == ItemDatabase.ID.akR)
            rigAk.GetComponent<AkRig>().DoReloadFinished();
        else if (_wID == ItemDatabase.ID.plane_anti || _wID == ItemDatabase.ID.plane_go)
        {
            rigM4.GetComponent<M4Rig>().DoReloadFinished();
        }
        else if (_wID == ItemDatabase.ID.m4L || _wID == ItemDatabase.ID.m4R)
        {
            anim.SetBool("isReadyToFire", false);
            rigM4.GetComponent<M4Rig>().DoReloadFinished();
        }
        else if (_wID == ItemDatabase.ID.m4L2 || _wID == ItemDatabase.ID.m4R2)
        {
            rigM4_Left.GetComponent<M4Rig>().DoReloadFinished();
        }
        else if (_wID == ItemDatabase.ID.M42R2)
        {
            rigM42.GetComponent<M42Rig>().DoFireFinished();
        }
        else if (_wID == ItemDatabase.ID.M42L2)
        {
            rigM42_Left.GetComponent<M42Rig>().DoFireFinished();
        }
        anim.SetBool("isReloading1", false);
        anim.SetBool("isReloading2", false);
        anim.SetBool("isReloading3", false);
        anim.SetBool("isReloading4", false);

        anim.SetBool("isReloading5", false);
        anim.SetBool("isReloading6", false);
        anim.SetBool("isReloading7", false);
        anim.SetBool("isReloading8", false);
    }

    int laserM4 = 0;
    GameObject flashM4_Instance;
    int laserAK = 0;
    GameObject flashAK_Instance;
    [ClientRpc]
    public void RpcReloadCancel(int _wid)
    {

        if (_wid == ItemDatabase.ID.akL || _wid == ItemDatabase.ID.akR)
            rigAk.GetComponent<AkRig>().DoReloadCancel();
        else if (_wid == ItemDatabase.ID.m4L || _wid == ItemDatabase.ID.m4R || _wid == ItemDatabase.ID.plane_anti || _wid == ItemDatabase.ID.plane_go)
            rigM4.GetComponent<M4Rig>().DoReloadCancel();
        else if (_wid == ItemDatabase.ID.m4L2 || _wid == ItemDatabase.ID.m4R2)
            rigM4_Left.GetComponent<M4Rig>().DoReloadCancel();
        else if (_wid == ItemDatabase.ID.M42L1 || _wid == ItemDatabase.ID.M42C || _wid == ItemDatabase.ID.M42R1 || _wid == ItemDatabase.ID.M42R2 || _wid == ItemDatabase.ID.M42L2)
            rigM42.GetComponent<M42Rig>().DoReloadCancel();

        anim.SetBool("isReloading1", false);
        anim.SetBool("isReloading2", false);
        anim.SetBool("isReloading3", false);
        anim.SetBool("isReloading4", false);

        anim.SetBool("isReloading5", false);
        anim.SetBool("isReloading6", false);
        anim.SetBool("isReloading7", false);
        anim.SetBool("isReloading8", false);
    }



    // dry fire / empty shot
    bool reloadDone = false;
    [ClientRpc]
    public void RpcDryFire(int wID)
    {
        if(wID == ItemDatabase.ID.akL || wID == ItemDatabase.ID.akR)
        {
            anim.SetBool("isReadyToFire", true);
            rigAk.GetComponent<AkRig>().DoReloadFinished();
        }
        else if (wID == ItemDatabase.ID.plane_anti || wID == ItemDatabase.ID.plane_go)
        {
            rigM4.GetComponent<M4Rig>().DoReloadFinished();
        }
        else if (wID == ItemDatabase.ID.m4L || wID == ItemDatabase.ID.m4R)
        {
            anim.SetBool("isReadyToFire", true);
            rigM4.GetComponent<M4Rig>().DoReloadFinished();
        }
        else if (wID == ItemDatabase.ID.m4L2 || wID == ItemDatabase.ID.m4R2)
        {

            anim.SetBool("isReadyToFire2", true);
            rigM4_Left.GetComponent<M4Rig>().DoReloadFinished();
        }
        else if (wID == ItemDatabase.ID.M42R2)
        {
        }
        else if (wID == ItemDatabase.ID.M42L2)
        {
            rigM42_Left.GetComponent<M42Rig>().DoFireFinished();
        }
    }

    [ClientRpc]

    public void RpcLaserSightM4(bool lasersight)
    {
        GameObject _go = model_M4A1_Final_Clothic;
        if (model_M4A1_Final.activeSelf)
            _go = model_M4A1_Final;
        if (lasersight)
        {
            _go.transform.Find("lasersight").gameObject.SetActive(true);
            _go.transform.Find("flash_point_effect").gameObject.SetActive(true);
            rigM4.pointer_laser.SetActive(true);
        }
        else
        {
            _go.transform.Find("lasersight").gameObject.SetActive(false);
            _go.transform.Find("flash_point_effect").gameObject.SetActive(false);
            rigM4.pointer_laser.SetActive(false);
        }
    }
    [ClientRpc]
    public void RpcLaserSightAK(bool lasersight)
    {
        GameObject _go = model_AK47_Rig_3_Clothic;
        if (model_AK47_Rig_3.activeSelf)
            _go = model_AK47_Rig_3;
        if (lasersight)
        {
            _go.transform.Find("lasersight").gameObject.SetActive(true);
            _go.transform.Find("flash_point_effect").gameObject.SetActive(true);
            rigAk.pointer_laser.SetActive(true);
        }
        else
        {
            _go.transform.Find("lasersight").gameObject.SetActive(false);
            _go.transform.Find("flash_point_effect").gameObject.SetActive(false);
            rigAk.pointer_laser.SetActive(false);
        }
    }
    [ClientRpc]
    public void RpcChatBubble(string s)
    {
        Transform g = transform.Find("GFX/mixamorig_Hips/mixamorig_Spine/mixamorig_Spine1/mixamorig_Spine2/mixamorig_Neck/mixamorig_Head/Hat_cross_TextField");
        g.gameObject.SetActive(true); g.GetComponent<TextBubble>().SetText(s);
    }
    [ClientRpc]
    public void RpcPushPlayerWithRocket(Vector3 pos, int arrayID)
    {
        transform.GetComponent<HitBox>().AddHitForceRocket(pos, arrayID);
    }

    [ClientRpc]
    public void RpcBreakDe_StructPiece(int arrayID, int go_ID, int de_ID, Vector3 _forcemod, int index, int _AssetInd, int mode)
    {
        if (isLocalPlayer)
            return;
        
        if(onlineMenu.instance.allPlayers != null)
        if (go_ID <= (onlineMenu.instance.allPlayers.Count) - 1)
        {
            UnityEngine.Object prefab_after_hit = (GameObject)Resources.Load("break_prefabs/PfPillar_destroyed_3_B");

            GameObject _c = Instantiate(parts_4_.instance.allAssets[index].prefba_single[_AssetInd]);



            parts_4_.BreakableObject_S_2 b3 = null;
            b3 = _c.GetComponent<parts_4_.BreakableObject_S_2>();
            b3.RecieveFromCongregator(parts_4_.instance.allAssets[index].globalIndex);

            _c.transform.position = onlineMenu.instance.allPlayers[arrayID].transform.position;
            _c.transform.rotation = onlineMenu.instance.allPlayers[arrayID].transform.rotation;

            b3.returnSleep = 0.125f;
            b3.part_instantiateAfter = prefab_after_hit;
            b3.setOptimalDrag = 0.2f;

            // add force
            b3.Instantiate_FromInstance(_forcemod, mode, onlineMenu.instance.allPlayers[arrayID].GetComponent<NetPlayerData>());
        }
    }




    // ---------------------------- FOR PUNCH HIT EFFECT ---------------
    [ClientRpc]
    public void RpcPunchWoosh(float time, float disableTime)
    {
        if (!isLocalPlayer)
        {
            GetComponent<PunchHit>().punchWoosh = true;
            GetComponent<PunchHit>().Invoke("DisablePunchWoosh", time);
            GetComponent<PunchHit>().Invoke("DisablePunch", disableTime);
        }
    }

    [ClientRpc]
    public void RpcPunchHit(float time, float disableTime)
    {
        if (!isLocalPlayer)
        {
            GetComponent<PunchHit>().punchHit = true;
            GetComponent<PunchHit>().Invoke("DisablePunchHit", time);
            GetComponent<PunchHit>().Invoke("DisablePunch", disableTime);
        }
    }

    [Command]
    public void CmdAddHitForceToBotAtPos(int x, int y, int z, Vector3 _forcepos, int arrayID)
    {
        GetComponent<NetPlayerData>().knockdown = 1;
        RpcAddHitForceToBotAtPos(x, y, z, _forcepos, arrayID);
    }
    [ClientRpc]
    public void RpcAddHitForceToBotAtPos(int x, int y, int z, Vector3 _forcepos, int arrayID)
    {
        onlineMenu.instance.allBots[onlineMenu.instance.allPlayers[arrayID].botID].GetComponent<DestructionWall>().DestroyWall(_forcepos);
        patrol_AI._instance.AddHitForce(new Vector3(x, y, z), arrayID, onlineMenu.instance.allPlayers[arrayID].botID);
    }

    [Command]
    public void CmdAddHitForce(int x, int y, int z)
    {
        GetComponent<NetPlayerData>().knockdown = 1;
        RpcAddHitForce(x, y, z);
    }

    [ClientRpc]
    public void RpcAddHitForce(int x, int y, int z)
    {
        GetComponent<HitBox>().AddHitForce(new Vector3(x, y, z), 0.1f);
    }

    [Command]
    public void CmdAddHitForceToBot(int x, int y, int z, int arrayID)
    {
        GetComponent<NetPlayerData>().knockdown = 1;
        RpcAddHitForceToBot(x, y, z, arrayID);
    }

    [ClientRpc]
    public void RpcAddHitForceToBot(int x, int y, int z, int arrayID)
    {
        patrol_AI._instance.AddHitForce(new Vector3(x, y, z), arrayID, onlineMenu.instance.allPlayers[arrayID].botID);
    }

    [Command]
    public void CmdAddHitForceAtPoint(int x, int y, int z, Vector3 _objectPosMinusHitPos)
        {
        GetComponent<HitBox>().AddHitForce_XZ(new Vector3(x, y, z), _objectPosMinusHitPos);

        RpcAddHitForceAtPoint(x, y, z, _objectPosMinusHitPos);
    }

    [ClientRpc]
    public void RpcAddHitForceAtPoint(int x, int y, int z, Vector3 _objectPosMinusHitPos)
    {
        GetComponent<HitBox>().AddHitForce_XZ(new Vector3(x, y, z), _objectPosMinusHitPos);
    }


    [Command]
    public void CmdKnockPlayerOverAndAddForce(int x, int y, int z)
    {
        GetComponent<NetPlayerData>().knockdown = 1;
        RpcKnockPlayerOverAndAddForce(x, y, z);
    }

    [ClientRpc]
    public void RpcKnockPlayerOverAndAddForce(int x, int y, int z)
    {
        GetComponent<HitBox>().AddHitForce(new Vector3(x, y, z), 0.1f);
    }

    [Command]
    public void CmdKnockPlayerOverAndAddForceAtPoint(int x, int y, int z, Vector3 _point)
    {
        GetComponent<NetPlayerData>().knockdown = 1;
        RpcKnockPlayerOverAndAddForceAtPoint(x, y, z, _point);
    }

    [ClientRpc]
    public void RpcKnockPlayerOverAndAddForceAtPoint(int x, int y, int z, Vector3 _point)
    {
        GetComponent<HitBox>().AddHitForce_XZ(new Vector3(x, y, z), _point);
    }

    [Command]
    public void CmdKnockBotOverAndAddForceAtPoint(int x, int y, int z, int arrayID, Vector3 _forcePos)
    {
        if (onlineMenu.instance.allPlayers == null || arrayID < 0 || arrayID >= onlineMenu.instance.allPlayers.Count)
            return;
        int _botID = onlineMenu.instance.allPlayers[arrayID].botID;
        if (_botID < 0 || onlineMenu.instance.allBots == null)
            return;
        var _bot = onlineMenu.instance.allBots.ElementAtOrDefault(_botID);
        if (_bot == null)
            return;
        _bot.GetComponent<DestructionWall>().DestroyWall(_forcePos);
        RpcKnockBotOverAndAddForceAtPoint(x,y,z,arrayID, _forcePos);
    }

    [ClientRpc]
    public void RpcKnockBotOverAndAddForceAtPoint(int x, int y, int z, int arrayID, Vector3 _forcePos)
    {
        // fix for killing bots
        if (onlineMenu.instance.allPlayers[arrayID].enableBot && onlineMenu.instance.allPlayers[arrayID].botID != -1)
        {
            patrol_AI._instance.AddHitForce_XZ(new Vector3(x, y, z), arrayID, onlineMenu.instance.allPlayers[arrayID].botID);
        }
    }

    [Command]
    public void CmdKnockBotOverAndAddForce(int x, int y, int z, int arrayID)
    {
        RpcKnockBotOverAndAddForce(x, y, z, arrayID);
    }

    [ClientRpc]
    public void RpcKnockBotOverAndAddForce(int x, int y, int z, int arrayID)
    {
        patrol_AI._instance.AddHitForce(new Vector3(x, y, z), arrayID, onlineMenu.instance.allPlayers[arrayID].botID);
    }






    [Command]
    public void CmdKillBot(int arrayID, int seed)
    {
        RpcKillBot(arrayID,seed);
    }

    [ClientRpc]
    public void RpcKillBot(int arrayID, int seed)
    {
        if (isLocalPlayer)
            return;

        NetPlayerPole _p = onlineMenu.instance.allPlayers[arrayID];

        // do some checking to see if similar rig
        if (_p.bot)
        {
            if(onlineMenu.instance.allBots[_p.botID].deathCloneID >= 0)
                if(deathClone.cloneMeProcedure_seed2 != seed)
                    deathClone.CloneMyself(seed);
        }
    }






















    // -----------------------------------------------------
    // ---------------------- FIRE RIG -----------------
    // __________________________________________________ 

    [ClientRpc]
    public void RpcAttackAK_Opt()
    {
        model_AK47_Rig_3.SetActive(false);
        model_AK47_Rig_3_Clothic.SetActive(false);
        anim.SetLayerWeight(11, 0);
    }

    [ClientRpc]
    public void RpcAttackBiplaneL_Opt()
    {
        model_PLANE_Gun.SetActive(false);
        anim.SetLayerWeight(18, 0);
    }
    [ClientRpc]
    public void RpcAttackBiplaneR_Opt()
    {
        model_PLANE_GunR.SetActive(false);
        anim.SetLayerWeight(19, 0);
    }
    
    [ClientRpc]
    public void RpcAttackAK2Left_Opt()
    {
        model_AK47_Rig_4.SetActive(false);
        model_AK47_Rig_4_Clothic.SetActive(false);
        anim.SetLayerWeight(14, 0);
    }

    [ClientRpc]
    public void RpcAttackM4_Opt()
    {
        model_M4A1_Final.SetActive(false);
        model_M4A1_Final_Clothic.SetActive(false);
        anim.SetLayerWeight(12, 0);
    }


    [ClientRpc]
    public void RpcAttackM42Left_Opt()
    {
        model_M42_Left_Final.SetActive(false);
        model_M42_Right_Final.SetActive(false);
        anim.SetLayerWeight(15, 0);
    }

    [ClientRpc]
    public void RpcAttackM4_optical()
    {
        model_M4A1_Infrared.SetActive(false);
        model_M4A1_Infrared_Clothic.SetActive(false);
        anim.SetLayerWeight(13, 0);
    }

  









    // --------------------------- BIG SET FULL ------------------
    [ClientRpc]
    public void RpcAttackAK(Vector3 _bulletPos, Vector3 _bulletEularNonLocal)
    {
        if (anim.GetBool("canAnimate"))
        {
            model_AK47_Rig_3.SetActive(true);
            model_AK47_Rig_3_Clothic.SetActive(true);
        }
        anim.SetLayerWeight(11, 1);

        if (isLocalPlayer)
            return;

        spawnAK47Shell_all(_bulletPos, _bulletEularNonLocal);
    }
    private void spawnAK47Shell_all(Vector3 _bulletPos, Vector3 _bulletEularNonLocal)
    {
        GameObject ejectShellClone = master.instance.getAK_BulletProp(transform.position + _bulletPos, onlineMenu.instance.shellSparkingOn);
        ejectShellClone.transform.localScale = new Vector3(2, 2, 2);
        LodgeBullet _lodge = ejectShellClone.GetComponent<LodgeBullet>();
        Rigidbody rig = ejectShellClone.GetComponent<Rigidbody>();

        // CHANGE TO RELATIVE TIME
        _lodge.lifeTime = Time.time + 55;

        // CHANGE MATE RIAL FOR EJECTED SHELLS AND COLLISIONS
        if (isLocalPlayer)
        {
            _lodge.changeMaterial = false;
        }

        ejectShellClone.transform.Rotate(_bulletEularNonLocal, Space.World);
        rig.velocity += ejectShellClone.transform.forward * 12 + ejectShellClone.transform.right * (UnityEngine.Random.Range(0, 4) + 5);
    }


    [ClientRpc]
    public void RpcAttackBiplaneL(Vector3 _bulletPos, Vector3 _bulletEularNonLocal)
    {
        if (anim.GetBool("canAnimate"))
            model_PLANE_Gun.SetActive(true);

        anim.SetLayerWeight(18, 1);


        if (isLocalPlayer)
            return;

        spawnBiplaneShell_all(_bulletPos, _bulletEularNonLocal);
    }

    [ClientRpc]
    public void RpcAttackBiplaneR(Vector3 _bulletPos, Vector3 _bulletEularNonLocal)
    {
        if (anim.GetBool("canAnimate"))
            model_PLANE_GunR.SetActive(true);

        anim.SetLayerWeight(19, 1);

        if (isLocalPlayer)
            return;

        spawnBiplaneShell_all(_bulletPos, _bulletEularNonLocal);
    }
    private void spawnBiplaneShell_all(Vector3 _bulletPos, Vector3 _bulletEularNonLocal)
    {
        GameObject ejectShellClone = master.instance.getShotgunShell_Prop(transform.position + _bulletPos, onlineMenu.instance.shellSparkingOn);
        LodgeBullet _lodge = ejectShellClone.GetComponent<LodgeBullet>();
        Rigidbody rig = ejectShellClone.GetComponent<Rigidbody>();

        // CHANGE TO RELATIVE TIME
        _lodge.lifeTime = Time.time + 55;

        // CHANGE MATE RIAL FOR EJECTED SHELLS AND COLLISIONS
        if (isLocalPlayer)
        {
            _lodge.changeMaterial = false;
        }
        ejectShellClone.transform.localScale = new Vector3(2, 2, 2);
        ejectShellClone.transform.Rotate(_bulletEularNonLocal, Space.World);
        rig.velocity += ejectShellClone.transform.forward * 12 + ejectShellClone.transform.right * (UnityEngine.Random.Range(0, 4) + 5);
    }

    [ClientRpc]
    public void RpcAttackAK2Left(Vector3 _bulletPos, Vector3 _bulletEularNonLocal)
    {
        model_AK47_Rig_4.SetActive(true);
        model_AK47_Rig_4_Clothic.SetActive(true);
        anim.SetLayerWeight(14, 1);

        if (Sett._build == "18+" || Sett._build == "18+Clothic")
            return;
        if (isLocalPlayer)
            return;

        spawnAK47Shell_all(_bulletPos, _bulletEularNonLocal);
    }

    [ClientRpc]
    public void RpcAttackM4(Vector3 _bulletPos, Vector3 _bulletEularNonLocal)
    {

        if (anim.GetBool("canAnimate"))
        {
            model_M4A1_Final.SetActive(true);
            model_M4A1_Final_Clothic.SetActive(true);
        }
        anim.SetLayerWeight(12, 1);

        if (isLocalPlayer)
            return;
        spawnM4Shell_all(_bulletPos, _bulletEularNonLocal);
    }
    [ClientRpc]
    public void RpcAttackM42Left(Vector3 _bulletPos, Vector3 _bulletEularNonLocal)
    {

        if (anim.GetBool("canAnimate"))
        {
            model_M42_Left_Final.SetActive(true);
            model_M42_Right_Final.SetActive(true);
        }
        anim.SetLayerWeight(15, 1);

        if (isLocalPlayer)
            return;
        spawnM4Shell_all(_bulletPos, _bulletEularNonLocal);
    }
    private void spawnM4Shell_all(Vector3 _bulletPos,Vector3 _bulletEularNonLocal)
    {
        GameObject ejectShellClone = master.instance.getM4_BulletProp(transform.position + _bulletPos, onlineMenu.instance.shellSparkingOn);
        LodgeBullet _lodge = ejectShellClone.GetComponent<LodgeBullet>();
        Rigidbody rig = ejectShellClone.GetComponent<Rigidbody>();

        // CHANGE TO RELATIVE TIME
        _lodge.lifeTime = Time.time + 55;

        // CHANGE MATE RIAL FOR EJECTED SHELLS AND COLLISIONS
        if (isLocalPlayer)
        {
            _lodge.changeMaterial = false;
        }
        ejectShellClone.transform.localScale = new Vector3(2, 2, 2);
        ejectShellClone.transform.Rotate(_bulletEularNonLocal, Space.World);
        rig.velocity += ejectShellClone.transform.forward * 12 + ejectShellClone.transform.right * (UnityEngine.Random.Range(0, 4) + 5);
    }

    [ClientRpc]
    public void RpcAttackBazooka(Vector3 _bulletPos, Vector3 _bulletEularNonLocal)
    {
        if (isLocalPlayer)
            return;



        spawnBazookaStub(_bulletPos, _bulletEularNonLocal);
    }
    private void spawnBazookaStub(Vector3 _bulletPos, Vector3 _bulletEularNonLocal)
    {
        GameObject ejectShellClone = master.instance.getBazookaStub(transform.position + _bulletPos, onlineMenu.instance.shellSparkingOn);
        LodgeBullet _lodge = ejectShellClone.GetComponent<LodgeBullet>();
        Rigidbody rig = ejectShellClone.GetComponent<Rigidbody>();

        // CHANGE TO RELATIVE TIME
        _lodge.lifeTime = Time.time + 55;


        ejectShellClone.transform.localScale = new Vector3(2, 2, 2);
        ejectShellClone.transform.Rotate(_bulletEularNonLocal, Space.World);
        rig.velocity += ejectShellClone.transform.forward * 1;

    }
}
