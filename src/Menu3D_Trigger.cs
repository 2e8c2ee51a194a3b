/*
 * Drives one trigger in the 3D menu. Touching it with a PlayerPlatformTrigger collider runs the
 * menu actions selected by its flags. Non-exit triggers also jitter their scale randomly, and the
 * label of every trigger turns to face the main camera each frame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class Menu3D_Trigger : MonoBehaviour
{
    public bool isExit, isUpgrade, isHostLan, isHostUserCust;

    public Transform triggerTrans, textTrans;

    private Vector3 lerpScaleTarget = new Vector3(1, 1, 1);

    void Start ()
    {
        if (isUpgrade)
        {
            if (CanvasMainMenu.instance.isSup)
            {
                this.gameObject.SetActive(false);
            }
        }
        if (!isExit)
        {
            // A new random target scale is picked every 0.15 s, and Update eases toward it at a
            // rate of 13 * deltaTime. Exit triggers keep the initial target of (1, 1, 1).
            InvokeRepeating("SetNewTriggerScaleLerpTarget", 0.15f, 0.15f);
        }
    }
	

	void Update ()
    {
        triggerTrans.localScale = Vector3.Lerp(triggerTrans.localScale, lerpScaleTarget, 13 * Time.deltaTime);
        textTrans.LookAt(PreLoadedObjects.instance.sceneMainCam.transform.position);
    }

    private void SetNewTriggerScaleLerpTarget()
    {
        lerpScaleTarget = new Vector3(Random.Range(0.8f, 1f), Random.Range(0.5f, 1.2f), Random.Range(0.8f, 1f));
    }

    void OnTriggerEnter(Collider _col)
    {
        if (_col.CompareTag("PlayerPlatformTrigger"))
        {
            // The flags are independent, so a trigger with several flags set runs each matching
            // action in this order.
            if (isExit)
            {
                CanvasMainMenu.instance.OnExitButtonPress();
            }

            if(isUpgrade)
            {
				CanvasMainMenu.instance.OnbuttonGetSupporterEdition();
            }

            if (isHostLan)
            {
				NetManagerPlayerSelector.instance.StartHost();
            }
            if (isHostUserCust)
            {
				CanvasMainMenu.instance.OnHostOnlineButtonPress();
            }
        }
    }
}
