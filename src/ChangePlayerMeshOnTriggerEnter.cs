/*
 * Trigger volume that switches the local player's mesh to meshIDToChangeTo on entry, skipping
 * remote players and any player who already has that mesh.
 */
using UnityEngine;

public class ChangePlayerMeshOnTriggerEnter : MonoBehaviour
{

    public int meshIDToChangeTo = 1;

    private void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Player"))
        {
            playerPlugInScript p = col.GetComponent<playerPlugInScript>();
            if (p.isLocalPlayer)
            {
                if (p.gartetiaPlayerMeshesScript.selectedMeshID != meshIDToChangeTo) { p.gartetiaPlayerMeshesScript.ChangeMesh(meshIDToChangeTo); }
            }
        }
    }

}
