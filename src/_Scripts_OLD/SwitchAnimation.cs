/*
 * Every timeLimit seconds, moves the renderer's shared material forward through animatedMaterials
 * by a random 1 to Count-1 places, wrapping at the end. A static counter starts each new instance
 * 0.01 seconds further along than the one before.
 */
using UnityEngine;
using System.Collections.Generic;

public class SwitchAnimation : MonoBehaviour
{
	
	public List<Material> animatedMaterials;
	private int current;
	private float currentTime;
	public float timeLimit = 2f;
	private static float startTime = 0;
	// Use this for initialization
	void Start ()
	{
		startTime += 0.01f;
		currentTime = startTime;
	}
	
	// Update is called once per frame
	void Update ()
	{
		currentTime += Time.deltaTime;
		if (currentTime > timeLimit){
			currentTime = 0;
			int r = Random.Range(1, animatedMaterials.Count);
			for (int i=0; i<r;i++)
			{
				current++;
				if (current >= animatedMaterials.Count) current = 0;
			}
			renderer.sharedMaterial = animatedMaterials[current];
		}
	}
}
