/*
 * Runs a two-stage punch. CockbackPunch builds up punchPower and poses the arm, and PunchRight
 * plays the swing and schedules the rest through Invoke: PunchRaycast after 0.07 s, StopPunchAnim
 * after 0.15 s, and SetIsMeleeFalse 0.3 s after that, which resets the charge, the cocked flag and
 * the IK weights. PunchRaycast box-casts from the right hand and turns each hit into server
 * commands: damage with knockback on other players, a kick on a ball, or knocking weapons out of a
 * holder's hands. The one punchPower value scales damage, force, sounds and knock speed alike.
 */
using UnityEngine;

public class GartetiaPlayerMelee : MonoBehaviour {
    /// <summary>
    /// Charge built up while the punch is held; CockbackPunch keeps it in 0.2–2 and SetIsMeleeFalse
    /// sets it back to 0.
    /// </summary>
    public float punchPower;
    /// <summary>
    /// Set by PunchRight for the length of a swing and cleared by SetIsMeleeFalse, 0.45 s later.
    /// </summary>
    public bool isMelee;
    private bool hasHit;
    /// <summary>
    /// True from the first CockbackPunch call until SetIsMeleeFalse; it drives the arm pose in
    /// Update and limits the cock-back setup to once per punch.
    /// </summary>
    public bool isPunchCockedBack;
    public playerPlugInScript PIPScript;
    /// <summary>
    /// PunchRight clears this, and no method in this class sets it back.
    /// </summary>
    public bool canPunchAgain = true;

    /// <summary>
    /// While cocked back, eases the recoil recovery transform toward the left hand hitbox. Each
    /// frame it covers 11·dt of the remaining distance and 5·dt of the remaining rotation, so at 60
    /// fps about 18% and 8%.
    /// </summary>
    private void Update() {
        if (this.isPunchCockedBack) 
        {
            PIPScript.gartetiaWeaponRecoilScript.RecoilLerpRecoverTrans.position = Vector3.Lerp(PIPScript.gartetiaWeaponRecoilScript.RecoilLerpRecoverTrans.position, PIPScript.gartetiaPlayerHealthScript.gartetiaHitboxHandL.transform.position, 11f * Time.deltaTime);
            PIPScript.gartetiaWeaponRecoilScript.RecoilLerpRecoverTrans.rotation = Quaternion.Lerp(PIPScript.gartetiaWeaponRecoilScript.RecoilLerpRecoverTrans.rotation, PIPScript.gartetiaPlayerHealthScript.gartetiaHitboxHandL.transform.rotation, 5f * Time.deltaTime);
        }
    }

    public void CockbackPunch(int _0local_1client_2bot) {
        // Charging runs on every call with 0 or 2, even after the early return below; with 1 the
        // power is left as it is. From the reset value 0 the first call clamps up to 0.2, and
        // about 0.33 s of summed frame time then reaches the cap of 2 (1.8 / 5.5).
        if (_0local_1client_2bot == 0 || _0local_1client_2bot == 2) {
            this.punchPower += 5.5f * Time.deltaTime;
            this.punchPower = Mathf.Clamp(this.punchPower, 0.2f, 2f);
        }
        // Everything past here runs once per punch, because the flag set at the end turns later
        // calls into charging only.
        if (this.isPunchCockedBack) {
            return;
        }
        // Only the value 0 sends the cock-back command to the server.
        if (_0local_1client_2bot == 0) {
            PIPScript.playerWhoIsControllingMeMasterScript.npAttackScript.CallCmdMeleePunchCockBack();
        }
        PIPScript.gartetiaPlayerAnimScript.PlayFaceExpression(2, 3);
        PIPScript.gartetiaPlayerAnimScript.PlayAnim("PunchCockBack", true);
        // The left hand keeps its IK while the player hangs on a ledge; otherwise both hand
        // weights drop to 0 so the punch animation poses the arms.
        if (!PIPScript.gartetiaPlayerMoveScript.isGrabbingLedge) {
            PIPScript.gartetiaPlayerAnimScript.ikWeightLeftHand = 0f;
        }
        PIPScript.gartetiaPlayerAnimScript.ikWeightRightHand = 0f;
        this.isPunchCockedBack = true;
    }

    public void PunchRight(int _0local_1client_2bot) {
        // The hit test runs 0.07 s later. Value 2 leads to PunchRaycast(2) and value 0 to
        // PunchRaycast(1), while value 1 schedules no hit test here.
        if (_0local_1client_2bot == 2) {
            base.Invoke("CallBotPunchRaycast", 0.07f);
        }
        if (_0local_1client_2bot == 0) {
            base.Invoke("CallLocalPlayerPunchRaycast", 0.07f);
            PIPScript.playerWhoIsControllingMeMasterScript.npAttackScript.CallCmdMeleePunchRight();
            if (NetPlayerMaster.instance != null) {
                // Woosh loudness and pitch follow the charge: power 2 gives volume 1 and pitch
                // 0.9, and power 0.4 gives volume 0.2 and pitch 0.7. The sound is played here and
                // the same values go to the server.
                float wooshVolume = Mathf.Clamp(this.punchPower / 2f, 0.2f, 1f);
                float wooshPitch = Mathf.Clamp(this.punchPower / 2f, 0.7f, 0.9f);
                PIPScript.gartetiaPlayerAudioScript.AudioSourceAttack(PreLoadedObjects.instance.audioClips_playerPunchWoosh, true, wooshVolume, wooshPitch, 15f, false);
                NetPlayerMaster.instance.npAttackScript.CallCmdPunchWoosh(wooshVolume, wooshPitch);
            }
            // Below power 1.2, Random.Range(0, 10) returns 0–9, so the charge hint shows on about
            // one weak punch in ten.
            if (this.punchPower < 1.2f) {
                int hintRoll = Random.Range(0, 10);
                if (hintRoll == 5) {
                    CanvasToolTip.instance.Use("Hold Down The Punch Button Before Releasing To Charge Punch And Do More Damage", 3, 5f);
                }
            }
        }
        this.canPunchAgain = false;
        this.isMelee = true;
        PIPScript.gartetiaPlayerAnimScript.PlayAnim("PunchRight", true);
        // StopPunchAnim in turn schedules SetIsMeleeFalse, so the whole swing lasts 0.15 + 0.3 =
        // 0.45 s.
        base.Invoke("StopPunchAnim", 0.15f);
    }

    /// <summary>
    /// Invoke calls a parameterless method by name, so these wrappers fix the raycast argument: 1
    /// for the local player path, 2 for bots.
    /// </summary>
    private void CallLocalPlayerPunchRaycast() {
        this.PunchRaycast(1);
    }

    private void CallBotPunchRaycast() {
        this.PunchRaycast(2);
    }

    /// <summary>
    /// Turns both punch animations off, then leaves isMelee set for another 0.3 s before
    /// SetIsMeleeFalse.
    /// </summary>
    public void StopPunchAnim() {
        PIPScript.gartetiaPlayerAnimScript.PlayAnim("PunchCockBack", false);
        PIPScript.gartetiaPlayerAnimScript.PlayAnim("PunchRight", false);
        base.Invoke("SetIsMeleeFalse", 0.3f);
    }

    /// <summary>
    /// Restores the default look and body IK weights and zeroes the charge. It also snaps the
    /// recoil recovery transform back to its local origin, undoing what Update moved while the arm
    /// was cocked back.
    /// </summary>
    public void SetIsMeleeFalse() {
        this.isMelee = false;
        this.isPunchCockedBack = false;
        PIPScript.gartetiaPlayerAnimScript.ikWeightLeftHand = 1f;
        PIPScript.gartetiaPlayerAnimScript.ikWeightRightHand = 1f;
        PIPScript.gartetiaPlayerAnimScript.LookIKWeight = 1f;
        PIPScript.gartetiaPlayerAnimScript.BodyWeight = 0.3f;
        PIPScript.gartetiaPlayerAnimScript.HeadWeight = 1f;
        PIPScript.gartetiaPlayerAnimScript.ClampWeight = 1f;
        this.punchPower = 0f;
        PIPScript.gartetiaWeaponRecoilScript.RecoilLerpRecoverTrans.localPosition = Vector3.zero;
        PIPScript.gartetiaWeaponRecoilScript.RecoilLerpRecoverTrans.localEulerAngles = Vector3.zero;
    }

    /// <summary>
    /// Nothing happens for a dead puncher. Value 1 sends through this player's controlling master
    /// (or NetPlayerMaster.instance for sounds and weapon knocks), and value 2 through the server
    /// bot's master; any other value sends no command.
    /// </summary>
    private void PunchRaycast(int _1localPlayer_2bot) {
        if (PIPScript.gartetiaPlayerHealthScript.isDead) {
            return;
        }
        // The box is 0.2 units across (half-extents 0.1). It starts at the right hand, travels
        // along RotateX_Trans forward and reaches 0.7 times the player's scale, so 0.7 units at
        // scale 1. Only layers in meleeMask are hit.
        RaycastHit[] hits = Physics.BoxCastAll(PIPScript.gartetiaPlayerHealthScript.gartetiaHitboxHandR.transform.position, new Vector3(0.1f, 0.1f, 0.1f), PIPScript.gartetiaPlayerMoveScript.RotateX_Trans.forward, base.transform.rotation, 0.7f * this.PIPScript.scale, PreLoadedObjects.instance.meleeMask);
        bool isHitSoundHandled = false;
        for (int i = 0; i < hits.Length; i++) {
            RaycastHit raycastHit = hits[i];
            if (raycastHit.collider.tag == "PlayerHitboxes") {
                GartetiaPlayerHitbox hitbox = raycastHit.collider.GetComponent<GartetiaPlayerHitbox>();
                // Own hitboxes are skipped by comparing array IDs, and the target decides through
                // CanAcceptDamageFrom, given the attacker ID as a string.
                if (hitbox.pipScript.playerArrayID != this.PIPScript.playerArrayID && hitbox.pipScript.CanAcceptDamageFrom(this.PIPScript.playerArrayID.ToString())) {
                    // Damage is 20 × power, rounded: power 2 gives 40 and 0.2 gives 4. Force is
                    // WeaponHolder forward × damage × 12, so 480 at full charge, sent with the
                    // offset from the hit point to the target's root.
                    int damage = Mathf.RoundToInt(20f * PIPScript.gartetiaPlayerMeleeScript.punchPower);
                    Vector3 force = PIPScript.gartetiaPlayerAttackScript.WeaponHolder.forward * damage * 12f;
                    Vector3 forceAtPos = hitbox.pipScript.trans.position - raycastHit.point;
                    if (_1localPlayer_2bot == 1) {
                        this.PIPScript.playerWhoIsControllingMeMasterScript.npAttackScript.CallCmdDamagePlayerKnockOverAddForceAtPos(hitbox.pipScript.playerArrayID, this.PIPScript.playerArrayID, damage, 1, hitbox.hitBoxArrayID, force, forceAtPos);
                    }
                    if (_1localPlayer_2bot == 2) {
                        BotsNetMast.instance.ServerBotUseNetMasterScript().npAttackScript.CallCmdDamagePlayerKnockOverAddForceAtPos(hitbox.pipScript.playerArrayID, this.PIPScript.playerArrayID, damage, 1, hitbox.hitBoxArrayID, force, forceAtPos);
                    }
                    if (_1localPlayer_2bot == 1 && NetPlayerMaster.instance != null) {
                        // Hit volume is power / 2 and pitch is power / 1.5, each clamped: power 2
                        // gives volume 1 and pitch 1.33, and power 0.6 gives 0.3 and 0.7.
                        float hitVolume = Mathf.Clamp(this.PIPScript.gartetiaPlayerMeleeScript.punchPower / 2f, 0.2f, 1f);
                        float hitPitch = Mathf.Clamp(this.PIPScript.gartetiaPlayerMeleeScript.punchPower / 1.5f, 0.7f, 1.5f);
                        PIPScript.gartetiaPlayerAudioScript.AudioSourceAttack(PreLoadedObjects.instance.audioClips_playerPunchHit, true, hitVolume, hitPitch, 15f, false);
                        NetPlayerMaster.instance.npAttackScript.CallCmdPunchHit(hitVolume, hitPitch);
                    }
                    if (_1localPlayer_2bot == 2) {
                        float hitVolume = Mathf.Clamp(this.PIPScript.gartetiaPlayerMeleeScript.punchPower / 2f, 0.2f, 1f);
                        float hitPitch = Mathf.Clamp(this.PIPScript.gartetiaPlayerMeleeScript.punchPower / 1.5f, 0.7f, 1.5f);
                        PIPScript.gartetiaPlayerAudioScript.AudioSourceAttack(PreLoadedObjects.instance.audioClips_playerPunchHit, true, hitVolume, hitPitch, 15f, false);
                        BotsNetMast.instance.ServerBotUseNetMasterScript().npAttackScript.CallCmdPunchHit(hitVolume, hitPitch);
                    }
                }
                // isHitSoundHandled is set for any player hitbox, even one that was skipped or refused
                // damage, and is never reset inside the loop. The sound below therefore plays once,
                // for the first non-player hit, and not after a player hitbox has been seen.
                isHitSoundHandled = true;
            }
            // Any collider in meleeMask counts here, not only balls or weapons.
            if (!isHitSoundHandled) {
                if (_1localPlayer_2bot == 1 && NetPlayerMaster.instance != null) {
                    float hitVolume = Mathf.Clamp(this.PIPScript.gartetiaPlayerMeleeScript.punchPower / 2f, 0.2f, 1f);
                    float hitPitch = Mathf.Clamp(this.PIPScript.gartetiaPlayerMeleeScript.punchPower / 1.5f, 0.7f, 1.5f);
                    PIPScript.gartetiaPlayerAudioScript.AudioSourceAttack(PreLoadedObjects.instance.audioClips_playerPunchHit, true, hitVolume, hitPitch, 15f, false);
                    NetPlayerMaster.instance.npAttackScript.CallCmdPunchHit(hitVolume, hitPitch);
                }
                if (_1localPlayer_2bot == 2) {
                    float hitVolume = Mathf.Clamp(this.PIPScript.gartetiaPlayerMeleeScript.punchPower / 2f, 0.2f, 1f);
                    float hitPitch = Mathf.Clamp(this.PIPScript.gartetiaPlayerMeleeScript.punchPower / 1.5f, 0.7f, 1.5f);
                    PIPScript.gartetiaPlayerAudioScript.AudioSourceAttack(PreLoadedObjects.instance.audioClips_playerPunchHit, true, hitVolume, hitPitch, 15f, false);
                    BotsNetMast.instance.ServerBotUseNetMasterScript().npAttackScript.CallCmdPunchHit(hitVolume, hitPitch);
                }
                isHitSoundHandled = true;
            }
            // A ball gets a kick of WeaponHolder forward × power × 5, a vector of length 10 at
            // full charge.
            if (raycastHit.collider.CompareTag("Ball")) {
                if (_1localPlayer_2bot == 1) {
                    this.PIPScript.playerWhoIsControllingMeMasterScript.npToPIL.CallCmdKickBall(PIPScript.gartetiaPlayerAttackScript.WeaponHolder.forward * (PIPScript.gartetiaPlayerMeleeScript.punchPower * 5f));
                }
                if (_1localPlayer_2bot == 2) {
                    BotsNetMast.instance.ServerBotUseNetMasterScript().npToPIL.CallCmdKickBall(PIPScript.gartetiaPlayerAttackScript.WeaponHolder.forward * (PIPScript.gartetiaPlayerMeleeScript.punchPower * 5f));
                }
            }
            // A weapon collider carries a GartetiaPlayerHitbox; its flags pick the weapon code sent to
            // the server. Later checks win if several flags are set, and 0 is sent if none is.
            if (raycastHit.collider.CompareTag("ShootPlayerItem")) {
                GartetiaPlayerHitbox itemHitbox = raycastHit.collider.GetComponent<GartetiaPlayerHitbox>();
                // The weapon's holder must accept damage from the puncher before any knock is
                // sent.
                if (itemHitbox.pipScript.CanAcceptDamageFrom(this.PIPScript.playerArrayID.ToString())) {
                    int weaponCode = 0;
                    if (itemHitbox.isM4) {
                        weaponCode = 1;
                    }
                    if (itemHitbox.isAK) {
                        weaponCode = 2;
                    }
                    if (itemHitbox.isSniper) {
                        weaponCode = 3;
                    }
                    if (itemHitbox.isBazooka) {
                        weaponCode = 4;
                    }
                    if (itemHitbox.isM42Left) {
                        weaponCode = 7;
                    }
                    if (itemHitbox.isAK2Left) {
                        weaponCode = 8;
                    }
                    // Knock velocity uses this object's forward, scaled by 3 × power and rounded
                    // per axis for the command: at power 2, facing straight along z, it is (0, 0,
                    // 6). Each command also carries a fresh Random.Range(0, 10) value.
                    Vector3 knockVel = base.transform.forward * (3f * PIPScript.gartetiaPlayerMeleeScript.punchPower);
                    // Codes 7 and 8 send their own knock, then one more with code 1 or 2 for each
                    // of the M4 and AK that the holder's inventory has. One punch can therefore
                    // send up to three knocks.
                    if (weaponCode == 7 || weaponCode == 8) {
                        if (_1localPlayer_2bot == 1) {
                            // On the local path both the sending script and the attacker ID come
                            // from NetPlayerMaster.instance; the bot path passes this player's own
                            // ID.
                            NetPlayerMaster.instance.npInventoryScript.CallCmdKnockWeaponOutOfHands(itemHitbox.pipScript.playerArrayID, weaponCode, Mathf.RoundToInt(knockVel.x), Mathf.RoundToInt(knockVel.y), Mathf.RoundToInt(knockVel.z), Random.Range(0, 10), NetPlayerMaster.instance.PIPScript.playerArrayID, Vector3.zero, Vector3.zero);
                        }
                        if (_1localPlayer_2bot == 2) {
                            BotsNetMast.instance.ServerBotUseNetMasterScript().npInventoryScript.CallCmdKnockWeaponOutOfHands(itemHitbox.pipScript.playerArrayID, weaponCode, Mathf.RoundToInt(knockVel.x), Mathf.RoundToInt(knockVel.y), Mathf.RoundToInt(knockVel.z), Random.Range(0, 10), this.PIPScript.playerArrayID, Vector3.zero, Vector3.zero);
                        }
                        if (itemHitbox.pipScript.gartetiaPlayerInventoryScript.hasM4) {
                            if (_1localPlayer_2bot == 1) {
                                NetPlayerMaster.instance.npInventoryScript.CallCmdKnockWeaponOutOfHands(itemHitbox.pipScript.playerArrayID, 1, Mathf.RoundToInt(knockVel.x), Mathf.RoundToInt(knockVel.y), Mathf.RoundToInt(knockVel.z), Random.Range(0, 10), NetPlayerMaster.instance.PIPScript.playerArrayID, Vector3.zero, Vector3.zero);
                            }
                            if (_1localPlayer_2bot == 2) {
                                BotsNetMast.instance.ServerBotUseNetMasterScript().npInventoryScript.CallCmdKnockWeaponOutOfHands(itemHitbox.pipScript.playerArrayID, 1, Mathf.RoundToInt(knockVel.x), Mathf.RoundToInt(knockVel.y), Mathf.RoundToInt(knockVel.z), Random.Range(0, 10), this.PIPScript.playerArrayID, Vector3.zero, Vector3.zero);
                            }
                        }
                        if (itemHitbox.pipScript.gartetiaPlayerInventoryScript.hasAK) {
                            if (_1localPlayer_2bot == 1) {
                                NetPlayerMaster.instance.npInventoryScript.CallCmdKnockWeaponOutOfHands(itemHitbox.pipScript.playerArrayID, 2, Mathf.RoundToInt(knockVel.x), Mathf.RoundToInt(knockVel.y), Mathf.RoundToInt(knockVel.z), Random.Range(0, 10), NetPlayerMaster.instance.PIPScript.playerArrayID, Vector3.zero, Vector3.zero);
                            }
                            if (_1localPlayer_2bot == 2) {
                                BotsNetMast.instance.ServerBotUseNetMasterScript().npInventoryScript.CallCmdKnockWeaponOutOfHands(itemHitbox.pipScript.playerArrayID, 2, Mathf.RoundToInt(knockVel.x), Mathf.RoundToInt(knockVel.y), Mathf.RoundToInt(knockVel.z), Random.Range(0, 10), this.PIPScript.playerArrayID, Vector3.zero, Vector3.zero);
                            }
                        }
                    }
                    else {
                        if (_1localPlayer_2bot == 1) {
                            NetPlayerMaster.instance.npInventoryScript.CallCmdKnockWeaponOutOfHands(itemHitbox.pipScript.playerArrayID, weaponCode, Mathf.RoundToInt(knockVel.x), Mathf.RoundToInt(knockVel.y), Mathf.RoundToInt(knockVel.z), Random.Range(0, 10), NetPlayerMaster.instance.PIPScript.playerArrayID, Vector3.zero, Vector3.zero);
                        }
                        if (_1localPlayer_2bot == 2) {
                            BotsNetMast.instance.ServerBotUseNetMasterScript().npInventoryScript.CallCmdKnockWeaponOutOfHands(itemHitbox.pipScript.playerArrayID, weaponCode, Mathf.RoundToInt(knockVel.x), Mathf.RoundToInt(knockVel.y), Mathf.RoundToInt(knockVel.z), Random.Range(0, 10), this.PIPScript.playerArrayID, Vector3.zero, Vector3.zero);
                        }
                    }
                }
            }
        }
    }
}
