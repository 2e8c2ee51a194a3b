/*
 * A desert-impact variant of the same timed light, particle and audio effect. Here the chosen
 * bullet hole is reparented to the hit transform instead of the effect itself. It also throws
 * every fragment rigidbody outward from the light's position. If any hole reference is null, it
 * asks PreLoadedObjects.instance to reset its desert hit array and returns before anything plays.
 */
using UnityEngine;

public class GartetiaBulletImpactDesert : MonoBehaviour{
	public Rigidbody[] fragmentRBs;
	public GameObject[] bulletHoleGMs;
	public Light impactLight;
	public ParticleSystem particles;
	public AudioSource audioS;
	public AudioClip[] audioClips;

	public void Use(Transform parent, Vector3 pos, Vector3 normal, float scale){
		CancelInvoke();
		this.gameObject.SetActive(true);
		transform.localScale = new Vector3(scale, scale, scale);
		transform.position = pos;
		transform.rotation = Quaternion.LookRotation(normal);
		foreach(GameObject bulletHoleGM in bulletHoleGMs){
			if(bulletHoleGM == null){
				PreLoadedObjects.instance.ResetDesertHitArray();
				return;
			}
			if(bulletHoleGM.activeSelf){
				bulletHoleGM.SetActive(false);
			}
			
		}
		int rand = Random.Range (0, bulletHoleGMs.Length);
		bulletHoleGMs[rand].SetActive(true);
		// Only the hole follows the hit object; the effect itself stays unparented.
		bulletHoleGMs[rand].transform.parent = parent;
		bulletHoleGMs[rand].transform.rotation = Quaternion.LookRotation(normal);
		// Forward equals the normal here, so the hole sits 0.01 units off the surface.
		bulletHoleGMs[rand].transform.position = pos + (bulletHoleGMs[rand].transform.forward * 0.01f);
		bulletHoleGMs[rand].transform.localScale = new Vector3(scale, scale, scale) * 1.5f;
		
		// Each fragment starts within 0.1 of the light. Its speed is 5 along the normal plus up to
		// 4 in a random direction, so from 1 to 9 in total.
		foreach(Rigidbody frag in fragmentRBs){
			frag.transform.position = impactLight.transform.position + Random.onUnitSphere * 0.1f;
			frag.velocity = transform.forward * 5f + Random.insideUnitSphere * 4f;
			frag.angularVelocity = Random.insideUnitSphere * 50f;
		}
		
		impactLight.enabled = true;
		Invoke ("TurnOffLight", 0.03f);
		Invoke ("TurnOffParticles", 1f);
		Invoke ("TurnOff", 10f);
		
		particles.Play();
		
		rand = Random.Range (0, audioClips.Length);
		audioS.clip = audioClips[rand];
		audioS.volume = Random.Range(0.6f, 0.8f);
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
