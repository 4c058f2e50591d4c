/*
 * Base class whose subclasses update a character's appearance from its current velocity.
 */
using UnityEngine;

public abstract class Character_Animation : MonoBehaviour {
	
	public abstract void UpdateAnimation(Vector3 currentVelocity);
}
