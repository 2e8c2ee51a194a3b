/*
 * Flies a player-piloted biplane by adding forces to its Rigidbody. Update converts the body's
 * world velocities into plane-local ones in relVelocity and relAngularVelocity. It then drives
 * propeller spin, engine volume, lift and drag from those values. The Control methods are called
 * from outside and read the same stored values to cap speed and turn rate, so they see the values
 * from the latest Update. EnterExit seats or releases the player held in seat1_PIPscript, and wall
 * breaking only runs while that seat is filled.
 */
using UnityEngine;

public class GartetiaVehicleBiPlane : MonoBehaviour
{
    public playerPlugInScript seat1_PIPscript;
    public playerPlugInScript seat2_PIPscript;

    public Transform seat1_PosTrans;
    public Transform seat1_ExitTrans;
    public Transform seat2_PosTrans;

    public Transform camFirstPersonTrans;
    public Transform camThirdPersonTrans;

    public Transform gunTransL;
    public Transform gunTransR;

    public int vehicleID = 2;
    public int arrayID;

    public bool isGARTETIA;
    public bool isPIL;

    public Rigidbody rb;

    public GameObject partFuslageFront;
    public GameObject partFuslageBack;
    public GameObject partPropeller;

    public GameObject partWingTMiddle;
    public GameObject partWingTL1;
    public GameObject partWingTL2;
    public GameObject partWingBL1;
    public GameObject partWingBL2;

    public GameObject partWingTR1;
    public GameObject partWingTR2;
    public GameObject partWingBR1;
    public GameObject partWingBR2;

    public GameObject partWingTailBR;
    public GameObject partWingTailBL;
    public GameObject partWingRudder;

    public GameObject partWheelB;
    public GameObject partWheelR;
    public GameObject partWheelL;
    public GameObject partWheelLSup;
    public GameObject partWheelRSup;
    public GameObject partWheelBackSup;

    public AudioSource engineAudioSource;

    /// <summary>
    /// Plane-local copies of the body's velocities, refreshed each Update: z is forward speed, y
    /// vertical and x sideways; on the angular one, z is roll, x pitch and y yaw.
    /// </summary>
    public Vector3 relVelocity;
    public Vector3 relAngularVelocity;
    /// <summary>
    /// The position, rotation and localScale of these transforms define the boxes
    /// CheckForWallsToBreak sweeps ahead.
    /// </summary>
    public Transform breakWallsBoxSizeTrans1;
    public Transform breakWallsBoxSizeTrans2;
    public WheelCollider WheelColBack;
    public WheelCollider WheelColFL;
    public WheelCollider WheelColFR;

    public void Use(Vector3 pos, Vector3 eular)
    {
        gameObject.SetActive(true);
        transform.position = pos;
        transform.eulerAngles = eular;
        WheelColFL.motorTorque = 0.000001f;  // Not sure why, but they won't work unless it is a non-zero value
        WheelColFR.motorTorque = 0.000001f;
        WheelColBack.motorTorque = 0.000001f;
    }

    private void Update()
    {
        // Breaking walls when going fast
        if (seat1_PIPscript != null)
        {
            // Wall breaking runs only with a pilot in seat 1 and above speed 8;
            // CheckForWallsToBreak repeats the same threshold.
            if (rb.velocity.magnitude > 8)
            {
                CheckForWallsToBreak(breakWallsBoxSizeTrans1, rb, 8);
                CheckForWallsToBreak(breakWallsBoxSizeTrans2, rb, 8);
            }
        }


        // Update Relative Velocities
        relVelocity = transform.InverseTransformDirection(rb.velocity);
        // From these values the propeller spins 30000 degrees per second at forward speed 25.
        // Engine volume reaches full at forward speed 20, and 10 gives 0.5.
        relAngularVelocity = transform.InverseTransformDirection(rb.angularVelocity);

        // Propeller Anim
        partPropeller.transform.Rotate(0, 0, -30000 * (relVelocity.z / 25) * Time.deltaTime);

        // Engine audio
        engineAudioSource.volume = Mathf.Clamp(relVelocity.z / 20, 0, 1);

        // CalculateDrag overwrites rb.drag and rb.angularDrag every frame, so Inspector values for
        // them do not persist.
        CalculateLift();
        CalculateDrag();
    }

    /// <summary>
    /// Adds lift along the plane's up axis only while it is sinking in its own frame, scaled by
    /// forward speed. transform.up.y is clamped to 0..1, so lift fades when banked and is zero on
    /// its side or upside down. For example, when level at forward speed 20 with deltaTime 0.02,
    /// _liftPower is 0.5 and the added acceleration is 10.
    /// </summary>
    private void CalculateLift()
    {
        float _liftPower = 25 * Mathf.Clamp(transform.up.y, 0, 1) * Time.deltaTime;
        if (relVelocity.y < 0)
        {
            rb.AddForce(transform.up * relVelocity.z * _liftPower, ForceMode.Acceleration);
        }
    }

    /// <summary>
    /// Drag comes only from vertical and sideways motion, so it is zero in straight level flight;
    /// sinking at 10 gives drag 0.5. Below forward speed 20, that drag also pushes the plane
    /// forward by drag * 500 * deltaTime, turning sink into airspeed.
    /// </summary>
    private void CalculateDrag()
    {
        //Adding drag if we are falling allows us to reach point when vertical speed balances gravity
        rb.drag = Mathf.Abs(relVelocity.y / 20) + Mathf.Abs(relVelocity.x / 20);
        rb.angularDrag = relAngularVelocity.magnitude * 2;
        float max = 20;
        if (relVelocity.z < max)
        {
            rb.AddForce(transform.forward * (rb.drag * 500) * Time.deltaTime, ForceMode.Acceleration);
        }
    }

    /// <summary>
    /// Thrust is applied at the propeller and only below forward speed 20, which caps airspeed from
    /// the engine near that value.
    /// </summary>
    public void ControlForward()
    {
        float max = 20;
        float power = 500 * Time.deltaTime;
        if (relVelocity.z < max)
        {
            rb.AddForceAtPosition(transform.forward * power, partPropeller.transform.position, ForceMode.Acceleration);
        }
    }

    /// <summary>
    /// Pushes backward along the plane's z axis with no speed check.
    /// </summary>
    public void ControlBreaks()
    {
        float _power = 500 * Time.deltaTime;
        rb.AddRelativeForce(0, 0, -_power, ForceMode.Acceleration);
    }

    /// <summary>
    /// Torque scales with _value and is added only while the roll rate is short of 0.3 in the
    /// pushed direction. A positive _value adds negative z torque until relAngularVelocity.z
    /// reaches -0.3. A _value of 0 adds zero torque.
    /// </summary>
    public void ControlRoll(float _value)
    {
        float maxRotationSpeed = 0.3f;
        float _power = 100 * Time.deltaTime;
        if (_value > 0)
        {
            if (relAngularVelocity.z > -maxRotationSpeed)
            {
                rb.AddRelativeTorque(0, 0, -_value * _power, ForceMode.Acceleration);   //positive z torque rolls left
            }
        }
        else
        {
            if (relAngularVelocity.z < maxRotationSpeed)
            {
                rb.AddRelativeTorque(0, 0, -_value * _power, ForceMode.Acceleration);   //positive z torque rolls left
            }
        }
    }

    /// <summary>
    /// Uses the same capping as ControlRoll on x, but without the sign flip: a positive _value adds
    /// x torque until the rate reaches 0.3.
    /// </summary>
    public void ControlPitch(float _value)
    {
        float maxRotationSpeed = 0.3f;
        float _power = 100 * Time.deltaTime;
        if (_value > 0)
        {
            if (relAngularVelocity.x < maxRotationSpeed)
            {
                rb.AddRelativeTorque(_value * _power, 0, 0, ForceMode.Acceleration);    //positive x torque rotates nose down (pitches) from behind
            }
        }
        else
        {
            if (relAngularVelocity.x > -maxRotationSpeed)
            {
                rb.AddRelativeTorque(_value * _power, 0, 0, ForceMode.Acceleration);    //positive x torque rotates nose down (pitches) from behind
            }
        }
    }

    /// <summary>
    /// Takes a bool, so the push is a fixed 35 * deltaTime with a looser cap of 0.4.
    /// </summary>
    public void ControlRudder(bool _left)
    {
        float maxRotationSpeed = 0.4f;
        float _power = 35 * Time.deltaTime;
        if (_left)
        {
            if (relAngularVelocity.y > -maxRotationSpeed)
            {
                rb.AddRelativeTorque(0, -_power, 0, ForceMode.Acceleration);     //positive y torque yaws right
            }
        }
        else
        {
            if (relAngularVelocity.y < maxRotationSpeed)
            {
                rb.AddRelativeTorque(0, _power, 0, ForceMode.Acceleration);     //positive y torque yaws right
            }
        }
    }

    /// <summary>
    /// Entry is refused for a null player or when seat 1 is taken. Any entrant becomes
    /// seat1_PIPscript, but is moved, parented and given a seatID only when seatID is 1. A
    /// kinematic body with movement collision off lets them ride as a child of the plane. Leaving
    /// handles only seatID 1: the player drops at seat1_ExitTrans carrying the plane's velocity,
    /// and the field is cleared last because every earlier step reads it.
    /// </summary>
    public void EnterExit(playerPlugInScript playersPip, int seatID, bool enter)
    {
        if (enter && playersPip == null) return;

        if (enter)
        {
            if (seat1_PIPscript != null) return;

            if (playersPip.gartetiaPlayerMoveScript.isGrabbingLedge)
            {
                playersPip.gartetiaPlayerMoveScript.LetGoOfLedge("Drop");
            }

            seat1_PIPscript = playersPip;
            if (seatID == 1)
            {
                seat1_PIPscript.trans.position = seat1_PosTrans.position;
                seat1_PIPscript.trans.rotation = seat1_PosTrans.rotation;
                seat1_PIPscript.trans.parent = transform;
                seat1_PIPscript.gartetiaPlayerVehiclesScript.seatID = seatID;
            }

            seat1_PIPscript.rb.isKinematic = true;
            seat1_PIPscript.gartetiaPlayerVehiclesScript.vehicleBiplaneScript = this;
            seat1_PIPscript.gartetiaPlayerVehiclesScript.vehicleID = vehicleID;
            seat1_PIPscript.gartetiaPlayerMoveScript.MoveColOn(false);
            seat1_PIPscript.gartetiaPlayerVehiclesScript.isInVehicle = true;
            seat1_PIPscript.gartetiaPlayerVehiclesScript.enterVehicleTriggerScript = null;

            seat1_PIPscript.gartetiaPlayerInventoryScript.HideGunForPlayerInVehicle(true);

            /// Set Cam
            seat1_PIPscript.gartetiaPlayerCamScript.SetCamToPlayerPrefsForLocalPlayer();
        }
        else
        {
            if (seatID == 1)
            {
                if (seat1_PIPscript == null) return;
                seat1_PIPscript.gartetiaPlayerMoveScript.MoveColOn(true);
                seat1_PIPscript.trans.parent = null;
                seat1_PIPscript.trans.position = seat1_ExitTrans.position;
                seat1_PIPscript.trans.rotation = seat1_ExitTrans.rotation;
                seat1_PIPscript.rb.isKinematic = false;
                seat1_PIPscript.rb.velocity = rb.velocity;
                seat1_PIPscript.gartetiaPlayerVehiclesScript.vehicleBiplaneScript = null;
                seat1_PIPscript.gartetiaPlayerVehiclesScript.seatID = 0;
                seat1_PIPscript.gartetiaPlayerVehiclesScript.vehicleID = 0;
                seat1_PIPscript.gartetiaPlayerVehiclesScript.isInVehicle = false;
                seat1_PIPscript.gartetiaPlayerMoveScript.KnockOverPlayerAndAddforce(Vector3.zero, Vector3.zero);

                seat1_PIPscript.gartetiaPlayerInventoryScript.HideGunForPlayerInVehicle(false);

                /// Set Cam
                seat1_PIPscript.gartetiaPlayerCamScript.SetCamToPlayerPrefsForLocalPlayer();

                seat1_PIPscript = null;
            }
        }
    }

    public void ShootGunL()
    {

    }

    /// <summary>
    /// Detaches the piece by unparenting it, gives it its own Rigidbody of mass 200, then throws it
    /// with _force as an impulse.
    /// </summary>
    public void BreakPartWingTL2(Vector3 _force)
    {
        partWingTL2.transform.parent = null;
        Rigidbody rbThis = partWingTL2.AddComponent<Rigidbody>();
        rbThis.mass = 200;
        rbThis.AddForce(_force, ForceMode.Impulse);
    }

    /// <summary>
    /// Sweeps a box along the direction of travel, using half of the box transform's localScale, so
    /// parent scale is ignored. Cast distance is speed / 20 clamped to 0.1..4: speed 40 reaches 2
    /// units and speed 100 caps at 4. Triggers are ignored. Each hit tagged De_StructPiece must
    /// carry De_Struct_Group3 and is broken.
    /// </summary>
    private void CheckForWallsToBreak(Transform _boxSizeTrans, Rigidbody _rb, float speedNeededToBreakWalls)
    {
        // Breaking walls when going fast
        if (_rb.velocity.magnitude > speedNeededToBreakWalls)
        {
            RaycastHit[] hits = Physics.BoxCastAll(_boxSizeTrans.position, new Vector3(_boxSizeTrans.localScale.x / 2, _boxSizeTrans.localScale.y / 2, _boxSizeTrans.localScale.z / 2), _rb.velocity.normalized, _boxSizeTrans.rotation, Mathf.Clamp(_rb.velocity.magnitude / 20f, 0.1f, 4), (int)PreLoadedObjects.instance.maskPlayerCastForWall, QueryTriggerInteraction.Ignore);
            foreach (RaycastHit hit in hits)
            {
                if (hit.collider.CompareTag("De_StructPiece"))
                {
                    hit.collider.GetComponent<De_Struct_Group3>().BreakPiece(Vector3.zero, Vector3.zero);
                }
            }
        }
    }
}
