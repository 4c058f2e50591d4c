using UnityEngine;

public class RotateInterval : MonoBehaviour
{
	public float rotateStart;
	private float currentRot;
	public float rotateEnd = 90;
	private float direction = 20;
	// Use this for initialization
	void Start ()
	{
		currentRot = rotateStart;
	}
	
	// Update is called once per frame
	void Update ()
	{
		currentRot += direction * Time.deltaTime;
		// On crossing either bound the sign flips and this frame's step is taken back. The turn
		// rate is 20 degrees per second.
		if (currentRot >= rotateEnd || currentRot <= rotateStart){
			direction = -direction;
			currentRot += direction * Time.deltaTime;
		}
		transform.Rotate(0,0,direction*Time.deltaTime);
	}
}
