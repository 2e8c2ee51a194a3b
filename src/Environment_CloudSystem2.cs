/*
 * Keeps a moving field of clouds: this object slides along its own forward axis, and every cloud
 * it spawns is parented to it so the clouds drift with it. Start finds a sun transform if none is
 * assigned, fills the sky with 30 clouds and starts three timers: a new cloud every 8 seconds, a
 * distance sweep every 10 seconds and a position check every 20 seconds. Each cloud gets a random
 * prefab, a uniform scale, optional flips and one or two light-ray children turned to the sun's
 * rotation. Clouds are found again through their Environment_Cloud2 component, so only clouds
 * carrying it are reset or removed.
 */
using UnityEngine;

public class Environment_CloudSystem2 : MonoBehaviour
{
    /// <summary>
    /// One prefab is picked at random for each cloud, so this array must not be empty.
    /// </summary>
    public GameObject[] clouds_Prefab;
    /// <summary>
    /// Light-ray prefabs, picked the same way for each ray.
    /// </summary>
    public GameObject[] cloudLightRays;
    /// <summary>
    /// Every light ray is spawned with this transform's rotation.
    /// </summary>
    public Transform SunDirection;

    /// <summary>
    /// Units per second that the mover travels along its local z axis.
    /// </summary>
    private int cloudMoverSpeed = 7;
    // Use this for initialization
    void Start()
    {
        // Falls back to a scene object named "Directional Light" only when nothing was assigned in
        // the inspector.
        if (SunDirection == null)
        {
            GameObject sunGo = GameObject.Find("Directional Light");
            if (sunGo != null)
            {
                SunDirection = sunGo.transform;
            }
            else
            {
                Debug.LogError("no sun found by name of directional light");
            }
        }

        // Method names are passed as strings, so renaming any of these methods breaks its timer.
        InvokeRepeating("CheckCloudMoverPos", 20, 20);
        InvokeRepeating("SpawnClound", 8.0f, 8.0f);
        InvokeRepeating("CheckEachCloudDist", 10.0f, 10.0f);
        SpawnClusterOfCloudsForRoundStart();
    }

    // Update is called once per frame
    void Update()
    {
        // With a mover facing world +z from the origin, it is at z 140 at the 20 s check and 280
        // at 40 s. At 60 s it reaches 420, which is past 300, so it gets reset.
        transform.Translate(0.0f, 0f, cloudMoverSpeed * Time.deltaTime);

    }

    void SpawnClound()
    {
        // Timed calls do nothing while this object is inactive.
        if (!gameObject.activeSelf)
            return;

        // The x range is -500 to 499 and the height is 50 to 79, because integer Random.Range
        // excludes its maximum. Both z bounds are -500, so every timed cloud starts on the z =
        // -500 edge.
        GameObject cloudGo = Instantiate(clouds_Prefab[Random.Range(0, clouds_Prefab.Length)], new Vector3(Random.Range(-500, 500), Random.Range(50, 80), Random.Range(-500, -500)), transform.rotation);
        // The integer overload gives a whole scale from 1 to 5.
        float cloudScale = Random.Range(1, 6);
        cloudGo.transform.localScale = new Vector3(cloudScale, cloudScale, cloudScale);

        // Each flip has an independent 50% chance.
        int flipUp = Random.Range(0, 2);
        int flipOther = Random.Range(0, 2);
        if (flipUp == 0)
        {
            cloudGo.transform.localEulerAngles += new Vector3(180, 0, 0);
        }
        if (flipOther == 0)
        {
            cloudGo.transform.localEulerAngles += new Vector3(0, 180, 0);
        }

        // Gives one or two rays per cloud.
        int numOfLights = Random.Range(1, 3);
        for (int i = 0; i < numOfLights; i++)
        {
            GameObject lightRayGo = Instantiate(
                cloudLightRays[Random.Range(0, cloudLightRays.Length)],
                cloudGo.transform.position,
                SunDirection.rotation);
            // The ray's offset grows with the cloud: a scale of 4 allows up to ±4 in x and ±12 in
            // z.
            lightRayGo.transform.position += new Vector3(Random.Range(-1.0f * cloudScale, 1.0f * cloudScale), 0.0f, Random.Range(-3.0f * cloudScale, 3.0f * cloudScale));
            float newLightScale = Random.Range(1.0f, 3.2f);
            lightRayGo.transform.localScale = new Vector3(newLightScale, newLightScale, newLightScale);
            // Parenting to the cloud makes the ray move and get destroyed with it.
            lightRayGo.transform.parent = cloudGo.transform;
        }

        // Setting the parent keeps the world position, so the cloud stays where it was placed and
        // then moves with the mover.
        cloudGo.transform.parent = transform;
    }

    void CheckCloudMoverPos()
    {
        if (!gameObject.activeSelf)
            return;

        // Checked only every 20 seconds, so the mover can overshoot 300 by up to about 140 units
        // before it is reset.
        if (transform.position.z > 300.0f)
        {
            ResetCloudMoverPos();
        }

    }

    void ResetCloudMoverPos()
    {
        // Clouds are detached first so their world positions stay put. Otherwise they would jump
        // back along with the mover when it returns to the origin.
        Environment_Cloud2[] cloudArray = GameObject.FindObjectsOfType<Environment_Cloud2>();
        foreach (Environment_Cloud2 cloudScript in cloudArray)
        {
            cloudScript.gameObject.transform.parent = null;
        }
        transform.position = new Vector3(0, 0, 0);

        foreach (Environment_Cloud2 cloudScript in cloudArray)
        {
            // Reattaching lets the clouds go on drifting from where they already are.
            cloudScript.transform.parent = transform;
        }
    }

    void CheckEachCloudDist()
    {
        if (!gameObject.activeSelf)
            return;

        int cloudCount = 0;
        // Only objects with an Environment_Cloud2 component are considered.
        Environment_Cloud2[] cloudArray = GameObject.FindObjectsOfType<Environment_Cloud2>();
        foreach (Environment_Cloud2 cloudScript in cloudArray)
        {
            cloudCount++;
            // The test uses world z. A cloud spawned at -500 and moving at 7 units per second
            // lasts about 1000 / 7 ≈ 143 s, because the mover resets leave cloud world positions
            // unchanged.
            if (cloudScript.transform.position.z > 500.0f)
            {
                Destroy(cloudScript.gameObject);
                // The log line is written only on a dedicated server.
                if (NetworkSceneMaster.instance.isDedicatedServer)
                    LogToTextFile.instance.WriteToServerRPCDebugLogIfDed("Destroy Called In - environment_CloudSys2 CheckEachCloudDist");
            }

        }
    }

    void SpawnClusterOfCloudsForRoundStart()
    {
        // The number of clouds created at once when the round starts.
        int newCloudCount = 30;
        for (int i = 0; i < newCloudCount; i++)
        {

            // Unlike the timed spawn, z spans -500 to 499 here, so the whole area is filled at the
            // start rather than one edge.
            GameObject cloudGo = Instantiate(clouds_Prefab[Random.Range(0, clouds_Prefab.Length)], new Vector3(Random.Range(-500, 500), Random.Range(50, 80), Random.Range(-500, 500)), transform.rotation);
            float cloudScale = Random.Range(1, 6);
            cloudGo.transform.localScale = new Vector3(cloudScale, cloudScale, cloudScale);

            int flipUp = Random.Range(0, 2);
            int flipOther = Random.Range(0, 2);
            if (flipUp == 0)
            {
                cloudGo.transform.localEulerAngles += new Vector3(180, 0, 0);
            }
            if (flipOther == 0)
            {
                cloudGo.transform.localEulerAngles += new Vector3(0, 180, 0);
            }

            int numOfLights = Random.Range(1, 3);
            for (int j = 0; j < numOfLights; j++)
            {
                GameObject lightRayGo = Instantiate(
                    cloudLightRays[Random.Range(0, cloudLightRays.Length)],
                    cloudGo.transform.position,
                    SunDirection.rotation);
                lightRayGo.transform.position += new Vector3(Random.Range(-1.0f * cloudScale, 1.0f * cloudScale), 0.0f, Random.Range(-3.0f * cloudScale, 3.0f * cloudScale));
                float newLightScale = Random.Range(1.0f, 3.2f);
                lightRayGo.transform.localScale = new Vector3(newLightScale, newLightScale, newLightScale);
                lightRayGo.transform.parent = cloudGo.transform;
            }
            cloudGo.transform.parent = transform;
        }
    }
}
