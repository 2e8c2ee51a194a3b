using UnityEngine;

public class GartetiaPlayerPushedByRocket : MonoBehaviour {

	public playerPlugInScript PIPScript;
	
	public Vector3 pushDirection = Vector3.zero;
	public float explodeTime;
	public GameObject pushRocketGM;
	private float pushForce = 900f;
	private float pushForceLift;
	public Transform spineToAttachRocketTo;	// assigned via prefab for now
	public int playerIDWhoShotTheRocket;


	void Start()
	{
		pushRocketGM.transform.parent = spineToAttachRocketTo;
		// this makes fixes the funny start delay
		pushRocketGM.transform.position = spineToAttachRocketTo.position;
	}
	
	
	void FixedUpdate()
	{
		CarriedByRocket();
	}

	void Update()
	{
	}


	public void StartRocketPush(Vector3 _pushDirection, int _playerIDWhoShotTheRocket)
	{
		pushDirection = _pushDirection;
		playerIDWhoShotTheRocket = _playerIDWhoShotTheRocket;
		
		pushRocketGM.SetActive(true);
			
		// The rocket explodes by itself 7 seconds after the push starts, unless StopRocketPush
		// clears it first.
		explodeTime = Time.time + 7f;
	}

	public void StopRocketPush()
	{
		pushDirection = Vector3.zero;
		// Minus one marks that no player owns the rocket.
		playerIDWhoShotTheRocket = -1;

		pushRocketGM.SetActive(false);

		// Zero means no timer is running; CarriedByRocket skips the timeout check while it is
		// zero.
		explodeTime = 0f;
	}
	
	void CarriedByRocket()
	{
		// keep on if it is true
		if (!pushRocketGM.activeSelf)
			return;

		// The rocket is turned on every client so it looks right, but the forces below are applied
		// only by the local player.
		pushRocketGM.transform.rotation = Quaternion.LookRotation(pushDirection);
		
		// we are not doing anything local player things, quit
		if (!PIPScript.isLocalPlayer)
			return;

		// timed out, so this will explode for us...
		if (explodeTime != 0f)
			if (Time.time > explodeTime)
			{
				// Turning the rocket off first means this branch runs once; the next FixedUpdate
				// returns early.
				pushRocketGM.SetActive(false);
				
				PIPScript.gartetiaPlayerAttackScript.Explode(0, playerIDWhoShotTheRocket, pushRocketGM.transform.position, 1, PIPScript.playerWhoIsControllingMeMasterScript.npAttackScript, 4);
			}
		
		RayCastForWallToCrashInto();
		

		// only the local player does the forcing and stuff
		if (PIPScript.rb.velocity.magnitude < 18f)
		{
			// push the front of the player
			PIPScript.rb.AddForceAtPosition(pushDirection * pushForce * Time.fixedDeltaTime, transform.position, ForceMode.VelocityChange);
		}
		
		// pushForceLift is never assigned here, so this adds no lift unless it is set elsewhere.
		PIPScript.rb.AddForce(0f, pushForceLift * Time.fixedDeltaTime, 0f, ForceMode.VelocityChange);
	}
	
	
	void RayCastForWallToCrashInto()
	{
		// with the fast movement of the rockets being played, there is no need to always explode the rocket if the player gets too close to the rocket
	}
}
