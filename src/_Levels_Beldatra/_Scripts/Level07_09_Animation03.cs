using UnityEngine;

public class Level07_09_Animation03 : MonoBehaviour
{
	public GameObject drew;
	private bool starting;	
	private float t;
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (starting){
			t += Time.smoothDeltaTime;
			// Moves drew 0.01 units per frame against its own forward axis. The speed follows the
			// frame rate.
			drew.transform.Translate(drew.transform.forward*-0.01f, Space.World);
		}
	}
	
	void OnTriggerEnter(Collider c){
		starting = true;
		t = 0;
	}
}
