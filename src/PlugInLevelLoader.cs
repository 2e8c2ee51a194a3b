/*
 * Loads level prefabs by name from Resources and instantiates them at y 3000, with z 100 for the
 * warehouse and town and z 15 for the snowy scene. The last loaded prefab stays in levelatest.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PlugInLevelLoader : MonoBehaviour 
{
    public GameObject levelatest;
	void Start () 
    {
	}
    void LoadWarehouse()
    {
        levelatest = Resources.Load("PlugInLevel_Warehouse") as GameObject;
        Instantiate(levelatest, new Vector3(0,3000,100), Quaternion.Euler(Vector3.zero));
        //spawn it in high place
    }
    void LoadSnowyScene()
    {
        levelatest = Resources.Load("PlugInLevel_SnowyScene") as GameObject;
        Instantiate(levelatest, new Vector3(0, 3000, 15), Quaternion.Euler(Vector3.zero));
        //spawn it in high place
    }
    void LoadHugeTown()
    {
        levelatest = Resources.Load("PlugInLevel_HugeTown") as GameObject;
        Instantiate(levelatest, new Vector3(0, 3000, 100), Quaternion.Euler(Vector3.zero));
        //spawn it in high place
    }
}
