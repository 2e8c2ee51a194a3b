using UnityEngine;

public class GartetiaPlayerVehicles : MonoBehaviour 
{

	public playerPlugInScript PIPScript;
	public GartetiaVehicleJeep vehicleJeepScript;
	public GartetiaVehicleBiPlane vehicleBiplaneScript;

	[HideInInspector] public int vehicleID;
	[HideInInspector] public int seatID = 0;

	[HideInInspector] public bool isInVehicle = false;	// let the player move and stuff after getting out of the vehicle script
	
	public GartetiaVehicleEnterTrigger enterVehicleTriggerScript;
	

	void Start () 
	{
	}
	

	void Update () 
	{
		if (!PIPScript.isLocalPlayer)
			return;


		// ***** Gartetia player player ONLY stuff ****************

		if (PIPScript.gartetiaPlayerHealthScript.isDead)
			return;

		if (CanvasesMaster.instance.isDisablingCharacterInput)
			return;


		// Vehicle exit, the vehicle tells the player to leave and lets them go
		if (isInVehicle)
		{
			// 1 is a jeep and 2 is a biplane; exit goes through the server with the seat held now.
			if (Input.GetButtonDown("Use"))
			{
				if (vehicleID == 1)
				{
					NetPlayerMaster.instance.npNetReliableScript.CallCmdPlayerEnterExitVehicle(vehicleJeepScript.isGARTETIA, vehicleJeepScript.arrayID, seatID, false, vehicleID);
				}
					
				if (vehicleID == 2)
				{
					NetPlayerMaster.instance.npNetReliableScript.CallCmdPlayerEnterExitVehicle(vehicleBiplaneScript.isGARTETIA, vehicleBiplaneScript.arrayID, seatID, false, vehicleID);
				}
			}


			if (vehicleBiplaneScript != null)
				if (PreLoadedObjects.instance.depthPariclesDesert.isPlaying)
					PreLoadedObjects.instance.depthPariclesDesert.transform.position = vehicleBiplaneScript.transform.position + vehicleBiplaneScript.rb.velocity.normalized * vehicleBiplaneScript.rb.velocity.magnitude;

			if (vehicleJeepScript != null)
				if (PreLoadedObjects.instance.depthPariclesDesert.isPlaying)
					PreLoadedObjects.instance.depthPariclesDesert.transform.position = vehicleJeepScript.transform.position + vehicleJeepScript.rb.velocity.normalized * vehicleJeepScript.rb.velocity.magnitude;
		}


		if (enterVehicleTriggerScript != null)
		{
			// Vehicle Enter, the Trigger cant tell what character is entering, so the player will call the request and once accepted it will set the player "isInVehicle" to true
			if (Input.GetButtonDown("Use") && enterVehicleTriggerScript.vehicleID == 1)
			{
				if (NetPlayerMaster.instance != null)
				{
					NetPlayerMaster.instance.npNetReliableScript.CallCmdPlayerEnterExitVehicle(enterVehicleTriggerScript.jeep.isGARTETIA, enterVehicleTriggerScript.jeep.arrayID, 1, true, enterVehicleTriggerScript.vehicleID);
				}
			}
			
			if (Input.GetButtonDown("Use") && enterVehicleTriggerScript.vehicleID == 2)
			{
				if (NetPlayerMaster.instance != null)
				{
					NetPlayerMaster.instance.npNetReliableScript.CallCmdPlayerEnterExitVehicle(enterVehicleTriggerScript.biplane.isGARTETIA, enterVehicleTriggerScript.biplane.arrayID, enterVehicleTriggerScript.seatID, true, enterVehicleTriggerScript.vehicleID);
				}
			}
			
			// FIX for the for bug that let you take over vehicle, but the trigger never clears out.
			// turn off button if we stay away long enough
			if (Vector3.Distance(PIPScript.trans.position, enterVehicleTriggerScript.transform.position) > 5)
			{
				enterVehicleTriggerScript = null;
			}
		}
	}
	

	/// <summary>
	/// Only sends a jeep exit; a biplane is not handled here.
	/// </summary>
	public void LocalPlayerExitVehicle()
	{
		if (NetPlayerMaster.instance != null)
		{
			if (isInVehicle)
			{
				if (vehicleJeepScript != null)
					NetPlayerMaster.instance.npNetReliableScript.CallCmdPlayerEnterExitVehicle(vehicleJeepScript.isGARTETIA, vehicleJeepScript.arrayID, seatID, false, vehicleID);
			}
		}
	}
	
	
	/// <summary>
	/// Does the exit on this machine, by vehicle type and seat, and does nothing when not in a
	/// vehicle.
	/// </summary>
	public void PlayerExitVehicle()
	{
		if (isInVehicle)
		{
			if (vehicleID == 1)
				vehicleJeepScript.EnterExit(PIPScript, seatID, false);
			
			if (vehicleID == 2)
				vehicleBiplaneScript.EnterExit(PIPScript, seatID, false);
		}
	}
}
