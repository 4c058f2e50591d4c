using UnityEngine;

public class RotatePlatformCustom : MonoBehaviour
{
	public float rotateTo;
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Closes half the remaining angle each frame. X and Z are driven to 0.
		transform.rotation = Quaternion.Slerp(transform.rotation,Quaternion.Euler(0,rotateTo,0),0.5f);
	}
}
