/*
 * Sends any collider tagged PlayerPlatformTrigger that enters this trigger back to the spawn
 * position and rotation, clearing its rigidbody velocity.
 */
using UnityEngine;

public class Menu3D_Bounds : MonoBehaviour
{
    public Transform spawn;

    void OnTriggerEnter(Collider _col)
    {
        if (_col.CompareTag("PlayerPlatformTrigger"))
        {
            _col.attachedRigidbody.transform.position = spawn.position;
            _col.attachedRigidbody.transform.rotation = spawn.rotation;
            _col.attachedRigidbody.velocity = Vector3.zero;
        }
    }
}
