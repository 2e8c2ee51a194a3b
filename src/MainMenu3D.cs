/*
 * Sets up the 3D main menu. Awake registers the static instance and resets the menu character and
 * join triggers. Start then swaps in the isSup character set when CanvasMainMenu reports it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Networking;

public class MainMenu3D : MonoBehaviour
{
    public static MainMenu3D instance;

	public MenuJoinServerTrigger joinTriggerDedScript, joinTriggerLanScript;
	public MenuJoinServerTrigger[] joinTriggerCustArray;
	public playerPlugInScript menuCharacterPip;
	public GameObject custCharacterSUPSet, custCharacterNonSUPSet;

	void Awake()
    {
        instance = this;
		OnSceneLoad();

	}

	void Start ()
	{
		if(CanvasMainMenu.instance.isSup)
		{
			custCharacterSUPSet.SetActive(true);
			custCharacterNonSUPSet.SetActive(false);
		}
	}

	public void OnSceneLoad()
	{
		menuCharacterPip.gartetiaPlayerMenuScript.SetMenuCharacterAtStart();
		custCharacterSUPSet.SetActive(false);
		custCharacterNonSUPSet.SetActive(true);
		int tempInt = 0;
		// Numbers the triggers in array order (0, 1, 2, ...) and hides the master object of every
		// trigger except index 0.
		foreach (MenuJoinServerTrigger tempSc in joinTriggerCustArray)
		{
			tempSc.arrayID = tempInt;
			if(tempSc.arrayID>0)
			{
				tempSc.masterGM.SetActive(false);
			}
			tempInt ++;
		}
	}

    void Update()
    {

    }
}
