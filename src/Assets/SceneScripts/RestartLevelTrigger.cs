/*
 * Runs a fade-to-black restart. Entering the trigger freezes the TP_Camera, shows fadeToBlack at
 * alpha 0 and starts a counter in Update. Once the counter passes endAnimationLimit, the first
 * object found with a TP_Motor is restarted at its checkpoint, the camera moves again, and the
 * overlay fades back out. Alpha is written to the shared material, so every renderer using that
 * material changes too.
 */
using System;
using System.Linq;
using UnityEngine;

public class RestartLevelTrigger : MonoBehaviour {
	
	private bool endAnimationStart = false;
	private float endAnimationCounter = 0;
	public GameObject fadeToBlack = null;
	public float endAnimationLimit = 255;
	public float endAnimationSpeed = 10;
	private Vector3 cameraStartPosition = Vector3.zero;
	
	void Start () {

		// Starting opaque makes the scene open black and clear over two seconds, as the else
		// branch in Update lowers alpha by 0.5 per second.
		if (fadeToBlack != null) fadeToBlack.renderer.sharedMaterial.color = new Color (
			fadeToBlack.renderer.sharedMaterial.color.r,
			fadeToBlack.renderer.sharedMaterial.color.g,
			fadeToBlack.renderer.sharedMaterial.color.b,
			1);
		
	}
	
	// Update is called once per frame
	void Update () {

		if (endAnimationStart) {
			
			// With the defaults 255 and 10 the restart comes after 25.5 seconds, while alpha
			// reaches 1 after two.
			endAnimationCounter += Time.deltaTime*endAnimationSpeed;

			if (fadeToBlack != null) {

				Color newColor = new Color (
					fadeToBlack.renderer.sharedMaterial.color.r,
					fadeToBlack.renderer.sharedMaterial.color.g,
					fadeToBlack.renderer.sharedMaterial.color.b,
					fadeToBlack.renderer.sharedMaterial.color.a + Time.deltaTime*0.5f);

				fadeToBlack.renderer.sharedMaterial.color = newColor;

			}
			
			if (endAnimationCounter > endAnimationLimit) {
				
				foreach (GameObject g in UnityEngine.Object.FindObjectsOfType(typeof(GameObject))) {
					
					if (g.GetComponent<TP_Motor>()!=null) {
						g.GetComponent<TP_Motor>().RestartAtCheckPoint();

						Camera.main.GetComponent<TP_Camera>().move = true;

						endAnimationStart = false;
						
						endAnimationCounter = 0;
						// The break stops after the first TP_Motor found, so only one object is
						// restarted.
						break;
					}
					
				}
				
			}

		} else {

			if (fadeToBlack != null) {
			
				fadeToBlack.renderer.sharedMaterial.color = new Color (
					fadeToBlack.renderer.sharedMaterial.color.r,
					fadeToBlack.renderer.sharedMaterial.color.g,
					fadeToBlack.renderer.sharedMaterial.color.b,
					Mathf.Max(fadeToBlack.renderer.sharedMaterial.color.a - Time.deltaTime*0.5f,0));

			}

		}
		
	}
	
	void OnTriggerEnter() {
		
		endAnimationStart = true;

		Camera.main.GetComponent<TP_Camera>().move = false;

		if (fadeToBlack != null) {

			fadeToBlack.SetActive(true);

		}
		
		if (fadeToBlack != null) {
			
			Color newColor = new Color (
				fadeToBlack.renderer.sharedMaterial.color.r,
				fadeToBlack.renderer.sharedMaterial.color.g,
				fadeToBlack.renderer.sharedMaterial.color.b,
				0);
			
			fadeToBlack.renderer.sharedMaterial.color = newColor;
			
		}
		
	}
	
}
