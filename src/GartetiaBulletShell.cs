using UnityEngine;

public class GartetiaBulletShell : MonoBehaviour{
	public Rigidbody rb;
	public Collider largeCol;
	public Collider smallCol;
	private bool isDelayingSound = true;

	void Awake(){
		StopUsing();
	}
	
	/// <summary>
	/// Launches a shell casing at the given pose, velocity and scale, with random spin. Both
	/// colliders start off. From 0.1 s, and then every 0.2 s, it picks the large collider when
	/// speed is above 2.5, else the small one. Collisions above relative speed 2 play a shell sound
	/// through PreLoadedObjects and add a random bounce. isDelayingSound mutes hits for 0.02 s
	/// after launch and for 0.3 s after each sound. StopUsing runs from Awake and after 10 s; it
	/// cancels all timers and deactivates the shell.
	/// </summary>
	public void Use(Vector3 pos, Vector3 eular, Vector3 vel, float _scale){
		transform.position = pos;
		transform.eulerAngles = eular;
		
		// Cancelling first drops any old InvokeRepeating and the pending StopUsing from a previous
		// launch.
		CancelInvoke();
		this.gameObject.SetActive(true);
        isDelayingSound = true;
        Invoke("StopDelaying", 0.02f);
        this.enabled = true;
		transform.position = pos;

		transform.localScale = new Vector3(_scale, _scale, _scale);
		
		
		rb.velocity = vel;
		rb.angularVelocity = Random.insideUnitSphere * 20f;
		smallCol.enabled = false;
		largeCol.enabled = false;
		Invoke ("SetColBasedOnVel", 0.1f);
        InvokeRepeating("SetColBasedOnVel", 0.2f, 0.2f);
		Invoke ("StopUsing", 10f);

	}

    void SetColBasedOnVel()
    {
        if (rb.velocity.magnitude > 2.5f)
        {
            largeCol.enabled = true;
            smallCol.enabled = false;
        }
        else
        {
            largeCol.enabled = false;
            smallCol.enabled = true;
        }

    }

	void OnCollisionEnter( Collision _col ){
        if (isDelayingSound) { return; }
		if(_col.relativeVelocity.magnitude > 2f){
			PreLoadedObjects.instance.UseAudioSource( PreLoadedObjects.instance.audioClip_BulletShell, null, transform.position, 20f, Random.Range(0.02f, 0.07f), 1.2f, 0.2f, true, 1.5f, true );
			rb.angularVelocity += Random.insideUnitSphere * 20;
			// The int overload of Random.Range gives x and z from -2 to 1, while y is always 1.
			rb.velocity += new Vector3(Random.Range(-2,2), Random.Range(1,2), Random.Range(-2,2));
            isDelayingSound = true;
            Invoke("StopDelaying", 0.3f);
		}
	}

    void StopDelaying()
    {
        isDelayingSound = false;
    }
	
	public void StopUsing(){
		CancelInvoke();
		this.gameObject.SetActive(false);
	}
}
