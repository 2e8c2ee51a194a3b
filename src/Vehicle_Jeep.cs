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
        HingeJoint axleHinge = backAxle.GetComponent<HingeJoint> ();

        JointMotor motor = axleHinge.motor;
        motor.force = 2000;
        motor.targetVelocity = 5000;
        motor.freeSpin = false;
        axleHinge.motor = motor;
        axleHinge.useMotor = true;
    }
}
