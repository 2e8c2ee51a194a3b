using UnityEngine;

public class ShootLiveRocketOutOfAir : MonoBehaviour {

    public GameObject RocketGM;
}
