/*
 * Links a hit collider to its biplane, flagging wing piece TL2.
 */
using UnityEngine;

public class GartetiaVehicleHitBox : MonoBehaviour
{
    public GartetiaVehicleBiPlane biplaneScript;

    public bool isBiplaneWingTL2;
}
