/*
 * Parachute hinged to a crate or a player. Update unfolds the canopy blend shape from 100 to zero
 * while raising drag on the top, middle and bottom rigidbodies in step. Detatch breaks the hinge
 * and pushes the canopy sideways. Off, five seconds later, puts a fresh inactive copy in this
 * chute's pool slot and destroys this one.
 */
using UnityEngine;
using UnityEngine.Networking;
public class GartetiaParaCrate : MonoBehaviour {
	public int arrayID;
	public Rigidbody rbTop;
	public Rigidbody[] rbMidArray;
	public Rigidbody[] rbBottomArray;
	bool chuteOpen;
	public SkinnedMeshRenderer chuteSkinnedMeshRend;
	public GameObject AttachGM;
	HingeJoint tempHinge;
	Vector3 blowAwayLandedChuteDir = Vector3.zero;
	float topDrag = 6F, midDrag = 5F, bottomDrag = 4F;
	void Awake () {
		// Drag starts at zero, so the chute falls freely until Update ramps it up as the canopy
		// opens.
		rbTop.drag = 0F;
		foreach (Rigidbody _rb in rbMidArray) { 
			_rb.drag = 0F;
		}
		foreach (Rigidbody _rb in rbBottomArray) { 
			_rb.drag = 0F;
		}
		chuteSkinnedMeshRend.SetBlendShapeWeight (0, 100);
	}
	void Update () {
		if (!chuteOpen) {
			if (chuteSkinnedMeshRend.GetBlendShapeWeight (0) > 0.01F) {
				chuteSkinnedMeshRend.SetBlendShapeWeight (0, chuteSkinnedMeshRend.GetBlendShapeWeight (0) - 200 * Time.deltaTime);
				// Drag rises as the weight falls. At weight 50 the top drag is 6 minus 3, so 3,
				// and it reaches the full value at zero. The weight drops 200 per second, so
				// opening takes about half a second.
				rbTop.drag = topDrag - Mathf.Clamp (chuteSkinnedMeshRend.GetBlendShapeWeight (0) / 100F * topDrag, 0F, topDrag);
				foreach (Rigidbody _rb in rbMidArray) { 
					_rb.drag = midDrag - Mathf.Clamp (chuteSkinnedMeshRend.GetBlendShapeWeight (0) / 100F * midDrag, 0F, midDrag);
				}
				foreach (Rigidbody _rb in rbBottomArray) { 
					_rb.drag = bottomDrag - Mathf.Clamp (chuteSkinnedMeshRend.GetBlendShapeWeight (0) / 100F * bottomDrag, 0F, bottomDrag);
				}
			} else {
				chuteOpen = true;
			}
		}
		if (blowAwayLandedChuteDir != Vector3.zero) {
			// Once Detatch sets the direction, this accelerates the top body along world +X every
			// frame, regardless of its mass.
			rbTop.AddForce (blowAwayLandedChuteDir * 100, ForceMode.Acceleration);
		}
	}
	/// <summary>
	/// The arrayID parameter hides the field. It picks the item box slot, while the field that Off
	/// uses is left unchanged.
	/// </summary>
	public void Use (Vector3 _attachPos, Rigidbody _attachRB, int arrayID) {
		topDrag = 6F; midDrag = 5F; bottomDrag = 4F;
		PreLoadedObjects.instance.itemBoxSmallArray [arrayID].parachuteScript = this;
		gameObject.SetActive (true);
		transform.position = _attachPos;
		tempHinge = AttachGM.gameObject.AddComponent<HingeJoint> ();
		tempHinge.connectedBody = _attachRB;
	}
	public void UseForPlayer (Vector3 _attachPos, Rigidbody _attachRB, int playerID) {
		// Player chutes use lower drag than crate chutes.
		topDrag = 3F; midDrag = 2F; bottomDrag = 1F;
		PreLoadedObjects.instance.playerGARTETIA_PIPScripts[playerID].gartetiaPlayerParachuteScript.paraCrateScript = this;
		gameObject.SetActive (true);
		transform.position = _attachPos;
		tempHinge = AttachGM.gameObject.AddComponent<HingeJoint> ();
		tempHinge.connectedBody = _attachRB;
	}
	public void Detatch () {
		if (NetworkSceneMaster.instance.isDedicatedServer) {
			LogToTextFile.instance.WriteToServerRPCDebugLogIfDed ("Destroy Called In - gartetiaParaCrate Detatch");
		}
		Destroy(tempHinge);
		blowAwayLandedChuteDir = Vector3.right;
		Invoke ("Off", 5F);
	}
	public void Off () {
		GameObject go = Instantiate (PreLoadedObjects.instance.paraCrateChuteSmallPrefab, Vector3.zero, Quaternion.Euler (Vector3.zero));
		PreLoadedObjects.instance.paraCrateChuteSmallArray [arrayID] = go.GetComponent<GartetiaParaCrate> ();
		PreLoadedObjects.instance.paraCrateChuteSmallArray [arrayID].gameObject.SetActive (false);
		PreLoadedObjects.instance.paraCrateChuteSmallArray [arrayID].arrayID = arrayID;
		if (NetworkSceneMaster.instance.isDedicatedServer) {
			LogToTextFile.instance.WriteToServerRPCDebugLogIfDed ("Destroy Called In - gartetiaParaCrate Off");
		}
		Destroy (gameObject);
	}
}
