using UnityEngine;
using System.Collections;

public class GartetiaPlayerScale : MonoBehaviour 
{
	[HideInInspector] public float targetScale = 1f;
	
	public playerPlugInScript PIPScript;
	
	// Use this for initialization
	void Start () 
	{

	}

	
	// Update is called once per frame
	void Update () 
	{
	}
	
	public void CallScalePlayer(float _sizeTarget)
	{
		// Only one scaling runs at a time: a new target replaces the one still being reached.
		StopAllCoroutines();
		StartCoroutine(ScalePlayer(_sizeTarget, 1f));
	}
	
	IEnumerator ScalePlayer(float _scaleTarget, float _scaleSpeed)
	{
		targetScale = _scaleTarget;
		
		// Scale moves 1 unit per second, so 1 to 2 takes about a second; the 0.07 tolerance keeps
		// it from hunting around the target.
		while (Mathf.Abs(PIPScript.scale - targetScale) > 0.07f)
		{
			if (EndRound.instance.isRoundEnding || PIPScript.gartetiaPlayerHealthScript.isDead)
			{
				// Stops every coroutine on this object, so the snap to the exact scale below never
				// happens.
				StopAllCoroutines();
				yield return null;
			}
			
			if (_scaleTarget > PIPScript.scale)
			{
				PIPScript.trans.localScale += new Vector3 (_scaleSpeed, _scaleSpeed, _scaleSpeed) * Time.deltaTime;
			}
			else
			{
				PIPScript.trans.localScale -= new Vector3 (_scaleSpeed, _scaleSpeed, _scaleSpeed) * Time.deltaTime;
			}
			
			PIPScript.scale = PIPScript.trans.localScale.x;
			
			yield return null;
		}
		
		// they are alive, set the correct scale AFTER growing
		if (!PIPScript.gartetiaPlayerHealthScript.isDead)
		{
			PIPScript.trans.localScale = new Vector3(targetScale, targetScale, targetScale);
			PIPScript.scale = PIPScript.trans.localScale.x;
		}
		
		yield return new WaitForSeconds (0f);
	}

}
