using UnityEngine;

/// <summary>
/// Holds the character meshes (PlugInCharacterMesh prefabs) that GartetiaPlayerMeshes instantiates
/// when no PreLoadedObjects is in the scene: mesh1PIM for mesh 1 (and 3), mesh2PIM for mesh 2.
/// </summary>
public class CustomizeCharacter : MonoBehaviour
{
    public static CustomizeCharacter instance;

    public GameObject mesh1PIM;
    public GameObject mesh2PIM;

    void Awake()
    {
        instance = this;
    }
}
