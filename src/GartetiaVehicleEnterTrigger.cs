/*
 * Stores a seat trigger on the local player while they stand inside it, as the pending seat that
 * the vehicle's EnterExit later clears on entry.
 */
using UnityEngine;

public class GartetiaVehicleEnterTrigger : MonoBehaviour
{
    public GartetiaVehicleJeep jeep;
    public GartetiaVehicleBiPlane biplane;

    public int seatID;
    public int vehicleID;

    public string seatName = "SeatName";

    /// <summary>
    /// Only the local player is handled, and the trigger is stored only while seat 1 of the linked
    /// vehicle is free.
    /// </summary>
    private void OnTriggerEnter(Collider _col)
    {
        if (_col.CompareTag("Player"))
        {
            playerPlugInScript pip = _col.GetComponent<playerPlugInScript>();

            if (!pip.isLocalPlayer)
            {
                return;
            }

            if (jeep != null)
            {
                if (seatID == 1 && jeep.seat1_PIPscript == null)
                {
                    pip.gartetiaPlayerVehiclesScript.enterVehicleTriggerScript = this;
                }
            }

            if (biplane != null)
            {
                if (seatID == 1 && biplane.seat1_PIPscript == null)
                {
                    pip.gartetiaPlayerVehiclesScript.enterVehicleTriggerScript = this;
                }
            }
        }
    }

    /// <summary>
    /// Clears the stored trigger only for seat 1 of a linked jeep that is still empty, and only for
    /// the local player.
    /// </summary>
    private void OnTriggerExit(Collider _col)
    {
        if (_col.CompareTag("Player"))
        {
            playerPlugInScript pip = _col.GetComponent<playerPlugInScript>();

            if (seatID == 1 && jeep != null)
            {
                if (jeep.seat1_PIPscript == null)
                {
                    if (pip.isLocalPlayer)
                    {
                        pip.gartetiaPlayerVehiclesScript.enterVehicleTriggerScript = null;
                    }
                }
            }
        }
    }
}
