/*
 * Handles a capture-the-flag flag being touched by a player. Only the local player's collision
 * counts, and the result is sent as a command through NetPlayerMaster instead of being applied
 * here. A team-1 player returns flag 1 by touching it and steals flag 2; team 2 is the mirror
 * image. DropFlag blocks pickups for one second, after which a timed call allows them again.
 */
using UnityEngine;

public class Flag : MonoBehaviour
{
    public Transform flagTrans;
    /// <summary>
    /// Each flag flag is checked on its own, so these set which team's flag this is.
    /// </summary>
    public bool isFlag1;
    public bool isFlag2;
    private bool isReadyToPickUp = true;

    private void Awake()
    {
    }

    public void DropFlag()
    {
        // Collisions during the next second are ignored.
        isReadyToPickUp = false;
        Invoke("SetIsReadyToPickup", 1.0f);
    }

    void SetIsReadyToPickup()
    {
        isReadyToPickUp = true;
    }

    void OnCollisionEnter(Collision _col)
    {
        // Rejects touches during the cooldown that DropFlag starts.
        if (!isReadyToPickUp)
            return;
        if (_col.collider.CompareTag("Player"))
        {
            playerPlugInScript playerScript = _col.collider.GetComponent<playerPlugInScript>();
            if (!playerScript.isLocalPlayer)
            {
                //user is on another machine - no interacting with their items on my machine
                return;
            }
            // A team number other than 1 or 2 triggers nothing.
            if (playerScript.team == 1)
            {
                if (isFlag1)
                {
                    // Without a NetPlayerMaster the touch is dropped rather than handled.
                    if (NetPlayerMaster.instance != null)
                    {
                        NetPlayerMaster.instance.npToPIL.CallCmdReturnFlagTeam1(playerScript.playerArrayID);
                    }
                }
                if (isFlag2)
                {
                    if (NetPlayerMaster.instance != null)
                    {
                        NetPlayerMaster.instance.npToPIL.CallCmdStealFlagTeam2(playerScript.playerArrayID);
                    }
                }
            }

            if (playerScript.team == 2)
            {
                if (isFlag1)
                {
                    if (NetPlayerMaster.instance != null)
                    {
                        NetPlayerMaster.instance.npToPIL.CallCmdStealFlagTeam1(playerScript.playerArrayID);
                    }
                }
                if (isFlag2)
                {
                    if (NetPlayerMaster.instance != null)
                    {
                        NetPlayerMaster.instance.npToPIL.CallCmdReturnFlagTeam2(playerScript.playerArrayID);
                    }
                }
            }

        }
    }

}
