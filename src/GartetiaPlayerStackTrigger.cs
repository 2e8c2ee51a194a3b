using UnityEngine;
using System.Collections;

public class GartetiaPlayerStackTrigger : MonoBehaviour 
{
	public playerPlugInScript PIP;

	private bool delaying;
	
	void Start () 
	{
	}
	
	void Update () 
	{

	}



	void OnTriggerStay(Collider _col)
	{
		// dont stack them if they are dying
		if (PIP.gartetiaPlayerMoveScript.stackPIPTop != null || 
			PIP.gartetiaPlayerHealthScript.isDead ||
			delaying ||
			PIP.gartetiaPlayerMoveScript.isDiving ||
			PIP.gartetiaPlayerMoveScript.isDelayingCanStackAgain ||
			PIP.gartetiaPlayerHealthScript.isHeadless ||
			PIP.isBot)
		{
			return;
		}

		if (_col.CompareTag("Player"))
		{
			playerPlugInScript otherPIPScript = _col.GetComponent<playerPlugInScript>();


			// Only a local, non-bot, non-diving player with nothing on top of it, and standing at
			// this trigger's height or above, can be stacked with.
			if (otherPIPScript.isLocalPlayer && otherPIPScript.gartetiaPlayerMoveScript.stackPIPBottom == null &&
			    !otherPIPScript.gartetiaPlayerMoveScript.isDiving &&
			    transform.position.y <= otherPIPScript.trans.position.y &&	// player above to catch the other player
			    !otherPIPScript.isBot)	// bots dont take on stake(s)
			{
				// vel check, use relative vel
				if (Vector3.Distance(PIP.rb.velocity, otherPIPScript.rb.velocity) > 2.5f)
					return;

				// scale match
				if (Mathf.Abs(PIP.scale - otherPIPScript.scale) > .5f)
					return;


				if (NetPlayerMaster.instance != null)
				{
					// Stacking is asked of the server through the local net master; nothing
					// changes here until the server acts.
					NetPlayerMaster.instance.npMoveScript.CallCmdStackPlayer(PIP.playerArrayID);
				
					// stop more, jus in case of fast mo smash of b.Attack
					StartCoroutine(Delay());
				}
			}
			else
			{
				return;
			}
		}
	}
	
	
	IEnumerator Delay()
	{

		delaying = true;
		
		yield return new WaitForSeconds(1f);
		
		delaying = false;
	}
}
