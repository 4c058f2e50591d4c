using UnityEngine;

public class RotatePlatformAmount : MonoBehaviour
{
	public Transform platformToRotate;
	public float rotateTo;
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	void OnTriggerEnter(){
		if (platformToRotate != null){
			// Only sets the target. RotatePlatformCustom turns toward it.
			RotatePlatformCustom rotP = platformToRotate.GetComponent<RotatePlatformCustom>();
			rotP.rotateTo = rotateTo;
		}
	}
}
