using UnityEngine;

/// <summary>
/// Has no behaviour: Start and Update are both empty.
/// </summary>
public class GartetiaDropAK : MonoBehaviour {
    void Start() {
    }
    // Update is called once per frame
    void Update() {

    }
}
