/*
 * Drives a fade overlay through its shared material. On start, a fade-in runs from opaque to
 * clear. When a collider enters the trigger, the camera's movement is stopped and a fade-out runs
 * from clear to opaque, then the loading scene is loaded. Both fades set alpha to a counter
 * divided by 255, so the counters and limits are in 0–255 units and the speeds are units per
 * second.
 */
using UnityEngine;

public class EndLevelTrigger : MonoBehaviour {
	
	private bool endAnimationStart;
	private float endAnimationCounter = 0;
	public float endAnimationLimit = 255;
	public float endAnimationSpeed = 1;
	public GameObject fadeToBlack;
	
	private bool beginAnimationStart;
	private float beginAnimationCounter = 255;
	public float beginAnimationLimit = 1;
	public float beginAnimationSpeed = 1;
	public string loadingScreenName = "LoadingScreen";
	
	// Use this for initialization
	void Start () {
		beginAnimationStart = true;
		fadeToBlack.SetActive(true);
		
		// This alpha of 255 is on a different scale from the counter/255 values set in Update; the
		// first fade-in frame overwrites it with just under 1.
		Color c = new Color(fadeToBlack.renderer.sharedMaterial.color.r,fadeToBlack.renderer.sharedMaterial.color.g,fadeToBlack.renderer.sharedMaterial.color.b,255);
		fadeToBlack.renderer.sharedMaterial.color = c;
	}
	
	// Update is called once per frame
	void Update () {
		
		if(endAnimationStart)
		{
			Debug.Log("I am fading out " + endAnimationCounter);
			// Example: with speed 1 and limit 255 the fade-out takes about 255 seconds, while
			// speed 100 takes about 2.55 seconds.
			endAnimationCounter += Time.deltaTime * endAnimationSpeed;
			Color c = new Color(fadeToBlack.renderer.sharedMaterial.color.r,fadeToBlack.renderer.sharedMaterial.color.g,fadeToBlack.renderer.sharedMaterial.color.b,endAnimationCounter / 255.0f);
			fadeToBlack.renderer.sharedMaterial.color = c;
			
			if(endAnimationCounter > endAnimationLimit)
			{
				Application.LoadLevel(loadingScreenName);
				endAnimationStart = false;
				fadeToBlack.SetActive(false);
			}
		}
		
		
		// Both blocks can run in the same frame if the trigger fires before the fade-in ends; this
		// block writes alpha last, so its value wins for that frame.
		if(beginAnimationStart)
		{
			Debug.Log("I am fading in " + beginAnimationCounter);
			beginAnimationCounter -= Time.deltaTime * beginAnimationSpeed;
			Color c = new Color(fadeToBlack.renderer.sharedMaterial.color.r,fadeToBlack.renderer.sharedMaterial.color.g,fadeToBlack.renderer.sharedMaterial.color.b,beginAnimationCounter / 255.0f);
			fadeToBlack.renderer.sharedMaterial.color = c;
			
			// With the default limit of 1 the overlay is switched off once its alpha falls below
			// 1/255.
			if(beginAnimationCounter < beginAnimationLimit)
			{
				beginAnimationStart = false;
				fadeToBlack.SetActive(false);
			}
		}
	}
	
	
	void OnTriggerEnter()
	{
		endAnimationStart = true;
		// The main camera must carry a TP_Camera; turning off its movement keeps the view still
		// during the fade-out.
		Camera.main.GetComponent<TP_Camera>().move = false;
		
		if(fadeToBlack != null)
		{
			fadeToBlack.SetActive(true);
		
			/////////////////////////////////////////////////
			// Set color of current object transparent
			/////////////////////////////////////////////////
			Color c2 = new Color(fadeToBlack.renderer.sharedMaterial.color.r,fadeToBlack.renderer.sharedMaterial.color.g,fadeToBlack.renderer.sharedMaterial.color.b,0);
			// Alpha is reset to 0 so the fade-out starts from clear, wherever the fade-in had
			// reached.
			fadeToBlack.renderer.sharedMaterial.color = c2;
		}
	}
}
