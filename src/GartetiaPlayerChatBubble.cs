/*
 * Manages a player's world-space speech bubble. The local player opens an input field with the
 * chat button, and each keystroke is sent through the attack script's commands. Ending the edit
 * sends the final text and hides the bubble after ten seconds. UpdateSpeechBubbleText shows text
 * arriving for this player with the same ten-second timer, and the bubble turns toward the main
 * camera on every frame it is shown.
 */
using UnityEngine;
public class GartetiaPlayerChatBubble : MonoBehaviour {
	public Transform SpeechBubbleTrans;
	public UnityEngine.UI.Text SpeechBubbleText;
	public UnityEngine.UI.InputField SpeechBubbleInputField;
	public playerPlugInScript PIPScript;
	public bool isTyping;
	void Start () {
		SpeechBubbleTrans.gameObject.SetActive (false);
	}
	void Update () {
		if (PreLoadedObjects.instance == null) {
			return;
		}
		if (SpeechBubbleTrans.gameObject.activeSelf) {
			SpeechBubbleTrans.LookAt (PreLoadedObjects.instance.sceneMainCam.transform.position);
		}
		// While character input is disabled, for example during typing, the chat button cannot
		// start another edit.
		if ((CanvasesMaster.instance.isDisablingCharacterInput)) { 
			return;
		}
		if (PIPScript.isLocalPlayer) {
			if (Input.GetButtonDown ("ChatSpeechBubble")) {
				if (!isTyping) {
					StartTyping ();
				}
			}
		}
	}
	public void StartTyping () {
		CanvasesMaster.instance.isDisablingCharacterInput = true;
		isTyping = true;
		// The last message's hide would otherwise close the bubble and its field while typing.
		CancelInvoke ();
		SpeechBubbleInputField.characterLimit = 90;
		// Clearing the listeners before adding them keeps repeated StartTyping calls from stacking
		// duplicate handlers.
		SpeechBubbleInputField.onValueChanged.RemoveAllListeners ();
		SpeechBubbleInputField.onEndEdit.RemoveAllListeners ();
		SpeechBubbleInputField.onValueChanged.AddListener (OnInputFieldTextChange);
		SpeechBubbleInputField.onEndEdit.AddListener (OnInputFieldEditEnd);
		SpeechBubbleTrans.gameObject.SetActive (true);
		SpeechBubbleInputField.enabled = true;
		SpeechBubbleInputField.textComponent.enabled = true;
		SpeechBubbleText.enabled = false;
		SpeechBubbleInputField.ActivateInputField ();
		PIPScript.gartetiaPlayerCamScript.SetViewForChat ();
	}
	public void OnInputFieldTextChange (string _string) {
		if (PIPScript.isLocalPlayer) {
			PIPScript.playerWhoIsControllingMeMasterScript.npAttackScript.CallCmdChatBubble (_string);
		}
	}
	public void OnInputFieldEditEnd (string _string) {
		if (!PIPScript.isLocalPlayer) {
			return;
		}
		PIPScript.gartetiaPlayerCamScript.SetCamToPlayerPrefsForLocalPlayer ();
		isTyping = false;
		CanvasesMaster.instance.isDisablingCharacterInput = false;
		SpeechBubbleInputField.DeactivateInputField ();
		SpeechBubbleInputField.enabled = false;
		SpeechBubbleText.enabled = true;
		SpeechBubbleText.text = _string;
		SpeechBubbleInputField.textComponent.enabled = false;
		string finalText = string.Empty;
		if (CanvasMainMenu.instance.isSup) { 
			finalText += "IsSUP ";
		}
		if (CanvasMainMenu.instance.isSupInfered) {
			finalText += "IsSUP_INF ";
		}
		// The prefix words depend on two main-menu flags and are joined directly in front of the
		// typed text.
		PIPScript.playerWhoIsControllingMeMasterScript.npAttackScript.CallCmdChatBubbleFinal (finalText + _string);
		// Any hide already pending is dropped, so the ten seconds count from this message.
		CancelInvoke ();
		Invoke ("HideSpeechBubble", 10);
	}
	public void UpdateSpeechBubbleText (string _text) {
		SpeechBubbleText.text = _text;
		SpeechBubbleTrans.gameObject.SetActive (true);
		CancelInvoke ();
		Invoke ("HideSpeechBubble", 10);
	}
	public void HideSpeechBubble () {
		CancelInvoke ();
		SpeechBubbleTrans.gameObject.SetActive (false);
	}
}
