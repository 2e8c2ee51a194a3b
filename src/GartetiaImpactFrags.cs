/*
 * Holds the set of fragment prefabs, assigned in the inspector.
 */
using UnityEngine;
using UnityEngine.Networking;
public class GartetiaImpactFrags : MonoBehaviour {
	public GameObject[] fragsPrefabs;
}
