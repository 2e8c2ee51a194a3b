/*
 * Lets the local player open a parachute in free fall and later release it with Jump, sending each
 * action to the server as a command. Update reads fall speed and input, and a set paraCrateScript
 * selects the release branch. Delay blocks release for two seconds after opening.
 */
using System.Collections;
using UnityEngine;

public class GartetiaPlayerParachute : MonoBehaviour
{
    public playerPlugInScript PIP;

    public GartetiaParaCrate paraCrateScript;

    private bool isDelaying;

    private void Start()
    {
    }

    private void Update()
    {
        if (!this.PIP.isLocalPlayer)
        {
            return;
        }
        if (this.paraCrateScript == null)
        {
            // Falling faster than 10 units per second allows opening. The prompt shows only while
            // the tooltip's current priority is 2 or more.
            if (this.PIP.rb.velocity.y < -10f)
            {
                if (CanvasToolTip.instance.currentMessagePriority >= 2)
                {
                    CanvasToolTip.instance.Use("Press Jump To Open Parachute", 2, 4f);
                }
                if (Input.GetButtonDown("Jump"))
                {
                    this.PIP.playerWhoIsControllingMeMasterScript.npToPIL.CallCmdOpenPlayerChute();
                    this.OpenChute();
                    // StartCoroutine runs Delay up to its first yield at once, so isDelaying is
                    // already true when the release check below runs in this same frame.
                    base.StartCoroutine(this.Delay());
                }
            }
        }
        if (this.paraCrateScript != null && (!this.isDelaying && Input.GetButtonDown("Jump")))
        {
            this.PIP.playerWhoIsControllingMeMasterScript.npToPIL.CallCmdDetachPlayerChute();
            this.paraCrateScript.Detatch();
        }
    }

    private IEnumerator Delay()
    {
        this.isDelaying = true;
        yield return new WaitForSeconds(2f);
        CanvasToolTip.instance.Use("Press Jump To Detatch Parachute", 1, 5f);
        this.isDelaying = false;
        yield break;
    }

    public void OpenChute()
    {
        if (PreLoadedObjects.instance != null)
        {
            // The chute is placed 0.2 units behind and 0.3 units above the player's origin, and
            // only when PreLoadedObjects exists.
            PreLoadedObjects.instance.UseParaChuteForPlayer(this.PIP.trans.position + this.PIP.trans.forward * -0.2f + this.PIP.trans.up * 0.3f, this.PIP.rb, this.PIP.playerArrayID);
        }
    }

    /// <summary>
    /// Releases locally only; unlike the Jump path in Update, no command is sent.
    /// </summary>
    public void DetachChute()
    {
        if (this.paraCrateScript != null)
        {
            this.paraCrateScript.Detatch();
        }
    }

}
