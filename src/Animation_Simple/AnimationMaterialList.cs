/*
 * Ordered materials that the animation scripts pick by frame index.
 */
using UnityEngine;
using System.Collections.Generic;

public class AnimationMaterialList : MonoBehaviour {

	public List<Material> animationFrames = new List<Material>();

	void Start () {
		
	}
	
	void Update () {

	}
}
