/*
 * Turns a lobby floor pad into a server-side level selector. Each frame it looks for a controlled
 * player standing within one unit of the pad. Once it finds one, it asks NetManagerPlayerSelector
 * to change scene according to the Load_ flags set on the pad. A private isLoading latch stops the
 * search after the first match.
 */
using UnityEngine;

public class LobbyLevelPad : MonoBehaviour
{
    /// <summary>
    /// Latched after the first match, so later frames skip the player search.
    /// </summary>
    private bool isLoading = false;

    public bool Load_DesertTown, Load_Evergreen, Load_HugeTown, Load_Music, Load_NukeTest, Load_ConceptMapTest;

    void Start()
    {
		
    }

    void Update()
    {
        if (NetworkSceneMaster.instance != null)
        {
            // Only the server instance checks the pad, so clients never reach ServerChangeScene
            // from here.
            if (NetworkSceneMaster.instance.isServer)
            {
                if (!isLoading)
                {
                    foreach (playerPlugInScript playerScript in PreLoadedObjects.instance.playerGARTETIA_PIPScripts)
                    {
                        // Only players that have a controlling master script count toward
                        // triggering the pad.
                        if (playerScript.playerWhoIsControllingMeMasterScript != null)
                        {
                            if (Vector3.Distance(playerScript.trans.position, this.transform.position) < 1)
                            {
                                // The flags are checked independently, so ServerChangeScene is
                                // called once for each flag that is set, in this order. With no
                                // flag set, isLoading still latches and the pad does nothing more.
                                if (Load_DesertTown)
                                {
                                    NetManagerPlayerSelector.instance.ServerChangeScene("Level_DesertTown");
                                }

                                if (Load_Evergreen)
                                {
                                    NetManagerPlayerSelector.instance.ServerChangeScene("Level_EvergreenForest");
                                }

                                if (Load_HugeTown)
                                {
                                    NetManagerPlayerSelector.instance.ServerChangeScene("Level_LargeDesertTown");
                                }

								if (Load_ConceptMapTest)
								{
									NetManagerPlayerSelector.instance.ServerChangeScene("Level_ConceptMapTest");
								}

								if (Load_NukeTest)
								{
									NetManagerPlayerSelector.instance.ServerChangeScene("Level_NukeTown");
								}

								if (Load_Music)
								{
									NetManagerPlayerSelector.instance.ServerChangeScene("Level_Music");
								}

                                isLoading = true;
                                break;
                            }
                        }
                    }
                }
            }
        }
    }

}
