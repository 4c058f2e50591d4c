using UnityEngine;

public class RotateMe : MonoBehaviour
{
	public float rotX;
	public float rotY;
	public float rotZ;
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Values are degrees per frame, so the speed follows the frame rate.
		transform.Rotate(new Vector3(rotX,rotY,rotZ));
	}
}
