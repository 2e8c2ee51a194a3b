/*
 * Attaches a character mesh to a player: Use registers the mesh with the player's mesh and
 * animation scripts, parents it to the player, and then snaps each of its bones onto the player's
 * bone with the same name. SetEyes swaps the alive and dead eye objects.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;

public class PlugInCharacterMesh : MonoBehaviour
{
	public Transform[] PIM_BoneTransArray;
	public SkinnedMeshRenderer faceSkinnedMeshRenderer;
    public GameObject[] eyesAlive;
    public GameObject[] eyesDead;
    public GameObject[] bodyGMToHideWhileLookingUpArray;
    public GameObject[] headGMs;

    public void SetEyes(bool isDead)
    {
        if (isDead)
        {
            foreach (GameObject go in eyesDead)
            {
                go.SetActive(true);
            }
            foreach (GameObject go in eyesAlive)
            {
                go.SetActive(false);
            }
        }
        else
        {
            foreach (GameObject go in eyesAlive)
            {
                go.SetActive(true);
            }
            foreach (GameObject go in eyesDead)
            {
                go.SetActive(false);
            }
        }
    }

    public void Use(playerPlugInScript _pip)
	{
		//tell pip we are using it
		_pip.gartetiaPlayerMeshesScript.PIMScript = this;
		_pip.gartetiaPlayerAnimScript.faceSkinnedMeshRenderer = faceSkinnedMeshRenderer;

		//plug OURSELF into pip
		this.transform.parent = _pip.trans;
		this.transform.position = _pip.trans.position;

        //parent all bones to pip
        foreach (Transform trans in _pip.gartetiaPlayerMeshesScript.classicCharacterBoneTransArray)
        {
            foreach (Transform transMesh in PIM_BoneTransArray)
            {
                if (trans.name == transMesh.name)
                {
                    transMesh.parent = trans;
                    // A zeroed local transform makes the mesh bone follow the player's bone
                    // exactly.
                    transMesh.localPosition = Vector3.zero;
                    transMesh.localEulerAngles = Vector3.zero;
                }
            }
        }
    }
}
