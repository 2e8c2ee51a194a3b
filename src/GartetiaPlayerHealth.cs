/*
 * Holds a player's health and life state and drives death, ragdoll, head detachment and respawn.
 * Awake numbers the hitboxes and freezes their rigidbodies. Start samples the body's velocity
 * every 0.1 s and records each hitbox's starting local pose, which Ragdoll(false) later restores.
 * BotTakeDamageReturnTrueIfDead lowers health and credits the attacker; when health reaches zero
 * it schedules InvokeRespawn, broadcasts the kill through BotsNetMast and NetworkPIL, and updates
 * the mode scores. PlayerDie makes the body a ragdoll, optionally pops the head with HeadOff, and
 * clears movement, vehicle and item state. PlayerRespawn reverses this, reattaches the head with
 * HeadOn, and places the player through FindSpawnPosAndRot.
 */
using UnityEngine;
using UnityEngine.Networking;
using System.Collections;
using System.Collections.Generic;

public class gartetiaPlayerHealth : MonoBehaviour
{

    public playerPlugInScript PIPScript;


    public bool isDead = false;
    public int health = 100;

    //hitboxs
    public Collider gartetiaHitboxHead;
    public Collider gartetiaHitboxTorsoTop;
    public Collider gartetiaHitboxTorsoBottom;
    public Collider gartetiaHitboxLegTopL;
    public Collider gartetiaHitboxLegBottomL;
    public Collider gartetiaHitboxFootL;
    public Collider gartetiaHitboxLegTopR;
    public Collider gartetiaHitboxLegBottomR;
    public Collider gartetiaHitboxFootR;
    public Collider gartetiaHitboxArmTopL;
    public Collider gartetiaHitboxArmBottomL;
    public Collider gartetiaHitboxHandL;
    public Collider gartetiaHitboxArmTopR;
    public Collider gartetiaHitboxArmBottomR;
    public Collider gartetiaHitboxHandR;

    /// <summary>
    /// These three arrays are parallel. Index i of the start pose arrays belongs to hitboxCols[i],
    /// and that same index is the hitbox ID passed to damage and Ragdoll.
    /// </summary>
    public Collider[] hitboxCols;
    public Vector3[] hitboxLocalStartPosCols;
    public Vector3[] hitboxLocalStartEularAnglesCols;

    public Rigidbody[] hitboxRBs;

    //head off
    public Transform headAttachTrans;
    public GameObject pictureInPictureHeadOffCamGM;
    /// <summary>
    /// These are filled every 0.1 s by CalculateVelBeforeImbact, so they can lag the real motion by
    /// up to one interval. They seed the ragdoll and the detached head.
    /// </summary>
    public Vector3 velBeforeImpact = Vector3.zero;
    public Vector3 angularVelBeforeImpact = Vector3.zero;

    int randSpanPosSeed = 0;
    public bool isHeadless = false;
    public bool canKickHeadAgain = true;

    private float respawnTime = 5f;

    private void Awake()
    {
        //fix for missing hit boxs array ids
        int i = 0;
        foreach (Collider item in hitboxCols)
        {
            // Each hitbox learns its own index, which it reports back as the hitbox ID used by the
            // damage and ragdoll code.
            item.GetComponent<GartetiaPlayerHitbox>().hitBoxArrayID = i;
            i++;
        }

        //turn off rbs to begin
        foreach (Rigidbody item in hitboxRBs)
        {
            // Limbs stay kinematic while alive so the animator drives them. Ragdoll(true) releases
            // them.
            item.isKinematic = true;
        }

        //off
        pictureInPictureHeadOffCamGM.SetActive(false);
    }

    void Start()
    {
        // Sampling starts immediately and repeats ten times a second for the life of the
        // component.
        InvokeRepeating("CalculateVelBeforeImbact", 0f, 0.1f);

        //hitboxesLocalStartPos/Angles

        hitboxLocalStartPosCols = new Vector3[hitboxCols.Length];
        hitboxLocalStartEularAnglesCols = new Vector3[hitboxCols.Length];
        int i = 0;
        foreach (Collider item in hitboxCols)
        {
            // The pose is recorded in Start, before any death, so it reflects the animated rest
            // pose that Ragdoll(false) snaps back to.
            hitboxLocalStartPosCols[i] = item.transform.localPosition;
            hitboxLocalStartEularAnglesCols[i] = item.transform.localEulerAngles;
            i++;
        }
    }


    void Update()
    {

        if (Input.GetKeyDown(KeyCode.F2))
        {
            if (PIPScript.isLocalPlayer && !isHeadless && !EndRound.instance.isRoundEnding)
            {
                // This pops the local player's own head upward along the rotation transform's up
                // axis. The server is then told so other machines match. It is blocked while
                // already headless or while the round is ending.
                HeadOff(PIPScript.gartetiaPlayerMoveScript.RotateX_Trans.up * 70);
                PIPScript.playerWhoIsControllingMeMasterScript.npHealthScript.CallCmdHeadOff();
            }
        }
    }

    /// <summary>
    /// Returns true if the player was already dead or health reaches 0 here. A dead player takes no
    /// further damage and gives no further credit.
    /// </summary>
    public bool BotTakeDamageReturnTrueIfDead(int _damage, int _hitBoxArrayID, int _attackerID, int _attackedID)
    {

        //already dead? exit out void
        if (isDead) { return true; }

        bool sameTeam = false;
        //team check
        bool dontTakeDamge = false;
        // Self-damage still lowers health, but it skips damage stats, the kill credit and mode
        // scoring below.
        if (_attackerID == _attackedID) { dontTakeDamge = true; }

        if (!dontTakeDamge)
        {
            //team check
            if (PlugInLevel.instance != null)
            {
                if (PlugInLevel.instance.isTeamDM || PlugInLevel.instance.isCTF || PlugInLevel.instance.isCoOp || PlugInLevel.instance.isGoldRush)
                {
                    if (PreLoadedObjects.instance.playerGARTETIA_PIPScripts[_attackerID].team != 0
                        && PreLoadedObjects.instance.playerGARTETIA_PIPScripts[_attackedID].team != 0)
                    {
                        if (PreLoadedObjects.instance.playerGARTETIA_PIPScripts[_attackerID].team
                            == PreLoadedObjects.instance.playerGARTETIA_PIPScripts[_attackedID].team)
                        {
                            sameTeam = true;
                        }
                        else { sameTeam = false; }
                    }
                    if (sameTeam) { }
                }
            }

            PreLoadedObjects.instance.playerGARTETIA_PIPScripts[_attackerID].gartetiaPlayerScoreScript.totalDamageDone += _damage;
            PreLoadedObjects.instance.playerGARTETIA_PIPScripts[_attackerID].gartetiaPlayerScoreScript.shotsHit += 1;
        }

        // Damage is divided by the player's scale before rounding. For example, 30 damage at scale
        // 0.5 removes 60, and at scale 2 removes 15. The result is clamped to 0..100.
        health -= Mathf.RoundToInt(_damage / PIPScript.scale);
        health = Mathf.Clamp(health, 0, 100);

        //passed on to the kill so the head comes off
        bool headKill = false;

        //check if headhshot
        if (_hitBoxArrayID == 6 && _damage >= 100)
        {
            if (PIPScript.gartetiaPlayerHealthScript.hitboxCols[_hitBoxArrayID].GetComponent<GartetiaPlayerHitbox>().isHead)
            {
                headKill = true;
            }
        }

        if (health == 0)
        {
            isDead = true;

            //respawn
            Invoke("InvokeRespawn", respawnTime);

            //velocity of body
            Vector3 forceTocalculate = (PreLoadedObjects.instance.playerGARTETIA_PIPScripts[_attackedID].trans.position -
                PreLoadedObjects.instance.playerGARTETIA_PIPScripts[_attackerID].trans.position).normalized * (10 + Mathf.Clamp(_damage / 9, 2, 20));
            int velBodyX = Mathf.RoundToInt(forceTocalculate.x);
            int velBodyY = Mathf.RoundToInt(forceTocalculate.y);
            int velBodyZ = Mathf.RoundToInt(forceTocalculate.z);

            BotsNetMast.instance.CallRpcKillBot(PIPScript.playerArrayID,
                        _hitBoxArrayID,
                        velBodyX, velBodyY, velBodyZ, headKill);

            //stats
            //add kill to score master
            if (!dontTakeDamge)
            {
                PreLoadedObjects.instance.playerGARTETIA_PIPScripts[_attackerID].gartetiaPlayerScoreScript.kills += 1;
                if (PreLoadedObjects.instance.playerGARTETIA_PIPScripts[_attackerID].isLocalPlayer)
                {
                    CanvasHUD.instance.killsText.text = PreLoadedObjects.instance.playerGARTETIA_PIPScripts[_attackerID].gartetiaPlayerScoreScript.kills.ToString();
                }
            }
            PreLoadedObjects.instance.playerGARTETIA_PIPScripts[_attackedID].gartetiaPlayerScoreScript.deaths += 1;

            //report
            string _attackName = string.Empty;
            // Attacker ID −1 is reported as "Suicide", −2 as "Falling", and any other ID by that
            // player's name.
            if (_attackerID == -1)
            {
                _attackName = "Suicide";
            }
            else if (_attackerID == -2)
            {
                _attackName = "Falling";
            }
            else
            {
                _attackName = PreLoadedObjects.instance.playerGARTETIA_PIPScripts[_attackerID].playerName;
            }
            string _reportMessage = _attackName + " Killed " + PreLoadedObjects.instance.playerGARTETIA_PIPScripts[_attackedID].playerName;

            NetworkPIL.instance.CallRpcUpdateKillReportingHud(_reportMessage);

            //game level dm mode
            if (PlugInLevel.instance != null && !dontTakeDamge)
            {
                if (PlugInLevel.instance.isDM)
                {
                    // The RPCs send the new absolute value (current + 1), not an increment. In
                    // team deathmatch only attackers on team 1 or 2 add a point.
                    NetworkPIL.instance.CallRpcUpdateTotalKills(PlugInLevel.instance.totalNumOfKills + 1);
                }

                if (PlugInLevel.instance.isTeamDM)
                {
                    //get team
                    if (PreLoadedObjects.instance.playerGARTETIA_PIPScripts[_attackerID].team == 1)
                    {
                        NetworkPIL.instance.CallRpcUpdateTeam1Score(PlugInLevel.instance.team1Score + 1);
                    }
                    if (PreLoadedObjects.instance.playerGARTETIA_PIPScripts[_attackerID].team == 2)
                    {
                        NetworkPIL.instance.CallRpcUpdateTeam2Score(PlugInLevel.instance.team2Score + 1);
                    }
                }
            }
        }

        if (health == 0)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// A second call while headless does nothing, so the head keeps its current rigidbody and
    /// motion.
    /// </summary>
    public void HeadOff(Vector3 _force)
    {
        //already head off
        if (isHeadless) { return; }

        //picture in picture
        if (PIPScript.isLocalPlayer)
        {
            PIPScript.gartetiaPlayerCamScript.hideHeadMeshGM.SetActive(true);
            //dont activate picture awp when dead
            if (!isDead)
            {
                pictureInPictureHeadOffCamGM.SetActive(true);
            }
            
            //nameplate
            PIPScript.playerNamePlateTrans.gameObject.SetActive(true);
        }

        //eyes
        if (PIPScript.gartetiaPlayerMeshesScript.PIMScript != null)
        {
            PIPScript.gartetiaPlayerMeshesScript.PIMScript.SetEyes(true);
        }

        //ignore head collision for a moment
        StartCoroutine(HeadIgnoreCol());

        //move head
        gartetiaHitboxHead.transform.parent = null;
        gartetiaHitboxHead.gameObject.layer = 0;

        //add rigidbody
        if (gartetiaHitboxHead.GetComponent<Rigidbody>() == null)
        {
            gartetiaHitboxHead.gameObject.AddComponent<Rigidbody>();
        }

        Rigidbody r = gartetiaHitboxHead.GetComponent<Rigidbody>();

        //set properties
        r.mass = 11f;
        r.isKinematic = false;
        // The head starts with the body's last sampled velocity plus the given impulse.
        r.velocity = velBeforeImpact;
        r.AddForce(_force, ForceMode.Impulse);

        isHeadless = true;
    }

    void IgnoreHeadAndMoveColCollision(bool ignore)
    {
        Physics.IgnoreCollision(gartetiaHitboxHead, PIPScript.gartetiaPlayerMoveScript.playerMovementCol0CapUpperBody, ignore);
    }

    IEnumerator HeadIgnoreCol()
    {
        IgnoreHeadAndMoveColCollision(true);
        yield return new WaitForSeconds(1f);
        IgnoreHeadAndMoveColCollision(false);
    }

    /// <summary>
    /// A null argument falls back to the head's own transform. The head is placed at
    /// headAttachTrans either way.
    /// </summary>
    public void HeadOn(Transform headTrans)
    {
        //set to default upper body trans if another is not selected
        if (headTrans == null)
        {
            headTrans = gartetiaHitboxHead.transform;
        }

        //destroy rb
        if (gartetiaHitboxHead.GetComponent<Rigidbody>() != null)
        {
            // Destroy takes effect at the end of the frame, so the component still exists for the
            // rest of this frame.
            Destroy(gartetiaHitboxHead.GetComponent<Rigidbody>());
        }

        //un/hide head mesh when in/out of first person
        if (PIPScript.isLocalPlayer)
        {
            //undo mesh hiding for local player
            if (PIPScript.gartetiaPlayerCamScript.isFirstPerson)
            {
                PIPScript.gartetiaPlayerCamScript.hideHeadMeshGM.SetActive(false);
            }

            //picture in pictures
            //turn it off when plugged in
            pictureInPictureHeadOffCamGM.SetActive(false);

            //nameplate
            PIPScript.playerNamePlateTrans.gameObject.SetActive(false);
        }

        //move head
        gartetiaHitboxHead.transform.position = headAttachTrans.position;
        gartetiaHitboxHead.transform.rotation = headAttachTrans.rotation;
        // After snapping to the attach point, the head is reparented so it follows the body again.
        // It goes on layer 11 for the local player and 10 for others, matching the layers Ragdoll
        // restores.
        gartetiaHitboxHead.transform.parent = headAttachTrans;
        //local player layer 11
        if (PIPScript.isLocalPlayer) { gartetiaHitboxHead.gameObject.layer = 11; }
        //all other players layer 10
        else { gartetiaHitboxHead.gameObject.layer = 10; }

        if (PIPScript.gartetiaPlayerMeshesScript.PIMScript != null)
        {
            foreach (var item in PIPScript.gartetiaPlayerMeshesScript.PIMScript.headGMs)
            {
                item.transform.localEulerAngles = Vector3.zero;
                item.transform.localPosition = PIPScript.gartetiaPlayerMeshesScript.PIM_headMeshLocalPos;
            }
        }

        isHeadless = false;
    }

    public void PlayerDie(int hitBoxID, Vector3 _vel, bool headOff)
    {
        //dead
        isDead = true;

        //headless
        if (headOff)
        {
            HeadOff(_vel);
        }

        //remove hat model
        if (PIPScript.gartetiaPlayerMeshesScript.selectedHatID != 0)
        {
            PIPScript.gartetiaPlayerMeshesScript.HideHatForDeadPlayer();
        }

        //vehicles
        //exit vehicle
        if (PIPScript.gartetiaPlayerVehiclesScript.isInVehicle)
        {
            PIPScript.gartetiaPlayerVehiclesScript.PlayerExitVehicle();
        }

        if (PIPScript.gartetiaPlayerMeshesScript.PIMScript != null)
        {
            PIPScript.gartetiaPlayerMeshesScript.PIMScript.SetEyes(true);
        }

        //movement speed
        PIPScript.gartetiaPlayerMoveScript.moveSpeedMultiplyer = 1;

        //stop punch engine
        PIPScript.gartetiaPlayerMeleeScript.StopPunchAnim();

        //move stack subtract player y
        PIPScript.gartetiaPlayerMoveScript.Stack_SubtractTopPlayer();
        PIPScript.gartetiaPlayerMoveScript.Stack_SubtractBottomPlayer();

        //detch glider
        PIPScript.gartetiaPlayerParachuteScript.DetachChute();

        //rb off
        PIPScript.rb.isKinematic = true;

        //ragdoll
        Ragdoll(true, hitBoxID, _vel);

        //col off
        PIPScript.gartetiaPlayerMoveScript.MoveColOn(false);

        //stop pushed rocket
        if (PIPScript.gartetiaPlayerPushedByRocketScript.pushRocketGM.activeSelf)
        {
            PIPScript.gartetiaPlayerPushedByRocketScript.StopRocketPush();
        }

        //respawn
        //bots, on clients: the server respawns its own from BotTakeDamageReturnTrueIfDead
        if (BotsNetMast.instance != null && !BotsNetMast.instance.isServer)
        {
            if (PIPScript.isBot)
            {
                Invoke("PlayerRespawn", respawnTime);
            }
        }

        // Only the local player requests the item drop and re-shows the body meshes. The meshes
        // are re-enabled only when the first of them is currently hidden.
        if (PIPScript.isLocalPlayer)
        {
            //drop all items
            PIPScript.playerWhoIsControllingMeMasterScript.npInventoryScript.CallCmdDropAllPlayersItems();


            //mesh re enable

            //head
            PIPScript.gartetiaPlayerCamScript.hideHeadMeshGM.SetActive(true);

            //body parts
            if (PIPScript.gartetiaPlayerMeshesScript.PIMScript != null)
            {
                if (!PIPScript.gartetiaPlayerMeshesScript.PIMScript.bodyGMToHideWhileLookingUpArray[0].activeSelf)
                {
                    foreach (var item in PIPScript.gartetiaPlayerMeshesScript.PIMScript.bodyGMToHideWhileLookingUpArray)
                    {
                        item.SetActive(true);
                    }
                }
            }
        }

        //select no item
        PIPScript.gartetiaPlayerInventoryScript.SelectItem(0);

        //if ctf drop flag
        if (NetworkSceneMaster.instance.isServer && PlugInLevel.instance != null)
        {
            if (PlugInLevel.instance.isCTF && PIPScript.gartetiaPlayerScoreScript.isCaryingFlag)
            {
                if (PIPScript.team == 1)
                {
                    NetworkPIL.instance.CallRpcDropFlagTeam2(PIPScript.playerArrayID);
                }
                if (PIPScript.team == 2)
                {
                    NetworkPIL.instance.CallRpcDropFlagTeam1(PIPScript.playerArrayID);
                }
            }
        }
    }

    public void PlayerRespawn()
    {
        //is dead = false
        health = 100;
        // Health is restored before the HUD text is written, so the local player sees 100.
        isDead = false;
        //restart health
        if (PIPScript.isLocalPlayer)
        {
            CanvasHUD.instance.healthText.text = health.ToString();
        }

        //ragdoll
        Ragdoll(false, 0, Vector3.zero);

        //enable col
        PIPScript.gartetiaPlayerMoveScript.MoveColOn(true);

        //respawn for head if off
        if (isHeadless)
        {
            HeadOn(gartetiaHitboxHead.transform);
        }

        //hat
        if (PIPScript.gartetiaPlayerMeshesScript.playerPrefsHatToSpawnWith != 0)
        {
            PIPScript.gartetiaPlayerMeshesScript.ChangeHat(PIPScript.gartetiaPlayerMeshesScript.playerPrefsHatToSpawnWith);
        }

        //movement speed
        PIPScript.gartetiaPlayerMoveScript.moveSpeedMultiplyer = 1.1f;

        //scale

        gartetiaHitboxHead.transform.localScale = new Vector3(1, 1, 1);
        // Scale is reset both on the transforms and in PIPScript.scale, which
        // BotTakeDamageReturnTrueIfDead divides damage by.
        transform.localScale = new Vector3(1, 1, 1);
        PIPScript.scale = 1f;
        PIPScript.gartetiaPlayerScaleScript.targetScale = 1f;
        PIPScript.gartetiaPlayerCamScript.SetCamValuesForRespawn();

        if (PIPScript.rb.isKinematic)
        {
            PIPScript.rb.isKinematic = false;
        }

        PIPScript.gartetiaPlayerAnimScript.ResetHandIK();

        gartetiaHitboxTorsoBottom.transform.parent.localPosition = Vector3.zero;

        //hide eyes again
        if (PIPScript.gartetiaPlayerMeshesScript.PIMScript != null)
        {
            PIPScript.gartetiaPlayerMeshesScript.PIMScript.SetEyes(false);
        }

        //ammo
        if (PlugInLevel.instance != null && !PlugInLevel.instance.isRoundEnding)
        {
            // In music levels or the lobby, ammo is zeroed locally. Elsewhere only the local
            // player asks the server to reset ammo. Nothing changes while the round is ending.
            if (PlugInLevel.instance.isMusicLevel || PIPScript.isInLobby)
            {
                PIPScript.gartetiaPlayerInventoryScript.SetAmmoToZero();
            }
            else
            {
                if (PIPScript.isLocalPlayer)
                {
                    PIPScript.playerWhoIsControllingMeMasterScript.npInventoryScript.CallCmdResetAmmo();
                }
            }
        }

        //remove any more blood
        foreach (Collider item in hitboxCols)
        {
            // Blood objects stuck to the hitboxes are detached and deactivated, not destroyed.
            Transform[] tArray = item.GetComponentsInChildren<Transform>();
            foreach (Transform t in tArray)
            {
                if (t.CompareTag("Blood"))
                {
                    t.parent = null;
                    t.gameObject.SetActive(false);
                }
            }
        }

        //back to normal rotation for legs
        if (PIPScript.gartetiaPlayerMoveScript.isDiving) { PIPScript.gartetiaPlayerMoveScript.ForcePlayerStandUpAndFixRot(); }

        //respawn position
        FindSpawnPosAndRot();

        //respawn cam switches to spawn position for local player only
        PIPScript.gartetiaPlayerCamScript.SetCamToPlayerPrefsForLocalPlayer();

        PIPScript.gartetiaPlayerMoveScript.RotateX_Trans.position = PIPScript.trans.position;
        PIPScript.gartetiaPlayerMoveScript.RotateX_Trans.rotation = PIPScript.trans.rotation;

        //delayed equippings
        PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponAK2LeftScript.Equip(false);
        // All six weapon scripts are set to Equip(false), whichever item is selected.
        PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponM42LeftScript.Equip(false);
        PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponM4Script.Equip(false);
        PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponAKScript.Equip(false);
        PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponSniperScript.Equip(false);
        PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponBazookaScript.Equip(false);
    }

    void InvokeRespawn()
    {
        PlayerRespawn();
    }

    /// <summary>
    /// The argument true releases the limbs with the sampled velocity plus the hit impulse; false
    /// freezes them and restores the recorded start poses.
    /// </summary>
    public void Ragdoll(bool on_or_off, int hitBoxID, Vector3 _vel)
    {
        //on/off

        if (on_or_off)
        {
            foreach (Rigidbody item in hitboxRBs)
            {
                item.isKinematic = false;
                //velocity up or down
                item.velocity += velBeforeImpact;
                item.angularVelocity += angularVelBeforeImpact;

                //add force force (no killer shot)
                if (hitBoxID != -1 && hitBoxID != 1)
                {
                    item.AddForceAtPosition(_vel, hitboxCols[hitBoxID].transform.position, ForceMode.Impulse);
                }

                //falling
                if (hitBoxID == -1)
                {
                    // For a fall (−1) the sampled velocity is added a second time. A sample of
                    // (0,−8,0) therefore becomes an added (0,−16,0).
                    item.velocity += velBeforeImpact;
                }
            }

            if (hitBoxID != -1 && hitBoxID != 1)
            {
                //add force to hitboxID collider to push away limbs etc
                if (hitboxCols[hitBoxID] != null && hitboxCols[hitBoxID].attachedRigidbody != null)
                {
                    hitboxCols[hitBoxID].attachedRigidbody.AddForce(_vel, ForceMode.Impulse);

                }

                //push legs if body is shot
                if (hitBoxID == 6)
                {
                    // Hitbox 6 also kicks both feet the opposite way, so the body folds around the
                    // hit.
                    gartetiaHitboxFootL.attachedRigidbody.AddForce(-_vel, ForceMode.Impulse);
                    gartetiaHitboxFootR.attachedRigidbody.AddForce(-_vel, ForceMode.Impulse);
                }

            }

            foreach (Collider item in hitboxCols)
            {
                // Layer 0 takes the limbs off the live hitbox layers 10/11 while ragdolled.
                item.gameObject.layer = 0;
            }

            //anim off
            PIPScript.gartetiaPlayerAnimScript.anim.enabled = false;

        }
        else
        {
            foreach (Rigidbody item in hitboxRBs)
            {
                item.isKinematic = true;
                item.velocity = Vector3.zero;
                item.angularVelocity = Vector3.zero;
            }

            //move hit box hitboxLocalStartPos / EularAngle
            int i = 0;
            foreach (Collider item in hitboxCols)
            {
                //undo dragged layer, default layer 0
                if (PIPScript.isLocalPlayer) { item.gameObject.layer = 11; }
                else { item.gameObject.layer = 10; }

                // The index pairing here depends on hitboxCols keeping the same order it had in
                // Start.
                item.transform.localPosition = hitboxLocalStartPosCols[i];
                item.transform.localEulerAngles = hitboxLocalStartEularAnglesCols[i];
                i++;
            }

            //anim back on
            PIPScript.gartetiaPlayerAnimScript.anim.enabled = true;

        }

    }

    void CalculateVelBeforeImbact()
    {
        // Angular velocity always comes from the player's own rigidbody. Linear velocity comes
        // from the vehicle's rigidbody when seated, with the biplane overriding the jeep if both
        // are set. In a vehicle with neither set, the previous value is kept.
        angularVelBeforeImpact = PIPScript.rb.angularVelocity;
        if (PIPScript.gartetiaPlayerVehiclesScript.isInVehicle)
        {
            if (PIPScript.gartetiaPlayerVehiclesScript.vehicleJeepScript != null)
            {
                velBeforeImpact = PIPScript.gartetiaPlayerVehiclesScript.vehicleJeepScript.rb.velocity;
            }
            if (PIPScript.gartetiaPlayerVehiclesScript.vehicleBiplaneScript != null)
            {
                velBeforeImpact = PIPScript.gartetiaPlayerVehiclesScript.vehicleBiplaneScript.rb.velocity;
            }
        }
        else
        {
            velBeforeImpact = PIPScript.rb.velocity;
        }
    }

    public void KickHead(Vector3 _vel)
    {
        // Kicks only act on a detached head and are rate-limited by DelayKick. The head's
        // rigidbody comes from HeadOff.
        if (!canKickHeadAgain || !isHeadless)
        {
            return;
        }

        //audio sounds
        float audioVol = Mathf.Clamp(_vel.magnitude / 5, 0.2f, 1f);
        PreLoadedObjects.instance.UseAudioSource(PreLoadedObjects.instance.audioClips_playerImpact, null, gartetiaHitboxHead.transform.position, 20f, audioVol, 1f, 0.2f, true, 1f, true);

        //kick head
        gartetiaHitboxHead.GetComponent<Rigidbody>().velocity += _vel;

        StartCoroutine(DelayKick());
    }

    IEnumerator DelayKick()
    {
        // This cooldown allows one kick per 0.3 s.
        canKickHeadAgain = false;
        yield return new WaitForSeconds(0.3f);
        canKickHeadAgain = true;
    }

    //SPAWN POINTS

    public void FindSpawnPosAndRot()
    {
        //stop velocity
        PIPScript.rb.velocity = Vector3.zero;
        PIPScript.rb.angularVelocity = Vector3.zero;

        // Lobby players and lobby bots always use the lobby raycast, even when a round is ending.
        if (PIPScript.isLobbyBot || PIPScript.isInLobby)
        {
            transform.position = LobbyPIL.instance.RayCastForLobbySpawnPos();
        }
        else
        {
            if (EndRound.instance.isRoundEnding)
            {
                //stop player and put on end round platforms
                if (PIPScript.gartetiaPlayerScoreScript.playersEndRoundPlatform != null)
                {
                    // At round end the player is lifted 1 unit above their platform, but only if
                    // one is assigned; otherwise the position is left as is. Ammo and selection
                    // are cleared either way.
                    PIPScript.trans.position = PIPScript.gartetiaPlayerScoreScript.playersEndRoundPlatform.position + new Vector3(0, 1, 0);
                }

                //reset ammo
                PIPScript.gartetiaPlayerInventoryScript.SetAmmoToZero();

                //select no item
                PIPScript.gartetiaPlayerInventoryScript.SelectItem(0);
            }
            else if (PlugInLevel.instance == null)
            {
                //this means the scene is the lobby
                transform.position = LobbyPIL.instance.RayCastForLobbySpawnPos();
                // The int overload of Random.Range excludes the maximum, so the yaw is a whole
                // number from −180 to 179.
                transform.localEulerAngles = new Vector3(0, UnityEngine.Random.Range(-180, +180), 0);
            }
            else
            {
                //game level spawn
                //teams
                if (PlugInLevel.instance.isTeamDM || PlugInLevel.instance.isCTF || PlugInLevel.instance.isGoldRush)
                {
                    //spawn
                    transform.position = PlugInLevel.instance.RayCastForPlayerSpawnPos(PIPScript.team);

                    if (PIPScript.team == 1)
                    {
                        transform.eulerAngles = new Vector3(0,
                            PlugInLevel.instance.spawnBoundsTeam1MeshRend.transform.eulerAngles.y, 0);
                    }
                    else
                    {
                        transform.eulerAngles = new Vector3(0,
                            PlugInLevel.instance.spawnBoundsTeam2MeshRend.transform.eulerAngles.y, 0);
                    }
                }
                else
                {
                    //no team, dm
                    transform.position = PlugInLevel.instance.RayCastForPlayerSpawnPos(0);
                    transform.eulerAngles = new Vector3(0, UnityEngine.Random.Range(-180, +180), 0);
                }
            }
        }
    }
}
