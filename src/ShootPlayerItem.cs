using UnityEngine;

public class ShootPlayerItem : MonoBehaviour {


    void Start () {

    }


}
