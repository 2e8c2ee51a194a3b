using UnityEngine;

/// <summary>
/// Lets a prefab carry a list of objects in its own component.
/// </summary>
public class GartetiaPrefabGameObjectArray : MonoBehaviour {

    //separate script to give a prefab an array event though a prefab can't have prefabs as array inside

    public GameObject[] gmArray;
}
