/*
 * Drives a jeep through hinge-joint motors on all four wheels, steering with sideways pushes near
 * the front. MotorOn and MotorOff are called from outside and set turboOn, which FixedUpdate reads
 * to add extra forward acceleration in forward gear 2. Update sets the engine sound from speed
 * and, while seat 1 is filled, box-casts ahead to break walls. EnterExit seats or releases the
 * driver in seat1_PIPscript and stops the motors on leaving.
 */
using UnityEngine;

public class GartetiaVehicleJeep : MonoBehaviour
{
    public playerPlugInScript seat1_PIPscript;
    public playerPlugInScript seat2_PIPscript;

    public Transform thirdPersonTrans;

    public Transform seat1_PosTrans;
    public Transform seat2_PosTrans;

    public HingeJoint hingeJointWheelFL;
    public HingeJoint hingeJointWheelFR;
    public HingeJoint hingeJointWheelBL;
    public HingeJoint hingeJointWheelBR;

    public int vehicleID = 1;
    public int arrayID;

    public bool isGARTETIA;
    public bool isPIL;

    public Rigidbody rb;

    public Transform axleL;
    public Transform axleR;

    /// <summary>
    /// turboOn becomes true only through MotorOn forward in gear 2; any other MotorOn call or
    /// MotorOff clears it.
    /// </summary>
    private bool isMotorOn;
    private bool turboOn;
    /// <summary>
    /// The turbo pair is used only in forward gear 2. Reverse always uses the normal force with the
    /// normal target negated.
    /// </summary>
    private float motorForce = 2000f;
    private float motorTargetVel = 10000;
    private float motorForceTurbo = 3000f;
    private float motorTargetVelTurbo = 50000;

    public Transform breakWallsBoxSizeTrans;
    public AudioSource engineAudioSource;
    public AudioSource startEngineAudioSource;
    public AudioSource hornAudioSource;


    private void Start()
    {

    }

    public void Use(Vector3 pos, Vector3 eular)
    {
        gameObject.SetActive(true);
        transform.position = pos;
        transform.eulerAngles = eular;
    }

    private void Update()
    {
        // Breaking walls when going fast
        if (seat1_PIPscript != null)
        {
            if (rb.velocity.magnitude > 8)
            {
                CheckForWallsToBreak(breakWallsBoxSizeTrans, rb, 8);
            }
        }

        // Engine audio
        engineAudioSource.volume = Mathf.Clamp(rb.velocity.magnitude / 7, 0, 1);
        // Volume reaches full at speed 7, and pitch stays within 0.8..1.7. Speed 3.5 gives volume
        // 0.5 and pitch 0.8, since 0.7 is clamped up. Speed 8.5 or more gives pitch 1.7.
        engineAudioSource.pitch = Mathf.Clamp(rb.velocity.magnitude / 5, 0.8f, 1.7f);
    }

    private void FixedUpdate()
    {
        // In FixedUpdate the constant forward acceleration of 10 is added on every physics step
        // while turbo is on, on top of the wheel motors.
        if (turboOn)
        {
            rb.AddRelativeForce(0, 0, 10, ForceMode.Acceleration);
        }
    }

    public void HonkHorn()
    {
        hornAudioSource.Play();
    }

    /// <summary>
    /// Entry is refused for a null player or an occupied seat 1, and only seatID 1 can be entered.
    /// A ledge grab is released before that check. On leaving, MotorOff runs before the empty-seat
    /// check, so the motors stop even with no driver. The driver is left where they sat, takes the
    /// jeep's velocity and is knocked over, and seat1_PIPscript is cleared last.
    /// </summary>
    public void EnterExit(playerPlugInScript playersPip, int seatID, bool enter)
    {
        if (enter && playersPip == null) return;

        if (enter)
        {
            if (playersPip.gartetiaPlayerMoveScript.isGrabbingLedge)
            {
                playersPip.gartetiaPlayerMoveScript.LetGoOfLedge("Drop");
            }

            if (seatID == 1)
            {
                if (seat1_PIPscript != null) return;

                startEngineAudioSource.Play();
                seat1_PIPscript = playersPip;
                seat1_PIPscript.trans.position = seat1_PosTrans.position;
                seat1_PIPscript.trans.rotation = seat1_PosTrans.rotation;
                seat1_PIPscript.trans.parent = transform;
                seat1_PIPscript.rb.isKinematic = true;
                seat1_PIPscript.gartetiaPlayerVehiclesScript.vehicleJeepScript = this;
                seat1_PIPscript.gartetiaPlayerVehiclesScript.seatID = seatID;
                seat1_PIPscript.gartetiaPlayerVehiclesScript.vehicleID = vehicleID;
                seat1_PIPscript.gartetiaPlayerMoveScript.MoveColOn(false);
                seat1_PIPscript.gartetiaPlayerVehiclesScript.isInVehicle = true;
                seat1_PIPscript.gartetiaPlayerVehiclesScript.enterVehicleTriggerScript = null;

                seat1_PIPscript.gartetiaPlayerInventoryScript.HideGunForPlayerInVehicle(true);

                /// Set Cam
                seat1_PIPscript.gartetiaPlayerCamScript.SetCamToPlayerPrefsForLocalPlayer();
            }
        }
        else
        {
            if (seatID == 1)
            {
                MotorOff();

                if (seat1_PIPscript == null) return;

                seat1_PIPscript.trans.parent = null;
                seat1_PIPscript.rb.isKinematic = false;
                seat1_PIPscript.gartetiaPlayerMoveScript.MoveColOn(true);
                seat1_PIPscript.gartetiaPlayerVehiclesScript.vehicleJeepScript = null;
                seat1_PIPscript.gartetiaPlayerVehiclesScript.seatID = 0;
                seat1_PIPscript.gartetiaPlayerVehiclesScript.vehicleID = 0;
                seat1_PIPscript.gartetiaPlayerVehiclesScript.isInVehicle = false;
                seat1_PIPscript.rb.velocity = rb.velocity;
                seat1_PIPscript.gartetiaPlayerMoveScript.KnockOverPlayerAndAddforce(Vector3.zero, Vector3.zero);

                seat1_PIPscript.gartetiaPlayerInventoryScript.HideGunForPlayerInVehicle(false);

                /// Set Cam
                seat1_PIPscript.gartetiaPlayerCamScript.SetCamToPlayerPrefsForLocalPlayer();

                seat1_PIPscript = null;
            }
        }
    }

    /// <summary>
    /// A force of 5 applied 2 units ahead of centre both slides the jeep right and turns its nose
    /// right.
    /// </summary>
    public void SteerRight()
    {
        rb.AddForceAtPosition(transform.right*5, transform.position+ transform.forward*2, ForceMode.Acceleration);
    }

    public void SteerLeft()
    {
        rb.AddForceAtPosition(-transform.right*5, transform.position + transform.forward * 2, ForceMode.Acceleration);
    }

    /// <summary>
    /// A gear other than 1 or 2 keeps force 1 and target 0, so the motors hold the wheels still.
    /// Reverse gear 2 copies gear 1.
    /// </summary>
    public void MotorOn(bool forward, int gear)
    {
        float _motorForce = 1;
        float _motorTargetVelo = 0;

        if (forward)
        {
            if (gear == 1)
            {
                _motorForce = motorForce;
                _motorTargetVelo = motorTargetVel;
                turboOn = false;
            }
            if (gear == 2)
            {
                _motorForce = motorForceTurbo;
                _motorTargetVelo = motorTargetVelTurbo;
                turboOn = true;
            }
        }
        else
        {
            if (gear == 1)
            {
                _motorForce = motorForce;
                _motorTargetVelo = -motorTargetVel;
                turboOn = false;
            }
            if (gear == 2)
            {
                _motorForce = motorForce;
                _motorTargetVelo = -motorTargetVel;
                turboOn = false;
            }
        }

        // JointMotor is a struct, so each wheel's copy is edited and assigned back before useMotor
        // is enabled. All four wheels get the same values.
        JointMotor _jm = hingeJointWheelFL.motor;
        _jm.force = _motorForce;
        _jm.targetVelocity = _motorTargetVelo;
        // With freeSpin off, the motor can brake toward the target as well as drive.
        _jm.freeSpin = false;
        hingeJointWheelFL.motor = _jm;
        hingeJointWheelFL.useMotor = true;

        _jm = hingeJointWheelFR.motor;
        _jm.force = _motorForce;
        _jm.targetVelocity = _motorTargetVelo;
        _jm.freeSpin = false;
        hingeJointWheelFR.motor = _jm;
        hingeJointWheelFR.useMotor = true;

        _jm = hingeJointWheelBR.motor;
        _jm.force = _motorForce;
        _jm.targetVelocity = _motorTargetVelo;
        _jm.freeSpin = false;
        hingeJointWheelBR.motor = _jm;
        hingeJointWheelBR.useMotor = true;

        _jm = hingeJointWheelBL.motor;
        _jm.force = _motorForce;
        _jm.targetVelocity = _motorTargetVelo;
        _jm.freeSpin = false;
        hingeJointWheelBL.motor = _jm;
        hingeJointWheelBL.useMotor = true;
    }

    /// <summary>
    /// Only the useMotor flags are cleared, so the wheels roll freely and the stored motor values
    /// remain until the next MotorOn.
    /// </summary>
    public void MotorOff()
    {
        turboOn = false;

        hingeJointWheelFL.useMotor = false;
        hingeJointWheelFR.useMotor = false;

        hingeJointWheelBR.useMotor = false;
        hingeJointWheelBL.useMotor = false;
    }

    /// <summary>
    /// Works the same as the biplane sweep: the box is half of localScale and is cast along
    /// velocity for speed / 20 clamped to 0.1..4. At speed 10 it reaches 0.5 units.
    /// </summary>
    private void CheckForWallsToBreak(Transform _boxSizeTrans, Rigidbody _rb, float speedNeededToBreakWalls)
    {
        // Breaking walls when going fast
        if (_rb.velocity.magnitude > speedNeededToBreakWalls)
        {
            RaycastHit[] hits = Physics.BoxCastAll(_boxSizeTrans.position, new Vector3(_boxSizeTrans.localScale.x/2, _boxSizeTrans.localScale.y/2, _boxSizeTrans.localScale.z/2), _rb.velocity.normalized, _boxSizeTrans.rotation, Mathf.Clamp(_rb.velocity.magnitude/20f, 0.1f, 4), (int)PreLoadedObjects.instance.maskPlayerCastForWall, QueryTriggerInteraction.Ignore);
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
