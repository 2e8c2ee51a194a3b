/*
 * Pooled debris piece. Use turns on rendering, collision and physics, launches the piece with
 * jittered velocity and spin, and schedules Off after the duration. Reusing a live piece first
 * cancels its pending Off.
 */
using UnityEngine;
using UnityEngine.Networking;
public class GartetiaImpactFrag : MonoBehaviour {
	public MeshRenderer mr;
	public Rigidbody rb;
	public Collider col;
	public bool isInUse;
	void Awake () {
		Off ();
	}
	public void Use (float _duration, Vector3 _pos, Vector3 _vel, float _scale) {
		if (isInUse) {
			CancelInvoke ();
		}
		float ranMax1 = 0.2f;
		transform.position = _pos;
		isInUse = true;
		mr.enabled = true;
		rb.isKinematic = false;
		col.enabled = true;
		// The int overload of Random.Range gives -4 to 3 per axis, and the whole sum is then
		// scaled by 0.8 to 1.2.
		rb.velocity = (_vel + new Vector3 (Random.Range (-4, 4), Random.Range (-4, 4), Random.Range (-4, 4))) * Random.Range (1 - ranMax1, 1 + ranMax1);
		rb.angularVelocity = _vel * _scale * Random.Range (1 - ranMax1, 1 + ranMax1);
		Invoke ("Off", _duration);
	}
	public void Off () {
		isInUse = false;
		mr.enabled = false;
		rb.isKinematic = true;
		col.enabled = false;
	}
}
