using UnityEngine;

public class matID : MonoBehaviour {

    [Tooltip("Is character or player spawn going to make blood FX from bullet shot.")]
    public bool isBleedsWhenShot;

    [Tooltip("If nothing is true, then bullet = default.")]
    public bool isSand;
    public bool isDirt;
    public bool isSnow;
    public bool isMetal;
    public bool isDefault = true;

}
