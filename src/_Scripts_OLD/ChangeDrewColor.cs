/*
 * Runs a one-time sequence started by the first trigger entry. For ten seconds it spins this
 * object, brightens the lens flares, raises the skybox's _Blend value and steers the bird upward
 * toward birdFollowObject. It then swaps drew for newDrew at the same pose, points the main camera
 * at newDrew, stops both particle emitters and recolours the bird. After that the flares fade out,
 * _Blend stays at 1 and the bird flies forward.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChangeDrewColor : MonoBehaviour
{
	
	public List<GameObject> lensFlares = new List<GameObject>();
	public GameObject drew;
	public GameObject newDrew;
	public GameObject particle01;
	public GameObject particle02;
	public GameObject bird;
	public GameObject birdFollowObject;
	public GameObject skybox;
	private bool startChange;
	private bool finished;
	private float timer;
	public Color birdToColor = Color.white;
	
	// Use this for initialization
	void Start ()
	{
		// Start puts the scene in its dark state: particle02 off, every flare at zero and _Blend
		// at 0 on the shared skybox material.
		particle02.GetComponent<ParticleEmitter>().emit = false;
		foreach (GameObject g in lensFlares){
			g.GetComponent<LensFlare>().brightness = 0;
		}
		if (skybox != null)
			skybox.renderer.sharedMaterial.SetFloat("_Blend",0);
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (finished){
			foreach (GameObject g in lensFlares){
				g.GetComponent<LensFlare>().brightness -= Time.deltaTime*20;
				if (g.GetComponent<LensFlare>().brightness <= 0){
					g.GetComponent<LensFlare>().brightness = 0;
				}
				if (skybox != null)
					skybox.renderer.sharedMaterial.SetFloat("_Blend",1);
			}
			if (bird != null){
				bird.transform.position += Vector3.forward*Time.smoothDeltaTime*2;
				bird.GetComponent<TP_Motor_Quatavio>().currentVelocity = Vector3.forward;
				bird.transform.LookAt(bird.transform.position + Vector3.forward);
			}
		}
		else if (startChange){
			timer += Time.deltaTime;
			transform.Rotate(new Vector3(0,Time.smoothDeltaTime*45,0));
			foreach (GameObject g in lensFlares){
				// Brightness grows by timer times 0.0035 each frame, so it speeds up over time;
				// _Blend is timer times 0.1, so timer 5 gives 0.5 and ten seconds gives 1.
				g.GetComponent<LensFlare>().brightness += timer*0.0035f;
				if (skybox != null)
					skybox.renderer.sharedMaterial.SetFloat("_Blend",Mathf.Min(1, timer*0.1f));
			}
			if (bird != null){
				bird.transform.LookAt(birdFollowObject.transform);
				bird.GetComponent<TP_Motor_Quatavio>().currentVelocity = bird.transform.forward*0.1f;
				bird.transform.Translate(new Vector3(0,0.2f*Time.deltaTime,0));
			}
			// The swap happens on a single frame; setting finished makes the first branch run from
			// the next frame on.
			if (timer > 10f){
				newDrew.transform.position = drew.transform.position;
				newDrew.transform.rotation = drew.transform.rotation;
				drew.SetActive(false);
				newDrew.SetActive(true);
				Camera.main.GetComponent<TP_Camera>().TargetLookAt = newDrew.transform;
				finished = true;
				particle02.GetComponent<ParticleEmitter>().emit = false;
				particle01.GetComponent<ParticleEmitter>().emit = false;
				newDrew.GetComponent<TP_Motor>().disableSlowGravity = true;
				if (bird != null){
					bird.GetComponent<Animation_Bird>().colorBird = birdToColor;
				}
			}
		}
	}

	void OnTriggerEnter(Collider c){
		if (!startChange){
			startChange = true;
			drew.GetComponent<TP_Motor>().disableGravity = true;
			particle02.GetComponent<ParticleEmitter>().emit = true;
		}
	}
}
