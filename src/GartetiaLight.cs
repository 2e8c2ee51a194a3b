/*
 * Pooled light. LightOn sets range, intensity, color, position, optional parent and shadows, then
 * schedules LightOff after the duration. A light that is reused has its earlier timer cancelled
 * first.
 */
using UnityEngine;
using UnityEngine.Networking;
public class GartetiaLight : MonoBehaviour {
	public Light lightGartetia;
	public bool isInUse;


	void Awake () {
		LightOff ();
	}
	public void LightOn (float _duration, Transform _parrent, Vector3 _pos, Color _color, float _intensity, float _range, int shadow_0None_1Soft_2Hard) {
		if (isInUse) {
			CancelInvoke ();
		}
		// Values other than 0, 1 or 2 leave the previous shadow mode in place.
		if (shadow_0None_1Soft_2Hard == 0) {
			lightGartetia.shadows = LightShadows.None;
		}
		if (shadow_0None_1Soft_2Hard == 1) {
			lightGartetia.shadows = LightShadows.Soft;
		}
		if (shadow_0None_1Soft_2Hard == 2) {
			lightGartetia.shadows = LightShadows.Hard;
		}
		isInUse = true;
		lightGartetia.enabled = true;
		lightGartetia.range = _range;
		lightGartetia.intensity = _intensity;
		lightGartetia.color = _color;
		transform.position = _pos;
		if (_parrent != null) {
			transform.parent = _parrent;
		}
		Invoke ("LightOff", _duration);
	}
	/// <summary>
	/// Only disables the light; any parent set by LightOn stays attached.
	/// </summary>
	public void LightOff () {
		isInUse = false;
		lightGartetia.enabled = false;
	}
}
