/*
 * Loops a renderer through its materials, stepping after 0.08 seconds build up.
 */
using UnityEngine;
using System.Collections.Generic;

public class Animation_Grass : MonoBehaviour {

	private static int globalT = 0;
	private float animationCounterLimit = 0.08f;

	// Use this for initialization
	void Start () {
		// globalT is shared by all instances, so each one starts a frame after the previous,
		// wrapping at this list's count.
		currentT = globalT;
		globalT++;
		if(globalT >= textures.Count) {
			globalT = 0;
		}
	}
	
	private float animationCounter;
	private int currentT;
	public List<Material> textures = new List<Material>();

	// Update is called once per frame
	void Update () {
		animationCounter += Time.deltaTime;
		if (animationCounter > animationCounterLimit) {
			renderer.sharedMaterial = textures[currentT];
			currentT++;
			if (currentT >= textures.Count) {
				currentT = 0;
			}
			animationCounter = 0;
		}
	}
}
