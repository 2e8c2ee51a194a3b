using UnityEngine;

public class Animal_Ostrich : MonoBehaviour
{
    public int health = 200;
    public Animator anim;
    public Rigidbody[] colArray;
    public Rigidbody rb;
    public Collider[] hitBoxColliders;
    public Transform playterAttachTrans;
    public Transform camTransPiv;
    public Transform camTrans;
    public Collider enterTriggerCol;
    public Transform rayCastForGroundedJumpTrans;
    public LayerMask jumpMask;

    // Use this for initialization
    void Start()
    {
        //Prevent the own colliders from interacting with the hitboxes
        foreach (Collider col1 in GetComponents<Collider>())
        {
            foreach (Collider hitCol in hitBoxColliders)
            {
                Physics.IgnoreCollision(col1, hitCol, true);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter(Collider _col)
    {
    }

    void OnTriggerExit(Collider _col)
    {
    }
}
