using UnityEngine;

public class GoUp : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Moves 0.05 units per frame, so speed depends on frame rate: 3 units/s at 60 fps.
		transform.position = new Vector3(transform.position.x,transform.position.y + 0.05f,transform.position.z);
	}
}
