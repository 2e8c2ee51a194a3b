using UnityEngine;

public class WeaponProjectileAim : MonoBehaviour
{
	private float bulletIterDist = 1f;
	private float bulletIterWait = 1f;
	private float bulletTracerMetersPerSecond = 1f;
	private float bulletSpeed = 3f; private float speedUpRate = 0.5f;
	private float maxRocketSpeed = 10f; float bulletDrop = 1.5f;
	bool bulletHasHit;
	public LineRenderer lineRend;
	void Start () {
		
	}
	
	void Update () {
		Aim ();
	}

	/// <summary>
	/// Draws a three-point preview of a rocket path by stepping this transform forward, then
	/// snapping it back.
	/// </summary>
	void Aim ()
	{
		// Each frame's preview starts at the rocket's start speed, as a fired rocket does.
		float speed = bulletSpeed;
		for (int i = 0; i< 3; i++) {

			// The line renderer needs at least 3 positions or SetPosition with index 2 fails.
			lineRend.SetPosition (i, transform.position);
			// Crawl along
			transform.Translate (0,0, bulletIterDist*speed);
			
			// Apply drag
			transform.localEulerAngles = transform.localEulerAngles + new Vector3 (bulletDrop, 0, 0);
			
			// Speed up
			if ( speed < maxRocketSpeed ){
				speed = speed + speedUpRate;
			}
		}
		// Restores the local pose so the next frame starts the preview from the muzzle again.
		transform.localPosition = Vector3.zero;
		transform.localEulerAngles = Vector3.zero;
		
		RaycastHit hitInfo;

	}

	void FireBullet ()
	{
		// Have we hit anything?
		RaycastHit hitInfo;
		if (Physics.BoxCast(transform.position,new Vector3(0.02f,0.02f,0.02f),transform.forward, out hitInfo,transform.rotation, bulletIterDist*bulletSpeed,PreLoadedObjects.instance.maskWeaponRocket, QueryTriggerInteraction.Ignore)) {
			// Projectile has hit something
		}
		
		// Crawl along
		transform.Translate (0,0, bulletIterDist*bulletSpeed);
		
		// Apply drag
		transform.localEulerAngles = transform.localEulerAngles + new Vector3 (bulletDrop, 0, 0);
		
		// Speed up
		if ( bulletSpeed < maxRocketSpeed ){
			bulletSpeed = bulletSpeed + speedUpRate;
		}
		// Set the bullet for the next projection
		this.Invoke("IterateBullet", bulletIterWait/bulletSpeed);
		
	}
	
	void IterateBullet ()
	{
		FireBullet ();
	}
}
