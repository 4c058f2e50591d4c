using UnityEngine;

public class RotateMe2 : MonoBehaviour {

	public float rotateSpeed = 1f;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		// Turns by degrees per frame about Z, so the speed depends on frame rate.
		transform.Rotate(new Vector3(0,0,rotateSpeed));

	}

}
