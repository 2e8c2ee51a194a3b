/*
 * Swaps the character's visible body and hat. ChangeMesh destroys the current plug-in mesh with
 * its bones and heads, then either spawns one of four body prefabs or, for id 0, shows the hitbox
 * renderers as the body, and moves the heads onto the head hitbox. ChangeHat turns on at most one
 * hat object and tells the animation script whether to tuck the ears. OptimiseMeshShadows trades
 * the detailed mesh's shadows for shadows cast by the hitbox renderers. Both change methods lower
 * ids above a limit unless isSup or isSupInfered is set on CanvasMainMenu.instance.
 */
using UnityEngine;
using UnityEngine.Rendering;

public class GartetiaPlayerMeshes : MonoBehaviour
{
    /// <summary>
    /// Id last applied by ChangeMesh, stored after any lowering.
    /// </summary>
    public int selectedMeshID;

    /// <summary>
    /// Id last passed through ChangeHat, stored after any lowering and before any hat is changed.
    /// </summary>
    public int selectedHatID;

    public int playerPrefsHatToSpawnWith;

    public Transform[] classicCharacterBoneTransArray;

    public PlugInCharacterMesh PIMScript;

    public playerPlugInScript pipScript;

    public GameObject supHat;

    public GameObject hatFootball;

    public GameObject hatTopHat;

    public GameObject hatUSHelmet;

    public GameObject hatAviator;

    public GameObject hatHockyMask;

    public GameObject hatCowboy;

    public GameObject hatUSCel;

    /// <summary>
    /// Local position of a head mesh under the head hitbox, read after reparenting; with several
    /// heads the last one in the loop wins.
    /// </summary>
    public Vector3 PIM_headMeshLocalPos;

    /// <summary>
    /// Every hat starts hidden except hatTopHat, which no method in this class turns on or off.
    /// </summary>
    private void Awake()
    {
        this.supHat.SetActive(false);
        this.hatAviator.SetActive(false);
        this.hatFootball.SetActive(false);
        this.hatUSHelmet.SetActive(false);
        this.hatHockyMask.SetActive(false);
        this.hatCowboy.SetActive(false);
        this.hatUSCel.SetActive(false);
    }

    private void Update()
    {
    }

    public void ChangeMesh(int _meshID)
    {
        // Without isSup or isSupInfered, ids 3 and 4, and any higher id, fall back to 1.
        if (!CanvasMainMenu.instance.isSup && !CanvasMainMenu.instance.isSupInfered && _meshID > 2)
        {
            _meshID = 1;
        }
        // Bones, head objects and then the mesh root are each destroyed; Destroy takes effect at
        // the end of the frame.
        if (this.PIMScript != null)
        {
            // On a dedicated server each teardown is written to the server RPC debug log.
            if (NetworkSceneMaster.instance != null && NetworkSceneMaster.instance.isDedicatedServer)
            {
                LogToTextFile.instance.WriteToServerRPCDebugLogIfDed("Destroy Called In - gartetiaPlayerMesh ChangeMesh");
            }
            Transform[] boneTransArray = this.PIMScript.PIM_BoneTransArray;
            for (int i = 0; i < boneTransArray.Length; i++)
            {
                Transform boneTrans = boneTransArray[i];
                Object.Destroy(boneTrans.gameObject);
            }
            foreach (GameObject headGM in this.PIMScript.headGMs)
            {
                Object.Destroy(headGM);
            }
            Object.Destroy(this.PIMScript.gameObject);
        }
        // Hitbox renderers are hidden for every id and turned back on only for id 0, where they
        // form the visible body.
        foreach (Collider hitboxCol in this.pipScript.gartetiaPlayerHealthScript.hitboxCols)
        {
            hitboxCol.GetComponent<MeshRenderer>().enabled = false;
        }
        if (_meshID == 0)
        {
            foreach (Collider hitboxCol in this.pipScript.gartetiaPlayerHealthScript.hitboxCols)
            {
                hitboxCol.GetComponent<MeshRenderer>().enabled = true;
            }
        }
        if (_meshID == 1)
        {
            // Prefabs come from PreLoadedObjects when it exists and from CustomizeCharacter
            // otherwise; the new PlugInCharacterMesh is handed this player's plug-in script
            // through Use.
            if (PreLoadedObjects.instance != null)
            {
                GameObject meshGM = Object.Instantiate<GameObject>(PreLoadedObjects.instance.playerMeshClassicUS, base.transform.position, base.transform.rotation);
                meshGM.GetComponent<PlugInCharacterMesh>().Use(this.pipScript);
            }
            else
            {
                GameObject meshGM = Object.Instantiate<GameObject>(CustomizeCharacter.instance.mesh1PIM, base.transform.position, base.transform.rotation);
                meshGM.GetComponent<PlugInCharacterMesh>().Use(this.pipScript);
            }
            // Heads are parented to the head hitbox so they move with it. headGMs is read from
            // PIMScript, the same field the teardown above used.
            foreach (var headGM in this.PIMScript.headGMs)
            {
                headGM.transform.parent = this.pipScript.gartetiaPlayerHealthScript.gartetiaHitboxHead.transform;
                this.PIM_headMeshLocalPos = headGM.transform.localPosition;
            }
        }
        if (_meshID == 2)
        {
            if (PreLoadedObjects.instance != null)
            {
                GameObject meshGM = Object.Instantiate<GameObject>(PreLoadedObjects.instance.playerMeshClassicRebel, base.transform.position, base.transform.rotation);
                meshGM.GetComponent<PlugInCharacterMesh>().Use(this.pipScript);
            }
            else
            {
                GameObject meshGM = Object.Instantiate<GameObject>(CustomizeCharacter.instance.mesh2PIM, base.transform.position, base.transform.rotation);
                meshGM.GetComponent<PlugInCharacterMesh>().Use(this.pipScript);
            }
            foreach (var headGM in this.PIMScript.headGMs)
            {
                headGM.transform.parent = this.pipScript.gartetiaPlayerHealthScript.gartetiaHitboxHead.transform;
                this.PIM_headMeshLocalPos = headGM.transform.localPosition;
            }
        }
        if (_meshID == 3)
        {
            if (PreLoadedObjects.instance != null)
            {
                GameObject meshGM = Object.Instantiate<GameObject>(PreLoadedObjects.instance.playerMeshCellShadedUS, base.transform.position, base.transform.rotation);
                meshGM.GetComponent<PlugInCharacterMesh>().Use(this.pipScript);
            }
            else
            {
                // Without PreLoadedObjects, id 3 spawns mesh1PIM, the same prefab as id 1.
                GameObject meshGM = Object.Instantiate<GameObject>(CustomizeCharacter.instance.mesh1PIM, base.transform.position, base.transform.rotation);
                meshGM.GetComponent<PlugInCharacterMesh>().Use(this.pipScript);
            }
            foreach (var headGM in this.PIMScript.headGMs)
            {
                headGM.transform.parent = this.pipScript.gartetiaPlayerHealthScript.gartetiaHitboxHead.transform;
                this.PIM_headMeshLocalPos = headGM.transform.localPosition;
            }
            // Ids 3 and 4 also hide every eyesDead object.
            foreach (var eyeGM in this.PIMScript.eyesDead)
            {
                eyeGM.SetActive(false);
            }
        }
        if (_meshID == 4)
        {
            if (PreLoadedObjects.instance != null)
            {
                GameObject meshGM = Object.Instantiate<GameObject>(PreLoadedObjects.instance.playerMeshCellShadedRebel, base.transform.position, base.transform.rotation);
                meshGM.GetComponent<PlugInCharacterMesh>().Use(this.pipScript);
            }
            foreach (var headGM in this.PIMScript.headGMs)
            {
                headGM.transform.parent = this.pipScript.gartetiaPlayerHealthScript.gartetiaHitboxHead.transform;
                this.PIM_headMeshLocalPos = headGM.transform.localPosition;
            }
            foreach (var eyeGM in this.PIMScript.eyesDead)
            {
                eyeGM.SetActive(false);
            }
        }
        // An id outside 0–4 destroys the old mesh, spawns nothing and is still stored.
        this.selectedMeshID = _meshID;
    }

    public void ChangeHat(int id)
    {
        // Lowering here applies only when NetworkSceneMaster.instance is null. Then, without isSup
        // or isSupInfered, every id above 1 becomes 0; in a network scene any id passes through.
        if (NetworkSceneMaster.instance == null && !CanvasMainMenu.instance.isSup && !CanvasMainMenu.instance.isSupInfered && id > 1)
        {
            id = 0;
        }
        // The id is stored before the branches, so an id outside 0–7 is recorded but changes no
        // hat.
        this.selectedHatID = id;
        if (id == 0)
        {
            this.hatHockyMask.SetActive(false);
            this.hatCowboy.SetActive(false);
            this.hatAviator.SetActive(false);
            this.supHat.SetActive(false);
            this.hatUSHelmet.SetActive(false);
            this.hatFootball.SetActive(false);
            this.hatUSCel.SetActive(false);
            this.pipScript.gartetiaPlayerAnimScript.InvokeUnTuckEars();
        }
        // Each branch shows one hat and hides the other six. Ids 1, 2 and 3 tuck the ears, while 0
        // and 4–7 untuck them.
        if (id == 1)
        {
            this.hatUSHelmet.SetActive(true);
            this.hatUSCel.SetActive(false);
            this.hatHockyMask.SetActive(false);
            this.hatCowboy.SetActive(false);
            this.hatAviator.SetActive(false);
            this.supHat.SetActive(false);
            this.hatFootball.SetActive(false);
            this.pipScript.gartetiaPlayerAnimScript.InvokeTuckEars();
        }
        if (id == 2)
        {
            this.hatAviator.SetActive(true);
            this.hatHockyMask.SetActive(false);
            this.hatCowboy.SetActive(false);
            this.supHat.SetActive(false);
            this.hatUSHelmet.SetActive(false);
            this.hatFootball.SetActive(false);
            this.hatUSCel.SetActive(false);
            this.pipScript.gartetiaPlayerAnimScript.InvokeTuckEars();
        }
        if (id == 3)
        {
            this.hatFootball.SetActive(true);
            this.hatHockyMask.SetActive(false);
            this.hatCowboy.SetActive(false);
            this.hatAviator.SetActive(false);
            this.supHat.SetActive(false);
            this.hatUSHelmet.SetActive(false);
            this.hatUSCel.SetActive(false);
            this.pipScript.gartetiaPlayerAnimScript.InvokeTuckEars();
        }
        if (id == 4)
        {
            this.supHat.SetActive(true);
            this.hatHockyMask.SetActive(false);
            this.hatCowboy.SetActive(false);
            this.hatAviator.SetActive(false);
            this.hatUSHelmet.SetActive(false);
            this.hatFootball.SetActive(false);
            this.hatUSCel.SetActive(false);
            this.pipScript.gartetiaPlayerAnimScript.InvokeUnTuckEars();
        }
        if (id == 5)
        {
            this.hatUSCel.SetActive(true);
            this.hatHockyMask.SetActive(false);
            this.hatCowboy.SetActive(false);
            this.hatAviator.SetActive(false);
            this.supHat.SetActive(false);
            this.hatUSHelmet.SetActive(false);
            this.hatFootball.SetActive(false);
            this.pipScript.gartetiaPlayerAnimScript.InvokeUnTuckEars();
        }
        if (id == 6)
        {
            this.hatHockyMask.SetActive(true);
            this.hatCowboy.SetActive(false);
            this.hatAviator.SetActive(false);
            this.supHat.SetActive(false);
            this.hatUSHelmet.SetActive(false);
            this.hatFootball.SetActive(false);
            this.hatUSCel.SetActive(false);
            this.pipScript.gartetiaPlayerAnimScript.InvokeUnTuckEars();
        }
        if (id == 7)
        {
            this.hatCowboy.SetActive(true);
            this.hatHockyMask.SetActive(false);
            this.hatAviator.SetActive(false);
            this.supHat.SetActive(false);
            this.hatUSHelmet.SetActive(false);
            this.hatFootball.SetActive(false);
            this.hatUSCel.SetActive(false);
            this.pipScript.gartetiaPlayerAnimScript.InvokeUnTuckEars();
        }
    }

    /// <summary>
    /// With _optimize set, the detailed mesh stops casting shadows and the hitbox renderers are
    /// shown in shadows-only mode, so the boxes cast the shadow without being drawn. Clearing it
    /// turns mesh shadows back on and hides the hitbox renderers. The method returns at once when
    /// there is no plug-in mesh.
    /// </summary>
    public void OptimiseMeshShadows(bool _optimize)
    {
        if (this.PIMScript == null)
        {
            return;
        }
        if (_optimize)
        {
            foreach (Renderer renderer in this.PIMScript.gameObject.GetComponentsInChildren<Renderer>())
            {
                renderer.shadowCastingMode = ShadowCastingMode.Off;
            }
            foreach (Collider hitboxCol in this.pipScript.gartetiaPlayerHealthScript.hitboxCols)
            {
                hitboxCol.GetComponent<Renderer>().shadowCastingMode = ShadowCastingMode.ShadowsOnly;
                hitboxCol.GetComponent<Renderer>().enabled = true;
            }
        }
        else
        {
            foreach (Renderer renderer in this.PIMScript.gameObject.GetComponentsInChildren<Renderer>())
            {
                renderer.shadowCastingMode = ShadowCastingMode.On;
            }
            foreach (Collider hitboxCol in this.pipScript.gartetiaPlayerHealthScript.hitboxCols)
            {
                hitboxCol.GetComponent<Renderer>().shadowCastingMode = ShadowCastingMode.On;
                hitboxCol.GetComponent<Renderer>().enabled = false;
            }
        }
    }

    /// <summary>
    /// Makes the same hat changes as ChangeHat(0) but leaves selectedHatID alone, so the chosen hat
    /// id survives death.
    /// </summary>
    public void HideHatForDeadPlayer()
    {
        this.hatHockyMask.SetActive(false);
        this.hatCowboy.SetActive(false);
        this.hatAviator.SetActive(false);
        this.supHat.SetActive(false);
        this.hatUSHelmet.SetActive(false);
        this.hatFootball.SetActive(false);
        this.hatUSCel.SetActive(false);
        this.pipScript.gartetiaPlayerAnimScript.InvokeUnTuckEars();
    }
}
