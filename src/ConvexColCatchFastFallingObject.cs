/*
 * Places a detached collider ahead of a fast-moving rigidbody: while rbToCatch moves faster than
 * speedToStartDeploying, a raycast along its velocity moves the collider to the hit point, faces
 * it along the hit normal and enables it, and the collider is disabled again once the body slows.
 */
using UnityEngine;

public class ConvexColCatchFastFallingObject : MonoBehaviour
{
    public Rigidbody rbToCatch;
    Collider col;
    public float speedToStartDeploying = 2f;

    void Start()
    {
        // Unparented so the collider is positioned in world space and does not move with its
        // former parent.
        transform.parent = null;
        col = GetComponentInChildren<Collider>();
        col.enabled = false;
    }

    void Update()
    {
        if (PreLoadedObjects.instance == null) { return; }
        if (rbToCatch.velocity.magnitude > speedToStartDeploying)
        {
            RaycastHit hit;
            // The ray length is the speed clamped to 4 to 20: at 30 units/s it reaches 20, and at
            // 3 units/s it still reaches 4. With no hit, the collider keeps its last position and
            // state.
            if (Physics.Raycast(rbToCatch.transform.position, rbToCatch.velocity.normalized, out hit, Mathf.Clamp(rbToCatch.velocity.magnitude, 4f, 20f), PreLoadedObjects.instance.maskCatchFastFallingRbWithConvexCol, QueryTriggerInteraction.Ignore))
            {
                if (!col.enabled) { col.enabled = true; }
                transform.position = hit.point;
                transform.rotation = Quaternion.LookRotation(hit.normal);
            }

        }
        else
        {
            if (col.enabled) { col.enabled = false; }
        }
    }
}
