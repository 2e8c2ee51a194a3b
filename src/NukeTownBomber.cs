/*
 * Flies the bomber toward the drop point until the shared nukeIsDropped flag is set, then flies it
 * toward the after-drop point. The server releases the nuke when the bomber is within 3 units of
 * the drop point and sends the nuke's position to the clients by RPC. After the drop, the nuke is
 * pitched down over time.
 */
using UnityEngine;

public class NukeTownBomber : MonoBehaviour
{
    public Transform dropDestTrans;
    public Transform afterDropDestTrans;
    public GameObject nuke;

    private float speed = 16;

    private float lerpNukeRotDown;

    public NukeTownNuke nukeScript;
    void Start() {

    }

    // Update is called once per frame
    void Update() {

        if (!PlugInLevel.instance.nukeIsDropped)
        {
            transform.position = Vector3.MoveTowards(transform.position, dropDestTrans.position, speed * Time.deltaTime);

            // Only the server decides when to drop; clients learn of it through the RPC.
            if (NetworkSceneMaster.instance.isServer) {
                if ((Vector3.Distance(transform.position, dropDestTrans.position) < 3))
                {
                    // DropNuke sets nukeIsDropped, so the next frame takes the else branch and the
                    // drop fires once.
                    DropNuke(nuke.transform.position);
                    NetworkPIL.instance.RpcNukeEscapeDropNuke(nuke.transform.position);
                }
            }
        }
        else
        {
            transform.position = Vector3.MoveTowards(transform.position, afterDropDestTrans.position, speed * Time.deltaTime);

            // lerpNukeRotDown grows by 0.1 per second, so the pitch goes from 0 to 90 degrees over
            // 10 seconds. Lerp clamps values above 1.
            nuke.transform.eulerAngles = Vector3.Lerp(new Vector3(0, 0, 0), new Vector3(90, 0, 0),lerpNukeRotDown);
            lerpNukeRotDown += 0.1f * Time.deltaTime;
        }
        
    }

    /// <summary>
    /// Takes the release position so each peer starts the nuke from the point the server sent.
    /// Reparenting stops the nuke following the bomber, and turning off isKinematic hands it to
    /// physics at 50 units per second along the bomber's forward direction.
    /// </summary>
    public void DropNuke(Vector3 pos) {
        PlugInLevel.instance.nukeIsDropped = true;
        nuke.transform.position = pos;
        nuke.transform.parent = PlugInLevel.instance.gmToDeleteOnUndload.transform;

        nuke.GetComponent<Rigidbody>().isKinematic = false;
        nuke.GetComponent<Rigidbody>().velocity = transform.forward * 50;
        nukeScript.isLive = true;
    }

}
