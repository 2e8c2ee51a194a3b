/*
 * Drives a character that, when a collider tagged Player enters its trigger, plays a timed
 * monologue in a UI Text. It switches its look between normal, angry and friendly by swapping
 * materials on its eyes and mouth. Update calls each behaviour every frame, and each one returns
 * early unless its flag is set, so the coroutines and the trigger steer it by setting flags. The
 * opening conversation ends by asking a question, and if isWaitingForReply is still set 14.1
 * seconds later, ResetVars restores every default.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;//Used for UI elements

public class friendBot : MonoBehaviour {
    public Text talkText;
    public Transform armsPivTrans;
    public Transform mouthTrans;
    public Transform[] eyesTrans;
    public Material eyesMat;
    public Material eyesMatAngry;
    public Material eyesMatFriendly;
    public Rigidbody rb;
    public Color angryText;
    public Color normalText;
    bool moveForward;
    bool lookAtTarget;
    public bool isSeekAndDestroy;
    public string botsName;
    /// <summary>
    /// Defaults 2 and 1 are restored by ResetVars; seek mode uses 0.2 and 2.5, and the friendly
    /// branch uses 1 and 2.
    /// </summary>
    float distFromTargetToMove = 2;
    float moveSpeed = 1;
    string conversaion = string.Empty;
    bool isWaitingForReply;
    /// <summary>
    /// Kept so a new trigger entry can stop the running conversation before starting it again from
    /// the top.
    /// </summary>
    Coroutine conversaionRoutine;

	void Start () {
	
	}

    bool attackPhase1;
    /// <summary>
    /// Arm swing progress, rising from 0 until it passes 1.
    /// </summary>
    float lerpAtackPersent;

    /// <summary>
    /// Order matters: SeekAndDestroy runs after Attack, so while seek mode is on the eyes return to
    /// angry in the same frame an attack ends, though the mouth stays normal.
    /// </summary>
    void Update() {
        Attack();
        SeekAndDestroy();
        WantingForReplay();
        LookAtTarget();
        MoveForward();
    }

    void conversaionSV(string _s) {
        conversaion = _s;
        talkText.text = _s;
    }

    /// <summary>
    /// Clears the reply, move and look flags but leaves seek mode, materials and text colour as
    /// they are.
    /// </summary>
    void OnTriggerEnter(Collider _col) {
        if (_col.CompareTag("Player")) {
            if (conversaionRoutine != null) {
                StopCoroutine(conversaionRoutine);
            }
            isWaitingForReply =false;
            moveForward =false;
            lookAtTarget =false;
            conversaionRoutine = StartCoroutine(ConversasionStart());
        }
    }

    void LookAtTarget() {
        if (!lookAtTarget) {
            return;
        }
    }

    void MoveForward() {
        if (!moveForward) {
            return;
        }
    }

    /// <summary>
    /// Applies the angry look and movement values again every frame while the flag is set,
    /// overwriting other changes; only ResetVars clears the flag.
    /// </summary>
    void SeekAndDestroy() {
        if (!isSeekAndDestroy) {
            return;
        }
        foreach (Transform ey in eyesTrans) {
            ey.GetComponent<MeshRenderer>().material = eyesMatAngry;
        }
        talkText.color = angryText;
        moveSpeed = 2.5f;
        moveForward = true;
        lookAtTarget = true;
        distFromTargetToMove = 0.2f;
    }

    /// <summary>
    /// Progress rises by 4 per second, so at 60 fps it gains about 0.067 a frame and passes 1 after
    /// roughly 15 frames, a quarter second. Lerp clamps its factor, so the pivot turns from 0 to
    /// -360 degrees and then snaps back to zero.
    /// </summary>
    void Attack() {
        if (attackPhase1) {
            lerpAtackPersent = lerpAtackPersent + 4 * Time.deltaTime;
            armsPivTrans.localEulerAngles = new Vector3(Mathf.Lerp(0, -360, lerpAtackPersent), 0, 0);

            foreach (Transform ey in eyesTrans) {
                ey.GetComponent<MeshRenderer>().material = eyesMatAngry;
            }
            mouthTrans.GetComponent<MeshRenderer>().material = eyesMatAngry;
            talkText.color = angryText;
            if (lerpAtackPersent > 1) {
                attackPhase1 = false;
                armsPivTrans.localEulerAngles = Vector3.zero;
                lerpAtackPersent = 0;
                foreach (Transform ey in eyesTrans) {
                    ey.GetComponent<MeshRenderer>().material = eyesMat;
                }
                mouthTrans.GetComponent<MeshRenderer>().material = eyesMat;
                talkText.color = normalText;
                talkText.text = string.Empty;
            }
        }
    }

    /// <summary>
    /// Only the exact string "add" appends; any other value replaces the text. conversaion is kept
    /// equal to what is shown.
    /// </summary>
    void Talk(string _say, string _add) {
        if (_add == "add") {
            talkText.text += _say;
        } else {
            talkText.text = _say;
        }
        conversaion = talkText.text;
    }

    void WantingForReplay() {
        if (!isWaitingForReply) {
            return;
        }
    }

    /// <summary>
    /// The waits before the question add up to 46.3 seconds after the trigger, and the reply window
    /// that follows is 2 + 12.1 = 14.1 seconds.
    /// </summary>
    IEnumerator ConversasionStart() {
        lookAtTarget = true;
        yield return new WaitForSeconds(1.5f);
        Talk("Hello \n", string.Empty);
        yield return new WaitForSeconds(2.1f);
        moveForward = true;
        yield return new WaitForSeconds(1.9f);
        // Appended after the "Hello" line that is still showing.
        Talk("My name is "+botsName+".\n", "add");
        yield return new WaitForSeconds(3.9f);
        Talk("Let's be friends.", string.Empty);
        yield return new WaitForSeconds(4.1f);
        Talk("Loading smalltalk.exe...", string.Empty);
        yield return new WaitForSeconds(5.1f);
        Talk("Loading...", string.Empty);
        yield return new WaitForSeconds(3.1f);
        Talk("Still Loading...", string.Empty);
        yield return new WaitForSeconds(4.1f);
        Talk("010001001 weather 011101", string.Empty);
        yield return new WaitForSeconds(4.1f);
        Talk("10100111011010 politics", string.Empty);
        yield return new WaitForSeconds(3.1f);
        Talk("...", string.Empty);
        yield return new WaitForSeconds(5.1f);
        Talk("I am "+ botsName +".", string.Empty);
        yield return new WaitForSeconds(3.1f);
        Talk("I am friends with Putinfaust.", string.Empty);
        yield return new WaitForSeconds(5.1f);
        Talk("Is your name Putinfaust?", string.Empty);
        // Something else has to clear this flag within the window; if it does, the coroutine ends
        // with no reset.
        isWaitingForReply = true;
        yield return new WaitForSeconds(2f);
        yield return new WaitForSeconds(12.1f);
        if (isWaitingForReply) {
            // ResetVars calls StopAllCoroutines, which also ends this coroutine, already at its
            // last step.
            ResetVars();
        }
    }

    /// <summary>
    /// After 10 seconds this sets movement to 2 and distance to 1 and shows friendly materials,
    /// leaving the text colour unchanged.
    /// </summary>
    IEnumerator ConversasionIsFriend() {
        yield return new WaitForSeconds(2f);
        Talk("I am friends with Putinfaust.", string.Empty);
        yield return new WaitForSeconds(3f);
        Talk("If you're name is Putinfaust...", string.Empty);
        yield return new WaitForSeconds(3f);
        Talk("Then we are best friends.", string.Empty);
        yield return new WaitForSeconds(2f);
        moveSpeed = 2;
        distFromTargetToMove = 1;
        RpcFriendly();
    }

    /// <summary>
    /// After 14 seconds the angry look and seek mode turn on, and from then on SeekAndDestroy holds
    /// speed at 2.5 and distance at 0.2 every frame.
    /// </summary>
    IEnumerator ConversasionIsEnemy() {
        yield return new WaitForSeconds(2f);
        Talk("I am friends with Putinfaust.", string.Empty);
        yield return new WaitForSeconds(3f);
        Talk("If you're name is not Putinfaust.", string.Empty);
        yield return new WaitForSeconds(3f);
        Talk("Then we are not friends.", string.Empty);
        yield return new WaitForSeconds(3f);
        Talk("If we are not friends, then we are...", string.Empty);
        yield return new WaitForSeconds(3f);
        Talk("Loading...", string.Empty);
        yield return new WaitForSeconds(3f);
        RpcAngry();
        Talk("ENEMIES!", string.Empty);
        isSeekAndDestroy = true;
        yield return new WaitForSeconds(2f);
        Talk("DESTROY!", string.Empty);
        yield return new WaitForSeconds(2f);
        Talk("DESTROY ENEMIES!", string.Empty);
        yield return new WaitForSeconds(2f);
        Talk("DESTROY!", string.Empty);
    }

    /// <summary>
    /// Restores flags, movement values, arm pose, materials and text, and stops every coroutine on
    /// this object, including the one that called it.
    /// </summary>
    void ResetVars() {
        isWaitingForReply = false;
        lookAtTarget = false;
        moveForward = false;
        isSeekAndDestroy = false;
        distFromTargetToMove = 2;
        moveSpeed = 1;
        attackPhase1 = false;
        armsPivTrans.localEulerAngles = Vector3.zero;
        lerpAtackPersent = 0;

        StopAllCoroutines();

        foreach (Transform ey in eyesTrans) {
            ey.GetComponent<MeshRenderer>().material = eyesMat;
        }
        talkText.color = normalText;
        mouthTrans.GetComponent<MeshRenderer>().material = eyesMat;
        talkText.text = string.Empty;
    }

    /// <summary>
    /// Starts the arm swing that Attack carries out frame by frame.
    /// </summary>
    void RpcAttack() {
        attackPhase1 = true;
    }
    void RpcAngry() {
        foreach (Transform ey in eyesTrans) {
            ey.GetComponent<MeshRenderer>().material = eyesMatAngry;
        }
        talkText.color = angryText;
        mouthTrans.GetComponent<MeshRenderer>().material = eyesMatAngry;
    }
    void RpcNutral() {
        foreach (Transform ey in eyesTrans) {
            ey.GetComponent<MeshRenderer>().material = eyesMat;
        }
        talkText.color = normalText;
        mouthTrans.GetComponent<MeshRenderer>().material = eyesMat;
    }
    /// <summary>
    /// Unlike RpcAngry and RpcNutral, this does not change the text colour.
    /// </summary>
    void RpcFriendly() {
        foreach (Transform ey in eyesTrans) {
            ey.GetComponent<MeshRenderer>().material = eyesMatFriendly;
        }
        mouthTrans.GetComponent<MeshRenderer>().material = eyesMatFriendly;
    }
}
