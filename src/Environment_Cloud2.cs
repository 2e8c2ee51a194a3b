/*
 * An empty marker component that the cloud system uses to find its clouds.
 */
using UnityEngine;

public class Environment_Cloud2 : MonoBehaviour
{
}
