using UnityEngine;

public class Vehicle_Jeep : MonoBehaviour {

    public Transform backAxle;
    public Transform frontAxle;

    void Start () {
    }


    void Update () {
    }

    void SpinWheels () {

        //https://docs.unity3d.com/ScriptReference/HingeJoint.html
        HingeJoint hx = backAxle.GetComponent<HingeJoint> ();

        JointMotor x = hx.motor;
        x.force = 2000;
        x.targetVelocity = 5000;
        x.freeSpin = false;
        hx.motor = x;
        hx.useMotor = true;
    }
}
