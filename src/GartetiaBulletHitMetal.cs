/*
 * A reusable metal-impact effect. Use places and scales the object at the hit point, turns it to
 * face along the surface normal and parents it to the given transform, or to nothing. It shows one
 * random bullet hole, flashes the light, plays particles and plays a random clip at a varied
 * volume and pitch. Its timers turn the light off after 0.03 s, stop the particles after 1 s and
 * deactivate the object after 10 s.
 */
using UnityEngine;

public class GartetiaBulletHitMetal : MonoBehaviour{
	public GameObject[] bulletHoleGMs;
	public Light impactLight;
	public ParticleSystem particles;
	public AudioSource audioS;
	public AudioClip[] audioClips;

	public void Use(Transform parent, Vector3 pos, Vector3 normal, float scale){
		// Clears timers left from an earlier Use, so a reused instance is not switched off early
		// by an old 10 s TurnOff.
		CancelInvoke();
		this.gameObject.SetActive(true);
		transform.localScale = new Vector3(scale, scale, scale);
		transform.position = pos;
		transform.rotation = Quaternion.LookRotation(normal);
		if(parent == null){
			transform.parent = null;
		}else{
			transform.parent = parent;
		}
		// Hides every hole first, so only one shows after the random pick below.
		foreach(GameObject bulletHoleGM in bulletHoleGMs){
			if(bulletHoleGM.activeSelf){
				bulletHoleGM.SetActive(false);
			}
		}
		// The int overload of Random.Range excludes the maximum, so with 3 holes this picks 0, 1
		// or 2; the arrays must not be empty.
		int rand = Random.Range (0, bulletHoleGMs.Length);
		bulletHoleGMs[rand].SetActive(true);
		
		impactLight.enabled = true;
		Invoke ("TurnOffLight", 0.03f);
		Invoke ("TurnOffParticles", 1f);
		Invoke ("TurnOff", 10f);
		
		particles.Play();
		
		rand = Random.Range (0, audioClips.Length);
		audioS.clip = audioClips[rand];
		audioS.volume = Random.Range(0.9f, 1f);
		audioS.pitch = Random.Range (0.8f, 1.2f);
		audioS.Play();
	}
	
	void TurnOffLight(){
		impactLight.enabled = false;
	}
	
	void TurnOffParticles(){
		particles.Stop();
	}
	
	void TurnOff(){
		this.gameObject.SetActive(false);
	}
	
}
