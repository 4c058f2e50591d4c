/*
 * Moves its first child between its start position and 500 units below it. Because timer starts at
 * 1, the first frame drops the child unless goingToPosition1 begins true. A physical trigger entry
 * restarts a sink of about ten seconds, since timer grows at a tenth of frame time. Exit does
 * nothing. Only the manual calls, which respect endLevelOverride, can raise the child.
 */
using UnityEngine;

public class VisiblePlatform06 : MonoBehaviour
{
	
	Transform childObject;
	Vector3 position1;
	Vector3 position2;
	public bool goingToPosition1;
	public bool endLevelOverride;
	public float timer = 1f;
	
	// Use this for initialization
	void Start ()
	{
		childObject = transform.GetChild(0);
		position1 = childObject.transform.position;
		position2 = childObject.transform.position-new Vector3(0,500,0);
	}
	
	// Update is called once per frame
	void Update ()
	{
		
		
		timer += Time.deltaTime*0.1f;
		if (goingToPosition1){
			if (Vector3.Distance(childObject.position,position1) > 1f){
				childObject.transform.position = Vector3.Lerp(childObject.position, position1, 0.5f);
			}else{
				childObject.transform.position = position1;
			}
		}else{
			if (timer <= 1f){
				childObject.transform.position = Vector3.Lerp(position1, position2, timer);
			}else{
				childObject.transform.position = position2;
			}
		}
	}
	
	void OnTriggerEnter(){
		goingToPosition1 = false;
		timer = 0f;
	}
	void OnTriggerExit(){
	}
	
	public void ManualOnTriggerEnter(){
		if (!endLevelOverride){
			goingToPosition1 = true;
			timer = 0f;
		}
	}
	
	public void ManualOnTriggerExit(){
		if (!endLevelOverride){
			goingToPosition1 = false;
			timer = 0f;
		}
	}
	
}
