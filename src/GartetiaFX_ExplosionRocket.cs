/*
 * Plays a pooled rocket explosion. ExplodeStart places and scales the effect, starts both particle
 * systems, shows three morphing meshes and a light, and rewinds a three-stage state machine that
 * Update steps each frame. Each stage drives blend shapes on all three meshes at morphSpeed per
 * second. The light brightens through the first two stages and dims in the third, and ExplodeStop
 * then hides everything. Only SMR1's weights decide when a stage ends, so the other two meshes
 * follow in lockstep.
 */
using UnityEngine;
using UnityEngine.Networking;
public class GartetiaFX_ExplosionRocket : MonoBehaviour {
	public Light explosionLight;
	public ParticleSystem particleSys1;
	public ParticleSystem particleSys2;
	public SkinnedMeshRenderer SMR1;
	public SkinnedMeshRenderer SMR2;
	public SkinnedMeshRenderer SMR3;
	bool phase1 = true;
	bool phase2 = false;
	bool phase3 = false;
	float morphSpeed = 1300;
	float lightIntensityMuli = 13f;
	/// <summary>
	/// Awake runs once, so the 1.5x mesh enlargement and the random scatter use the scale the
	/// object has when created, not the _scale later passed to ExplodeStart. Each mesh is offset
	/// per axis by up to a fifth of the scale vector's length. For a unit scale that length is
	/// about 1.73, so the offset is up to about ±0.35.
	/// </summary>
	void Awake () {
		SMR1.transform.localScale *= 1.5F;
		SMR2.transform.localScale *= 1.5F;
		SMR3.transform.localScale *= 1.5F;
		SMR1.transform.position = transform.position + new Vector3 (Random.Range (-transform.localScale.magnitude, transform.localScale.magnitude), Random.Range (-transform.localScale.magnitude, transform.localScale.magnitude), Random.Range (-transform.localScale.magnitude, transform.localScale.magnitude)) / 5;
		SMR2.transform.position = transform.position + new Vector3 (Random.Range (-transform.localScale.magnitude, transform.localScale.magnitude), Random.Range (-transform.localScale.magnitude, transform.localScale.magnitude), Random.Range (-transform.localScale.magnitude, transform.localScale.magnitude)) / 5;
		SMR3.transform.position = transform.position + new Vector3 (Random.Range (-transform.localScale.magnitude, transform.localScale.magnitude), Random.Range (-transform.localScale.magnitude, transform.localScale.magnitude), Random.Range (-transform.localScale.magnitude, transform.localScale.magnitude)) / 5;
		SMR1.transform.rotation = Random.rotation;
		SMR2.transform.rotation = Random.rotation;
		SMR3.transform.rotation = Random.rotation;
		ExplodeStop ();
	}
	public void ExplodeStart (Vector3 _pos, float _scale) {
		transform.position = _pos;
		transform.localScale = new Vector3 (1,1,1) * _scale;
		// Intensity restarts at zero because every stage changes it by adding or subtracting,
		// never by setting it.
		explosionLight.intensity = 0;
		particleSys1.Play ();
		particleSys2.Play ();
		SMR1.enabled = true;
		SMR2.enabled = true;
		SMR3.enabled = true;
		explosionLight.enabled = true;
		SMR1.SetBlendShapeWeight (0, 0);
		SMR1.SetBlendShapeWeight (1, 0);
		SMR1.SetBlendShapeWeight (2, 0);
		SMR2.SetBlendShapeWeight (0, 0);
		SMR2.SetBlendShapeWeight (1, 0);
		SMR2.SetBlendShapeWeight (2, 0);
		SMR3.SetBlendShapeWeight (0, 0);
		SMR3.SetBlendShapeWeight (1, 0);
		SMR3.SetBlendShapeWeight (2, 0);
		phase1 = true; phase2 = false; phase3 = false;
		morphSpeed = 1300;
	}
	public void ExplodeStop () {
		SMR1.enabled = false;
		SMR2.enabled = false;
		SMR3.enabled = false;
		explosionLight.enabled = false;
		particleSys1.Stop ();
		particleSys2.Stop ();
	}
	void Update () { 
		// The stage blocks are plain ifs, not else-ifs, so when one stage ends the next begins in
		// the same frame. At 1300 per second and 60 frames per second, shape 0 gains about 21.7 a
		// frame and passes 100 after five frames.
		if (phase1) {
			if (SMR1.GetBlendShapeWeight (0) < 100) {
				explosionLight.intensity += lightIntensityMuli * Time.deltaTime;
			
				SMR1.SetBlendShapeWeight (0, SMR1.GetBlendShapeWeight (0) + morphSpeed * Time.deltaTime);
				SMR2.SetBlendShapeWeight (0, SMR2.GetBlendShapeWeight (0) + morphSpeed * Time.deltaTime);
				SMR3.SetBlendShapeWeight (0, SMR3.GetBlendShapeWeight (0) + morphSpeed * Time.deltaTime);
			} else {
				phase1 = false;
				phase2 = true;
			}
		}
		if (phase2) {
			if (SMR1.GetBlendShapeWeight (1) < 95) {
				explosionLight.intensity += lightIntensityMuli * Time.deltaTime;
				SMR1.SetBlendShapeWeight (0, SMR1.GetBlendShapeWeight (0) - morphSpeed * Time.deltaTime);
				// Shape 1 grows at half speed, 650 per second, so reaching 95 takes about nine
				// frames at 60 frames per second while shape 0 keeps falling.
				SMR1.SetBlendShapeWeight (1, SMR1.GetBlendShapeWeight (1) + morphSpeed * Time.deltaTime / 2);
				SMR2.SetBlendShapeWeight (0, SMR2.GetBlendShapeWeight (0) - morphSpeed * Time.deltaTime);
				SMR2.SetBlendShapeWeight (1, SMR2.GetBlendShapeWeight (1) + morphSpeed * Time.deltaTime / 2);
				SMR3.SetBlendShapeWeight (0, SMR3.GetBlendShapeWeight (0) - morphSpeed * Time.deltaTime);
				SMR3.SetBlendShapeWeight (1, SMR3.GetBlendShapeWeight (1) + morphSpeed * Time.deltaTime / 2);
			} else {
				phase2 = false;
				phase3 = true;
			}
		}
		if (phase3) {
			if (SMR1.GetBlendShapeWeight (2) < 95) {
				explosionLight.intensity -= lightIntensityMuli * 2 * Time.deltaTime;
				SMR1.SetBlendShapeWeight (1, SMR1.GetBlendShapeWeight (1) - morphSpeed * Time.deltaTime);
				SMR1.SetBlendShapeWeight (2, SMR1.GetBlendShapeWeight (2) + morphSpeed * Time.deltaTime);
				SMR2.SetBlendShapeWeight (1, SMR2.GetBlendShapeWeight (1) - morphSpeed * Time.deltaTime);
				SMR2.SetBlendShapeWeight (2, SMR2.GetBlendShapeWeight (2) + morphSpeed * Time.deltaTime);
				SMR3.SetBlendShapeWeight (1, SMR3.GetBlendShapeWeight (1) - morphSpeed * Time.deltaTime);
				SMR3.SetBlendShapeWeight (2, SMR3.GetBlendShapeWeight (2) + morphSpeed * Time.deltaTime);
			} else {
				// phase3 stays set after stopping, so ExplodeStop is called again each frame until
				// ExplodeStart resets the flags.
				ExplodeStop ();
			}
		}
	}
}
