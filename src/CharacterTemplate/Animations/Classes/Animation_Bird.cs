/*
 * Drives a bird's first left arm material through a state machine: standing, idling, taking off,
 * flying, flapping and landing. On each tick past 0.08 seconds, velocity first picks the state
 * change. The state then steps or draws a frame index, which selects a material from that object's
 * AnimationMaterialList.
 */
using UnityEngine;
using System;

public class Animation_Bird : Character_Animation {

	private enum AnimationState { Stand, TakeOff, Land, Fly, Flap, Idle01 };

	private AnimationState currentState;
	private float deltaTimeAnimation;
	private float groundedTimer;
	private int currentLeftArm;
	private float animationUpdateCounter = 0.08f;

	public Color colorBird = Color.white;

	void Start () {
	}

	void Update () {

	}

	public override void UpdateAnimation(Vector3 currentVelocity) {
		deltaTimeAnimation += Time.deltaTime;

		if (currentVelocity.y < 0) {
			groundedTimer += Time.deltaTime;
		} else {
			groundedTimer = 0;
		}

		if (deltaTimeAnimation > animationUpdateCounter) {
			deltaTimeAnimation = 0;

			// A still bird in Fly or Flap lands first, while Land and Idle01 finish their own
			// sequences; any motion from Stand starts a takeoff.
			if (currentVelocity == Vector3.zero) {
				if (currentState == AnimationState.Fly || currentState == AnimationState.Flap) {
					currentState = AnimationState.Land;
				} else if (currentState != AnimationState.Land && currentState != AnimationState.Idle01) {
					currentState = AnimationState.Stand;
				} 
			} else {
				if (currentState == AnimationState.Stand) {
					currentState = AnimationState.TakeOff;
				}
			}

			if (currentState == AnimationState.Stand) {
				// Frames 0 to 2, never the same twice in a row: a repeat is nudged by one, so 2
				// becomes 1 and the others go up. Integer Range excludes its maximum, so the idle
				// roll below is a 1 in 20 chance per tick.
				int lastLeftArmFrame = currentLeftArm;
				currentLeftArm = UnityEngine.Random.Range(0,3);
				if (currentLeftArm == lastLeftArmFrame) {
					if (currentLeftArm == 2) {
						currentLeftArm--;
					} else {
						currentLeftArm++;
					}
				}
				if (UnityEngine.Random.Range(0, 20) == 5) {
					currentState = AnimationState.Idle01;
				}
			} else if (currentState == AnimationState.Idle01) {
				// Plays 3 then 4 and returns to Stand on frame 3.
				if (currentLeftArm < 3) {
					currentLeftArm = 3;
				} else {
					currentLeftArm++;
				}
				if (currentLeftArm > 4) {
					currentLeftArm = 3;
					currentState = AnimationState.Stand;
				}
			} else if (currentState == AnimationState.TakeOff) {
				// Takeoff plays 3 to 8 and hands over to Fly once the index passes 7.
				if (currentLeftArm < 3) {
					currentLeftArm = 3;
				} else {
					currentLeftArm++;
				}
				if (currentLeftArm > 7) {
					currentState = AnimationState.Fly;
				}	
			} else if (currentState == AnimationState.Fly) {
				int lastLeftArmFrame = currentLeftArm;
				currentLeftArm = UnityEngine.Random.Range(7,10);
				if (currentLeftArm == lastLeftArmFrame) {
					if (currentLeftArm == 9) {
						currentLeftArm--;
					} else {
						currentLeftArm++;
					}
				}
				if (UnityEngine.Random.Range(0, 10) == 1) {
					currentState = AnimationState.Flap;
				}
			} else if (currentState == AnimationState.Flap) {
				// Flap plays 10 and 11, then resumes flight on frame 8.
				if (currentLeftArm == 10) {
					currentLeftArm = 11;
				} else if (currentLeftArm == 11) {
					currentLeftArm = 8;
					currentState = AnimationState.Fly;
				} else {
					currentLeftArm = 10;
				}
			} else if (currentState == AnimationState.Land) {
				// Landing from a flight frame starts at 7 and counts down; on reaching 2 it
				// returns to Stand.
				if (currentLeftArm > 7) {
					currentLeftArm = 7;
				} else {
					currentLeftArm--;
				}
				if (currentLeftArm < 3) {
					currentState = AnimationState.Stand;
				}
			}

			foreach (Transform child in transform) {
				if (child.gameObject.layer == 20) {
					CharacterBody charBody = child.GetComponent<CharacterBody>();
					// The frame list must hold at least 12 materials, since indices up to 11 are
					// used.
					if (charBody != null && charBody.leftArm[0].GetComponent<AnimationMaterialList>() != null)
					{
						charBody.leftArm[0].renderer.sharedMaterial = charBody.leftArm[0].GetComponent<AnimationMaterialList>().animationFrames[currentLeftArm];
						// Setting the colour on the shared material tints every renderer that uses
						// it.
						charBody.leftArm[0].renderer.sharedMaterial.color = colorBird;
					}
				}
			}
		}
	}
}
