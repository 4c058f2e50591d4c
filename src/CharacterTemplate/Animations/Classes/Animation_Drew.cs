/*
 * Animates three layered parts of a character from a state machine fed by velocity: the body, the
 * hair and the face. Each call adds the frame time and tracks how long the character has been
 * moving downward. On each tick past the current interval, the active state picks the next body
 * frame, advances the hair sweep and sets the face. These three indices then select materials from
 * AnimationMaterialList components on the first left arm object, the first animatedObjectEight
 * object and, when one exists, the first face object.
 */
using UnityEngine;
using System;

public class Animation_Drew : Character_Animation {

	public string assetpath = String.Empty;
	public GameObject gameObjectAssetPath;

	private enum AnimationState { Stand, Idle1, Idle2, Idle3, Run, JumpUp, JumpFly, JumpDown, JumpLand, JumpGrounded};
	
	private int[,] currentAnimationFrame = new int[10,2];
	private AnimationState currentState;
	private float deltaTimeAnimation;
	private int currentMovement;
	private int walkingFrame = 4;
	private int walkingFrameDirection = 1;
	/// <summary>
	/// Seconds of unbroken downward velocity. Any call with y at zero or above clears it, so dips
	/// shorter than 0.1 seconds never start a fall.
	/// </summary>
	private float groundedTimer;
	/// <summary>
	/// Tick interval: 0.06 normally, dropped to 0.02 while JumpUp and JumpGrounded play.
	/// </summary>
	private float animationUpdateCounter = .06f;

	private int faceBlinkFrame;

	/// <summary>
	/// Lower bound for the random body and hair limits, which are drawn from wind up to 7.
	/// </summary>
	public int wind = 4;
	
	void Start () {

	}

	private int bodyLimit = 1;
	private int goToBodyLimit = 1;
	private int currentBody = 1;

	private int hairLimit = 1;
	private int goToHairLimit = 1;
	private int currentHair = 1;

	private int currentFace = 1;
	private int goToFaceLimit = 1;
	
	public override void UpdateAnimation(Vector3 currentVelocity) {
		deltaTimeAnimation += Time.deltaTime;
		
		if (currentVelocity.y < 0) {
			groundedTimer += Time.deltaTime;
		} else {
			groundedTimer = 0;
		}
		
		if (deltaTimeAnimation > animationUpdateCounter) {
			deltaTimeAnimation = 0;
			
			if (currentState == AnimationState.Stand) {
				// Run leaves bodyLimit at 25, so the upper check also forces a fresh limit on
				// returning to Stand.
				if (bodyLimit <= 1 || bodyLimit > 8) {
					if (goToBodyLimit == 1) {
						bodyLimit = UnityEngine.Random.Range(wind, 8);
					}
				}
				// Sweeps the body between 1 and the limit. With limit 6 it climbs to 6, reverses
				// and falls to 0. That resets it to frame 1 and clears the limit, so the next tick
				// draws a new one.
				currentBody+=goToBodyLimit;
				if (currentBody >= bodyLimit) {
					goToBodyLimit = -goToBodyLimit;
					currentBody = bodyLimit;
				}
				if (currentBody <= 0) {
					goToBodyLimit = -goToBodyLimit;
					currentBody = 1;
					bodyLimit = 0;
				}


				if (hairLimit <= 1 && goToHairLimit == 1) {
					hairLimit = UnityEngine.Random.Range(wind, 8);
				}
				// Hair sweeps the same way but steps back two at the top, so with limit 6 it shows
				// 5 then 4 and never 6.
				currentHair+=goToHairLimit;
				if (currentHair >= hairLimit) {
					goToHairLimit = -goToHairLimit;
					currentHair += 2*goToHairLimit;
				}
				if (currentHair <= 0) {
					goToHairLimit = -goToHairLimit;
					currentHair = 1;
					hairLimit = 0;
				}

				// Faces 0 to 2 are drawn at random. A 1 in 20 chance starts a sequence at 7 that
				// runs 8, 9, 9 again, 8, 7, 6 and then drops to 1.
				if (currentFace < 6) {
					currentFace = UnityEngine.Random.Range(0, 3);
					if (UnityEngine.Random.Range(0, 20) == 5) {
						currentFace = 7;
						goToFaceLimit = 1;
					}
				} else {
					currentFace += goToFaceLimit;
					if (currentFace > 9) {
						goToFaceLimit = -goToFaceLimit;
						currentFace += goToFaceLimit;
					} else if (currentFace < 6) {
						currentFace = 1;
					}
				}
				
				// Stillness keeps Stand. A downward move only counts as a fall after 0.1 seconds;
				// otherwise it is a run.
				if (currentVelocity == Vector3.zero){
				} else if (currentVelocity.y > 0) {
					currentState = AnimationState.JumpUp;
				} else if (currentVelocity.y < 0 && groundedTimer > 0.1f) {
					currentState = AnimationState.JumpDown;
				} else {
					currentState = AnimationState.Run;
				}
			} else if (currentState == AnimationState.Idle1) {
				if (currentVelocity == Vector3.zero) {
					currentState = AnimationState.Stand;
				}
			} else if (currentState == AnimationState.Idle2) {
				if (currentVelocity == Vector3.zero) {
					currentState = AnimationState.Stand;
				}
			} else if (currentState == AnimationState.Idle3) {
				if (currentVelocity == Vector3.zero) {
					currentState = AnimationState.Stand;
				}
			}  else if (currentState == AnimationState.JumpUp) {
				// Any body frame outside 25 to 27 snaps to 25, so each jump starts at the
				// beginning of its range.
				animationUpdateCounter = 0.02f;
				currentBody+=1;
				if (currentBody < 25 || currentBody > 27) {
					currentBody = 25;
				}
				if (hairLimit <= 1 && goToHairLimit == 1) {
					hairLimit = UnityEngine.Random.Range(wind, 8);
				}
				currentHair+=goToHairLimit;
				if (currentHair >= hairLimit) {
					goToHairLimit = -goToHairLimit;
					currentHair += 2*goToHairLimit;
				}
				if (currentHair <= 0) {
					goToHairLimit = -goToHairLimit;
					currentHair = 1;
					hairLimit = 0;
				}
				currentFace = UnityEngine.Random.Range(0, 3);
				if (currentBody == 27) {
					animationUpdateCounter = 0.06f;
					currentState = AnimationState.JumpFly;
				}
				// Stopping mid-jump returns to Stand and restores the normal interval.
				if (currentVelocity == Vector3.zero){
					animationUpdateCounter = 0.06f;
					currentState = AnimationState.Stand;
				}
			} else if (currentState == AnimationState.JumpFly) {
				// Integer Range excludes the upper bound, so JumpFly draws 28 to 30 and JumpLand
				// draws 34 to 36.
				currentBody = UnityEngine.Random.Range(28,31);
				if (hairLimit <= 1 && goToHairLimit == 1) {
					hairLimit = UnityEngine.Random.Range(wind, 8);
				}
				currentHair+=goToHairLimit;
				if (currentHair >= hairLimit) {
					goToHairLimit = -goToHairLimit;
					currentHair += 2*goToHairLimit;
				}
				if (currentHair <= 0) {
					goToHairLimit = -goToHairLimit;
					currentHair = 1;
					hairLimit = 0;
				}
				currentFace = UnityEngine.Random.Range(0, 3);
				if (currentVelocity == Vector3.zero){
					currentState = AnimationState.Stand;
				} else if (currentVelocity.y < 0) {
					currentState = AnimationState.JumpDown;
				}
			} else if (currentState == AnimationState.JumpDown) {
				// Plays 31, 32 and 33, then moves to landing whatever the velocity.
				currentBody+=1;
				if (currentBody < 31 || currentBody > 33) {
					currentBody = 31;
				}


				if (hairLimit <= 1 && goToHairLimit == 1) {
					hairLimit = UnityEngine.Random.Range(wind, 8);
				}
				currentHair+=goToHairLimit;
				if (currentHair >= hairLimit) {
					goToHairLimit = -goToHairLimit;
					currentHair += 2*goToHairLimit;
				}
				if (currentHair <= 0) {
					goToHairLimit = -goToHairLimit;
					currentHair = 1;
					hairLimit = 0;
				}
				currentFace = UnityEngine.Random.Range(0, 3);
				if (currentBody == 33) {
					currentState = AnimationState.JumpLand;
				}
			} else if (currentState == AnimationState.JumpLand) {
				currentBody = UnityEngine.Random.Range(34,37);


				if (hairLimit <= 1 && goToHairLimit == 1) {
					hairLimit = UnityEngine.Random.Range(wind, 8);
				}
				currentHair+=goToHairLimit;
				if (currentHair >= hairLimit) {
					goToHairLimit = -goToHairLimit;
					currentHair += 2*goToHairLimit;
				}
				if (currentHair <= 0) {
					goToHairLimit = -goToHairLimit;
					currentHair = 1;
					hairLimit = 0;
				}
				currentFace = UnityEngine.Random.Range(0, 3);

				// Only an exactly zero vertical velocity ends the landing loop.
				if (currentVelocity.y == 0) {
					currentState = AnimationState.JumpGrounded;
				}
			} else if (currentState == AnimationState.JumpGrounded) {
				animationUpdateCounter = 0.02f;
				currentBody+=1;
				// Plays 37 to 41 at the fast interval, then returns to Stand at normal speed. The
				// body frame list therefore needs at least 42 materials.
				if (currentBody < 37 || currentBody > 41) {
					currentBody = 37;
				}

				if (hairLimit <= 1 && goToHairLimit == 1) {
					hairLimit = UnityEngine.Random.Range(wind, 8);
				}
				currentHair+=goToHairLimit;
				if (currentHair >= hairLimit) {
					goToHairLimit = -goToHairLimit;
					currentHair += 2*goToHairLimit;
				}
				if (currentHair <= 0) {
					goToHairLimit = -goToHairLimit;
					currentHair = 1;
					hairLimit = 0;
				}
				currentFace = UnityEngine.Random.Range(0, 3);
				if (currentBody == 41) {
					animationUpdateCounter = 0.06f;
					currentState = AnimationState.Stand;
				}
			} else if (currentState == AnimationState.Run) {
				bodyLimit = 25;
				goToBodyLimit = 1;

				currentBody+=goToBodyLimit;
					// Run loops frames 9 to 24, entering at 9 from any lower frame.
					if (currentBody >= bodyLimit) {
						currentBody = 9;
					}
				if (currentBody < 9) {
					currentBody = 9;
				}


				if (hairLimit <= 1 && goToHairLimit == 1) {
					hairLimit = UnityEngine.Random.Range(wind, 8);
				}
				currentHair+=goToHairLimit;
				if (currentHair >= hairLimit) {
					goToHairLimit = -goToHairLimit;
					currentHair += 2*goToHairLimit;
				}
				if (currentHair <= 0) {
					goToHairLimit = -goToHairLimit;
					currentHair = 1;
					hairLimit = 0;
				}
				currentFace = UnityEngine.Random.Range(0, 3);
				if (currentVelocity == Vector3.zero){
					currentState = AnimationState.Stand;
				} else if (currentVelocity.y > 0) {
					currentState = AnimationState.JumpUp;
				} else  if (currentVelocity.y < 0 && groundedTimer > 0.1f) {
					currentState = AnimationState.JumpDown;
				} else {
					currentState = AnimationState.Run;
				}
			}

			foreach (Transform child in transform) {
				if (child.gameObject.layer == 20) {
					CharacterBody charBody = child.GetComponent<CharacterBody>();
					if (charBody != null) {

							// leftArm and animatedObjectEight must each hold at least one object;
							// only the face list is checked for being empty.
							if (charBody.leftArm[0].GetComponent<AnimationMaterialList>() != null) {
								charBody.leftArm[0].renderer.sharedMaterial = charBody.leftArm[0].GetComponent<AnimationMaterialList>().animationFrames[currentBody];
							}

							if (charBody.animatedObjectEight[0].GetComponent<AnimationMaterialList>() != null) {
								charBody.animatedObjectEight[0].renderer.sharedMaterial = charBody.animatedObjectEight[0].GetComponent<AnimationMaterialList>().animationFrames[currentHair];
							}

							if (charBody.face.Count > 0) {
								if (charBody.face[0].GetComponent<AnimationMaterialList>() != null) {
									charBody.face[0].renderer.sharedMaterial = charBody.face[0].GetComponent<AnimationMaterialList>().animationFrames[currentFace];
								}
							}
					}
				}
			}
		}
	}
}
