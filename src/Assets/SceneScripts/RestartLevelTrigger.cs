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

		if (fadeToBlack != null) fadeToBlack.renderer.sharedMaterial.color = new Color (
			fadeToBlack.renderer.sharedMaterial.color.r,
			fadeToBlack.renderer.sharedMaterial.color.g,
			fadeToBlack.renderer.sharedMaterial.color.b,
			1);
		
	}
	
	// Update is called once per frame
	void Update () {

		if (endAnimationStart) {
			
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
				
				UnityEngine.Object[] temp2 = UnityEngine.Object.FindObjectsOfType(typeof(GameObject));
				
				foreach (UnityEngine.Object o in temp2) {
					
					if (((GameObject)o).GetComponent<TP_Motor>()!=null) {
						((GameObject)o).GetComponent<TP_Motor>().RestartAtCheckPoint();

						TP_Camera camera = ((TP_Camera)Camera.main.GetComponent<TP_Camera>());

						camera.move = true;

						endAnimationStart = false;
						
						endAnimationCounter = 0;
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

		Camera camera = Camera.main;
		TP_Camera tp_camera = camera.GetComponent<TP_Camera>();

		tp_camera.move = false;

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
