using UnityEngine;

public class Weapon_AimDot : MonoBehaviour {

    public Transform raycastTrans;
    public LayerMask mask;
    public GameObject dot;

    public bool isOnAimDot = true;

    void Start () {
    }


    void Update () {
        AimDot ();
    }

    void AimDot () {
        RaycastHit hit;
        if (Physics.Raycast (raycastTrans.position, raycastTrans.forward, out hit, 220f, mask) ) {
            if (hit.collider) {
                dot.transform.position = hit.point;
                dot.transform.localScale = new Vector3 (0.05f + hit.distance / 180, 0.05f + hit.distance / 180, 0.05f + hit.distance / 180);
            }
        } else {
            dot.transform.localScale = new Vector3 (0.7f, 0.7f, 0.7f);
            dot.transform.localPosition = new Vector3 (0, 0, 100);
        }
    }

}
