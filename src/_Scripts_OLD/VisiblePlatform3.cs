/*
 * Shows one platform of listOfPlatforms at a time and moves to the next every 0.25 seconds,
 * toggling the renderers of each platform and its direct children. Start shows the first platform,
 * so the list must not be empty. Once s reports endLevel, all platforms are shown every frame and
 * the cycle stops.
 */
using UnityEngine;
using System.Collections.Generic;

public class VisiblePlatform3 : MonoBehaviour
{
	public List<GameObject> listOfPlatforms = new List<GameObject>();
	public EndLevelTrigger2 s;
	int index;
	float timer;
	// Use this for initialization
	void Start ()
	{
		foreach (GameObject g in listOfPlatforms){
			g.renderer.enabled = false;
			foreach (Transform t in g.transform){
				t.renderer.enabled = false;
			}
		}
		listOfPlatforms[0].renderer.enabled = true;
		foreach (Transform t in listOfPlatforms[0].transform){
			t.renderer.enabled = true;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (s.endLevel){
			foreach (GameObject g in listOfPlatforms){
				g.renderer.enabled = true;
				foreach (Transform t in g.transform){
					t.renderer.enabled = true;
				}
			}
		}
		else{
			timer += Time.deltaTime;
			if (timer > 0.25f){
				foreach (GameObject g in listOfPlatforms){
					g.renderer.enabled = false;
					foreach (Transform t in g.transform){
						t.renderer.enabled = false;
					}
				}
				index++;
				if (index >= listOfPlatforms.Count) index = 0;
				listOfPlatforms[index].renderer.enabled = true;
				foreach (Transform t in listOfPlatforms[index].transform){
					t.renderer.enabled = true;
				}
				timer = 0;
			}
		}
	}
}
