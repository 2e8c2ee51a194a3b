/*
 * Drives a physics-based player body: walking and running by velocity-change pushes on the
 * Rigidbody, jumps and wall jumps, dives and knock-overs that free its rotation, ledge grabs,
 * stepping over low obstacles by translating the transform, and getting back upright. Update picks
 * one of three per-frame sequences: menu character, bot, or other players, where only the local
 * player runs input-driven movement and stacking pins one player on top of another. Shared flags
 * tie the steps together: PlayerGrounded sets is_grounded, which movement, jumps, dives and
 * stand-up read; isDiving is set by a dive or knock-over and cleared only by
 * ForcePlayerStandUpAndFixRot or, for non-local players, the timed tilt check; canJump is cleared
 * by each jump, dive or ledge action and restored by PlayerJumpDelay 0.2 s later. Collisions feed
 * head kicks, ball kicks, knock-overs, fall damage and impact sounds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class gartetiaPlayerMove : MonoBehaviour
{   
    /// <summary>
    /// The four direction flags are read each frame by PlayerMove, ShouldUseTransformTranslate and
    /// StandUpPlayer; StopPlayerIfMovingForEndGame clears every flag in this group.
    /// </summary>
    public bool isForward;
    public bool isBackwards;
    public bool isStrafeLeft;
    public bool isStrafeRight;
    public bool isDiagonalForwardLeft;
    public bool isDiagonalForwardRight;
    public bool isDiagonalBackwardsLeft;
    public bool isDiagonalBackwardsRight;
    /// <summary>
    /// Only raises the speed cap, and only while grounded, moving forward and not also pressing
    /// backwards.
    /// </summary>
    public bool isRuning;
    
    float WalkForce = 850;
    float WalkMaxSpeed = 3.3f;

    /// <summary>
    /// Run pushes are weaker than walk pushes (650 against 850); running differs by its higher cap
    /// of 5.8 against 3.3, before multiplier, scale and slope factors.
    /// </summary>
    float RunForce = 650;
    float RunMaxSpeed = 5.8f;

    /// <summary>
    /// Recomputed at the top of every PlayerMove call; current_force already includes
    /// Time.deltaTime, so it is a per-frame velocity change rather than a rate.
    /// </summary>
    float current_force;
    float current_max_speed;

    public float rotateSpeed = 50;

    float JumpForce = 250;

    /// <summary>
    /// Impulse for grounded jumps; split in half between the ground normal and the body's up axis
    /// when ground is found below.
    /// </summary>
    float currentJumpForce = 250;

    float WallJumpForce = 300;

    /// <summary>
    /// Per-second velocity change for airborne steering, scaled by Time.deltaTime and by how
    /// upright the body is, but not by moveSpeedMultiplyer.
    /// </summary>
    float InAirControl = 270;

    bool canJump = true; //is so you don't jump multiple times. And spam infinity jumping

    /// <summary>
    /// Set by SetDiveProperties and KnockOverPlayerAndAddforce; while true the Rigidbody rotation
    /// is unconstrained, the free hands reach for the ground and the stand-up logic runs.
    /// </summary>
    public bool isDiving;

    /// <summary>
    /// Rays from the first two points find the ground under each hand; the target transforms are
    /// moved there and made the hand IK targets while diving.
    /// </summary>
    public Transform lHandIK_CatchFallingRayTrans;
    public Transform rHandIK_CatchFallingRayTrans;
    public Transform lHandIK_CatchFallingTargetTrans;
    public Transform rHandIK_CatchFallingTargetTrans;

    public Transform groundedRayPointTrans; //this is where the ray comes out, when you jump-dive
    public Transform wallGrabRayPointTrans;

    Vector3 groundNormalForJumpVel;

    /// <summary>
    /// While true the Rigidbody is kinematic and the hand IK targets sit on the ledge, and WallGrab
    /// does not search for another ledge.
    /// </summary>
    public bool isGrabbingLedge;
    public Transform grabLedgeLHandTrans;
    public Transform grabLedgeRHandTrans;

    /// <summary>
    /// Probe whose yaw is set to the held direction each frame; its two forward rays decide
    /// step-over movement.
    /// </summary>
    public Transform shouldUseTransformTranslateRayCastTrans;
    /// <summary>
    /// 3 while a direction is held on the ground, 0 otherwise; multiplied by scale when applied.
    /// </summary>
    float TransTranslateMoveSpeed;

    /// <summary>
    /// ForcePlayerStandUpAndFixRot restores the two default materials; SetDiveProperties applies
    /// the dive material, while knock-overs use the default one.
    /// </summary>
    public PhysicMaterial playerPhysicsMatDefaultUpperBody;
    public PhysicMaterial playerPhysicsMatDefault;
    public PhysicMaterial playerPhysicsMatDive;

    public CapsuleCollider playerMovementCol0CapUpperBody; //This is solely for keeping players from falling over. It's so they can't knock over each other, when stacking
    /// <summary>
    /// Its bounds drive the grounded check in PlayerGrounded.
    /// </summary>
    public CapsuleCollider playerMovementCol1Cap;

    /// <summary>
    /// Becomes true 1 s after a dive or knock-over; the stand-up torques in StandUpPlayer and the
    /// jump-to-stand trigger wait for it.
    /// </summary>
    bool isReadyToStandupSnap;
    /// <summary>
    /// Set by PlayerJump while down; switches StandUpPlayer from input-steered torque to automatic
    /// righting.
    /// </summary>
    bool isTryingToStandUp;
    /// <summary>
    /// Base righting torque per second, divided by scale, so larger players right themselves more
    /// slowly.
    /// </summary>
    float standUpForce = 4500;

    /// <summary>
    /// Decided at the end of one ShouldUseTransformTranslate call and acted on at the start of the
    /// next, so the translation follows the obstacle test one frame later.
    /// </summary>
    bool isMovingByTransformTranslate;

    /// <summary>
    /// Written every frame by PlayerGrounded on the paths that call it, and forced false by
    /// SetDiveProperties and ForcePlayerStandUpAndFixRot.
    /// </summary>
    public bool is_grounded = true;
    /// <summary>
    /// Reparented to and aligned with the player transform on stand-up; its forward also offsets
    /// the weapon holders.
    /// </summary>
    public Transform RotateX_Trans;

    public Transform rightArmBoneTrans;
    public Transform leftArmBoneTrans;

    public bool isCamAlwaysUpright = true;

    /// <summary>
    /// Source of the Rigidbody, transform, scale, local-player flag and sibling scripts; every
    /// method here dereferences it without a null check.
    /// </summary>
    public playerPlugInScript PIPScript;

    /// <summary>
    /// Rigidbody velocity in the body's own axes: z is forward speed, x is rightward speed,
    /// compared against the speed caps.
    /// </summary>
    Vector3 relVelocity;
    
    bool isDelayingImpactSound;

    /// <summary>
    /// Scales move forces, caps, jumps and dives; SetMoveSpeedMultiBasedOnInventory keeps it
    /// between 0 and 1.1.
    /// </summary>
    public float moveSpeedMultiplyer = 1;
    
    /// <summary>
    /// Point that the player on top is snapped to; kept 0.9 above this player's head hitbox while
    /// someone is on top.
    /// </summary>
    public Transform stackPlayerTrans;
    /// <summary>
    /// Kept 0.3 above the head while nobody is stacked on this player.
    /// </summary>
    public Transform stackPlayersTriggerTrans;
    /// <summary>
    /// Player this one stands on; when set, Update pins this transform to the bottom player's
    /// stackPlayerTrans each frame.
    /// </summary>
    public playerPlugInScript stackPIPBottom;
    /// <summary>
    /// Player standing on this one; released when this player dives or is knocked over.
    /// </summary>
    public playerPlugInScript stackPIPTop;

    /// <summary>
    /// True for 1 s after a top player is removed, set by DelayStack.
    /// </summary>
    public bool isDelayingCanStackAgain;

    /// <summary>
    /// Set by DelayKickBall so one player sends at most one ball kick every 0.2 s.
    /// </summary>
    bool isDelayingBallKick;

    void Start ()
	{
        // The first check is delayed by a random 0 to 1 s, so the one-second checks of different
        // players fall on different frames.
        InvokeRepeating("SetIsDivingTrueOrFalseForNonLocalPlayer", Random.Range(0f, 1f), 1);
    }

    void Update ()
	{	
		// Nothing runs until PreLoadedObjects exists, since grounding, jumping and hand raycasts
		// all read its layer masks.
		if (PreLoadedObjects.instance == null) { return; }
        //-----------------------------------
        if (PIPScript.gartetiaPlayerMenuScript.isMenuCharacter)
        {
            //so any new player this player, joins, will see this player animating on the menu
            PlayerMove();
            // Order matters: grounding is refreshed before PlayerMove and StandUpPlayer read
            // is_grounded, while WallGrab and MakePlayerFallIfSliding see the previous frame's
            // value.
            WallGrab();
            MakePlayerFallIfSliding();
            ShouldUseTransformTranslate();
            PlayerGrounded();
            PlayerMove();
            StandUpPlayer();
            RaycastHandsForDiving();
            LerpWeaponHolders();
        }
        else if (PIPScript.isBot)
        {
            // Bots run the same chain without WallGrab, which reads the Forward button directly
            // instead of the flags.
            MakePlayerFallIfSliding();
            ShouldUseTransformTranslate();
            PlayerGrounded();
            PlayerMove();
            StandUpPlayer();
            RaycastHandsForDiving();
            LerpWeaponHolders();
        }
        else
        {
            //Main players
            if (isDiving == true)
            {
                // A diving player cannot carry anyone: the top player is released before positions
                // are updated.
                if (stackPIPTop != null)
                {
                    Stack_SubtractTopPlayer();
                }
            }

            if (stackPIPBottom != null)
            {
                // Overrides physics motion each frame; Stack_AddTopPlayer makes the top player's
                // Rigidbody kinematic so the pinning is not fought by the solver.
                transform.position = stackPIPBottom.gartetiaPlayerMoveScript.stackPlayerTrans.position;
            }

            // Carry point sits 0.9 above the head while someone is on top; otherwise only the
            // stack trigger is moved, 0.3 above the head.
            if (stackPIPTop != null)
            {
                stackPlayerTrans.position = PIPScript.gartetiaPlayerHealthScript.gartetiaHitboxHead.transform.position + new Vector3(0, 0.9f, 0);
            }
            else
            {
                stackPlayersTriggerTrans.position = PIPScript.gartetiaPlayerHealthScript.gartetiaHitboxHead.transform.position + new Vector3(0, 0.3f, 0);
            }

            // Only the local player reads input and runs physics movement here; other players get
            // just the hand and weapon updates below.
            if (PIPScript.isLocalPlayer == true)
            {
                if (stackPIPBottom != null)
                {
                    // A stacked player can only jump off: the press reports the unstack, detaches
                    // locally so the Rigidbody is no longer kinematic and the impulse can act,
                    // then jumps. PlayerJump still needs is_grounded and canJump. The return skips
                    // all other movement and the hand and weapon updates while stacked.
                    if (Input.GetButtonDown("Jump"))
                    {
                        if (CanvasesMaster.instance.isDisablingCharacterInput == false)
                        {
                            PIPScript.playerWhoIsControllingMeMasterScript.npMoveScript.CallCmdUnStackPlayer(stackPIPBottom.playerArrayID, PIPScript.playerArrayID);
                            Stack_SubtractBottomPlayer();
                            PlayerJump();
                        }
                    }
                    return;
                }
                else
                {
                    // No movement steps at all while in a vehicle.
                    if (PIPScript.gartetiaPlayerVehiclesScript.isInVehicle == false)
                    {
                        WallGrab();
                        MakePlayerFallIfSliding();
                        ShouldUseTransformTranslate();
                        PlayerGrounded();
                        PlayerMove();
                        StandUpPlayer();
                    }
                }
            }

            RaycastHandsForDiving();
            LerpWeaponHolders();
        }
    }

    //-----------------------------------
    public void StopPlayerIfMovingForEndGame()
    {
        // Only the input flags are cleared; velocity already gained is left to physics.
        isForward = false;
        isBackwards = false;
        isStrafeLeft = false;
        isStrafeRight = false;
        isDiagonalForwardLeft = false;
        isDiagonalForwardRight = false;
        isDiagonalBackwardsLeft = false;
        isDiagonalBackwardsRight = false;
        isRuning = false;
    }

    //-----------------------------------
    public void Stack_AddTopPlayer(playerPlugInScript _pip)
    {
        // The top player becomes kinematic so Update's pinning is not fought by physics; if the
        // top player is local, this player's movement colliders are switched off, and the top
        // player's animations and move sounds are stopped.
        stackPIPTop = _pip;
        stackPIPTop.rb.isKinematic = true;
        if (stackPIPTop.isLocalPlayer == true)
        {
            MoveColOn(false);
        }
        stackPIPTop.gartetiaPlayerAnimScript.StopAllAnimationsAndMoveSounds();
    }

    public void Stack_AddBottomPlayer(playerPlugInScript _pip)
    {
        // Mirror of Stack_AddTopPlayer from the top player's side: if the bottom player is local,
        // this player's colliders are switched off.
        stackPIPBottom = _pip;
        if (stackPIPBottom.isLocalPlayer == true)
        {
            MoveColOn(false);
        }
        // If a third player already stands on this one, that player's animations and move sounds
        // are stopped as well.
        if (stackPIPTop != null)
        {
            stackPIPTop.gartetiaPlayerAnimScript.StopAllAnimationsAndMoveSounds();
        }
    }

    public void Stack_SubtractTopPlayer()
    {
        // Does nothing when nobody is on top, so knock-over and diving can call it
        // unconditionally.
        if (stackPIPTop != null)
        {
            // Starts the 1 s isDelayingCanStackAgain cooldown.
            StartCoroutine(DelayStack());
            if (stackPIPTop.isLocalPlayer == true)
            {
                stackPIPTop.rb.isKinematic = false;
                // The released local player leaves with this player's current velocity.
                stackPIPTop.rb.velocity = PIPScript.rb.velocity;
            }
            if (stackPIPTop.isLocalPlayer == true)
            {
                // Colliders are not re-enabled for a dead player.
                if (PIPScript.gartetiaPlayerHealthScript.isDead == false)
                {
                    MoveColOn(true);
                }
            }
            // Clears the top player's reference to this one so its Update stops pinning it here.
            if (stackPIPTop.gartetiaPlayerMoveScript.stackPIPBottom != null)
            {
                stackPIPTop.gartetiaPlayerMoveScript.stackPIPBottom = null;
            }
            // When this player is local, the top player's colliders are restored here, provided it
            // is alive.
            if (PIPScript.isLocalPlayer == true)
            {
                if (stackPIPTop.gartetiaPlayerHealthScript.isDead == false)
                {
                    stackPIPTop.gartetiaPlayerMoveScript.MoveColOn(true);
                }
            }
            stackPIPTop = null;
        }
    }
    public void Stack_SubtractBottomPlayer()
    {
        if (stackPIPBottom != null)
        {
            // The local player regains a dynamic Rigidbody before any jump impulse that follows.
            if (PIPScript.isLocalPlayer == true)
            {
                PIPScript.rb.isKinematic = false;
            }
            if (stackPIPBottom.isLocalPlayer == true)
            {
                if (PIPScript.gartetiaPlayerHealthScript.isDead == false)
                {
                    MoveColOn(true);
                }
            }
            if (PIPScript.isLocalPlayer == true)
            {
                if (stackPIPBottom.gartetiaPlayerHealthScript.isDead == false)
                {
                    stackPIPBottom.gartetiaPlayerMoveScript.MoveColOn(true);
                }
            }
            // Clears the bottom player's reference so its Update goes back to placing the stack
            // trigger above its head.
            if (stackPIPBottom.gartetiaPlayerMoveScript.stackPIPTop != null)
            {
                stackPIPBottom.gartetiaPlayerMoveScript.stackPIPTop = null;
            }
            stackPIPBottom = null;
        }
    }
    //-----------------------------------
    public void MoveColOn(bool ON)
    {
        // Either capsule may be unassigned; each is toggled only if present.
        if (ON == true)
        {
            if (playerMovementCol0CapUpperBody != null) {playerMovementCol0CapUpperBody.enabled = true; }
            if (playerMovementCol1Cap != null) { playerMovementCol1Cap.enabled = true; }
        }
        else
        {
            if (playerMovementCol0CapUpperBody != null) { playerMovementCol0CapUpperBody.enabled = false; }
            if (playerMovementCol1Cap != null) { playerMovementCol1Cap.enabled = false; }
        }
    }
    //-----------------------------------
    void LerpWeaponHolders()
    {
        // Blend factor t is the x component of the holder's local rotation quaternion times 1.4,
        // clamped to 0..1; e.g. x = 0.5 gives t = 0.7, placing the holder 70% of the way from the
        // arm bone plus 0.17 along RotateX_Trans's forward to the arm bone plus 0.28 along the
        // body's forward. With negative x the right holder's t clamps to 0; with x exactly 0
        // neither branch runs and the holders keep their positions.
        if (PIPScript.gartetiaPlayerAttackScript.WeaponHolder.transform.localRotation.x * 1.4f < 0 )
        {
            PIPScript.gartetiaPlayerAttackScript.WeaponHolder.transform.position = Vector3.Lerp(rightArmBoneTrans.position + RotateX_Trans.forward * 0.17f, rightArmBoneTrans.position + transform.forward * 0.28f, Mathf.Clamp(PIPScript.gartetiaPlayerAttackScript.WeaponHolder.transform.localRotation.x * 1.4f, 0, 1));
            // The left holder takes t from its own rotation, though the branch is chosen by the
            // right holder's rotation.
            PIPScript.gartetiaPlayerAttackScript.WeaponHolder2Left.transform.position = Vector3.Lerp(leftArmBoneTrans.position + RotateX_Trans.forward * 0.17f, leftArmBoneTrans.position + transform.forward * 0.28f, Mathf.Clamp(PIPScript.gartetiaPlayerAttackScript.WeaponHolder2Left.transform.localRotation.x * 1.4f, 0, 1));
        }
        if (PIPScript.gartetiaPlayerAttackScript.WeaponHolder.transform.localRotation.x * 1.4f > 0)
        {
            PIPScript.gartetiaPlayerAttackScript.WeaponHolder.transform.position = Vector3.Lerp(rightArmBoneTrans.position + RotateX_Trans.forward * 0.17f, rightArmBoneTrans.position + transform.forward * 0.28f, Mathf.Clamp(PIPScript.gartetiaPlayerAttackScript.WeaponHolder.transform.localRotation.x * 1.4f, 0, 1));
            PIPScript.gartetiaPlayerAttackScript.WeaponHolder2Left.transform.position = Vector3.Lerp(leftArmBoneTrans.position + RotateX_Trans.forward * 0.17f, leftArmBoneTrans.position + transform.forward * 0.28f, Mathf.Clamp(PIPScript.gartetiaPlayerAttackScript.WeaponHolder2Left.transform.localRotation.x * 1.4f, 0, 1));
        }
    }
    //-----------------------------------
    void PlayerMove ()
    {
        // Taken once per call, so all four axis tests below see the same velocity even after
        // pushes made earlier in this call.
        relVelocity = PIPScript.trans.InverseTransformDirection(PIPScript.rb.velocity);

        // Tilt factor from the body's up axis: upright gives 1, tilted 60 degrees gives 0.5, on
        // its side or upside down gives 0, which zeroes both cap and push.
        float _gradientModifier = Mathf.Clamp(transform.up.y, 0, 1);

        //-----------------------------------
        if (isRuning == true && is_grounded == true && isForward == true && isBackwards == false)
        {
            // Example: running upright with multiplier 1 and scale 1 gives a cap of 5.8 and a push
            // of 650*dt, about 10.8 at 60 fps; scale raises the cap but not the push.
            current_max_speed = RunMaxSpeed * moveSpeedMultiplyer * PIPScript.scale * _gradientModifier;
            current_force = RunForce * moveSpeedMultiplyer * 1 * _gradientModifier * Time.deltaTime;
        }
        else
        {
            current_max_speed = WalkMaxSpeed * moveSpeedMultiplyer * PIPScript.scale * _gradientModifier;
            current_force = WalkForce * moveSpeedMultiplyer * 1 * _gradientModifier * Time.deltaTime;
        }

        //-----------------------------------
        if (is_grounded == true)
        {
            // Each axis is pushed only while its local speed is below the cap; the push itself is
            // not reduced to fit the cap.
            if (relVelocity.z < current_max_speed && is_grounded == true)
            {
                if (isForward == true)
                {
                    // Forward combined with a strafe uses 70% force and a 70% cap on this axis,
                    // e.g. a running cap of 5.8 becomes 4.06.
                    if ( isStrafeLeft == true || isStrafeRight == true)
                    {
                        if (relVelocity.z < current_max_speed * 0.7f)
                        {
                            PIPScript.rb.AddRelativeForce(Vector3.forward * current_force * 0.7f, ForceMode.VelocityChange);
                        }
                    }
                    else
                    {
                        PIPScript.rb.AddRelativeForce(Vector3.forward * current_force, ForceMode.VelocityChange);
                    }
                }
            }

            if (relVelocity.z > -current_max_speed && is_grounded == true)
            {
                if (isBackwards == true)
                {
                    // Backwards with a strafe reduces this backward push, but the strafe pushes
                    // below are reduced only with isForward, so backward diagonals strafe at full
                    // force.
                    if (isStrafeLeft == true || isStrafeRight == true)
                    {
                        if (relVelocity.z > -current_max_speed * 0.7f)
                        {
                            PIPScript.rb.AddRelativeForce(-Vector3.forward * current_force * 0.7f, ForceMode.VelocityChange);
                        }
                    }
                    else
                    {
                        PIPScript.rb.AddRelativeForce(-Vector3.forward * current_force, ForceMode.VelocityChange);
                    }
                }
            }

            if (relVelocity.x > -current_max_speed && is_grounded == true)
            {
                // The sideways 70% reduction applies only together with forward.
                if (isStrafeLeft == true )
                {
                    if (isForward == true)
                    {
                        if (relVelocity.x > -current_max_speed * 0.7f)
                        {
                            PIPScript.rb.AddRelativeForce(Vector3.left * current_force * 0.7f, ForceMode.VelocityChange);
                        }
                    }
                    else
                    {
                        PIPScript.rb.AddRelativeForce(Vector3.left * current_force, ForceMode.VelocityChange);
                    }
                }
            }

            if (relVelocity.x < current_max_speed && is_grounded == true)
            {
                if (isStrafeRight == true)
                {
                    if (isForward == true)
                    {
                        if (relVelocity.x < current_max_speed * 0.7f)
                        {
                            PIPScript.rb.AddRelativeForce(-Vector3.left * current_force * 0.7f, ForceMode.VelocityChange);
                        }
                    }
                    else
                    {
                        PIPScript.rb.AddRelativeForce(-Vector3.left * current_force, ForceMode.VelocityChange);
                    }
                }
            }
        }
        else if (is_grounded == false)
        {
            // Airborne steering uses InAirControl instead of current_force, but stays limited by
            // the walk cap, since the run cap needs is_grounded.
            if (isForward == true && relVelocity.z < current_max_speed)
            {
                PIPScript.rb.AddRelativeForce(Vector3.forward * InAirControl * Mathf.Clamp(transform.up.y, 0, 1) * Time.deltaTime, ForceMode.VelocityChange);
            }
            if (isBackwards == true && relVelocity.z > -current_max_speed)
            {
                PIPScript.rb.AddRelativeForce(-Vector3.forward * InAirControl * Mathf.Clamp(transform.up.y, 0, 1) * Time.deltaTime, ForceMode.VelocityChange);
            }
            if (isStrafeLeft == true && relVelocity.x > -current_max_speed)
            {
                PIPScript.rb.AddRelativeForce(Vector3.left * InAirControl * Mathf.Clamp(transform.up.y, 0, 1) * Time.deltaTime, ForceMode.VelocityChange);
            }
            if (isStrafeRight == true && relVelocity.x < current_max_speed)
            {
                PIPScript.rb.AddRelativeForce(-Vector3.left * InAirControl * Mathf.Clamp(transform.up.y, 0, 1) * Time.deltaTime, ForceMode.VelocityChange);
            }
        }
    }
    //-----------------------------------
    public void PlayerJump()
    {
        // A grounded jump clears canJump, so the ledge-jump block below cannot also run in the
        // same call.
        if (is_grounded == true && canJump == true)
        { 
            // Jumping while down after the 1 s delay still applies the impulse, and also flags
            // StandUpPlayer to right the body automatically.
            if (isDiving == true && isReadyToStandupSnap == true)
            {
                //jump up off the ground, with stand up force.
                isTryingToStandUp = true;
            }
            
            //-----------------------------------
            RaycastHit _hit;
            // A short 0.33 downward probe looks for ground; on a hit, half the impulse follows the
            // normal with its horizontal parts halved and half goes along the body's up axis. On
            // flat ground, upright, multiplier 1, both halves are 125 straight up, 250 in total,
            // the same as the no-hit case.
            if (PreLoadedObjects.instance != null && Physics.Raycast(playerMovementCol0CapUpperBody.bounds.min - new Vector3(0, playerMovementCol0CapUpperBody.bounds.min.y, 0), -Vector3.up, out _hit, 0.33f, PreLoadedObjects.instance.groundedMask, QueryTriggerInteraction.Ignore))
            {
                PIPScript.rb.AddForce(new Vector3(_hit.normal.x * 0.5f, _hit.normal.magnitude, _hit.normal.z * 0.5f) * currentJumpForce/2 * moveSpeedMultiplyer * Mathf.Clamp(transform.up.y, 0, 1), ForceMode.Impulse);
                PIPScript.rb.AddForce(transform.up * currentJumpForce/2 * moveSpeedMultiplyer * Mathf.Clamp(transform.up.y, 0, 1), ForceMode.Impulse);
            }
            else
            {
                PIPScript.rb.AddForce(transform.up * currentJumpForce * moveSpeedMultiplyer * Mathf.Clamp(transform.up.y, 0, 1), ForceMode.Impulse);
            }
            canJump = false;
            // PlayerJumpDelay restores canJump after 0.2 s.
            Invoke("PlayerJumpDelay", 0.2f);
        }
        //ledge-jumping: jump off the side of a cliff
        if (is_grounded == false && canJump == true)
        {
            // Ledge jump is refused when vertical speed exceeds 7, or when tilted more than about
            // 26 degrees (up.y below 0.9).
            if (Mathf.Abs(PIPScript.rb.velocity.y) > 7)
            {
                return;
            }
            if (1 - transform.up.y > 0.1f) //so he doesn't jump when at an extreme angle
            {
                return;
            }

            // Velocity is set outright, not added: 5.5 along the body's up plus 3 along the wall's
            // normal, times the multiplier.
            float _jumpForceUp = 5.5f;
            float _jumpForceAway = 3;
            float _rayLength = 0.4f;

            RaycastHit hit;
            // Four 0.4-long rays (forward, back, left, right) look for a nearby wall; each hit
            // overwrites the velocity, so when several hit, the last in this order, the right-hand
            // ray, decides.
            if (Physics.Raycast(groundedRayPointTrans.position, transform.forward, out hit, _rayLength, PreLoadedObjects.instance.groundedMask, QueryTriggerInteraction.Ignore))
            {
                PIPScript.rb.velocity = (transform.up * _jumpForceUp + hit.normal *  _jumpForceAway) * moveSpeedMultiplyer;
                canJump = false;
                Invoke("PlayerJumpDelay", 0.2f);
            }

            RaycastHit hit1;
            if (Physics.Raycast(groundedRayPointTrans.position, -transform.forward, out hit1, _rayLength, PreLoadedObjects.instance.groundedMask, QueryTriggerInteraction.Ignore))
            {
                PIPScript.rb.velocity = (transform.up * _jumpForceUp + hit1.normal * _jumpForceAway) * moveSpeedMultiplyer;
                canJump = false;
                Invoke("PlayerJumpDelay", 0.2f);
            }

            RaycastHit hit2;
            if (Physics.Raycast(groundedRayPointTrans.position, -transform.right, out hit2, _rayLength, PreLoadedObjects.instance.groundedMask, QueryTriggerInteraction.Ignore))
            {
                PIPScript.rb.velocity = (transform.up * _jumpForceUp + hit2.normal * _jumpForceAway) * moveSpeedMultiplyer;
                canJump = false;
                Invoke("PlayerJumpDelay", 0.2f);
            }

            RaycastHit hit3;
            if (Physics.Raycast(groundedRayPointTrans.position, transform.right, out hit3, _rayLength, PreLoadedObjects.instance.groundedMask, QueryTriggerInteraction.Ignore))
            {
                PIPScript.rb.velocity = (transform.up * _jumpForceUp + hit3.normal * _jumpForceAway) * moveSpeedMultiplyer;
                canJump = false;
                Invoke("PlayerJumpDelay", 0.2f);
            }
        }
    }

    //-----------------------------------
    void PlayerJumpDelay()
    {
        canJump = true;
    }

    //-----------------------------------
    void PlayerGrounded()
    {
        // Grounded when a capsule of radius 0.2, running from the movement capsule's bounds centre
        // to 0.1 below its bottom, touches the grounded mask; triggers are ignored and the radius
        // does not follow scale.
        is_grounded = Physics.CheckCapsule(playerMovementCol1Cap.bounds.center, new Vector3(playerMovementCol1Cap.bounds.center.x,
            playerMovementCol1Cap.bounds.min.y - 0.1f, playerMovementCol1Cap.bounds.center.z), 0.2f, PreLoadedObjects.instance.groundedMask, QueryTriggerInteraction.Ignore);
    }
    //-----------------------------------
    public void Dive(string _diveDirection)
    {
        // At most one branch matches the direction string and any other string does nothing.
        // Impulses are in the body's local axes, e.g. Forward is 260 up and 200 forward with a
        // pitching torque of 10, all times multiplier and scale.
        if (is_grounded == true && canJump == true && isDiving == false)
        {
            if (_diveDirection == "Forward")
            {
                SetDiveProperties();
                PIPScript.rb.AddRelativeForce(new Vector3(0, 260, 200) * moveSpeedMultiplyer * PIPScript.scale, ForceMode.Impulse);
                PIPScript.rb.AddRelativeTorque(new Vector3(10, 0, 0) * moveSpeedMultiplyer * PIPScript.scale, ForceMode.Impulse);
            }
            if (_diveDirection == "Backwards")
            {
                SetDiveProperties();
                PIPScript.rb.AddRelativeForce(new Vector3(0, 260, -200) * moveSpeedMultiplyer * PIPScript.scale, ForceMode.Impulse);
                PIPScript.rb.AddRelativeTorque(new Vector3(-10, 0, 0) * moveSpeedMultiplyer * PIPScript.scale, ForceMode.Impulse);
            }
            if (_diveDirection == "Left")
            {
                SetDiveProperties();
                PIPScript.rb.AddRelativeForce(new Vector3(-200, 260, 0) * moveSpeedMultiplyer * PIPScript.scale, ForceMode.Impulse);
                PIPScript.rb.AddRelativeTorque(new Vector3(0, 0, 10) * moveSpeedMultiplyer * PIPScript.scale, ForceMode.Impulse);
            }
            if (_diveDirection == "Right")
            {
                SetDiveProperties();
                PIPScript.rb.AddRelativeForce(new Vector3(200, 260, 0) * moveSpeedMultiplyer * PIPScript.scale, ForceMode.Impulse);
                PIPScript.rb.AddRelativeTorque(new Vector3(0, 0, -10) * moveSpeedMultiplyer * PIPScript.scale, ForceMode.Impulse);
            }
        }


        //ledge-diving: jump off the side of a cliff
        if (is_grounded == false && canJump == true && isDiving == false)
        {
            // Ledge dive uses the same vertical-speed and tilt limits as the ledge jump.
            if (Mathf.Abs(PIPScript.rb.velocity.y) > 7)
            {
                return;
            }
            if (1 - transform.up.y > 0.1f) //so he doesn't jump when at an extreme angle
            {
                return;
            }
            // The wall must lie opposite the dive direction: Backwards needs a wall in front,
            // Forward one behind, Right one on the left, so the dive pushes away from it. These
            // rays omit the trigger option and so follow the physics default for triggers.
            float _rayLength = 0.5f;

            RaycastHit hit;
            if (_diveDirection == "Backwards" && Physics.Raycast(groundedRayPointTrans.position, transform.forward, out hit, _rayLength, PreLoadedObjects.instance.groundedMask))
            {
                SetDiveProperties();
                PIPScript.rb.AddRelativeForce(new Vector3(0, 260, -200) * moveSpeedMultiplyer * PIPScript.scale, ForceMode.Impulse);
                PIPScript.rb.AddRelativeTorque(new Vector3(-10, 0, 0)   * moveSpeedMultiplyer * PIPScript.scale, ForceMode.Impulse);
            } 

            RaycastHit hit1;
            if (_diveDirection == "Forward" && Physics.Raycast(groundedRayPointTrans.position, -transform.forward, out hit1, _rayLength, PreLoadedObjects.instance.groundedMask))
            {
                SetDiveProperties();
                PIPScript.rb.AddRelativeForce(new Vector3(0, 260, 200)  * moveSpeedMultiplyer * PIPScript.scale, ForceMode.Impulse);
                PIPScript.rb.AddRelativeTorque(new Vector3(10, 0, 0)    * moveSpeedMultiplyer * PIPScript.scale, ForceMode.Impulse);
            }

            RaycastHit hit2;
            if (_diveDirection == "Right" && Physics.Raycast(groundedRayPointTrans.position, -transform.right, out hit2, _rayLength, PreLoadedObjects.instance.groundedMask))
            {
                SetDiveProperties();
                PIPScript.rb.AddRelativeForce(new Vector3(200, 260, 0)  * moveSpeedMultiplyer * PIPScript.scale, ForceMode.Impulse);
                PIPScript.rb.AddRelativeTorque(new Vector3(0, 0, -10)   * moveSpeedMultiplyer * PIPScript.scale, ForceMode.Impulse);
            }

            RaycastHit hit3;
            if (_diveDirection == "Left" && Physics.Raycast(groundedRayPointTrans.position, transform.right, out hit3, _rayLength, PreLoadedObjects.instance.groundedMask))
            {
                SetDiveProperties();
                PIPScript.rb.AddRelativeForce(new Vector3(-200, 260, 0) * moveSpeedMultiplyer * PIPScript.scale, ForceMode.Impulse);
                PIPScript.rb.AddRelativeTorque(new Vector3(0, 0, 10)    * moveSpeedMultiplyer * PIPScript.scale, ForceMode.Impulse);
            }
        }
    }

    private void SetDiveProperties()
    {
        // Puts the body in free-tumble mode: all constraints off, low angular drag until
        // rbAngularDragOnGround sets 4 after 2 s, and stand-up allowed after 1 s.
        is_grounded = false;
        canJump = false; //it's the same thing as grounded for dive.
        Invoke("PlayerJumpDelay", 0.2f);
        PIPScript.rb.angularDrag = 0.05f;
        Invoke("rbAngularDragOnGround", 2);
        Invoke("SetIsReadyToStandupSnapTrue", 1);
        PIPScript.rb.constraints = RigidbodyConstraints.None;
        isDiving = true;
        // Dive material stays on both capsules until ForcePlayerStandUpAndFixRot restores the
        // defaults.
        playerMovementCol1Cap.material = playerPhysicsMatDive;
        playerMovementCol0CapUpperBody.material = playerPhysicsMatDive;

        // Only the local player reports the state; non-local players derive it from tilt in
        // SetIsDivingTrueOrFalseForNonLocalPlayer.
        if (PIPScript.isLocalPlayer == true)
        {
            PIPScript.playerWhoIsControllingMeMasterScript.npMoveScript.CallCmdIsDiving(isDiving);
        }
    }

    /// <summary>
    /// Zeroes pitch and roll on this transform, keeping yaw, when not diving.
    /// </summary>
    private void ResetLocalEulerRotXZ()
    {
        if (isDiving == false)
        {
            transform.localEulerAngles = new Vector3(0, transform.localEulerAngles.y, 0);
        }
        if (PIPScript.trans.localEulerAngles.x > 0.001 || PIPScript.trans.localEulerAngles.z > 0.001)
        {
            if (isDiving == true)
            {
                return;
            }
        }
    }
    private void SetIsReadyToStandupSnapTrue()
    {
        isReadyToStandupSnap = true;
    }
    /// <summary>
    /// Restores normal angular drag 2 s after a dive or knock-over.
    /// </summary>
    private void rbAngularDragOnGround()
    {
        PIPScript.rb.angularDrag = 4;
    }
    //-----------------------------------
    void MakePlayerFallIfSliding()
    {
        // A grounded, non-diving local player moving faster than 11.5 times scale, e.g. above 11.5
        // at scale 1, is knocked over with no extra force.
        if (PIPScript.isLocalPlayer == true){
            if (isDiving == false && is_grounded == true)
            {
                if (PIPScript.rb.velocity.magnitude > 11.5f * PIPScript.scale)
                {
                    KnockOverPlayerAndAddforce(Vector3.zero, Vector3.zero);
                }
            }
        }
    }
    //-----------------------------------
    void OnCollisionEnter (Collision _col)
    {
        // Only the local player's collisions are processed here; kicks, damage and sounds are
        // passed on through the controlling master's scripts.
        if (PIPScript.isLocalPlayer == true)
        {
            //101 Do player kicking
            if (_col.collider.CompareTag("PlayerHitboxes"))
            {
                GartetiaPlayerHitbox _hitbox = _col.collider.GetComponent<GartetiaPlayerHitbox>();
                // Expects every collider tagged PlayerHitboxes to carry a GartetiaPlayerHitbox; a
                // head kick also needs the target's canKickHeadAgain.
                if (_hitbox.isHead == true && _hitbox.pipScript.gartetiaPlayerHealthScript.canKickHeadAgain == true)
                {
                    // The kick direction is horizontal, from this player's x/z to the head, scaled
                    // by this player's speed times 1.5.
                    Vector3 _dif = Vector3.zero;
                    //get hit from directly above, it will break axis
                    Vector3 _dir = (_col.transform.position - new Vector3(transform.position.x, _col.transform.position.y, transform.position.z)).normalized * PIPScript.rb.velocity.magnitude * 1.5f;
                    _dif += _dir;

                    // Whole-number components scaled by 1.3 go to the remote call; e.g. speed 4
                    // along +x gives _dif (6,0,0) and rounded (8,0,0). Kicking one's own head uses
                    // the unrounded, unscaled _dif.
                    int _difRoundedX = Mathf.RoundToInt(_dif.x * 1.3f);
                    int _difRoundedY = Mathf.RoundToInt(_dif.y * 1.3f);
                    int _difRoundedZ = Mathf.RoundToInt(_dif.z * 1.3f);

                    if (_hitbox.pipScript.playerArrayID == PIPScript.playerArrayID)
                    {
                        PIPScript.gartetiaPlayerHealthScript.KickHead(_dif);
                    }
                    else
                    {
                        PIPScript.playerWhoIsControllingMeMasterScript.npHealthScript.CallCmdKickHead(_hitbox.pipScript.playerArrayID, _difRoundedX, _difRoundedY, _difRoundedZ);
                    }
                }
            }
            //102 Kick Ball
            if (_col.collider.CompareTag("Ball"))
            {
                if (isDelayingBallKick == false)
                {
                    // Kick strength is 0.7 times this player's speed, along the line from player
                    // to ball.
                    Vector3 _dif = (_col.transform.position - transform.position).normalized * PIPScript.rb.velocity.magnitude * 0.7f;

                    PIPScript.playerWhoIsControllingMeMasterScript.npToPIL.CallCmdKickBall(_dif);

                    StartCoroutine(DelayKickBall());
                }
            }


            // While a round is ending, kicks still register but knock-overs, fall damage and
            // impact sounds are skipped.
            if (PlugInLevel.instance != null)
            {
                if (PlugInLevel.instance.isRoundEnding == true)
                {
                    return;
                }
            }

            // Thresholds scale with size: at scale 1, a knock-over needs an impulse above 2500, or
            // relative speed above 75 with impulse above 150; at scale 0.2 these become 500, 15
            // and 30.
            float _hardImpact = 500 * (PIPScript.scale * 5);
            float _softImpact = 30 * (PIPScript.scale * 5);
            float _softMag = 15 * (PIPScript.scale * 5);

            //Knock over player
            if (isDiving == false && is_grounded == true)
            {
                if (_col.impulse.magnitude > _hardImpact)
                {
                    KnockOverPlayerAndAddforce(Vector3.zero, Vector3.zero);
                    // Returning skips fall damage and the impact sound for this collision.
                    return;
                }
            }
            if (isDiving == false && is_grounded == true)
            {
                if (_col.relativeVelocity.magnitude > _softMag)
                {
                    if (_col.impulse.magnitude > _softImpact)
                    {
                        KnockOverPlayerAndAddforce(Vector3.zero, Vector3.zero);
                        return;
                    }
                }
            }

            // Fall damage uses relative speed times impulse. At scale up to 1.1, damage happens
            // when the product over 177 exceeds 26, e.g. speed 20 and impulse 300 give 6000/177 =
            // 33.9, so damage is round(6000/180) = 33. At scale 2 the threshold becomes 22*40 =
            // 880 and the divisor 177*8 = 1416, while the test still divides by 177.
            float fallDamageThreshHold = 26;
            float fallDamageMultiplyer = 180;
            if (PIPScript.scale > 1.1f)
            {
                fallDamageThreshHold = 22 * Mathf.Clamp((PIPScript.scale * 20), 1, 99999);
                fallDamageMultiplyer = 177 * Mathf.Clamp((PIPScript.scale * 4), 1, 99999); ;
            }

            //fall damage:
            if (_col.relativeVelocity.magnitude * _col.impulse.magnitude / 177 > fallDamageThreshHold && PIPScript.gartetiaPlayerHealthScript.isDead == false)
            {
                int _fallDamage = Mathf.RoundToInt(_col.relativeVelocity.magnitude * _col.impulse.magnitude / fallDamageMultiplyer);
                PIPScript.playerWhoIsControllingMeMasterScript.npHealthScript.CallCmdFallDamage(_fallDamage);
            }

            //impact sound:
            if (isDelayingImpactSound == false)
            {
                // Sound plays when the product exceeds 885 (5*177); e.g. 1500 gives volume 0.5 and
                // pitch 0.7, 6000 gives volume 1 and pitch 1.5. A 0.2 s cooldown follows via
                // isDelayingImpactSoundFalse.
                if (_col.relativeVelocity.magnitude * _col.impulse.magnitude / 177 > 5)
                {
                    float _mag = _col.relativeVelocity.magnitude * _col.impulse.magnitude;
                    float _vol = Mathf.Clamp((_mag / 3000f), 0.2f, 1);
                    float _pitch = Mathf.Clamp((_mag / 3000f), 0.7f, 1.5f);

                    PIPScript.gartetiaPlayerAudioScript.AudioSourceImpact(PreLoadedObjects.instance.audioClips_playerImpact, true, _vol, _pitch, 15, false);

                    // Also passes volume and pitch to NetPlayerMaster's CallCmdPlayerImpactSound
                    // when that instance exists.
                    if (NetPlayerMaster.instance != null) { NetPlayerMaster.instance.npMoveScript.CallCmdPlayerImpactSound(_vol, _pitch); }
                    isDelayingImpactSound = true;
                    Invoke("isDelayingImpactSoundFalse", 0.2f);
                }
            }
        }
    }

    IEnumerator DelayKickBall()
    {
        isDelayingBallKick = true;
        yield return new WaitForSeconds(0.2f);
        isDelayingBallKick = false;
    }

    void isDelayingImpactSoundFalse()
    {
        isDelayingImpactSound = false;
    }

    /// <summary>
    /// Puts the player in the same tumbling isDiving state as a dive, but with the default material
    /// instead of the dive one and with any stack and ledge released first. A zero _pos applies
    /// _force at the centre of mass; otherwise _pos is an offset from transform.position where the
    /// impulse acts, which also adds spin.
    /// </summary>
    public void KnockOverPlayerAndAddforce(Vector3 _force, Vector3 _pos)
    {
        if (PIPScript.isLocalPlayer == true)
        {
            CanvasToolTip.instance.Use("Your player has been knocked over! Press Jump to get back up.", 2, 5);
        }
        if (PIPScript.isLocalPlayer == true)
        {
            // The local player reports unstacking only for someone on top; both stack sides are
            // then cleared locally either way.
            if (stackPIPTop != null)
            {
                PIPScript.playerWhoIsControllingMeMasterScript.npMoveScript.CallCmdUnStackPlayer(PIPScript.playerArrayID, stackPIPTop.playerArrayID);
            }
        }
        Stack_SubtractTopPlayer();
        Stack_SubtractBottomPlayer();

        // One ninetieth of the force is added to the health script's velBeforeImpact.
        PIPScript.gartetiaPlayerHealthScript.velBeforeImpact += _force / 90;

        if (isGrabbingLedge == true)
        {
            LetGoOfLedge("Drop");
        }
        PIPScript.rb.angularDrag = 0.05f;
        Invoke("rbAngularDragOnGround", 2);

        Invoke("SetIsReadyToStandupSnapTrue", 1);
        
        PIPScript.rb.constraints = RigidbodyConstraints.None;
        isDiving = true;
        playerMovementCol1Cap.material = playerPhysicsMatDefault;
        playerMovementCol0CapUpperBody.material = playerPhysicsMatDefault;

        if (_pos == Vector3.zero)
        {
            PIPScript.rb.AddForce(_force, ForceMode.Impulse);
        }
        else
        {
            Vector3 _newPos = transform.position + _pos;
            PIPScript.rb.AddForceAtPosition(_force, _newPos, ForceMode.Impulse);
        }
        if (PIPScript.isLocalPlayer == true)
        {
            PIPScript.playerWhoIsControllingMeMasterScript.npMoveScript.CallCmdIsDiving(isDiving);
        }
    }
    /// <summary>
    /// Ledge search while airborne with canJump set and the Forward button held; reads Input
    /// directly rather than isForward, and is skipped when vertical speed exceeds 11.7.
    /// </summary>
    void WallGrab()
    {
        if (Mathf.Abs(PIPScript.rb.velocity.y) > 11.7f)
        {
            return;
        }
        if (isGrabbingLedge == false)
        {
            if (is_grounded == false && canJump == true)
            {
                if (Input.GetButton("Forward") == true)
                {
                    float _rayLength = 0.4f * PIPScript.scale;

                    RaycastHit _hit;
                    RaycastHit _hitHigher;
                    // First ray finds a wall within 0.4*scale; if a second ray 0.2 higher also
                    // hits, the wall continues upward and there is no ledge to grab.
                    if (Physics.Raycast(wallGrabRayPointTrans.position, wallGrabRayPointTrans.forward, out _hit, _rayLength, PreLoadedObjects.instance.groundedMask, QueryTriggerInteraction.Ignore))
                    {
                        if (Physics.Raycast(wallGrabRayPointTrans.position + wallGrabRayPointTrans.up * 0.2f , wallGrabRayPointTrans.forward, out _hitHigher, _rayLength, PreLoadedObjects.instance.groundedMask, QueryTriggerInteraction.Ignore))
                        {
                            return;
                        }

                        RaycastHit _hitDown;
                        // Probes down 0.3 from a point 0.05 inside the wall and 0.2 above the hit,
                        // to find the ledge top.
                        if (Physics.Raycast(_hit.point + -_hit.normal * 0.05f + new Vector3(0, 0.2f, 0), -wallGrabRayPointTrans.up, out _hitDown, 0.3f, PreLoadedObjects.instance.groundedMask, QueryTriggerInteraction.Ignore))
                        {
                            // Hands go 0.15 out from the wall along its normal, 0.03 above the top
                            // surface, and 0.3*scale to each side of the body.
                            Vector3 _pos = _hitDown.point + _hit.normal * 0.15f + _hitDown.normal * 0.03f + -transform.right * 0.3f * PIPScript.scale;
                            Vector3 _pos2 = _hitDown.point + _hit.normal * 0.15f + _hitDown.normal * 0.03f + transform.right * 0.3f * PIPScript.scale;
                            Vector3 _eularRot = new Vector3(_hitDown.normal.x, transform.localEulerAngles.y, _hitDown.normal.z);
                            GrabLedge(_pos, _pos2, _eularRot);
                        }
                    }
                }
            }
        }
    }
    //-----------------------------------
    public void GrabLedge(Vector3 leftHandPos, Vector3 rightHandPos, Vector3 handsEularNonLocal)
    {
        // Only the local player forwards the grab through CallCmdGrabLedge.
        if (PIPScript.isLocalPlayer == true)
        {
            PIPScript.playerWhoIsControllingMeMasterScript.npMoveScript.CallCmdGrabLedge(leftHandPos, rightHandPos, handsEularNonLocal);
        }
        isGrabbingLedge = true;
        // The kinematic body hangs in place; the hand transforms are unparented so they stay at
        // the ledge whatever the body does.
        PIPScript.rb.isKinematic = true;
        grabLedgeLHandTrans.parent = null;
        grabLedgeRHandTrans.parent = null;

        //move hands transform to ledge position
        grabLedgeLHandTrans.position = leftHandPos;
        grabLedgeLHandTrans.rotation = Quaternion.Euler(handsEularNonLocal);
        grabLedgeRHandTrans.position = rightHandPos;
        grabLedgeRHandTrans.rotation = Quaternion.Euler(handsEularNonLocal);

        //move hands in ik
        if (PIPScript.gartetiaPlayerAnimScript.ikTargetLeftHand != grabLedgeLHandTrans)
        {
            PIPScript.gartetiaPlayerAnimScript.ikTargetLeftHand = grabLedgeLHandTrans;
        }
        if (PIPScript.gartetiaPlayerAnimScript.ikTargetRightHand != grabLedgeRHandTrans)
        {
            PIPScript.gartetiaPlayerAnimScript.ikTargetRightHand = grabLedgeRHandTrans;
        }

        // canJump is withheld 0.2 s.
        canJump = false;
        Invoke("PlayerJumpDelay", 0.2f);
    }

    /// <summary>
    /// Only "Jump" adds velocity; any other string, such as the "Drop" used by knock-over, just
    /// releases.
    /// </summary>
    public void LetGoOfLedge(string _DropOrJump)
    {
        if (PIPScript.isLocalPlayer == true)
        {
            PIPScript.playerWhoIsControllingMeMasterScript.npMoveScript.CallCmdLetGoOfLedge();
        }
        isGrabbingLedge = false;
        canJump = false;
        Invoke("PlayerJumpDelay", 0.2f);
        PIPScript.rb.isKinematic = false;

        //return hands to normal IK
        PIPScript.gartetiaPlayerAnimScript.ResetHandIK();
        
        //wall jump with momentum:
        if (_DropOrJump == "Jump")
        {
            // Velocity is replaced by 4 + scale along the body's up, e.g. 5 at scale 1, discarding
            // earlier motion.
            Vector3 _jumpForce = transform.up * (4 + PIPScript.scale);
            PIPScript.rb.velocity = _jumpForce;
        }
    }

    //-----------------------------------
    void StandUpPlayer()
    {
        // While diving in the air, input adds pitch or roll spin at 400 times multiplier per
        // second.
        if (isDiving == true && is_grounded == false)
        {
            float _standUpForce = (400 * moveSpeedMultiplyer) * Time.deltaTime;
            if (isForward == true)
            {
                PIPScript.rb.AddRelativeTorque(new Vector3(_standUpForce, 0,  0), ForceMode.VelocityChange);
            }
            if (isBackwards == true)
            {
                PIPScript.rb.AddRelativeTorque(new Vector3(-_standUpForce, 0, 0), ForceMode.VelocityChange);
            }
            if (isStrafeLeft == true)
            {
                PIPScript.rb.AddRelativeTorque(new Vector3(0, 0, _standUpForce), ForceMode.VelocityChange);
            }
            if (isStrafeRight == true)
            {
                PIPScript.rb.AddRelativeTorque(new Vector3(0, 0, -_standUpForce), ForceMode.VelocityChange);
            }
        }

        //-----------------------------------
        //Make the hands drop down when diving, to try to catch yourself. So you can feel standing up.
        if (isDiving == true)
        {
            // Same hand-catch raycasts as RaycastHandsForDiving: each empty hand (item 0) is put
            // on ground found within 0.6*scale below it.
            if (PIPScript.gartetiaPlayerInventoryScript.selectedItem2Left == 0)
            {
                RaycastHit hit;
                if (Physics.Raycast(lHandIK_CatchFallingRayTrans.position, -Vector3.up, out hit, 0.6f * PIPScript.scale, PreLoadedObjects.instance.groundedMask))
                {
                    lHandIK_CatchFallingTargetTrans.position = hit.point;
                    lHandIK_CatchFallingTargetTrans.rotation = Quaternion.Euler(new Vector3(0, transform.localEulerAngles.y, 0));
                    if (PIPScript.gartetiaPlayerAnimScript.ikTargetLeftHand != lHandIK_CatchFallingTargetTrans)
                    {
                        PIPScript.gartetiaPlayerAnimScript.ikTargetLeftHand = lHandIK_CatchFallingTargetTrans;
                    }
                }
            }
            if (PIPScript.gartetiaPlayerInventoryScript.selectedItem == 0)
            {
                RaycastHit hit;
                if (Physics.Raycast(rHandIK_CatchFallingRayTrans.position, -Vector3.up, out hit, 0.6f * PIPScript.scale, PreLoadedObjects.instance.groundedMask))
                {
                    rHandIK_CatchFallingTargetTrans.position = hit.point;
                    rHandIK_CatchFallingTargetTrans.rotation = Quaternion.Euler(new Vector3(0, transform.localEulerAngles.y, 0));

                    if (PIPScript.gartetiaPlayerAnimScript.ikTargetRightHand != rHandIK_CatchFallingTargetTrans)
                    {
                        PIPScript.gartetiaPlayerAnimScript.ikTargetRightHand = rHandIK_CatchFallingTargetTrans;
                    }
                }
            }
        }

        //stand-up function:
        if (isDiving == true && isReadyToStandupSnap == true && is_grounded == true)
        {
            // Example at scale 1: lying flat (up.y 0) gives factor 1, so 4500*dt, about 75 at 60
            // fps; near upright the factor clamps to 0.5.
            float _standUpForce = (standUpForce / PIPScript.scale * Mathf.Clamp(1 - transform.up.y, 0.5f, 1)) * Time.deltaTime;

            // Input steers righting while not trying to stand and not upside down (up.y above
            // -0.2); a jump press or being further over switches to automatic righting from the
            // Euler angles.
            if (isTryingToStandUp == false && transform.up.y > -0.2f)
            {
                if (isForward == true)
                {
                    PIPScript.rb.AddRelativeTorque(new Vector3(_standUpForce, 0, 0), ForceMode.VelocityChange);
                }
                if (isBackwards == true)
                {
                    PIPScript.rb.AddRelativeTorque(new Vector3(-_standUpForce, 0, 0), ForceMode.VelocityChange);
                }
                if (isStrafeLeft == true)
                {
                    PIPScript.rb.AddRelativeTorque(new Vector3(0, 0, _standUpForce), ForceMode.VelocityChange);
                }
                if (isStrafeRight == true)
                {
                    PIPScript.rb.AddRelativeTorque(new Vector3(0, 0, -_standUpForce), ForceMode.VelocityChange);
                }
            }
            else
            {
                // Euler x between 0 and 90 is tipped one way and between 270 and 360 the other;
                // each torque sign pushes back toward zero, and z is handled the same way.
                if (transform.localEulerAngles.x > 0)
                {
                    if (transform.localEulerAngles.x < 90)
                    {
                        PIPScript.rb.AddRelativeTorque(new Vector3(-_standUpForce, 0, 0), ForceMode.VelocityChange);
                    }
                }
                if (transform.localEulerAngles.x < 360)
                {
                    if (transform.localEulerAngles.x > 270)
                    {
                        PIPScript.rb.AddRelativeTorque(new Vector3(_standUpForce, 0, 0), ForceMode.VelocityChange);
                    }
                }
                if (transform.localEulerAngles.z > 0)
                {
                    if (transform.localEulerAngles.z < 90)
                    {
                        PIPScript.rb.AddRelativeTorque(new Vector3(0, 0, -_standUpForce), ForceMode.VelocityChange);
                    }
                }
                if (transform.localEulerAngles.z < 360)
                {
                    if (transform.localEulerAngles.z > 270)
                    {
                        PIPScript.rb.AddRelativeTorque(new Vector3(0, 0, _standUpForce), ForceMode.VelocityChange);
                    }
                }
            }


            // Snaps upright once within about 8 degrees (up.y above 0.99).
            if (1 - transform.up.y < 0.01f)
            {
                ForcePlayerStandUpAndFixRot();
            }
        }
    }

    /// <summary>
    /// Ends the dive state: stops spin, freezes rotation with very high drag, zeroes pitch and roll
    /// on both transforms keeping yaw, restores the default materials, and puts RotateX_Trans back
    /// under the player transform, aligned to it.
    /// </summary>
    public void ForcePlayerStandUpAndFixRot()
    {
        is_grounded = false; //the groundedCheck at the end of this function (on this frame) isn't set because of the delay at the bottom. So this will get the player up to speed quicker.
        PIPScript.gartetiaPlayerAnimScript.ResetHandIK();
        PIPScript.rb.angularVelocity = Vector3.zero;

        // Angular drag stays at 10000 until the next dive or knock-over lowers it.
        PIPScript.rb.angularDrag = 10000;
        PIPScript.rb.constraints = RigidbodyConstraints.FreezeRotation;
        transform.localEulerAngles = new Vector3(0, RotateX_Trans.localEulerAngles.y, 0);
        PIPScript.trans.localEulerAngles = new Vector3(0, PIPScript.trans.localEulerAngles.y, 0);

        playerMovementCol0CapUpperBody.material = playerPhysicsMatDefaultUpperBody;
        playerMovementCol1Cap.material = playerPhysicsMatDefault;

        RotateX_Trans.parent = PIPScript.trans;
        RotateX_Trans.position = PIPScript.trans.position;
        RotateX_Trans.rotation = PIPScript.trans.rotation;

        isDiving = false;
        isReadyToStandupSnap = false;
        isTryingToStandUp = false;
    }
    //===============================================
    void SetIsDivingTrueOrFalseForNonLocalPlayer()
    {
        // Non-local players infer isDiving from tilt once per second: more than about 18 degrees
        // (up.y below 0.95) counts as diving, and coming back upright resets the hand IK.
        if (PIPScript.isLocalPlayer == true)
        {
            return;
        }
        //===========================================
        if (1 - transform.up.y > 0.05f)
        {
            if (isDiving == false)
            {
                isDiving = true;
            }
        }
        else
        {
            if (isDiving == true)
            {
                isDiving = false;
                PIPScript.gartetiaPlayerAnimScript.ResetHandIK();
            }
        }
    }

    void RaycastHandsForDiving()
    {
        // Called for menu characters, bots and non-local players too; a hand holding an item is
        // left alone, and a hand finding no ground within 0.6*scale keeps its previous target.
        if (isDiving == true) 
        {
            if (PIPScript.gartetiaPlayerInventoryScript.selectedItem2Left == 0)
            {
                RaycastHit hit;
                if (Physics.Raycast(lHandIK_CatchFallingRayTrans.position, -Vector3.up, out hit, 0.6f * PIPScript.scale, PreLoadedObjects.instance.groundedMask))
                {
                    lHandIK_CatchFallingTargetTrans.position = hit.point;
                    lHandIK_CatchFallingTargetTrans.rotation = Quaternion.Euler(new Vector3(0, transform.localEulerAngles.y, 0));
                    if (PIPScript.gartetiaPlayerAnimScript.ikTargetLeftHand != lHandIK_CatchFallingTargetTrans)
                    {
                        PIPScript.gartetiaPlayerAnimScript.ikTargetLeftHand = lHandIK_CatchFallingTargetTrans;
                    }
                }
            }
            if (PIPScript.gartetiaPlayerInventoryScript.selectedItem == 0)
            {
                RaycastHit hit;
                if (Physics.Raycast(rHandIK_CatchFallingRayTrans.position, -Vector3.up, out hit, 0.6f * PIPScript.scale, PreLoadedObjects.instance.groundedMask))
                {
                    rHandIK_CatchFallingTargetTrans.position = hit.point;
                    rHandIK_CatchFallingTargetTrans.rotation = Quaternion.Euler(new Vector3(0, transform.localEulerAngles.y, 0));
                    if (PIPScript.gartetiaPlayerAnimScript.ikTargetRightHand != rHandIK_CatchFallingTargetTrans)
                    {
                        PIPScript.gartetiaPlayerAnimScript.ikTargetRightHand = rHandIK_CatchFallingTargetTrans;
                    }
                }
            }
        }
    }


    void ShouldUseTransformTranslate()
    {
        // Applies the previous frame's decision first; above scale 2.5 it returns here, before any
        // re-evaluation.
        if (isMovingByTransformTranslate == true)
        {
            if (PIPScript.scale > 2.5f)
            {
                return;
            }
            // Moves in world space along the probe's forward at 3*scale per second, e.g. 3 at
            // scale 1, on top of the physics pushes.
            PIPScript.trans.Translate(shouldUseTransformTranslateRayCastTrans.forward * TransTranslateMoveSpeed * PIPScript.scale * Time.deltaTime, Space.World);
        }

        // Stepping is only for a grounded, non-diving, non-hanging player; otherwise it stops at
        // once.
        if (isDiving == true || is_grounded == false || isGrabbingLedge == true)
        {
            isMovingByTransformTranslate = false;
            TransTranslateMoveSpeed = 0;
            return;
        }

        if (isForward == false && isBackwards == false && isStrafeLeft == false && isStrafeRight == false)
        {
            TransTranslateMoveSpeed = 0;
            isMovingByTransformTranslate = false;
            return;
        }

        //-----------------------------------
        float _moveSpeed = 3;
        // Later lines override earlier ones, so diagonals end at 45, 135, 225 or 315 degrees; e.g.
        // forward plus left sets 0, then 270, then 315. Forward with backwards ends at 180.
        if (isForward == true) { shouldUseTransformTranslateRayCastTrans.localEulerAngles = new Vector3(0, 0, 0); TransTranslateMoveSpeed = _moveSpeed; }
        if (isBackwards == true) { shouldUseTransformTranslateRayCastTrans.localEulerAngles = new Vector3(0, 180, 0); TransTranslateMoveSpeed = _moveSpeed; }
        if (isStrafeLeft == true) { shouldUseTransformTranslateRayCastTrans.localEulerAngles = new Vector3(0, 270, 0); TransTranslateMoveSpeed = _moveSpeed; }
        if (isStrafeRight == true) { shouldUseTransformTranslateRayCastTrans.localEulerAngles = new Vector3(0, 90, 0); TransTranslateMoveSpeed = _moveSpeed; }
        if (isForward == true && isStrafeLeft == true) { shouldUseTransformTranslateRayCastTrans.localEulerAngles = new Vector3(0, 315, 0); TransTranslateMoveSpeed = _moveSpeed; }
        if (isForward == true && isStrafeRight == true) { shouldUseTransformTranslateRayCastTrans.localEulerAngles = new Vector3(0, 45, 0); TransTranslateMoveSpeed = _moveSpeed; }
        if (isBackwards == true && isStrafeRight == true) { shouldUseTransformTranslateRayCastTrans.localEulerAngles = new Vector3(0, 135, 0); TransTranslateMoveSpeed = _moveSpeed; }
        if (isBackwards == true && isStrafeLeft == true) { shouldUseTransformTranslateRayCastTrans.localEulerAngles = new Vector3(0, 225, 0); TransTranslateMoveSpeed = _moveSpeed; }
        //-----------------------------------
        float _rayLength = 0.4f * PIPScript.scale;
        float _ray2Length = 0.36f * PIPScript.scale;

        RaycastHit _hit;
        // An obstacle within 0.4*scale at probe height with nothing within 0.36*scale at 0.5
        // higher counts as a low step to move over; a tall obstacle or open space turns stepping
        // off. The 0.5 offset does not follow scale.
        if (Physics.Raycast(shouldUseTransformTranslateRayCastTrans.position, shouldUseTransformTranslateRayCastTrans.forward, out _hit, _rayLength, PreLoadedObjects.instance.maskShouldTransTranslate))
        {
            RaycastHit _hitUp;
            if (Physics.Raycast(shouldUseTransformTranslateRayCastTrans.position + shouldUseTransformTranslateRayCastTrans.up * 0.5f, shouldUseTransformTranslateRayCastTrans.forward, out _hitUp, _ray2Length, PreLoadedObjects.instance.maskShouldTransTranslate))
            {
                isMovingByTransformTranslate = false;
            }
            else
            {
                isMovingByTransformTranslate = true;
            }
        }
        else
        {
            isMovingByTransformTranslate = false;
        }
    }

    //------------------------------------
    IEnumerator DelayStack()
    {
        isDelayingCanStackAgain = true;
        yield return new WaitForSeconds(1);
        isDelayingCanStackAgain = false;
    }
    /// <summary>
    /// Starts from 1.1 and subtracts 0.05 per gold, 0.2 for right item 1 or 2, 0.3 for 3, 0.4 for
    /// 4, and 0.1 for any left item. E.g. 2 gold, item 3 and a left item: 1.0 - 0.3 - 0.1 = 0.6.
    /// The clamp keeps it in 0..1.1, so 22 or more gold alone gives 0 and every push, jump and dive
    /// becomes zero.
    /// </summary>
    public void SetMoveSpeedMultiBasedOnInventory()
    {
        moveSpeedMultiplyer = 1.1f;

        if (PIPScript.gartetiaPlayerInventoryScript.numOfGold > 0)
        {
            moveSpeedMultiplyer = 1.1f - (PIPScript.gartetiaPlayerInventoryScript.numOfGold * 0.05f);
        }
        if (PIPScript.gartetiaPlayerInventoryScript.selectedItem == 1 || PIPScript.gartetiaPlayerInventoryScript.selectedItem == 2)
        {
            moveSpeedMultiplyer -= 0.2f;
        }
        if (PIPScript.gartetiaPlayerInventoryScript.selectedItem == 3)
        {
            moveSpeedMultiplyer -= 0.3f;
        }
        if (PIPScript.gartetiaPlayerInventoryScript.selectedItem == 4)
        {
            moveSpeedMultiplyer -= 0.4f;
        }
        if (PIPScript.gartetiaPlayerInventoryScript.selectedItem2Left != 0)
        {
            moveSpeedMultiplyer -= 0.1f;
        }

        moveSpeedMultiplyer = Mathf.Clamp(moveSpeedMultiplyer, 0, 1.1f);
    }
}
