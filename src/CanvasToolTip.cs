/*
 * Shows one tooltip line at a time, and a new message replaces the current one only if its
 * priority number is equal or lower.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class CanvasToolTip : MonoBehaviour
{
    public static CanvasToolTip instance;

    public GameObject toopTipGM;
    public Text text;
    //lower number is stronger
    public int currentMessagePriority = 10;

    void Awake()
    {
        if (instance == null) { instance = this; }

        toopTipGM.SetActive(true);
        text.text = string.Empty;
    }

    public void Use(string _text, int prioity, float _duration)
    {
        if (CanvasOptions.instance.isToolTip == 0) { return; }

        // Equal priority also replaces; 10 is the idle value that is restored after each message.
        if (prioity > currentMessagePriority) { return; }
        // Stopping the old coroutine keeps its timer from clearing the new text early.
        StopAllCoroutines();
        StartCoroutine(DisplayToolTip((_text + " (ToolTip)"), prioity, _duration));
    }

    IEnumerator DisplayToolTip(string _text, int prioity, float _duration)
    {
        text.text = _text;
        currentMessagePriority = prioity;

        yield return new WaitForSeconds(_duration);
        text.text = string.Empty;
        currentMessagePriority = 10;
    }

}
