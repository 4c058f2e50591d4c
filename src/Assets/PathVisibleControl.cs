/*
 * On the first trigger entry only, calls ManualOnTriggerEnter on the VisiblePlatform5 of each
 * liftPlatforms object and ManualOnTriggerExit on each lowerPlatforms object. The done flag makes
 * later entries do nothing.
 */
using System.Collections.Generic;
using UnityEngine;

public class PathVisibleControl : MonoBehaviour {

	private bool done = false;

	public List<GameObject> liftPlatforms = new List<GameObject>();
	public List<GameObject> lowerPlatforms = new List<GameObject>();

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider c) {

		if (!done) {

			foreach (GameObject g in liftPlatforms) {

				g.GetComponent<VisiblePlatform5>().ManualOnTriggerEnter();

			}

			foreach (GameObject g in lowerPlatforms) {
				
				g.GetComponent<VisiblePlatform5>().ManualOnTriggerExit();
				
			}

			done = true;

		}

	}

}
