/*
 * Nuke that, once live, explodes on the server at its first collision and tells the clients by
 * RPC. StartExplode records the time and flags on PlugInLevel, hides the nuke and runs a growing
 * blast. Every 0.3 seconds the radius grows by 5 from 10, pushing players in range, and on the
 * server each step deals 40 nuke damage. Steps run at radii 10 through 215 (42 steps, about 12.3
 * seconds). When the radius reaches 220, the server ends the game.
 */
using UnityEngine;

public class NukeTownNuke : MonoBehaviour
{
    public bool isLive;
    public LayerMask nukeMask;
    public GameObject sphereVis;

    private Vector3 explosionPos;
    private float explosionCurrentSize = 10;

    void OnCollisionEnter(Collision col) {
        if (!isLive)
        {
            return;
        }

        if (!NetworkSceneMaster.instance.isServer)
        {
            return;
        }
        // explode
        StartExplode(transform.position);
        NetworkPIL.instance.RpcNukeEscapeExplodeNuke(transform.position);
    }

    private void Explode(float radius, Vector3 pos) {
        Collider[] hitColliders = Physics.OverlapSphere(pos, radius, nukeMask);
        int i = 0;
        while (i < hitColliders.Length)
        {
            if (hitColliders[i].CompareTag("Player"))
            {
                playerPlugInScript pps = hitColliders[i].GetComponent<playerPlugInScript>();
                if (pps.CanAcceptDamageFrom("nuke"))
                {
                    // The push direction runs from a point 20 units below the blast centre to the
                    // player, giving an upward lift. For example, a player level with the centre
                    // and 10 units away gets (10,20,0) normalized times 12, about (5.4,10.7,0).
                    pps.rb.velocity = pps.rb.velocity + ((hitColliders[i].transform.position - (pos - new Vector3(0, 20, 0))).normalized * 12);

                    if (NetworkSceneMaster.instance.isServer) {
                        if (pps.playerWhoIsControllingMeMasterScript != null)
                        {
                            pps.playerWhoIsControllingMeMasterScript.npHealthScript.TakeDamageFromNuke(40);
                        }
                    }
                }
            }

            i++;
        }

        sphereVis.transform.parent = PlugInLevel.instance.gmToDeleteOnUndload.transform;
        sphereVis.transform.position = pos;
        // The x and y scale is the blast diameter, while z grows slowly, e.g. radius 170 gives
        // (340,340,30).
        sphereVis.transform.localScale = new Vector3(radius * 2, radius * 2, 20 + radius / 17);

    }

    private void ExplodeNukeIttor() {
        float surviveRadius = 220;
        Explode(explosionCurrentSize, explosionPos);
        explosionCurrentSize += 5;
        if (explosionCurrentSize < surviveRadius)
        {
            Invoke("ExplodeNukeIttor", 0.3f);
        }
        else
        {
            // Only the server ends the game once the radius reaches 220.
            if (NetworkSceneMaster.instance.isServer)
            {
                PlugInLevel.instance.EndGame();
            }
        }
    }

    public void StartExplode(Vector3 pos) {
        explosionPos = pos;
        PlugInLevel.instance.timeOfNukeDetination = Time.time;
        PlugInLevel.instance.nukeExploded = true;
        gameObject.SetActive(false);
        ExplodeNukeIttor();
        // Cleared so later collisions cannot start a second explosion.
        isLive = false;
    }
}
