using UnityEngine;

/// <summary>
/// A piece of a destructible structure, on a collider tagged "De_StructPiece". The server keeps
/// its health: local bullet hits send their damage there (CmdDamageDe_StructPiece), and a piece
/// that breaks on any machine tells the server (CmdBreakDe_StructPiece), which has the other
/// clients break it too (RpcBreakDe_StructPiece). Explosions run on every machine, so each one
/// takes their damage itself. Breaking makes the piece a loose Rigidbody pushed by the force.
/// </summary>
public class De_Struct_Group3 : MonoBehaviour
{
    public int health = 100;
    public bool isBroken;

    // Set by De_Struct_Group1.Awake.
    [HideInInspector] public De_Struct_Group1 structScript;
    [HideInInspector] public int clusterID;
    [HideInInspector] public int pieceID;

    /// <summary>
    /// A local player's bullet: the damage goes to the server, which breaks the piece when its
    /// health runs out. The bullet's force and hit point are not sent with it.
    /// </summary>
    public void TakeDamageFromLocalPlayer(int _damage, Vector3 _force, Vector3 _pos)
    {
        if (isBroken) { return; }
        NetPlayerMaster.instance.npAttackScript.CallCmdDamageDe_StructPiece(structScript.arrayID, clusterID, pieceID, _damage);
    }

    /// <summary>
    /// Server only (CmdDamageDe_StructPiece). The attacker is the player array id of who hit it.
    /// </summary>
    public void TakeDamageFromServer(int _damage, int _attackerID)
    {
        if (isBroken) { return; }
        health -= _damage;
        if (health <= 0)
        {
            BreakPiece(Vector3.zero, Vector3.zero);
        }
    }

    /// <summary>
    /// An explosion near the piece, run on every machine that shows it.
    /// </summary>
    public void TakeExplosionDamage(int _damage, Vector3 _force)
    {
        if (isBroken) { return; }
        health -= _damage;
        if (health <= 0)
        {
            BreakPiece(_force, transform.position);
        }
    }

    /// <summary>
    /// Breaks the piece here and tells the server, so every client breaks it. A piece already
    /// broken does nothing, which also ends the echo of the server's message.
    /// </summary>
    public void BreakPiece(Vector3 _force, Vector3 _forcePos)
    {
        if (isBroken) { return; }
        isBroken = true;

        Rigidbody rb = gameObject.AddComponent<Rigidbody>();
        rb.AddForceAtPosition(_force, _forcePos, ForceMode.Impulse);

        // No local player yet (or on a server without one): nobody to send through.
        if (NetPlayerMaster.instance != null)
        {
            NetPlayerMaster.instance.npAttackScript.CallCmdBreakDe_StructPiece(structScript.arrayID, clusterID, pieceID, _forcePos,
                Mathf.RoundToInt(_force.x), Mathf.RoundToInt(_force.y), Mathf.RoundToInt(_force.z));
        }
    }
}
