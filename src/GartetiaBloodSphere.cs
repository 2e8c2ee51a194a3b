/*
 * Pooled blood droplet. Awake hides the droplet and detaches its splat decals. Use activates it,
 * hides its old decals, sizes it and launches it with a velocity, then ignores collisions for 0.05
 * seconds. On the first collision after that, it casts six short axis-aligned rays, places a
 * randomly chosen decal on each surface hit, and deactivates itself until the next Use. While
 * enabled, it turns each frame to face the main camera.
 */
using UnityEngine; 

public class GartetiaBloodSphere : MonoBehaviour
{
    /// <summary>
    /// True from Use until StopDelaying runs 0.05 seconds later; collisions in that window are
    /// ignored.
    /// </summary>
    bool isDelaying;

    public Rigidbody rb;

    public GameObject[] splatsGM;

    public float scale;

    void Awake() {
        // Keeps Update (camera facing) off until Use enables it.
        enabled = false;
        foreach (GameObject go in splatsGM)
        {
            go.SetActive(false);
            go.transform.parent = null;
        }
        gameObject.SetActive(false);
    }

    public void Use(Vector3 pos, Vector3 vel, float _scale) {
        gameObject.SetActive(true);

        scale = _scale;

        foreach (GameObject go in splatsGM)
        {
            if (go == null)
            {
                // error... delete and start again..
                PreLoadedObjects.instance.ResetBloodSphereArray();
                return;
            }
            // Reusing a sphere clears the decals it left from its previous launch.
            if (go.activeSelf)
            {
                go.SetActive(false);
            }
        }

        enabled = true;
        transform.position = pos;
        // The requested scale is divided by three, e.g. _scale 0.3 gives 0.1 on each axis.
        transform.localScale = new Vector3(scale, scale, scale) / 3;
        rb.velocity = vel;
        isDelaying = true;
        Invoke("StopDelaying", 0.05f);
        return;
    }

    void Update() {
        transform.LookAt(PreLoadedObjects.instance.sceneMainCam.transform.position);
    }

    void OnCollisionEnter(Collision _col) {
        if (isDelaying){
            return;
        }

        // RayCastAndSpawnSplat ends by deactivating the sphere, so only the first collision after
        // the delay produces splats.
        RayCastAndSpawnSplat();


    }

    void StopDelaying() {
        isDelaying = false;
    }

    void RayCastAndSpawnSplat() {
        // The decal index is random and is picked again after each placed splat.
        int upTo = Random.Range(0, splatsGM.Length);

        float checkDist = 0.2f;
        // Added to splatScale 3.7, so each decal is about 3.73 to 3.732 across. randRot is a roll
        // of up to 200 degrees either way, shared by every splat from this call.
        float randScaleChange = Random.Range(0.03f, 0.032f);
        float randRot = Random.Range(-200.0f, 200.0f);
        // Lifts each decal 0.01 off the surface along its normal so it does not sit exactly in the
        // surface plane.
        float surfOffset = 0.01f;
        RaycastHit hit;

        float splatScale = 3.7f;

        // Six rays of length 0.2 are cast from the sphere's centre along +x, -x, +y, -y, +z and
        // -z, limited to maskBloodSplat. Each ray that hits places one decal.
        if (Physics.Raycast(transform.position, new Vector3(1, 0, 0), out hit, checkDist, PreLoadedObjects.instance.maskBloodSplat))
        {
            splatsGM[upTo].transform.position = hit.point + (hit.normal * surfOffset);
            splatsGM[upTo].transform.localScale = new Vector3(splatScale, splatScale, splatScale) + new Vector3(randScaleChange, randScaleChange, randScaleChange);
            // Parented to the struck object so the decal moves with it.
            splatsGM[upTo].transform.parent = hit.collider.transform;
            // Forward is aligned with the surface normal, then the random roll about local z
            // varies the decal's look.
            splatsGM[upTo].transform.rotation = Quaternion.LookRotation(hit.normal);
            splatsGM[upTo].transform.localEulerAngles += new Vector3(0, 0, randRot);
            splatsGM[upTo].SetActive(true);
            upTo = Random.Range(0, splatsGM.Length);
        }

        if (Physics.Raycast(transform.position, new Vector3(-1, 0, 0), out hit, checkDist, PreLoadedObjects.instance.maskBloodSplat))
        {
            splatsGM[upTo].transform.position = hit.point + (hit.normal * surfOffset);
            splatsGM[upTo].transform.localScale = new Vector3(splatScale, splatScale, splatScale) + new Vector3(randScaleChange, randScaleChange, randScaleChange);
            splatsGM[upTo].transform.parent = hit.collider.transform;
            splatsGM[upTo].transform.rotation = Quaternion.LookRotation(hit.normal);
            splatsGM[upTo].transform.localEulerAngles += new Vector3(0, 0, randRot);
            splatsGM[upTo].SetActive(true);
            upTo = Random.Range(0, splatsGM.Length);
        }

        if (Physics.Raycast(transform.position, new Vector3(0, 1, 0), out hit, checkDist, PreLoadedObjects.instance.maskBloodSplat))
        {
            splatsGM[upTo].transform.position = hit.point + (hit.normal * surfOffset);
            splatsGM[upTo].transform.localScale = new Vector3(splatScale, splatScale, splatScale) + new Vector3(randScaleChange, randScaleChange, randScaleChange);
            splatsGM[upTo].transform.parent = hit.collider.transform;
            splatsGM[upTo].transform.rotation = Quaternion.LookRotation(hit.normal);
            splatsGM[upTo].transform.localEulerAngles += new Vector3(0, 0, randRot);
            splatsGM[upTo].SetActive(true);
            upTo = Random.Range(0, splatsGM.Length);
        }

        if (Physics.Raycast(transform.position, new Vector3(0, -1, 0), out hit, checkDist, PreLoadedObjects.instance.maskBloodSplat))
        {
            splatsGM[upTo].transform.position = hit.point + (hit.normal * surfOffset);
            splatsGM[upTo].transform.localScale = new Vector3(splatScale, splatScale, splatScale) + new Vector3(randScaleChange, randScaleChange, randScaleChange);
            splatsGM[upTo].transform.parent = hit.collider.transform;
            splatsGM[upTo].transform.rotation = Quaternion.LookRotation(hit.normal);
            splatsGM[upTo].transform.localEulerAngles += new Vector3(0, 0, randRot);
            splatsGM[upTo].SetActive(true);
            upTo = Random.Range(0, splatsGM.Length);
        }

        if (Physics.Raycast(transform.position, new Vector3(0, 0, 1), out hit, checkDist, PreLoadedObjects.instance.maskBloodSplat))
        {
            splatsGM[upTo].transform.position = hit.point + (hit.normal * surfOffset);
            splatsGM[upTo].transform.localScale = new Vector3(splatScale, splatScale, splatScale) + new Vector3(randScaleChange, randScaleChange, randScaleChange);
            splatsGM[upTo].transform.parent = hit.collider.transform;
            splatsGM[upTo].transform.rotation = Quaternion.LookRotation(hit.normal);
            splatsGM[upTo].transform.localEulerAngles += new Vector3(0, 0, randRot);
            splatsGM[upTo].SetActive(true);
            upTo = Random.Range(0, splatsGM.Length);
        }

        if (Physics.Raycast(transform.position, new Vector3(0, 0, -1), out hit, checkDist, PreLoadedObjects.instance.maskBloodSplat))
        {
            splatsGM[upTo].transform.position = hit.point + (hit.normal * surfOffset);
            splatsGM[upTo].transform.localScale = new Vector3(splatScale, splatScale, splatScale) + new Vector3(randScaleChange, randScaleChange, randScaleChange);
            splatsGM[upTo].transform.parent = hit.collider.transform;
            splatsGM[upTo].transform.rotation = Quaternion.LookRotation(hit.normal);
            splatsGM[upTo].transform.localEulerAngles += new Vector3(0, 0, randRot);
            splatsGM[upTo].SetActive(true);
            upTo = Random.Range(0, splatsGM.Length);
        }
        // Runs whether or not any ray hit, which returns the sphere to the inactive pool.
        gameObject.SetActive(false);
    }
}
