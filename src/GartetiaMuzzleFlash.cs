/*
 * Pooled muzzle flash. MuzzleFlash poses the effect in world space at 1.3 times the given scale,
 * optionally parents it, shows both renderers and schedules MuzzleFlashOff. MuzzleFlashOff hides
 * the renderers and detaches the flash from any parent.
 */
using UnityEngine;
using UnityEngine.Networking;
public class GartetiaMuzzleFlash : MonoBehaviour {
	public PreLoadedObjects gartetiaScript;

	public MeshRenderer muzzleFlashMR;
	public MeshRenderer muzzleFlashSpriteMR;
	public Transform muzzleFlashSpriteTrans;
	public bool isInUse;

	void Awake () {
		MuzzleFlashOff ();
	}
	public void MuzzleFlash (float _duration, Transform _parrent, Vector3 _pos, Vector3 _eularRotNonLocal, float _scale) {
		if (isInUse) {
			CancelInvoke ();
		}
		transform.position = _pos;
		transform.eulerAngles = _eularRotNonLocal;
		transform.localScale = new Vector3 (_scale, _scale, _scale)*1.3F;
		if (_parrent != null) {
			transform.parent = _parrent;
		}
		isInUse = true;
		muzzleFlashMR.enabled = true;
		muzzleFlashSpriteMR.enabled = true;
		if (gartetiaScript.sceneMainCam != null) {
			// The sprite is aimed at the camera once per flash, not every frame.
			muzzleFlashSpriteTrans.LookAt (gartetiaScript.sceneMainCam.transform.position);
		}
		Invoke ("MuzzleFlashOff", _duration);
	}
	public void MuzzleFlashOff () {
		isInUse = false;
		muzzleFlashMR.enabled = false;
		muzzleFlashSpriteMR.enabled = false;
		transform.parent = null;
	}
}
