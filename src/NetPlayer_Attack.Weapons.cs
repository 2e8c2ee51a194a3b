using System.Linq;
using UnityEngine;
using UnityEngine.Networking;

public partial class NetPlayer_Attack : NetworkBehaviour
{
    [ClientRpc] // This is Optimised
    public void RpcAttackBiplaneR_Opt()
    {
        if(SceneTroubleShootAndDebug.instance != null)
        {
            SceneTroubleShootAndDebug.instance.DebugString("RpcAttackAK");
        }

        // Because host player is executing the GartetiaPlayer.Awake(), but for some reason the host GartetiaPlayer GameObject is not yet in the Canvas..TransOfRootForPlayerObjectParents
        if(GartetiaIsLoaded.instance == null)
        {
            Debug.LogError("GartetiaIsLoaded.instance == null");
            return;
        }

        // Don't fire this local player
        if(isLocalPlayer == true)
        {
            return;
        }

        // Exit if this player has no biplane spawned
        if (npMasterScript.PIPScript.gartetiaPlayerVehiclesScript.vehicleBiplaneScript == null)
        {
            return;
        }

        // Shoot this according to the transform data passed in
        npMasterScript.PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponBiplaneR.Shoot(ENUM_SHOOT_TYPE.FORCE_FROM_SERVER, false, npMasterScript.PIPScript.gartetiaPlayerVehiclesScript.vehicleBiplaneScript.gunTransR.position, npMasterScript.PIPScript.gartetiaPlayerVehiclesScript.vehicleBiplaneScript.gunTransR.eulerAngles);
    }


    
    // To optimise attacks, I only need to send data through the shoot commands, which have to be sent though NetPlayer_Attack. Other cmds/clientRpc/targetRpcs don't need to have _bulletPos, _bulletEularNonLocal, as the data is already in those packets from when I sent  Shoot.

    // ~~~ AK Attack Left
    [Command] // This is Optimised
    public void CmdAttackAK2Left_Opt()
    {
        if(npMasterScript.PIPScript.gartetiaPlayerHealthScript.isDead == true)
        {
            return;
        }

        RpcAttackAK2Left_Opt();
    }

    [ClientRpc] // This is Optimised
    public void RpcAttackAK2Left_Opt()
    {
        if(SceneTroubleShootAndDebug.instance != null)
        {
            SceneTroubleShootAndDebug.instance.DebugString("RpcAttackAK2Left");
        }

        // Because host player is executing the GartetiaPlayer.Awake(), but for some reason the host GartetiaPlayer GameObject is not yet in the Canvas..TransOfRootForPlayerObjectParents
        if(GartetiaIsLoaded.instance == null)
        {
            Debug.LogError("GartetiaIsLoaded.instance == null");
            return;
        }

        // Don't fire this local player
        if(isLocalPlayer == true)
        {
            return;
        }

        // Shoot this according to the transform data passed in
        npMasterScript.PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponAK2LeftScript.Shoot(ENUM_SHOOT_TYPE.FORCE_FROM_SERVER, false, npMasterScript.PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponAK2LeftScript.bulletSpawnTrans.position, npMasterScript.PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponAK2LeftScript.bulletSpawnTrans.eulerAngles);
    }


    
    // ~~~ M4 Attack
    [Command] // This is Optimised
    public void CmdAttackM4_Opt()
    {
        if(npMasterScript.PIPScript.gartetiaPlayerHealthScript.isDead == true)
        {
            return;
        }

        RpcAttackM4_Opt();
    }

    [ClientRpc] // This is Optimised
    public void RpcAttackM4_Opt()
    {
        if(SceneTroubleShootAndDebug.instance != null)
        {
            SceneTroubleShootAndDebug.instance.DebugString("RpcAttackM4");
        }

        // Because host player is executing the GartetiaPlayer.Awake(), but for some reason the host GartetiaPlayer GameObject is not yet in the Canvas..TransOfRootForPlayerObjectParents
        if(GartetiaIsLoaded.instance == null)
        {
            Debug.LogError("GartetiaIsLoaded.instance == null");
            return;
        }

        // Don't fire this local player
        if(isLocalPlayer == true)
        {
            return;
        }

        // Shoot this according to the transform data passed in
        npMasterScript.PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponM4Script.Shoot(ENUM_SHOOT_TYPE.FORCE_FROM_SERVER, false, npMasterScript.PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponM4Script.bulletSpawnTrans.position, npMasterScript.PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponM4Script.bulletSpawnTrans.eulerAngles);
    }


    // ~~~ M4 Attack Left
    [Command] // This is Optimised
    public void CmdAttackM42Left_Opt()
    {
        if(npMasterScript.PIPScript.gartetiaPlayerHealthScript.isDead == true)
        {
            return;
        }

        RpcAttackM42Left_Opt();
    }

    [ClientRpc] // This is Optimised
    public void RpcAttackM42Left_Opt()
    {
        if(SceneTroubleShootAndDebug.instance != null)
        {
            SceneTroubleShootAndDebug.instance.DebugString("RpcAttackM42Left");
        }

        // Because host player is executing the GartetiaPlayer.Awake(), but for some reason the host GartetiaPlayer GameObject is not yet in the Canvas..TransOfRootForPlayerObjectParents
        if(GartetiaIsLoaded.instance == null)
        {
            Debug.LogError("GartetiaIsLoaded.instance == null");
            return;
        }

        // Don't fire this local player
        if(isLocalPlayer == true)
        {
            return;
        }

        // Shoot this according to the transform data passed in
        npMasterScript.PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponM42LeftScript.Shoot(ENUM_SHOOT_TYPE.FORCE_FROM_SERVER, false, npMasterScript.PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponM42LeftScript.bulletSpawnTrans.position, npMasterScript.PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponM42LeftScript.bulletSpawnTrans.eulerAngles);
    }

    


    // ~~~ AK Attack
    [Command] // This is not Optimised
    public void CmdAttackAK(Vector3 _bulletPos, Vector3 _bulletEularNonLocal)
    {
        if(npMasterScript.PIPScript.gartetiaPlayerHealthScript.isDead == true)
        {
            return;
        }

        RpcAttackAK(_bulletPos, _bulletEularNonLocal);
    }

    // ~~~ Finally the message arrives where it is required
    [ClientRpc] // This is not Optimised
    public void RpcAttackAK(Vector3 _bulletPos, Vector3 _bulletEularNonLocal)
    {
        if(SceneTroubleShootAndDebug.instance != null)
        {
            SceneTroubleShootAndDebug.instance.DebugString("RpcAttackAK");
        }

        // Because host player is executing the GartetiaPlayer.Awake(), but for some reason the host GartetiaPlayer GameObject is not yet in the Canvas..TransOfRootForPlayerObjectParents
        if(GartetiaIsLoaded.instance == null)
        {
            Debug.LogError("GartetiaIsLoaded.instance == null");
            return;
        }

        // If this is our player, don't Shoot()
        if(isLocalPlayer == true)
        {
            return;
        }

        // If its for another player, call Shoot()
        npMasterScript.PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponAKScript.Shoot(ENUM_SHOOT_TYPE.FORCE_FROM_SERVER, false, _bulletPos, _bulletEularNonLocal);
    }


    // ~~~ Attack Biplane
    [Command] // This is not Optimised
    public void CmdAttackBiplaneL(Vector3 _bulletPos, Vector3 _bulletEularNonLocal)
    {
        if(npMasterScript.PIPScript.gartetiaPlayerHealthScript.isDead == true)
        {
            return;
        }

        RpcAttackBiplaneL(_bulletPos, _bulletEularNonLocal);
    }

    [ClientRpc] // This is not Optimised
    public void RpcAttackBiplaneL(Vector3 _bulletPos, Vector3 _bulletEularNonLocal)
    {
        if(SceneTroubleShootAndDebug.instance != null)
        {
            SceneTroubleShootAndDebug.instance.DebugString("RpcAttackAK");
        }

        // Because host player is executing the GartetiaPlayer.Awake(), but for some reason the host GartetiaPlayer GameObject is not yet in the Canvas..TransOfRootForPlayerObjectParents
        if(GartetiaIsLoaded.instance == null)
        {
            Debug.LogError("GartetiaIsLoaded.instance == null");
            return;
        }

        // If this is our player, don't Shoot()
        if(isLocalPlayer == true)
        {
            return;
        }

        // If its for another player, call Shoot()
        npMasterScript.PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponBiplaneL.Shoot(ENUM_SHOOT_TYPE.FORCE_FROM_SERVER, false, _bulletPos, _bulletEularNonLocal);
    }



    // ~~~ Attack Biplane
    [Command] // This is not Optimised
    public void CmdAttackBiplaneR(Vector3 _bulletPos, Vector3 _bulletEularNonLocal)
    {
        if(npMasterScript.PIPScript.gartetiaPlayerHealthScript.isDead == true)
        {
            return;
        }

        RpcAttackBiplaneR(_bulletPos, _bulletEularNonLocal);
    }

    [ClientRpc] // This is not Optimised
    public void RpcAttackBiplaneR(Vector3 _bulletPos, Vector3 _bulletEularNonLocal)
    {
        if(SceneTroubleShootAndDebug.instance != null)
        {
            SceneTroubleShootAndDebug.instance.DebugString("RpcAttackAK");
        }

        // Because host player is executing the GartetiaPlayer.Awake(), but for some reason the host GartetiaPlayer GameObject is not yet in the Canvas..TransOfRootForPlayerObjectParents
        if(GartetiaIsLoaded.instance == null)
        {
            Debug.LogError("GartetiaIsLoaded.instance == null");
            return;
        }

        // If this is our player, don't Shoot()
        if(isLocalPlayer == true)
        {
            return;
        }

        // If its for another player, call Shoot()
        npMasterScript.PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponBiplaneR.Shoot(ENUM_SHOOT_TYPE.FORCE_FROM_SERVER, false, _bulletPos, _bulletEularNonLocal);
    }



    // ~~~ AK Attack Left
    [Command]
    public void CmdAttackAK2Left(Vector3 _bulletPos, Vector3 _bulletEularNonLocal)
    {
        if (npMasterScript.PIPScript.gartetiaPlayerHealthScript.isDead == true)
        {
            return;
        }

        RpcAttackAK2Left(_bulletPos, _bulletEularNonLocal);
    }



    // ~~~ Finally the message arrives where it is required
    [ClientRpc]
    public void RpcAttackAK2Left(Vector3 _bulletPos, Vector3 _bulletEularNonLocal)
    {
        if(SceneTroubleShootAndDebug.instance != null)
        {
            SceneTroubleShootAndDebug.instance.DebugString("RpcAttackAK2Left");
        }

        // Because host player is executing the GartetiaPlayer.Awake(), but for some reason the host GartetiaPlayer GameObject is not yet in the Canvas..TransOfRootForPlayerObjectParents
        if(GartetiaIsLoaded.instance == null)
        {
            Debug.LogError("GartetiaIsLoaded.instance == null");
            return;
        }

        // If this is our player, don't Shoot()
        if(isLocalPlayer == true)
        {
            return;
        }

        // If its for another player, call Shoot()
        npMasterScript.PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponAK2LeftScript.Shoot(ENUM_SHOOT_TYPE.FORCE_FROM_SERVER, false, _bulletPos, _bulletEularNonLocal);
    }



    // ~~~ M4 Attack
    [Command]
    public void CmdAttackM4(Vector3 _bulletPos, Vector3 _bulletEularNonLocal)
    {
        if(npMasterScript.PIPScript.gartetiaPlayerHealthScript.isDead == true)
        {
            return;
        }
        
        RpcAttackM4(_bulletPos, _bulletEularNonLocal);
    }

    // ~~~ Finally the message arrives where it is required
    [ClientRpc]
    public void RpcAttackM4(Vector3 _bulletPos, Vector3 _bulletEularNonLocal)
    {
        if(SceneTroubleShootAndDebug.instance != null)
        {
            SceneTroubleShootAndDebug.instance.DebugString("RpcAttackM4");
        }

        // Because host player is executing the GartetiaPlayer.Awake(), but for some reason the host GartetiaPlayer GameObject is not yet in the Canvas..TransOfRootForPlayerObjectParents
        if(GartetiaIsLoaded.instance == null)
        {
            Debug.LogError("GartetiaIsLoaded.instance == null");
            return;
        }

        // If this is our player, don't Shoot()
        if(isLocalPlayer == true)
        {
            return;
        }

        // If its for another player, call Shoot()
        npMasterScript.PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponM4Script.Shoot(ENUM_SHOOT_TYPE.FORCE_FROM_SERVER, false, _bulletPos, _bulletEularNonLocal);
    }



    // ~~~ M4 Attack Left
    [Command]
    public void CmdAttackM42Left(Vector3 _bulletPos, Vector3 _bulletEularNonLocal)
    {
        if(npMasterScript.PIPScript.gartetiaPlayerHealthScript.isDead == true)
        {
            return;
        }
        
        RpcAttackM42Left(_bulletPos, _bulletEularNonLocal);
    }

    // ~~~ Finally the message arrives where it is required
    [ClientRpc]
    public void RpcAttackM42Left(Vector3 _bulletPos, Vector3 _bulletEularNonLocal)
    {
        if (SceneTroubleShootAndDebug.instance != null)
        {
            SceneTroubleShootAndDebug.instance.DebugString("RpcAttackM42Left");
        }

        // Because host player is executing the GartetiaPlayer.Awake(), but for some reason the host GartetiaPlayer GameObject is not yet in the Canvas..TransOfRootForPlayerObjectParents
        if (GartetiaIsLoaded.instance == null)
        {
            Debug.LogError("GartetiaIsLoaded.instance == null");
            return;
        }

        // If this is our player, don't Shoot()
        if (isLocalPlayer == true)
        {
            return;
        }

        // If its for another player, call Shoot()
        npMasterScript.PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponM42LeftScript.Shoot(ENUM_SHOOT_TYPE.FORCE_FROM_SERVER, false, _bulletPos, _bulletEularNonLocal);
    }





    // ~~~ Bazooka Attack
    [Command]
    public void CmdAttackBazooka(Vector3 _bulletPos, Vector3 _bulletEularNonLocal)
    {
        if(npMasterScript.PIPScript.gartetiaPlayerHealthScript.isDead == true)
        {
            return;
        }
        
        RpcAttackBazooka(_bulletPos, _bulletEularNonLocal);
    }

    // ~~~ Finally the message arrives where it is required
    [ClientRpc]
    public void RpcAttackBazooka(Vector3 _bulletPos, Vector3 _bulletEularNonLocal)
    {
        if (SceneTroubleShootAndDebug.instance != null)
        {
            SceneTroubleShootAndDebug.instance.DebugString("RpcAttackBazooka");
        }

        // Because host player is executing the GartetiaPlayer.Awake(), but for some reason the host GartetiaPlayer GameObject is not yet in the Canvas..TransOfRootForPlayerObjectParents
        if (GartetiaIsLoaded.instance == null)
        {
            Debug.LogError("GartetiaIsLoaded.instance == null");
            return;
        }

        // If this is our player, don't Shoot()
        if (isLocalPlayer == true)
        {
            return;
        }

        // If its for another player, call Shoot()
        npMasterScript.PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponBazookaScript.Shoot(ENUM_SHOOT_TYPE.FORCE_FROM_SERVER, false, _bulletPos, _bulletEularNonLocal);
    }



    // ~~~ Melee Punch Cock Back
    [Command]
    public void CmdMeleePunchCockBack()
    {
        RpcMeleePunchCockBack();
    }

    [ClientRpc]
    public void RpcMeleePunchCockBack()
    {
        if (SceneTroubleShootAndDebug.instance != null)
        {
            SceneTroubleShootAndDebug.instance.DebugString("RpcMeleePunchCockBack");
        }

        // Because host player is executing the GartetiaPlayer.Awake(), but for some reason the host GartetiaPlayer GameObject is not yet in the Canvas..TransOfRootForPlayerObjectParents
        if (GartetiaIsLoaded.instance == null)
        {
            Debug.LogError("GartetiaIsLoaded.instance == null");
            return;
        }

        // If this is our player, don't punch
        if (isLocalPlayer == true)
        {
            return;
        }

        npMasterScript.PIPScript.gartetiaPlayerMeleeScript.CockbackPunch(1);
    }

    // ~~~ Melee Punch Right
    [Command]
    public void CmdMeleePunchRight()
    {
        RpcMeleePunchRight();
    }

    [ClientRpc]
    private void RpcMeleePunchRight()
    {
        if (SceneTroubleShootAndDebug.instance != null)
        {
            SceneTroubleShootAndDebug.instance.DebugString("RpcMeleePunchRight");
        }

        // Because host player is executing the GartetiaPlayer.Awake(), but for some reason the host GartetiaPlayer GameObject is not yet in the Canvas..TransOfRootForPlayerObjectParents
        if (GartetiaIsLoaded.instance == null)
        {
            Debug.LogError("GartetiaIsLoaded.instance == null");
            return;
        }

        // If this is our player, don't punch
        if (isLocalPlayer == true)
        {
            return;
        }

        npMasterScript.PIPScript.gartetiaPlayerMeleeScript.PunchRight(1);
    }





    // ~~~ FX
    [Command]
    public void CmdExplosionRocket(Vector3 _pos)
    {
        RpcExplosionRocket(_pos);
    }

    [ClientRpc]
    public void RpcExplosionRocket(Vector3 _pos)
    {
        if(SceneTroubleShootAndDebug.instance != null)
        {
            SceneTroubleShootAndDebug.instance.DebugString("RpcExplosionFXRocket");
        }

        // Because host player is executing the GartetiaPlayer.Awake(), but for some reason the host GartetiaPlayer GameObject is not yet in the Canvas..TransOfRootForPlayerObjectParents
        if(GartetiaIsLoaded.instance == null)
        {
            Debug.LogError("GartetiaIsLoaded.instance == null");
            return;
        }

        // If this is our player, don't Explode()
        if(isLocalPlayer == true)
        {
            return;
        }

        if(npMasterScript.PIPScript == null)
        {
            return;
        }

        // If its for another player, call Explode()
        npMasterScript.PIPScript.gartetiaPlayerAttackScript.Explode(1, 0, _pos, 1, null, 0);
    }

    // ~~~ FX
    [Command]
    public void CmdExplosionGrenade(Vector3 _pos)
    {
        RpcExplosionGrenade(_pos);
    }

    [ClientRpc]
    public void RpcExplosionGrenade(Vector3 _pos)
    {
        if(SceneTroubleShootAndDebug.instance != null)
        {
            SceneTroubleShootAndDebug.instance.DebugString("RpcExplosionFXRocket");
        }

        // Because host player is executing the GartetiaPlayer.Awake(), but for some reason the host GartetiaPlayer GameObject is not yet in the Canvas..TransOfRootForPlayerObjectParents
        if(GartetiaIsLoaded.instance == null)
        {
            Debug.LogError("GartetiaIsLoaded.instance == null");
            return;
        }

        // If this is our player, don't Explode()
        if(isLocalPlayer == true)
        {
            return;
        }

        if(npMasterScript.PIPScript == null)
        {
            return;
        }

        // If its for another player, call Explode()
        npMasterScript.PIPScript.gartetiaPlayerAttackScript.Explode(1, 0, _pos, 0, null, 0);
    }



    // Throw grenade
    [Command]
    public void CmdThrowGrenade(int _nadeID)
    {
        RpcThrowGrenade(_nadeID);
    }

    [ClientRpc]
    public void RpcThrowGrenade(int _nadeID)
    {
        if (SceneTroubleShootAndDebug.instance != null)
        {
            SceneTroubleShootAndDebug.instance.DebugString("RpcThrowGrenade");
        }

        // Because host player is executing the GartetiaPlayer.Awake(), but for some reason the host GartetiaPlayer GameObject is not yet in the Canvas..TransOfRootForPlayerObjectParents
        if (GartetiaIsLoaded.instance == null)
        {
            Debug.LogError("GartetiaIsLoaded.instance == null");
            return;
        }

        // If this is our player, don't throw
        if (isLocalPlayer == true)
        {
            return;
        }

        // If its for another player, start the grenade throw
        npMasterScript.PIPScript.gartetiaWeaponGrenadesScript.StartGrenadeThrow(_nadeID);
    }



    // Break De_Struct
    [Command]
    public void CmdBreakDe_StructPiece(int structID, int structClusterID, int structPieceID, Vector3 forcePos, int forceX, int forceY, int forceZ)
    {
        CallRpcBreakDe_StructPiece(structID, structClusterID, structPieceID, forcePos, forceX, forceY, forceZ);
    }





    // This send blood is for ak, m4, and is impact type one. Different from explosions
    [Command]
    public void CmdBloodEffect(int hitPlayerArrayID, int hitboxID, Vector3 localPos, Vector3 localEular, int numOfBloodSpheres, float scale)
    {
        RpcBloodEffect(hitPlayerArrayID, hitboxID, localPos, localEular, numOfBloodSpheres, scale);
    }

    [ClientRpc]
    public void RpcBloodEffect(int hitPlayerArrayID, int hitboxID, Vector3 localPos, Vector3 localEular, int numOfBloodSpheres, float scale)
    {
        if (SceneTroubleShootAndDebug.instance != null)
        {
            SceneTroubleShootAndDebug.instance.DebugString("RpcBloodEffect");
        }

        // Because host player is executing the GartetiaPlayer.Awake(), but for some reason the host GartetiaPlayer GameObject is not yet in the Canvas..TransOfRootForPlayerObjectParents
        if (GartetiaIsLoaded.instance == null)
        {
            Debug.LogError("GartetiaIsLoaded.instance == null");
            return;
        }

        // we dont want the client to receive this twice
        if (isLocalPlayer == true)
        {
            return;
        }

        PreLoadedObjects.instance.UseBulletHitBlood(hitPlayerArrayID, hitboxID, numOfBloodSpheres, numOfBloodSpheres, localPos, localEular, scale);
    }



    // ~~~ Send Grenade 1 - pos
    [Command]
    public void CmdSendGrenade1Pos(Vector3 _pos)
    {
        RpcSendGrenade1Pos(_pos);
    }

    [ClientRpc]
    void RpcSendGrenade1Pos(Vector3 _pos)
    {
        if (SceneTroubleShootAndDebug.instance != null)
        {
            SceneTroubleShootAndDebug.instance.DebugString("RpcSendGrenade1Pos");
        }

        // Because host player is executing the GartetiaPlayer.Awake(), but for some reason the host GartetiaPlayer GameObject is not yet in the Canvas..TransOfRootForPlayerObjectParents
        if (GartetiaIsLoaded.instance == null)
        {
            Debug.LogError("GartetiaIsLoaded.instance == null");
            return;
        }

        if (!isLocalPlayer)
        {
            npMasterScript.PIPScript.gartetiaWeaponGrenadesScript.grenade1PosSV = _pos;
        }
    }



    // ~~~ Send Grenade 2 - pos
    [Command]
    public void CmdSendGrenade2Pos(Vector3 _pos)
    {
        RpcSendGrenade2Pos(_pos);
    }

    [ClientRpc]
    void RpcSendGrenade2Pos(Vector3 _pos)
    {
        if (SceneTroubleShootAndDebug.instance != null)
        {
            SceneTroubleShootAndDebug.instance.DebugString("RpcSendGrenade2Pos");
        }

        // Because host player is executing the GartetiaPlayer.Awake(), but for some reason the host GartetiaPlayer GameObject is not yet in the Canvas..TransOfRootForPlayerObjectParents
        if (GartetiaIsLoaded.instance == null)
        {
            Debug.LogError("GartetiaIsLoaded.instance == null");
            return;
        }

        if (!isLocalPlayer)
        {
            npMasterScript.PIPScript.gartetiaWeaponGrenadesScript.grenade2PosSV = _pos;
        }
    }



    // ~~~ Send Grenade 3 - pos
    [Command]
    public void CmdSendGrenade3Pos(Vector3 _pos)
    {
        RpcSendGrenade3Pos(_pos);
    }

    [ClientRpc]
    void RpcSendGrenade3Pos(Vector3 _pos)
    {
        if (SceneTroubleShootAndDebug.instance != null)
        {
            SceneTroubleShootAndDebug.instance.DebugString("RpcSendGrenade3Pos");
        }

        // Because host player is executing the GartetiaPlayer.Awake(), but for some reason the host GartetiaPlayer GameObject is not yet in the Canvas..TransOfRootForPlayerObjectParents
        if (GartetiaIsLoaded.instance == null)
        {
            Debug.LogError("GartetiaIsLoaded.instance == null");
            return;
        }

        if (!isLocalPlayer)
        {
            npMasterScript.PIPScript.gartetiaWeaponGrenadesScript.grenade3PosSV = _pos;
        }
    }



    // ~~~ Reload
    [Command]
    public void CmdReloadStart(int weaponID)
    {
        RpcReloadStart(weaponID);
    }

    [ClientRpc]
    void RpcReloadStart(int weaponID)
    {
        if (SceneTroubleShootAndDebug.instance != null)
        {
            SceneTroubleShootAndDebug.instance.DebugString("RpcReloadStart");
        }

        // Because host player is executing the GartetiaPlayer.Awake(), but for some reason the host GartetiaPlayer GameObject is not yet in the Canvas..TransOfRootForPlayerObjectParents
        if (GartetiaIsLoaded.instance == null)
        {
            Debug.LogError("GartetiaIsLoaded.instance == null");
            return;
        }

        // Only do this on the other players, not on this players game as it already started itself doing this
        if (isLocalPlayer == true)
        {
            return;
        }

        if (weaponID == 1)
        {
            npMasterScript.PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponM4Script.ReloadStart();
        }

        if (weaponID == 2)
        {
            npMasterScript.PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponAKScript.ReloadStart();
        }

        if (weaponID == 3)
        {
            npMasterScript.PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponSniperScript.ReloadStart();
        }

        if (weaponID == 4)
        {
            npMasterScript.PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponBazookaScript.ReloadStart();
        }
    }



    [Command]
    public void CmdReloadFinished(int weaponID)
    {
        RpcReloadFinished(weaponID);
    }

    [ClientRpc]
    void RpcReloadFinished(int weaponID)
    {
        if (SceneTroubleShootAndDebug.instance != null)
        {
            SceneTroubleShootAndDebug.instance.DebugString("RpcReloadFinished");
        }

        // Because host player is executing the GartetiaPlayer.Awake(), but for some reason the host GartetiaPlayer GameObject is not yet in the Canvas..TransOfRootForPlayerObjectParents
        if (GartetiaIsLoaded.instance == null)
        {
            Debug.LogError("GartetiaIsLoaded.instance == null");
            return;
        }

        // Only do this on the other players, not on this players game as it already started itself doing this
        if (isLocalPlayer == true)
        {
            return;
        }

        if (weaponID == 1)
        {
            npMasterScript.PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponM4Script.ReloadFinish();
        }

        if (weaponID == 2)
        {
            npMasterScript.PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponAKScript.ReloadFinish();
        }

        if (weaponID == 3)
        {
            npMasterScript.PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponSniperScript.ReloadFinish();
        }

        if (weaponID == 4)
        {
            npMasterScript.PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponBazookaScript.ReloadFinish();
        }
    }

    [Command]
    public void CmdReloadCancel(int weaponID)
    {
        RpcReloadCancel(weaponID);
    }

    [ClientRpc]
    void RpcReloadCancel(int weaponID)
    {
        if (SceneTroubleShootAndDebug.instance != null)
        {
            SceneTroubleShootAndDebug.instance.DebugString("RpcReloadCancel");
        }

        // Because host player is executing the GartetiaPlayer.Awake(), but for some reason the host GartetiaPlayer GameObject is not yet in the Canvas..TransOfRootForPlayerObjectParents
        if (GartetiaIsLoaded.instance == null)
        {
            Debug.LogError("GartetiaIsLoaded.instance == null");
            return;
        }

        // Only do this on the other players, not on this players game as it already started itself doing this
        if (isLocalPlayer == true)
        {
            return;
        }

        if (weaponID == 1)
        {
            npMasterScript.PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponM4Script.CancelReload();
        }

        if (weaponID == 2)
        {
            npMasterScript.PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponAKScript.CancelReload();
        }

        if (weaponID == 3)
        {
            npMasterScript.PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponSniperScript.CancelReload();
        }

        if (weaponID == 4)
        {
            npMasterScript.PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponBazookaScript.CancelReload();
        }
    }



    // ~~~ Dry fire
    [Command]
    public void CmdDryFire(int weaponID)
    {
        RpcDryFire(weaponID);
    }

    [ClientRpc]
    void RpcDryFire(int weaponID)
    {
        if (SceneTroubleShootAndDebug.instance != null)
        {
            SceneTroubleShootAndDebug.instance.DebugString("RpcDryFire");
        }

        // Because host player is executing the GartetiaPlayer.Awake(), but for some reason the host GartetiaPlayer GameObject is not yet in the Canvas..TransOfRootForPlayerObjectParents
        if (GartetiaIsLoaded.instance == null)
        {
            Debug.LogError("GartetiaIsLoaded.instance == null");
            return;
        }

        // Only do this on the other players, not on this players game as it already started itself doing this
        if (isLocalPlayer == true)
        {
            return;
        }

        if (weaponID == 1)
        {
            npMasterScript.PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponM4Script.DryFire();
        }

        if (weaponID == 2)
        {
            npMasterScript.PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponAKScript.DryFire();
        }

        if (weaponID == 3)
        {
            npMasterScript.PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponSniperScript.DryFire();
        }

        if (weaponID == 4)
        {
            npMasterScript.PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponBazookaScript.DryFire();
        }
    }


    // ~~~ Push player with rocket
    [Command]
    public void CmdPushPlayerWithRocket(Vector3 _pushDirection, int attackerID, int attackedPlayerID)
    {
        if(attackedPlayerID < 0 || attackedPlayerID >= PreLoadedObjects.instance.playerGARTETIA_PIPScripts.Count() || PreLoadedObjects.instance.playerGARTETIA_PIPScripts[attackedPlayerID] == null)
        {
            return;
        }

        if(PreLoadedObjects.instance.playerGARTETIA_PIPScripts[attackedPlayerID].isBot == true)
        {

        }
        else
        {
            PreLoadedObjects.instance.playerGARTETIA_PIPScripts[attackedPlayerID].playerWhoIsControllingMeMasterScript.npAttackScript.RpcPushPlayerWithRocket(_pushDirection, attackerID);
        }
    }

    [ClientRpc]
    public void RpcPushPlayerWithRocket(Vector3 _pushDirection, int attackerID)
    {
        if (SceneTroubleShootAndDebug.instance != null)
        {
            SceneTroubleShootAndDebug.instance.DebugString("RpcPushPlayerWithRocket");
        }

        npMasterScript.PIPScript.gartetiaPlayerPushedByRocketScript.StartRocketPush(_pushDirection, attackerID);
    }
    


    // ~~~ Laser Sight
    [Command]
    public void CmdLaserSightM4(bool _on)
    {
        RpcLaserSightM4(_on);
    }

    [ClientRpc]
    public void RpcLaserSightM4(bool _on)
    {
        if(SceneTroubleShootAndDebug.instance != null)
        {
            SceneTroubleShootAndDebug.instance.DebugString("RpcLaserSightM4");
        }

        // Because host player is executing the GartetiaPlayer.Awake(), but for some reason the host GartetiaPlayer GameObject is not yet in the Canvas..TransOfRootForPlayerObjectParents
        if(GartetiaIsLoaded.instance == null)
        {
            Debug.LogError("GartetiaIsLoaded.instance == null");
            return;
        }

        // we dont want the client to receive this twice
        if(isLocalPlayer == false)
        {
            npMasterScript.PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponM4Script.OnFire2(_on);
        }
    }



    [Command]
    public void CmdLaserSightAK(bool _on)
    {
        RpcLaserSightAK(_on);
    }

    [ClientRpc]
    public void RpcLaserSightAK(bool _on)
    {
        if(SceneTroubleShootAndDebug.instance != null)
        {
            SceneTroubleShootAndDebug.instance.DebugString("RpcLaserSightAK");
        }

        // Because host player is executing the GartetiaPlayer.Awake(), but for some reason the host GartetiaPlayer GameObject is not yet in the Canvas..TransOfRootForPlayerObjectParents
        if(GartetiaIsLoaded.instance == null)
        {
            Debug.LogError("GartetiaIsLoaded.instance == null");
            return;
        }

        // we dont want the client to receive this twice
        if(isLocalPlayer == false)
        {
            npMasterScript.PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponAKScript.OnFire2(_on);
        }
    }

    // ~~~ Chat bubble
    [Command]
    public void CmdChatBubble(string _text)
    {
        RpcChatBubble(_text);
    }



    [Command]
    public void CmdChatBubbleFinal(string _text)
    {
        
        if(NetworkSceneMaster.instance.isDedicatedServer == true)
        {
            LogToTextFile.instance.WriteToServerChatLogIfDed(npMasterScript.netID.clientAuthorityOwner.address + " " + npMasterScript.PIPScript.playerName + " " + _text);
        }
    }

    [ClientRpc]
    void RpcChatBubble(string _text)
    {
        if(SceneTroubleShootAndDebug.instance != null)
        {
            SceneTroubleShootAndDebug.instance.DebugString("RpcChatBubble");
        }

        // Because host player is executing the GartetiaPlayer.Awake(), but for some reason the host GartetiaPlayer GameObject is not yet in the Canvas..TransOfRootForPlayerObjectParents
        if(GartetiaIsLoaded.instance == null)
        {
            Debug.LogError("GartetiaIsLoaded.instance == null");
            return;
        }

        if(isLocalPlayer == false)
        {
            npMasterScript.PIPScript.gartetiaPlayerChatBubbleScript.UpdateSpeechBubbleText(_text);
        }
    }

}
