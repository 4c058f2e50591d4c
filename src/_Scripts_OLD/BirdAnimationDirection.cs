using UnityEngine;

public class BirdAnimationDirection : MonoBehaviour
{
	public Vector3 globalVelocity = Vector3.zero;
	
	public GameObject bird;
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		
		// Both objects move by the same step, each in its own local space. Then the bird turns to
		// face this object.
		transform.Translate(globalVelocity);
		bird.transform.Translate(globalVelocity);
		bird.GetComponent<TP_Motor_Quatavio>().currentVelocity = globalVelocity;
		bird.transform.LookAt(transform.position);
		
	}
}
