/*
 * Runs a supply crate from release to removal. Use places the crate, gives it a starting velocity,
 * and schedules the parachute to open after a delay and the crate to be replaced after 300
 * seconds. On the server, landing is detected once the crate's speed falls below 0.3, starting 3
 * seconds after the chute opens; the server then calls CrateLands and sends an RPC with the
 * crate's slot and size. A local player who bumps a closed crate asks the server to open it.
 * OpenBox spawns the item, swaps the closed body for loose open pieces and schedules the crate's
 * removal.
 */
using UnityEngine;

public class ItemBox : MonoBehaviour
{
    /// <summary>
    /// The slot in PreLoadedObjects' small-box array, which DestroyObject refills.
    /// </summary>
    public int arrayID;//Host use only;
    public Rigidbody rbBoxClosed;
    public Collider colBoxClosed;
    public Collider[] colBoxOpenArray;
    public Rigidbody[] rbBoxOpenArray;
    public bool isBoxOpen = false;
    /// <summary>
    /// Size code: 1 for small, 2 for large, 0 if neither is set. It is sent with the landing RPC
    /// and the open command.
    /// </summary>
    public bool isSmallBox;
    public bool isLargeBox;
    public bool chuteOpened;

    public int itemID;//itemID is being assigned to ItemBox rather then ItemDropPlane because it is used later on - server's itemID is the only one that matters

    public Transform paraAttachTrans;
    public GartetiaParaCrate parachuteScript;

    public Transform itemSpawnTrans;//used to spawn items for local
    public bool hasLanded;
    private Vector3 openVel = Vector3.zero;
    private Vector3 openPos = Vector3.zero;

    public int dropItemArrayID;//This is included for the start up UpdateGARTETIA function on the planeDrop and its children;

    /// <summary>
    /// Becomes true 3 seconds after the chute opens and enables the server's speed check.
    /// </summary>
    bool isLookingForLanding = false;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Nothing below runs until a NetworkPIL exists, including the chute movement.
        if (NetworkPIL.instance == null)
        {
            return;
        }
        //only happens on server
        if (NetworkPIL.instance.isServer && !hasLanded)
        {
            if (isLookingForLanding)
            {
                // A speed of 0.25 counts as landed, while 0.35 does not.
                if (rbBoxClosed.velocity.magnitude < 0.3f)
                {
                    int itemBoxType = 0;
                    if (isSmallBox)
                    {
                        itemBoxType = 1;
                    }
                    if (isLargeBox)
                    {
                        itemBoxType = 2;
                    }
                    CrateLands();
                    NetworkPIL.instance.CallRpcCrateLands(arrayID, itemBoxType);
                    hasLanded = true;
                }

            }
        }

        // While the chute is closed and openPos is non-zero, the crate is pulled toward openPos at
        // fallSpeed. The chute opens once the crate is within 1 unit.
        if (!chuteOpened)
        {
            if (openPos != Vector3.zero)
            {
                transform.position = Vector3.MoveTowards(transform.position, openPos, fallSpeed * Time.deltaTime);
                if (Vector3.Distance(transform.position, openPos) < 1.0f)
                {
                    OpenChute();
                }
            }
        }

    }

    public void Use(Vector3 pos, Vector3 _eular, Vector3 _vel, int secondsUntilChuteOpens, int _itemID, int _dropItemArrayID)
    {
        // Whole seconds are passed to Invoke as the chute delay.
        Invoke("OpenChute", secondsUntilChuteOpens);
        dropItemArrayID = _dropItemArrayID;

        itemID = _itemID;
        isBoxOpen = false;
        transform.position = pos;
        transform.eulerAngles = _eular;

        rbBoxClosed.velocity = _vel;

        gameObject.SetActive(true);

        // Replaces the crate after 300 seconds even if it is never opened.
        Invoke("ReplaceCrate", 300.0f);
    }

    float fallSpeed = 10.0f;

    public void OpenChute()
    {
        // Stops the timed call and the openPos path from each attaching a parachute.
        if (chuteOpened)
            return;

        Invoke("SetIsLookingForLandingTrue", 3);
        rbBoxClosed.velocity = openVel;
        chuteOpened = true;
        // The chute is attached at paraAttachTrans to the closed body, and arrayID identifies
        // which crate it belongs to.
        PreLoadedObjects.instance.UseParaCrateChuteSmall(paraAttachTrans.position, rbBoxClosed, arrayID);
    }

    void SetIsLookingForLandingTrue()
    {
        isLookingForLanding = true;
    }

    public void OpenBox(int ItemID, int itemArrayID)
    {
        // Opening a crate in mid-air counts as landing, which also detaches any chute.
        if (!hasLanded)
            CrateLands();
        itemID = ItemID;
        // Item ID 1 spawns a sniper and ID 2 a bazooka. Any other ID still opens the crate, but no
        // item appears.
        if (itemID == 1)
        {
            PreLoadedObjects.instance.UseDropItemSniper(itemSpawnTrans.position, itemSpawnTrans.eulerAngles, rbBoxClosed.velocity, 1, 21, 7, itemArrayID);
        }
        if (itemID == 2)
        {
            PreLoadedObjects.instance.UseDropItemBazooka(itemSpawnTrans.position, itemSpawnTrans.eulerAngles, rbBoxClosed.velocity, 1, 6, 1, itemArrayID);
        }

        PreLoadedObjects.instance.UseAudioSource(PreLoadedObjects.instance.audioClips_BoxOpen, null, transform.position, 20.0f, 1f, 1.0f, 0.1f, true, 1f, true);
        isBoxOpen = true;
        // The closed body is frozen and its collider turned off, so the separate open pieces take
        // over the physics.
        rbBoxClosed.isKinematic = true;
        colBoxClosed.enabled = false;

        foreach (Collider col in colBoxOpenArray)
        {
            col.enabled = true;
        }
        foreach (Rigidbody rb in rbBoxOpenArray)
        {
            rb.isKinematic = false;
        }

        // Replacement starts 5 seconds after opening, and DestroyObject follows 1 second later.
        Invoke("ReplaceCrate", 5);

    }

    void OnCollisionEnter(Collision col)
    {
        // An open crate ignores touches.
        if (isBoxOpen)
        {
            return;
        }
        if (col.collider.CompareTag("Player"))
        {
            playerPlugInScript playerScript = col.collider.GetComponent<playerPlugInScript>();

            if (!playerScript.isLocalPlayer)
            {
                //user is on another machine - no interacting with their items on my machine
                return;
            }


            int gartetiaBoxType = 0;
            if (isSmallBox)
                gartetiaBoxType = 1;
            if (isLargeBox)
                gartetiaBoxType = 2;

            // The server decides the outcome, so nothing changes locally here.
            playerScript.playerWhoIsControllingMeMasterScript.npToPIL.CallCmdPlayerOpenCrate( arrayID, gartetiaBoxType);
        }
    }

    public void CrateLands()
    {
        // Repeated calls do nothing, so landing can come from the server check, OpenBox or
        // ReplaceCrate without detaching the chute twice.
        if (hasLanded)
        {
            return;
        }
        isLookingForLanding = false;
        hasLanded = true;
        if (chuteOpened)
        {
            parachuteScript.Detatch();
        }

    }

    void ReplaceCrate()
    {
        if (!hasLanded)
            CrateLands();
        // Waits one more second before the crate is removed.
        Invoke("DestroyObject", 1.0f);
    }

    void DestroyObject()
    {
        if (NetworkSceneMaster.instance.isDedicatedServer)
            LogToTextFile.instance.WriteToServerRPCDebugLogIfDed("Destroy Called In - itemBox DestroyObject");
        // Cancels this crate's remaining timers, such as the 300-second replacement still pending
        // after an early open.
        CancelInvoke();
        if (isSmallBox)
        {
            // A fresh, inactive small crate takes over the same slot with the same arrayID, so the
            // pool slot stays filled.
            GameObject newGO = Instantiate(PreLoadedObjects.instance.itemBoxSmallPrefab, Vector3.zero, Quaternion.Euler(Vector3.zero));
            PreLoadedObjects.instance.itemBoxSmallArray[arrayID] = newGO.GetComponent<ItemBox>();
            PreLoadedObjects.instance.itemBoxSmallArray[arrayID].gameObject.SetActive(false);
            PreLoadedObjects.instance.itemBoxSmallArray[arrayID].arrayID = arrayID;
            PreLoadedObjects.instance.itemBoxSmallArray[arrayID].isSmallBox = true;
        }
        if (isLargeBox)
        {
            // A large crate only logs a message and is not replaced.
            DebugConsole.Log("no box to destroy");
        }
        Destroy(gameObject);
    }
}
