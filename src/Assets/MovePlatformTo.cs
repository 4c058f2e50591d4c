/*
 * Moves this object toward newPositionVector when its trigger is entered and back to the position
 * recorded in Start when it is left, easing by moveAmount in Update.
 */
using UnityEngine;

public class MovePlatformTo : MonoBehaviour {

	public Vector3 newPositionVector = Vector3.zero;
	public Vector3 oldPositionVector = Vector3.zero;
	public Vector3 currentPositionVector = Vector3.zero;

	private bool move = false;
	private float moveAmount = 0;

	// Use this for initialization
	void Start () {

		oldPositionVector = transform.position;

	}
	
	// Update is called once per frame
	void Update () {
	
		if (move) {

			// Steps are slow at both ends and fast in the middle: seven steps of 0.03 reach 0.21,
			// then two of 0.4 reach 1.01. Lerp clamps t at 1.
			if (moveAmount < 0.2f) {

				moveAmount += 0.03f;

			} else if (moveAmount > 0.8f) {

				moveAmount += 0.03f;

			} else {

				moveAmount += 0.4f;

			}

			if (currentPositionVector == newPositionVector) {

				transform.position = Vector3.Lerp(oldPositionVector,currentPositionVector,moveAmount);

			} else {
				transform.position = Vector3.Lerp(newPositionVector,currentPositionVector,moveAmount);
			}

		}

	}

	void OnTriggerEnter () {

		moveAmount = 0.0f;
		move = true;
		currentPositionVector = newPositionVector;

	}

	void OnTriggerExit () {

		moveAmount = 0.0f;
		move = true;
		currentPositionVector = oldPositionVector;

	}

}
