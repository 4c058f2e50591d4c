using UnityEngine;

public class CameraMovement01 : MonoBehaviour
{
	public Vector3 startingPosition = new Vector3(0,0,0);
	
	// Use this for initialization
	void Start ()
	{
		startingPosition = transform.position;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Pins the object to its Start position every frame, undoing other movement.
		transform.position = startingPosition;
	}
}
