using UnityEngine;
using UnityEngine.Networking;

public class WeaponLaserSight : NetworkBehaviour {

    public LineRenderer lr;
    public playerPlugInScript pipScript;
    float LaserMaxDistance = 200;

    void Start () {
    }

    void Update () {
        LaserOn ();
    }

    void LaserOn () {

        if (PreLoadedObjects.instance == null) return;

        if (pipScript.isLocalPlayer) {
                if (pipScript.gartetiaPlayerCamScript.crosshair.gameObject.activeSelf) {
                    float length = Vector3.Distance (pipScript.gartetiaPlayerCamScript.crosshair.position, transform.position);
                    lr.SetPosition (1, new Vector3 (0, 0, length));
                }
            return;
        }

        RaycastHit hit;
        if (Physics.Raycast (transform.position, transform.forward, out hit, LaserMaxDistance, PreLoadedObjects.instance.maskWeaponLaser, QueryTriggerInteraction.Ignore)) {
            if (hit.collider) {
                lr.SetPosition (1, new Vector3 (0, 0, hit.distance));
            }
        } else {
            lr.SetPosition (1, new Vector3 (0, 0, LaserMaxDistance));
        }

    }
}
