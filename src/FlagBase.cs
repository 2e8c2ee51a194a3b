/*
 * Turns a local player's entry into a base trigger into a flag-capture command, but only when that
 * player is carrying a flag. A team-1 player at the team-1 base captures team 2's flag, and a
 * team-2 player at the team-2 base captures team 1's. Entering the other team's base does nothing.
 * The command goes through NetPlayerMaster and is skipped when none exists.
 */
using UnityEngine;

public class FlagBase : MonoBehaviour
{
    public bool isTeam1;
    public bool isTeam2;

    // Use this for initialization
    void Start()
    {

    }

    void OnTriggerEnter(Collider _col)
    {
        if (_col.CompareTag("Player"))
        {
            playerPlugInScript playerScript = _col.GetComponent<playerPlugInScript>();
            if (!playerScript.isLocalPlayer)
            {
                //user is on another machine - no interacting with their items on my machine
                return;
            }
            if (!playerScript.gartetiaPlayerScoreScript.isCaryingFlag)
            {
                return;
            }

            if (playerScript.team == 1)
            {
                if (isTeam1)
                {
                    if (NetPlayerMaster.instance != null)
                    {
                        NetPlayerMaster.instance.npToPIL.CallCmdCaptureFlagTeam2(playerScript.playerArrayID);
                    }
                }
            }

            if (playerScript.team == 2)
            {
                if (isTeam2)
                {
                    if (NetPlayerMaster.instance != null)
                    {
                        NetPlayerMaster.instance.npToPIL.CallCmdCaptureFlagTeam1(playerScript.playerArrayID);
                    }
                }

            }


        }

    }
}
