/*
 * A lobby pad that acts only on the server. When a collider tagged Player that is not a bot
 * enters, it calls LobbyPIL's CallRpcLoadLevel with idOfLevelToLoad, then ignores further entries
 * for five seconds. OnEnable clears that lock, so a re-enabled pad works at once.
 */
using UnityEngine;

public class PlugInLevelLobbyPadLoader : MonoBehaviour
{
    public bool isLoadingLevel;
    public int idOfLevelToLoad = 1;

    void OnTriggerEnter(Collider _col)
    {

        if (!NetworkSceneMaster.instance.isServer)
        {
            return;
        }
        if (isLoadingLevel)
        {
            return;// wait for currnet commands to finish
        }
        if (_col.CompareTag("Player"))
        {
            playerPlugInScript tempPPI = _col.GetComponent<playerPlugInScript>();
            if (!tempPPI.isBot)
            {
                isLoadingLevel = true;
                LobbyPIL.instance.CallRpcLoadLevel(idOfLevelToLoad);
                Invoke("SetIsLoadingLevelFalse", 5f);
            }
        }
    }
    void SetIsLoadingLevelFalse()
    {
        isLoadingLevel = false;
    }
    void OnEnable()
    {
        isLoadingLevel = false;
    }
}
