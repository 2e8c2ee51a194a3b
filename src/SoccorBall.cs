using UnityEngine;

public class SoccorBall : MonoBehaviour {

    // Play a Ball Bounce Sound.

    public AudioSource bounceSoundAudio;

    void OnCollisionEnter (Collision _col) {

        float vol = Mathf.Clamp (_col.impulse.magnitude / 30, 0f, 1f);
        bounceSoundAudio.volume = vol;
        bounceSoundAudio.volume = vol;
        bounceSoundAudio.Play ();
    }

}
