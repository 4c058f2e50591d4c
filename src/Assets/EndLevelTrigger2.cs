/*
 * Plays an end-of-level sequence once a collider enters the trigger. Every VisiblePlatform and
 * VisiblePlatform2 found is sent back to its first position under an end-level override, and the
 * TP_Camera is disabled. In each later frame the main camera glides from its pose at trigger time
 * to endCameraPosition, while lookAtObject slides to a point 100 units ahead of that camera. A
 * white overlay fades in meanwhile, and after 8 seconds MainMenu2 is loaded.
 */
using UnityEngine;

public class EndLevelTrigger2 : MonoBehaviour {

	public bool endLevel = false;
	public Camera endCameraPosition;
	public GameObject lookAtObject;
	private float timer = 0;
	public GameObject fadeToWhite;
	private float timerLimit = 8;
	
	private Vector3 firstPosition = Vector3.zero;
	private Vector3 firstPositionLookAt = Vector3.zero;
	
	// Use this for initialization
	void Start () {
		// The overlay starts fully transparent so the fade-in rises from zero.
		if(fadeToWhite != null)
		{
			fadeToWhite.renderer.sharedMaterial.color = new Color(fadeToWhite.renderer.sharedMaterial.color.r, 
			                                                      fadeToWhite.renderer.sharedMaterial.color.g, 
			                                                      fadeToWhite.renderer.sharedMaterial.color.b,
			                                                      0);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(endLevel)
		{
			timer += Time.deltaTime;
			// The blend factor is timer/4 capped at 1. At 2 seconds the camera is halfway; from 4
			// seconds on it sits at the end pose until the load at 8.
			Camera.main.transform.position = Vector3.Lerp(firstPosition, endCameraPosition.transform.position, Mathf.Min(1,timer / 4));
			lookAtObject.transform.position = Vector3.Lerp(firstPositionLookAt, 
			                                               endCameraPosition.transform.position + endCameraPosition.transform.forward * 100, 
			                                               Mathf.Min(1,timer / 4));
			Camera.main.transform.LookAt(lookAtObject.transform.position);
		
			if(fadeToWhite != null)
			{
				// Alpha rises by 0.25 per second, so the overlay reaches full opacity after about
				// 4 seconds.
				fadeToWhite.renderer.sharedMaterial.color = new Color(fadeToWhite.renderer.sharedMaterial.color.r, 
			                                                      fadeToWhite.renderer.sharedMaterial.color.g, 
			                                                      fadeToWhite.renderer.sharedMaterial.color.b,
			                                                      fadeToWhite.renderer.sharedMaterial.color.a + Time.deltaTime * 0.25f);
			}
			
			if(timer > timerLimit)
			{
				Application.LoadLevel("MainMenu2");
			}
		}
	}
	
	void OnTriggerEnter(Collider c)
	{
		endLevel = true;
		Debug.Log("end level");
		// FindObjectsOfTypeAll includes inactive objects, so platforms on disabled objects are
		// reset as well.
		object[] gos = GameObject.FindObjectsOfTypeAll(typeof(GameObject));
		foreach (GameObject go in gos)
		{
			if(go.GetComponent<VisiblePlatform>() != null)
			{
				go.GetComponent<VisiblePlatform>().goingToPosition1 = true;
				go.GetComponent<VisiblePlatform>().timer = 0;
				go.GetComponent<VisiblePlatform>().endLevelOverride = true;
			}
			
			if(go.GetComponent<VisiblePlatform2>() != null)
			{
				go.GetComponent<VisiblePlatform2>().triggerCounter = 10;
				go.GetComponent<VisiblePlatform2>().goingToPosition1 = true;
				go.GetComponent<VisiblePlatform2>().timer = 0;
				go.GetComponent<VisiblePlatform2>().endLevelOverride = true;
			}
		}
		
		// The start pose is captured here; Update blends from these values.
		firstPosition = Camera.main.transform.position;
		// Disabling TP_Camera stops its Update calls, leaving the camera transform to this script.
		Camera.main.GetComponent<TP_Camera>().enabled = false;
		firstPositionLookAt = Camera.main.transform.position + Camera.main.transform.forward * 100;
		lookAtObject.transform.position = firstPositionLookAt;
	}
}
