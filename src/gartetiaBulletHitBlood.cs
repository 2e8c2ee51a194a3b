using UnityEngine;

public class gartetiaBulletHitBlood : MonoBehaviour {

    public GameObject[] bulletHoleGMs;

    public Light impactLight;
    public ParticleSystem particlesBlood;
    public ParticleSystem particlesDust;

    public AudioSource audioS;
    public AudioClip[] audioClips;

    public void Use (int HitPlayerArrayID, int hitBoxArrayID, Vector3 localPos, Vector3 localEular, float velNormalMuli, int numOfBloodSpheres, float scale) {
        CancelInvoke ();
        gameObject.SetActive (true);

        velNormalMuli = Mathf.Clamp(velNormalMuli*0.4f,1,20);

        // Set Dynamic transform and attatch the bullet hit to the hitbox col that was hit
        transform.parent = PreLoadedObjects.instance.playerGARTETIA_PIPScripts [HitPlayerArrayID].gartetiaPlayerHealthScript.hitboxCols [hitBoxArrayID].transform;

        transform.localPosition = localPos;

        transform.localEulerAngles = localEular;

        // Deactivate all bullet holes so only one is on at a time.
        foreach (GameObject GM in bulletHoleGMs) {
            if (GM.activeSelf) {
                GM.SetActive (false);
            }
        }

        //Select a Bullet Hole to turn on in our next step.
        int arrayOption = Random.Range (0, bulletHoleGMs.Length);

        //Turn on light
        impactLight.enabled = true;

        //Turn off light
        Invoke ("TurnOffLight", 0.03f);

        Invoke ("TurnOffParticles", 5f);

        particlesDust.Play ();

        // This plays a random hit sound
        int audioOption = Random.Range (0, audioClips.Length);
        audioS.clip = audioClips [audioOption];
        audioS.volume = Random.Range (0.2f, 0.4f);
        audioS.pitch = Random.Range(0.8f, 1.2f);
        audioS.Play ();

        if (CanvasOptions.instance.isBloodFX == 1) {

            // Turn on a random bullet hole.
            bulletHoleGMs [arrayOption].SetActive (true);

            // Play FX
            particlesBlood.Play();

            // Spawn blood spheres
            for (int i = 0; i < numOfBloodSpheres; i++) {
                PreLoadedObjects.instance.UseBloodShereFX (transform.forward*velNormalMuli 
                    + Random.insideUnitSphere*1.5f 
                    + new Vector3(0, 1.7f, 0)
                    , transform.position + transform.forward*0.1f, scale);
            }
        }
    }

    void TurnOffLight () {
        impactLight.enabled = false;
    }

    void TurnOffParticles () {
        particlesBlood.Stop ();
        particlesDust.Stop ();
    }
}
