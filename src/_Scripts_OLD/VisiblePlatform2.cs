/*
 * Raises its first child, which is hidden 500 units below its start, while at least one collider
 * is inside the trigger. Entries and exits are counted, so overlapping colliders keep it up.
 * Update turns the count into a direction each frame and resets timer only when the direction
 * changes. Rising halves the gap each frame and snaps within 1 unit; sinking takes one second.
 */
using UnityEngine;

public class VisiblePlatform2 : MonoBehaviour
{
	
	Transform childObject;
	Vector3 position1;
	Vector3 position2;
	public bool goingToPosition1;
	public bool endLevelOverride;
	public float timer = 1f;
	public int triggerCounter;
	
	// Use this for initialization
	void Start ()
	{
		childObject = transform.GetChild(0);
		position1 = childObject.transform.position;		
		position2 = childObject.transform.position-new Vector3(0,500,0);
		childObject.transform.position = position2;
	}
	
	// Update is called once per frame
	void Update ()
	{
		
		if (triggerCounter>0){
			if (!goingToPosition1) timer = 0;
			goingToPosition1 = true;
		}
		else {
			if (goingToPosition1) timer = 0;
			goingToPosition1 = false;
		}
		timer += Time.deltaTime;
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
		triggerCounter++;
	}
	
	void OnTriggerExit(){
		triggerCounter--;
	}
	
}
