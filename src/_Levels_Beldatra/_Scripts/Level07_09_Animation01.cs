/*
 * Start hides the enable objects. After any collider enters the trigger, a lens flare's brightness
 * grows each frame by a tenth of itself scaled by frame time plus 0.1. On reaching 20 the
 * direction reverses, the disable objects are hidden, the enable objects are shown and fog runs
 * from 30 to 55. The flare then dims until it drops below zero and stops changing.
 */
using UnityEngine;
using System.Collections.Generic;

public class Level07_09_Animation01 : MonoBehaviour
{
	
	public LensFlare l;
	private bool start;
	private float direction = 1;
	public List<GameObject> enable = new List<GameObject>();
	public List<GameObject> disable = new List<GameObject>();
	
	// Use this for initialization
	void Start ()
	{
		foreach (GameObject g in enable){
			g.SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update ()
	{		
		if (start){
			if (l.brightness >= 20f){
				direction = -direction;
				foreach (GameObject g in disable){
					g.SetActive(false);
				}
				foreach (GameObject g in enable){
					g.SetActive(true);
				}
				RenderSettings.fog = true;
				RenderSettings.fogStartDistance = 30;
				RenderSettings.fogEndDistance = 55;
			}
			if (l.brightness < 0) return;
			l.brightness += (l.brightness*0.1f*Time.smoothDeltaTime*direction) + (0.1f*direction);
		}
	}
	
	void OnTriggerEnter(Collider c){
		start = true;
	}
}
