/*
 * Breaks destructible wall pieces in the player's path by capsule-casting ahead along the
 * rigidbody velocity every frame, but only while the player moves fast, a force flag is set, or
 * the rocket push object is active. It also keeps a set of catcher objects off until the local
 * player turns them on.
 */
using UnityEngine;

public class GartetiaPlayerPhysicsCal : MonoBehaviour {

	[HideInInspector]
	public playerPlugInScript PIPScript;
	
	public Transform relVelPosTrans;
	public Transform relVelArrowTrans;

	[HideInInspector]
	public Vector3 relVelocity = Vector3.zero;

	[HideInInspector]
	public bool isForcingCastForBreakingWalls;
	
	public GameObject[] CatchFastFallingRB_GMArray;

	void Awake()
	{
		// make sure these are turned OFF
		foreach (GameObject go in CatchFastFallingRB_GMArray)
		{
			go.SetActive(false);
		}
	}


	// Update is called once per frame
	void Update () 
	{
		CheckForWallsToBreak();
	}
	
	public void TurnOnFastMovingRBCatchersForLocalPlayer()
	{
		foreach (GameObject go in CatchFastFallingRB_GMArray)
		{
			go.SetActive(true);
		}
	}

	
	void CalRelVelVars()
	{
		relVelocity = transform.InverseTransformDirection(PIPScript.rb.velocity);
	}

	
	void CheckForWallsToBreak()
	{
		// The speed threshold shrinks as the player grows: scale 1 gives 13, scale 4 gives 10, and
		// scale 13.9 or more clamps to 0.1.
		if (PIPScript.rb.velocity.magnitude > Mathf.Clamp(14f - PIPScript.scale, .1f, 14f) ||
		    isForcingCastForBreakingWalls ||
			PIPScript.gartetiaPlayerPushedByRocketScript.pushRocketGM.activeSelf)
		{
			
			// The capsule is sized to the player, with ends 0.65*scale above and below centre, and
			// reaches clamp(speed/20, 0.2, 2)*scale ahead, so 30 m/s at scale 1 looks 1.5 ahead.
			RaycastHit[] hits = Physics.CapsuleCastAll(transform.position + transform.up * -0.65f * PIPScript.scale, transform.position + transform.up * 0.65f * PIPScript.scale, PIPScript.gartetiaPlayerMoveScript.playerMovementCol0CapUpperBody.radius * PIPScript.scale, PIPScript.rb.velocity.normalized, Mathf.Clamp(PIPScript.rb.velocity.magnitude / 20f, 0.2f, 2f) * PIPScript.scale, PreLoadedObjects.instance.maskPlayerCastForWall, QueryTriggerInteraction.Ignore);
			
			foreach (RaycastHit hit in hits)
			{
				if (hit.collider.CompareTag("De_StructPiece"))
					hit.collider.GetComponent<De_Struct_Group3>().BreakPiece(Vector3.zero, Vector3.zero);
			}
		}
	}

}
