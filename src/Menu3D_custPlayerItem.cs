/*
 * Rotating pickup in the 3D menu. When a Player-tagged collider touches it, it changes the menu
 * character's mesh or hat and stores the chosen index in PlayerPrefs under "model" or "hat". Every
 * flag other than isMesh_us, isMesh_Reb, isHat_None and isHat_USHelmet requires
 * CanvasMainMenu.instance.isSup. Without isSup, a message is logged and that choice is not
 * applied.
 */
using UnityEngine;

public class Menu3D_custPlayerItem : MonoBehaviour
{
	public bool isMesh_us, isMesh_Reb, isMesh_usCel, isMesh_RebCel, isHat_USHelmet, isHat_AviatorMask, isHat_SupHat, isHat_HockyMask, isHat_Football, isHat_Cowboy, isHat_usCel, isHat_None;



	void Awake ()
	{
		// A random starting yaw means items placed at the same angle do not spin in step. Update
		// then adds 101 degrees per second.
		transform.eulerAngles = new Vector3 (0, Random.Range (-180, 180), 0);
	}

	void Update ()
	{
		transform.Rotate (0, 101 * Time.deltaTime, 0);
	}

	void OnTriggerEnter (Collider _col)
	{
		// This checks the "Player" tag, unlike the PlayerPlatformTrigger tag checked by the other
		// menu triggers.
		if (_col.CompareTag ("Player")) 
		{
			// The flags are checked in sequence, so one item can set both a mesh and a hat. A
			// failing isSup check in a later block returns only after the earlier changes have
			// been applied and saved.
			if (isMesh_us) 
			{
				MainMenu3D.instance.menuCharacterPip.gartetiaPlayerMeshesScript.ChangeMesh (1);
				PlayerPrefs.SetInt ("model", 1);
			}

			if (isMesh_Reb) 
			{
				MainMenu3D.instance.menuCharacterPip.gartetiaPlayerMeshesScript.ChangeMesh (2);
				PlayerPrefs.SetInt ("model", 2);
			}

			if (isMesh_usCel) 
			{
				if (!CanvasMainMenu.instance.isSup) 
				{
					DebugConsole.Log ("Error - Supporter Edition Only Feature");
					return;
				}
				MainMenu3D.instance.menuCharacterPip.gartetiaPlayerMeshesScript.ChangeMesh (3);
				PlayerPrefs.SetInt ("model", 3);
			}

			if (isMesh_RebCel)
			{
				if (!CanvasMainMenu.instance.isSup) 
				{
					DebugConsole.Log ("Error - Supporter Edition Only Feature");
					return;
				}
				MainMenu3D.instance.menuCharacterPip.gartetiaPlayerMeshesScript.ChangeMesh (4);
				PlayerPrefs.SetInt ("model", 4);
			}

			// The index passed to ChangeHat always matches the one saved in PlayerPrefs, but the
			// indices do not follow the order of the flags. For example, isHat_SupHat stores 4 and
			// isHat_Football stores 3.
			if (isHat_None)
			{
				MainMenu3D.instance.menuCharacterPip.gartetiaPlayerMeshesScript.ChangeHat (0);
				PlayerPrefs.SetInt ("hat", 0);
			}

			if (isHat_USHelmet)
			{
				MainMenu3D.instance.menuCharacterPip.gartetiaPlayerMeshesScript.ChangeHat (1);
				PlayerPrefs.SetInt ("hat", 1);
			}

			if (isHat_AviatorMask)
			{
				if (!CanvasMainMenu.instance.isSup) 
				{
					DebugConsole.Log ("Error - Supporter Edition Only Feature");
					return;
				}
				MainMenu3D.instance.menuCharacterPip.gartetiaPlayerMeshesScript.ChangeHat (2);
				PlayerPrefs.SetInt ("hat", 2);
			}

			if (isHat_SupHat)
			{
				if (!CanvasMainMenu.instance.isSup)
				{
					DebugConsole.Log("Error - Supporter Edition Only Feature");
					return;
				}
				MainMenu3D.instance.menuCharacterPip.gartetiaPlayerMeshesScript.ChangeHat(4);
				PlayerPrefs.SetInt("hat", 4);
			}

			if (isHat_HockyMask)
			{
				if (!CanvasMainMenu.instance.isSup)
				{
					DebugConsole.Log("Error - Supporter Edition Only Feature");
					return;
				}
				MainMenu3D.instance.menuCharacterPip.gartetiaPlayerMeshesScript.ChangeHat(6);
				PlayerPrefs.SetInt("hat", 6);
			}

			if (isHat_Football)
			{
				if (!CanvasMainMenu.instance.isSup) 
				{
					DebugConsole.Log ("Error - Supporter Edition Only Feature");
					return;
				}
				MainMenu3D.instance.menuCharacterPip.gartetiaPlayerMeshesScript.ChangeHat (3);
				PlayerPrefs.SetInt ("hat", 3);
			}

			if (isHat_Cowboy)
			{
				if (!CanvasMainMenu.instance.isSup) 
				{
					DebugConsole.Log ("Error - Supporter Edition Only Feature");
					return;
				}	
				MainMenu3D.instance.menuCharacterPip.gartetiaPlayerMeshesScript.ChangeHat (7);
				PlayerPrefs.SetInt ("hat", 7);
			}

			if (isHat_usCel)
			{
				if (!CanvasMainMenu.instance.isSup) 
				{
					DebugConsole.Log ("Error - Supporter Edition Only Feature");
					return;
				}	

				MainMenu3D.instance.menuCharacterPip.gartetiaPlayerMeshesScript.ChangeHat (5);
				PlayerPrefs.SetInt ("hat", 5);
			}
		}
	}
}
