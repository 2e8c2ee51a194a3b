/*
 * Drives a character as a bot by starting coroutines that steer it toward a point or a target,
 * using flags on its move script and bools on its animator. Each Call method first runs the
 * matching cancel method, so only one coroutine of each kind runs and the move and animation state
 * is reset before the new one starts. Each coroutine ends by calling that same cancel method. Both
 * kinds share the isForward flag, so cancelling either one stops forward movement.
 */
using UnityEngine;
using System.Collections;

public class GartetiaPlayerBot : MonoBehaviour {
	public playerPlugInScript PIPScript;
	public Coroutine coroutineBotMoveToPos;
	public Coroutine coroutineBotPursueAndPunchTarget;

	void Start () {
	
	}

	/// <summary>
	/// Does nothing unless this character is a bot; pressing P then starts a pursuit of the first
	/// character in the preloaded list.
	/// </summary>
	void Update () {
		if(!PIPScript.isBot)
			return;
		if(Input.GetKeyDown(KeyCode.P))
			CallBotPursueAndPunchTarget(PreLoadedObjects.instance.playerGARTETIA_PIPScripts[0].trans);
	}

	public void CallBotMoveToPos(Vector3 _pos){
		coroutineCancelBotMoveToPos();
		coroutineBotMoveToPos = StartCoroutine(BotMoveToPos(_pos));
	}
	IEnumerator BotMoveToPos(Vector3 _pos){
		while(Vector3.Distance(this.transform.position, _pos) > 1){
			transform.LookAt(_pos);
			// Keeps only the yaw from LookAt, so the body stays upright when the point is higher
			// or lower than the bot; the loop steps once per frame until within one unit.
			this.transform.localEulerAngles = new Vector3(0, this.transform.localEulerAngles.y, 0);
			PIPScript.gartetiaPlayerMoveScript.isForward = true;
			if(!PIPScript.gartetiaPlayerAnimScript.anim.GetBool("Walk"))
				PIPScript.gartetiaPlayerAnimScript.PlayAnim("Walk", true);
			yield return null;
		}
		coroutineCancelBotMoveToPos();
		yield return new WaitForSeconds(0);
	}
	void coroutineCancelBotMoveToPos(){
		PIPScript.gartetiaPlayerMoveScript.isForward = false;
		if(PIPScript.gartetiaPlayerAnimScript.anim.GetBool("Walk"))
			PIPScript.gartetiaPlayerAnimScript.PlayAnim("Walk", false);
		// The null check lets this run before any coroutine has been started, which the Call
		// methods rely on.
		if(coroutineBotMoveToPos != null){
			StopCoroutine(coroutineBotMoveToPos);
			coroutineBotMoveToPos = null;
		}
	}

	public void CallBotPursueAndPunchTarget(Transform _targetTrans){
		coroutineCancelBotPursueAndPunchTarget();
		coroutineBotPursueAndPunchTarget = StartCoroutine(BotPursueAndPunchTarget(_targetTrans));
	}
	IEnumerator BotPursueAndPunchTarget(Transform _targetTrans){
		bool hasHitTarget = false;

		while(!hasHitTarget){
			// Chases until within one unit. From under 4 units the cock-back punch is called on
			// every frame of the approach, and arrival throws a right punch, after which the outer
			// loop ends.
			while(Vector3.Distance(this.transform.position, _targetTrans.position) > 1){
				if(Vector3.Distance(this.transform.position, _targetTrans.position) < 4)
					PIPScript.gartetiaPlayerMeleeScript.CockbackPunch(2);
				transform.LookAt(_targetTrans.position);
				this.transform.localEulerAngles = new Vector3(0, this.transform.localEulerAngles.y, 0);
				PIPScript.gartetiaPlayerMoveScript.isForward = true;
				PIPScript.gartetiaPlayerMoveScript.isRuning = true;
				if(!PIPScript.gartetiaPlayerAnimScript.anim.GetBool("Walk"))
					PIPScript.gartetiaPlayerAnimScript.PlayAnim("Walk", true);
				if(!PIPScript.gartetiaPlayerAnimScript.anim.GetBool("Run"))
					PIPScript.gartetiaPlayerAnimScript.PlayAnim("Run", true);
				yield return null;
			}
			PIPScript.gartetiaPlayerMeleeScript.PunchRight(2);
			hasHitTarget = true;
		}
		coroutineCancelBotPursueAndPunchTarget();
		yield return new WaitForSeconds(0);
	}
	void coroutineCancelBotPursueAndPunchTarget(){
		PIPScript.gartetiaPlayerMoveScript.isForward = false;
		PIPScript.gartetiaPlayerMoveScript.isRuning = false;
		if(PIPScript.gartetiaPlayerAnimScript.anim.GetBool("Run"))
			PIPScript.gartetiaPlayerAnimScript.PlayAnim("Run", false);
		if(PIPScript.gartetiaPlayerAnimScript.anim.GetBool("Walk"))
			PIPScript.gartetiaPlayerAnimScript.PlayAnim("Walk", false);
		if(coroutineBotPursueAndPunchTarget != null){
			StopCoroutine(coroutineBotPursueAndPunchTarget);
			coroutineBotPursueAndPunchTarget = null;
		}
	}
}
