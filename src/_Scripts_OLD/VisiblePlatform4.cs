using UnityEngine;

public class VisiblePlatform4 : MonoBehaviour
{
	private bool isIn;
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// LateUpdate is called once per frame
	void LateUpdate ()
	{
		// LateUpdate runs after the Update calls, so showing here wins over hiding done earlier in
		// the frame. Leaving does not hide anything.
		if (isIn){
			renderer.enabled = true;
			foreach (Transform t in transform){
				t.renderer.enabled = true;
			}
		}
	}
	
	void OnTriggerEnter(Collider c){
		isIn = true;
	}
	
	void OnTriggerExit(Collider c){
		isIn = false;
	}
}
