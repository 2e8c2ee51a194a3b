/*
 * Plays one clip through the attached AudioSource at a given place, optionally attached to a
 * parent transform, with volume and pitch randomized around the requested values. It then checks
 * once a second and switches the AudioSource component off when the clip has finished.
 */
using UnityEngine;

public class GartetiaAudioSource : MonoBehaviour
{
    public AudioSource AS;


    public void PlayClip(AudioClip _clip, Transform _parrentTrans, Vector3 _pos, float _maxDist, float _volume, float _pitch, float randVariance, bool _3d, float _doplerLevel, bool _LinFallOff)
    {

        // Clears any pending check from an earlier play so only one once-a-second check chain runs
        // for this source.
        CancelInvoke();

        if (!AS.isActiveAndEnabled)
        {
            AS.enabled = true;
        }
        

        if (_parrentTrans != null)
        {
            transform.parent = _parrentTrans;
        }
        else {
            transform.parent = null;
        }
        // Set after parenting, so the world position is _pos whatever the parent is.
        transform.position = _pos;

        AS.clip = _clip;
        // The same variance widens both ranges, e.g. _volume 0.8, _pitch 1, randVariance 0.1 gives
        // volume 0.7 to 0.9 and pitch 0.9 to 1.1.
        AS.volume = Random.Range(_volume - randVariance, _volume + randVariance);
        AS.pitch = Random.Range(_pitch - randVariance, _pitch + randVariance);
        AS.maxDistance = _maxDist;
        AS.dopplerLevel = _doplerLevel;

        if (_LinFallOff)
        {
            AS.rolloffMode = AudioRolloffMode.Linear;
        }
        else {
            AS.rolloffMode = AudioRolloffMode.Logarithmic;
        }

        if (_3d)
        {
            AS.spatialBlend = 1;
        }
        else {
            AS.spatialBlend = 0;
        }
        
        AS.Play();
        Invoke("DisableIfDonePlaying", 1);
    }

    /// <summary>
    /// Schedules itself again every second while the clip plays; once it stops, only the
    /// AudioSource component is disabled, not the GameObject.
    /// </summary>
    void DisableIfDonePlaying() {

        if (!AS.isPlaying)
        {
            if (AS.isActiveAndEnabled)
            {
                AS.enabled = false;
            }
            CancelInvoke();
        }
        else {
            Invoke("DisableIfDonePlaying", 1);
        }
    }
}
