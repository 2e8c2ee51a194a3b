/*
 * Holds the medium muzzle flash objects, assigned in the inspector.
 */
using UnityEngine;
using UnityEngine.Networking;
public class GartetiaMuzzleFlashesMedium : MonoBehaviour {
	public GameObject[] muzzleFlashes;
}
