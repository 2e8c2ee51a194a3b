using UnityEngine;

public class SimulatedVelocityToNonSimulatedVelTest : MonoBehaviour {

    public GameObject simVelToNonSimVel_sim;
    public GameObject simVelToNonSimVel_nonSim;
    public GameObject lastPosVsNewPos_OverObjVel_obj1;
    public GameObject lastPosVsNewPos_OverObjVel_obj2;
    public GameObject NonSimSpeedToSimSpeed_sim;
    public GameObject NonSimSpeedToSimSpeed_nonSim;

    Vector3 lastPos;
    float timeOfLastPosUpdate;
    Vector3 lastVel;

    void Start () {
        CalVelFromPointsAndTime ();
    }

    void Update () {

        lastPosVsNewPos_OverObjVel_obj1.transform.Translate (0, 1 * Time.deltaTime, 0);
        lastPosVsNewPos_OverObjVel_obj2.transform.Translate (lastVel * Time.deltaTime);
        simVelToNonSimVel_nonSim.transform.Translate (simVelToNonSimVel_sim.GetComponent<Rigidbody> ().velocity * Time.deltaTime);
    }

    void SetSimVelocityUp () {
        Vector3 vel = new Vector3(0, 1, 0);
        simVelToNonSimVel_sim.GetComponent<Rigidbody> ().velocity = vel;
    }

    void CalVelFromPointsAndTime () {

        Vector3 newPos = lastPosVsNewPos_OverObjVel_obj1.transform.position;
        Vector3 dir = (newPos - lastPos).normalized;

        float time = Time.time - timeOfLastPosUpdate;
        float dist = Vector3.Distance (lastPos, newPos);
        float speed = time * dist;

        lastVel = dir * speed;

        lastPos = lastPosVsNewPos_OverObjVel_obj2.transform.position;
        timeOfLastPosUpdate = Time.time;

        Invoke ("CalVelFromPointsAndTime", Random.Range (0.1f, 1f));
    }
}
