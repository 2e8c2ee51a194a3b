using UnityEngine;
using UnityEngine.Networking;
using System.Collections;

public class gartetiaPlayerAnimations : MonoBehaviour {

    public Animator anim;

    //-------------------------------------
    // IK - Handels.

    public float ikWeightRightHand = 1f;
    public float ikWeightLeftHand = 1f;

    public float LookIKWeight = 1f;
    public float BodyWeight = 0.3f;
    public float HeadWeight = 1f;
    public float ClampWeight = 1f;
    public float EyesWeight;

    public SkinnedMeshRenderer faceSkinnedMeshRenderer;

    public Transform skeletonTrans;
    public Vector3 skeletonTransPos;

    public Transform ikTargetLeftHand;
    public Transform ikTargetRightHand;
    public Transform LookAtTarget;

    public playerPlugInScript PIPScript;

    public Transform playerLookAtTargetLerpTrans1;
    public Transform playerLookAtTargetLerpTrans2;

    void Start () {
        InvokeRepeating ("AntiSkeletonSlide", 0f, 1f);
        skeletonTransPos = new Vector3 (0, -0.573f, 0);
    }

    void Update () {
    }

    public void CallFistPump () {
        StartCoroutine (FistPump ());
    }

    IEnumerator FistPump () {
        PlayAnim ("FistPump", true);
        ikWeightLeftHand = 0;
        yield return new WaitForSeconds (2.7f);
        PlayAnim ("FistPump", false);
        yield return new WaitForSeconds (1f);
        ResetHandIK ();
    }

    public void StopAllAnimationsAndMoveSounds () {
        anim.SetBool ("Walk", false);
        anim.SetBool ("StrafeLeft", false);
        anim.SetBool ("StrafeRight", false);
        anim.SetBool ("WalkBackwards", false);
        anim.SetBool ("Run", false);
        anim.SetBool ("Jump", false);
        PIPScript.gartetiaPlayerAudioScript.AudioSourceMovement (PreLoadedObjects.instance.audioClips_playerWalk, false, 0.7f, 1, 15f, true);
    }

    public void PlayFaceExpression (int _expressionID, int _duration) {

        if (faceSkinnedMeshRenderer == null) return;

        // 0 are none, 1 = happy, 2 = mad, 3 = ears, etc..

        // Cancell invokes.
        CancelInvoke ("ResetExpression");

        // Reset other expressions, but not the ones that can be played simultaniously.
        if (_expressionID != 4 && _expressionID != 5) {
            faceSkinnedMeshRenderer.SetBlendShapeWeight (0, 0);
            faceSkinnedMeshRenderer.SetBlendShapeWeight (1, 0);
        }

        // Play Expression
        if (_expressionID == 1) {
            faceSkinnedMeshRenderer.SetBlendShapeWeight (1, 100);
        }
        if (_expressionID == 2) {
            faceSkinnedMeshRenderer.SetBlendShapeWeight (0, 100);
        }

        Invoke ("ResetExpression", _duration);
    }

    void ResetExpression () {
        faceSkinnedMeshRenderer.SetBlendShapeWeight (0,0);
        faceSkinnedMeshRenderer.SetBlendShapeWeight (1, 0);
    }

    void FaceTuckEars () {
        if (PIPScript.gartetiaPlayerMeshesScript.selectedMeshID != 1) return;
        faceSkinnedMeshRenderer.SetBlendShapeWeight (2, 100);
    }
    public void InvokeTuckEars () {
        Invoke ("FaceTuckEars", 0.1f);
    }

    public void InvokeUnTuckEars () {
        Invoke ("FaceUnTuckEars", 0.1f);
    }

    void FaceUnTuckEars () {
        if (PIPScript.gartetiaPlayerMeshesScript.selectedMeshID != 1) return;

        faceSkinnedMeshRenderer.SetBlendShapeWeight (2, 0);
    }

    // Sets an animator bool and plays the matching movement sound.
    public void PlayAnim (string _animName, bool _play) {
        anim.SetBool (_animName, _play);
        if (_animName == "Walk" || _animName == "StrafeLeft" || _animName == "StrafeRight" || _animName == "WalkBackwards") {
            if(!anim.GetBool("Run")){
                if (PreLoadedObjects.instance != null) {
                    PIPScript.gartetiaPlayerAudioScript.AudioSourceMovement (PreLoadedObjects.instance.audioClips_playerWalk, _play, 0.7f, 1, 15f, true);
                }
            }
        }
        if(_animName == "Run"){
            if(PreLoadedObjects.instance != null){
                PIPScript.gartetiaPlayerAudioScript.AudioSourceMovement (PreLoadedObjects.instance.audioClips_playerRun, _play, 1, 1, 20f, true);
            }
        }
        if(_animName == "Jump"){
            if(PreLoadedObjects.instance != null){
                PIPScript.gartetiaPlayerAudioScript.AudioSourceMovement (PreLoadedObjects.instance.audioClips_playerJump, _play, 1, 1, 15f, false);
            }
        }

    }


    void OnAnimatorIK () {

        if (LookAtTarget != null) {

            anim.SetLookAtWeight (LookIKWeight, BodyWeight, HeadWeight, EyesWeight, ClampWeight);

            anim.SetLookAtPosition (LookAtTarget.position);

        }

        // Set the right hand target position and rotation, if one has been assigned
        if (ikTargetRightHand != null) {
            anim.SetIKPositionWeight (AvatarIKGoal.RightHand, ikWeightRightHand);
            anim.SetIKRotationWeight (AvatarIKGoal.RightHand, ikWeightRightHand);

            anim.SetIKPosition (AvatarIKGoal.RightHand, ikTargetRightHand.position);
            anim.SetIKRotation (AvatarIKGoal.RightHand, ikTargetRightHand.rotation);
        }

        // Set the left hand target position and rotation, if one has been assigned
        if (ikTargetLeftHand != null) {
            anim.SetIKPositionWeight (AvatarIKGoal.LeftHand, ikWeightLeftHand);
            anim.SetIKRotationWeight (AvatarIKGoal.LeftHand, ikWeightLeftHand);

            anim.SetIKPosition (AvatarIKGoal.LeftHand, ikTargetLeftHand.position);
            anim.SetIKRotation (AvatarIKGoal.LeftHand, ikTargetLeftHand.rotation);
        }
    }

    public void ResetHandIK () {

        if (PIPScript.gartetiaPlayerInventoryScript.selectedItem == 0 || 
            PIPScript.gartetiaPlayerInventoryScript.selectedItem == 5 || 
            PIPScript.gartetiaPlayerInventoryScript.selectedItem == 6) {
            ikTargetLeftHand = null;
            ikTargetRightHand = null;
        }
        if (PIPScript.gartetiaPlayerInventoryScript.selectedItem == 1) {
            ikTargetLeftHand = PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponM4Script.handTargetL;
            ikTargetRightHand = PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponM4Script.handTargetR;
        }
        if (PIPScript.gartetiaPlayerInventoryScript.selectedItem == 2) {
            ikTargetLeftHand = PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponAKScript.handTargetL;
            ikTargetRightHand = PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponAKScript.handTargetR;
        }
        if (PIPScript.gartetiaPlayerInventoryScript.selectedItem == 3) {
            ikTargetLeftHand = PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponSniperScript.handTargetL;
            ikTargetRightHand = PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponSniperScript.handTargetR;
        }
        if (PIPScript.gartetiaPlayerInventoryScript.selectedItem == 4) {
            ikTargetLeftHand = PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponBazookaScript.handTargetL;
            ikTargetRightHand = PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponBazookaScript.handTargetR;
        }

        // Double Weapon sets hand target to main weapon.
        if (PIPScript.gartetiaPlayerInventoryScript.selectedItem2Left != 0) {
            ikTargetLeftHand = PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponM42LeftScript.handTargetL;
            ikTargetRightHand = PIPScript.gartetiaPlayerInventoryScript.gartetiaPlayerWeaponM4Script.handTargetR;
        }
    }

    // Keeps Golden Skeleton From Sliding And Breaking
    void AntiSkeletonSlide () {
        if (!PIPScript.gartetiaPlayerHealthScript.isDead) {
            skeletonTrans.localPosition = skeletonTransPos;
            skeletonTrans.localEulerAngles = new Vector3 (0, -20, 0);
        }
    }
}
