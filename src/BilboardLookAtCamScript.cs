using UnityEngine;

public class BilboardLookAtCamScript : MonoBehaviour 
{
	public Transform bilTrans;

	// Use this for initialization
	void Start () 
	{
		// With no target assigned, this object itself is turned to face the camera.
		if(bilTrans==null)
		{
			bilTrans=transform;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Camera.main can be null while no camera is tagged MainCamera.
		if(Camera.main!=null)
		{
			bilTrans.LookAt(Camera.main.transform.position);
		}
	}
}
