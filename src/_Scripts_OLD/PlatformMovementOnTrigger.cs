using UnityEngine;

public class PlatformMovementOnTrigger : MonoBehaviour
{
	public Vector3 newPositionVector = Vector3.zero;
	
	private bool move;
	
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (move){
			// Adds newPositionVector every frame from the first entry on and never stops. The
			// speed follows the frame rate.
			transform.position = transform.position + newPositionVector;
		}
	}
	
	void OnTriggerEnter(){
		move = true;
	}
}
