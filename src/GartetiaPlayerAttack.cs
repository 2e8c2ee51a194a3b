/*
 * Applies impulses to the player's rigidbody and resolves explosions. Explode picks a radius and
 * base damage from the explosion ID, plays the sound and particles, and in mode 0 asks the server,
 * through the NetPlayer_Attack script, to create the blast. It then gathers colliders on the
 * explosion mask inside that radius. Player hitboxes that accept damage from the attacker and are
 * not behind the line-check mask get distance-scaled damage and knockback, sent by command.
 * Structure pieces are damaged directly.
 */
using UnityEngine;

public class gartetiaPlayerAttack : MonoBehaviour {

    public playerPlugInScript PIPScript;
    public Transform WeaponHolder;
    public Transform WeaponHolder2Left;

    void Update()
    {
    }

    public void Attack(bool _isClientFX)
    {
        //no_item
        if (PIPScript.gartetiaPlayerInventoryScript.selectedItem == 0)
        {
        }
    }

    public void AddHitForceToThisPlayer(int forceX, int forceY, int forceZ, Vector3 _forceAtLocalPosition)
    {
        // The int components become an impulse vector. A zero offset pushes at the centre of mass.
        // Any other offset is added unrotated to the world position, so it is measured along world
        // axes from the player's origin.
        Vector3 force = new Vector3(forceX, forceY, forceZ);
        if (_forceAtLocalPosition != Vector3.zero)
        {
            Vector3 position = transform.position + _forceAtLocalPosition;
            PIPScript.rb.AddForceAtPosition(force, position, ForceMode.Impulse);
        }
        else
        {
            PIPScript.rb.AddForce(force, ForceMode.Impulse);
        }
    }

    public void Explode(int _0local_1Dummy_2Server, int _attackerID, Vector3 _pos, int _explosionID, NetPlayer_Attack _npAttackScript, int _damageTypeID)
    {
        //this is for players to get killed by explosives

        float radius = 0f;
        int damage = 0;

        // Explosion IDs other than 0 and 1 leave radius and damage at 0.
        LayerMask explosionMask = PreLoadedObjects.instance.maskRocketExplosion;
        LayerMask lineCheckMask = PreLoadedObjects.instance.maskLineCheckForPlayer;

        //grenade
        if (_explosionID == 0)
        {
            radius = 4.5f * 1f;
            damage = 90;
            //audio
            PreLoadedObjects.instance.UseAudioSource(PreLoadedObjects.instance.audioClip_WeapBazookaRocketExplode, null, _pos, 60f, 0.8f, 1f, 0.2f, true, 1f, true);
            //particles
            PreLoadedObjects.instance.UseExplosionFXRocket(_pos, 1f);
            //tell server to create explosion
            if (_0local_1Dummy_2Server == 0)
            {
                _npAttackScript.CallCmdExplosionGrenade(_pos);
            }
        }
        //rocket
        if (_explosionID == 1)
        {
            radius = 5f * 1f;
            damage = 100;
            //audio
            PreLoadedObjects.instance.UseAudioSource(PreLoadedObjects.instance.audioClip_WeapBazookaRocketExplode, null, _pos, 60f, 0.8f, 1f, 0.2f, true, 1f, true);
            //particles
            PreLoadedObjects.instance.UseExplosionFXRocket(_pos, 1f);

            //tell server to create explosion
            if (_0local_1Dummy_2Server == 0)
            {
                _npAttackScript.CallCmdExplosionRocket(_pos);
            }
        }

        //apply damage
        Collider[] cols = Physics.OverlapSphere(_pos, radius, explosionMask);
        // Player damage and the server commands are only sent in mode 0, while structure pieces
        // are damaged in every mode.
        foreach (var item in cols)
        {
            //players
            if (_0local_1Dummy_2Server == 0 && item.CompareTag("PlayerHitboxes"))
            {
                GartetiaPlayerHitbox hitBox = item.GetComponent<GartetiaPlayerHitbox>();
                //only damage players that can receive damage from this attacker
                if (hitBox.pipScript.CanAcceptDamageFrom(_npAttackScript.npMasterScript.PIPScript.name))
                {
                    //check if behind a wall, if hidden dont take damage
                    bool inLineOfSight = false;
                    // The line starts 0.15 units above the blast point and ends at the hitbox. Any
                    // hit on the line-check mask counts as cover and cancels the damage.
                    if (!Physics.Linecast(_pos + new Vector3(0f, 0.15f, 0f), hitBox.transform.position, lineCheckMask))
                    {
                        inLineOfSight = true;
                    }
                    if (inLineOfSight)
                    {
                        float distance = Vector3.Distance(item.transform.position, _pos);
                        // Damage falls off as base damage divided by distance, computed in float
                        // before rounding. A rocket (100) at 2 units gives 50, and at 0.5 units
                        // gives 200. Knockback is the unit direction from blast to player times
                        // that damage times 9, here a magnitude of 450, rounded per axis for the
                        // command.
                        int damageToThisPlayer = Mathf.RoundToInt(damage / distance);
                        Vector3 explosionForce = (hitBox.pipScript.trans.position - _pos).normalized * damageToThisPlayer * 9;

                        if (_0local_1Dummy_2Server == 0)
                        {
                            _npAttackScript.CallCmdExplosionDamage(hitBox.pipScript.playerArrayID, _attackerID,
                                damageToThisPlayer, _damageTypeID, Mathf.RoundToInt(explosionForce.x),
                                Mathf.RoundToInt(explosionForce.y), Mathf.RoundToInt(explosionForce.z));
                        }
                    }
                }
            }

            //structures

            if (item.CompareTag("De_StructPiece"))
            {
                float distance = Vector3.Distance(item.transform.position, _pos);
                // This uses the same falloff as for players but a weaker push: 50 damage gives a
                // force of magnitude 50 × 0.63 = 31.5 along the blast-to-piece direction.
                int damageToThisPanel = Mathf.RoundToInt(damage / distance);
                Vector3 explosionForce = (item.transform.position - _pos).normalized * (damageToThisPanel * 0.63f);

                item.GetComponent<De_Struct_Group3>().TakeExplosionDamage(damageToThisPanel, explosionForce);
            }
        }
    }
}
