/*
 * Swaps a character's part materials on a timer chosen from its velocity. Each call adds the frame
 * time. Once the total passes the current interval, it resets and visits the children on layer 20
 * that carry a CharacterBody. While the character is still, each listed part gets a material found
 * by name under gameObjectAssetPath. While moving, only the interval changes. A walking counter
 * bounces between its limits on every tick either way.
 */
using UnityEngine;
using System;

public class Animation_Cat : Character_Animation {
	
	public string assetpath = String.Empty;
	/// <summary>
	/// Root of the material lookup. Its children are named after a part's parent, their children
	/// after the last character of the part's name, and under those sit objects named by frame.
	/// </summary>
	public GameObject gameObjectAssetPath;
	
	private int[,] currentAnimationFrame = new int[10,2];
	private float deltaTimeAnimation;
	private int currentMovement;
	private int walkingFrame = 4;
	private int walkingFrameDirection = 1;
	/// <summary>
	/// Seconds between ticks. Each tick rewrites it: 0.08 while still, 0.06 with vertical motion
	/// and 0.05 otherwise.
	/// </summary>
	private double animationUpdateCounter = 0.05f;
	
	public override void UpdateAnimation(Vector3 currentVelocity) {
		deltaTimeAnimation += Time.deltaTime;

		if (deltaTimeAnimation > animationUpdateCounter) {
			deltaTimeAnimation = 0;
			foreach (Transform child in transform) {
				if (child.gameObject.layer == 20) {
					CharacterBody charBody = child.GetComponent<CharacterBody>();
					if (charBody != null) {
						// Only an exactly zero velocity counts as still, so any drift keeps the
						// moving intervals and leaves materials untouched.
						if (currentVelocity == Vector3.zero){
							animationUpdateCounter = 0.08f;
							foreach (GameObject currentPlayerObject in charBody.leftArm) {
								string textureName = currentPlayerObject.renderer.sharedMaterial.mainTexture.name;

								// The frame is the last character of the texture name, so this
								// assumes a single-digit frame and a non-empty name. For example,
								// a texture named arm3 becomes arm0.
								string imageName = String.Empty + textureName.Substring(0, textureName.Length - 1) + 0;


								// Both of these lookups must find a child, because .gameObject is
								// read straight away; only the final frame lookup is checked.
								GameObject availableAccessory = gameObjectAssetPath.transform.FindChild(currentPlayerObject.transform.parent.name).gameObject;
								availableAccessory = availableAccessory.transform.FindChild(currentPlayerObject.name.Substring(currentPlayerObject.name.Length - 1) + String.Empty).gameObject;

								// When no object carries the wanted frame name, the part keeps its
								// current material.
								if (availableAccessory.transform.FindChild(imageName) != null) {
									currentPlayerObject.renderer.sharedMaterial = availableAccessory.transform.FindChild(imageName).renderer.sharedMaterial;
								}
							}

							foreach (GameObject currentPlayerObject in charBody.rightArm) {
								string textureName = currentPlayerObject.renderer.sharedMaterial.mainTexture.name;
								
								// Random.Range with float bounds includes its maximum. With wind 4
								// this draws from 0 to 2 and the cast truncates, giving 0 or 1 and
								// only rarely 2.
								string imageName = String.Empty + textureName.Substring(0, textureName.Length - 1) + (int)UnityEngine.Random.Range(0, charBody.wind / 2f);
								
								
								GameObject availableAccessory = gameObjectAssetPath.transform.FindChild(currentPlayerObject.transform.parent.name).gameObject;
								availableAccessory = availableAccessory.transform.FindChild(currentPlayerObject.name.Substring(currentPlayerObject.name.Length - 1) + String.Empty).gameObject;
								
								if (availableAccessory.transform.FindChild(imageName) != null) {
									currentPlayerObject.renderer.sharedMaterial = availableAccessory.transform.FindChild(imageName).renderer.sharedMaterial;
								}
							}

							foreach (GameObject currentPlayerObject in charBody.animatedObjectFour) {
								string textureName = currentPlayerObject.renderer.sharedMaterial.mainTexture.name;
								
								string imageName = String.Empty + textureName.Substring(0, textureName.Length - 1) + (int)UnityEngine.Random.Range(0, charBody.wind / 2f);
								
								
								GameObject availableAccessory = gameObjectAssetPath.transform.FindChild(currentPlayerObject.transform.parent.name).gameObject;
								availableAccessory = availableAccessory.transform.FindChild(currentPlayerObject.name.Substring(currentPlayerObject.name.Length - 1) + String.Empty).gameObject;
								
								if (availableAccessory.transform.FindChild(imageName) != null) {
									currentPlayerObject.renderer.sharedMaterial = availableAccessory.transform.FindChild(imageName).renderer.sharedMaterial;
								}
							}

							foreach (GameObject currentPlayerObject in charBody.animatedObjectEight) {
								string textureName = currentPlayerObject.renderer.sharedMaterial.mainTexture.name;
								
								// Uses the whole wind as the bound, a range twice as wide as the
								// right arm and fourth part get.
								string imageName = String.Empty + textureName.Substring(0, textureName.Length - 1) + (int)UnityEngine.Random.Range(0, charBody.wind);
								
								
								GameObject availableAccessory = gameObjectAssetPath.transform.FindChild(currentPlayerObject.transform.parent.name).gameObject;
								availableAccessory = availableAccessory.transform.FindChild(currentPlayerObject.name.Substring(currentPlayerObject.name.Length - 1) + String.Empty).gameObject;
								
								if (availableAccessory.transform.FindChild(imageName) != null) {
									currentPlayerObject.renderer.sharedMaterial = availableAccessory.transform.FindChild(imageName).renderer.sharedMaterial;
								}
							}

							foreach (GameObject currentPlayerObject in charBody.face) {
								string textureName = currentPlayerObject.renderer.sharedMaterial.mainTexture.name;

								string imageName = String.Empty + textureName.Substring(0, textureName.Length - 1) + 0;


								GameObject availableAccessory = gameObjectAssetPath.transform.FindChild(currentPlayerObject.transform.parent.name).gameObject;
								availableAccessory = availableAccessory.transform.FindChild(currentPlayerObject.name.Substring(currentPlayerObject.name.Length - 1) + String.Empty).gameObject;

								if (availableAccessory.transform.FindChild(imageName) != null) {
									currentPlayerObject.renderer.sharedMaterial = availableAccessory.transform.FindChild(imageName).renderer.sharedMaterial;
								}
							}

						} else {
							// Rising and falling share one interval; only horizontal movement gets
							// the faster 0.05.
							if (currentVelocity.y > 0) {
								animationUpdateCounter = 0.06f;
							} else if (currentVelocity.y < 0) {
								animationUpdateCounter = 0.06f;
							} else {
								animationUpdateCounter = 0.05f;
							}
						}
					}
				}
			}

			// Bounces between 1 and 8. From its start at 4 it runs 5, 6, 7, 8, flips, then counts
			// 7 down to 1 and flips again.
			walkingFrame += walkingFrameDirection;
			if (walkingFrame <= 1 || walkingFrame >= 8){
				walkingFrameDirection = -walkingFrameDirection;
			}
		}
	}
}
