/*
 * Moves this object between its start position and 500 units below it. Because timer starts at 1,
 * the first frame drops it unless goingToPosition1 begins true. A trigger entry or
 * ManualOnTriggerEnter raises it, halving the gap each frame and snapping within 1 unit. An exit
 * sinks it over one second. All of these are ignored while endLevelOverride is set.
 */
using UnityEngine;

public class VisiblePlatform5 : MonoBehaviour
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
		position1 = transform.position;		
		position2 = transform.position-new Vector3(0,500,0);
	}
	
	// Update is called once per frame
	void Update ()
	{
		
		timer += Time.deltaTime;
		if (goingToPosition1){
			if (Vector3.Distance(transform.position,position1) > 1f){
				transform.position = Vector3.Lerp(transform.position, position1, 0.5f);
			}else{
				transform.position = position1;
			}
		}else{
			if (timer <= 1f){
				transform.position = Vector3.Lerp(position1, position2, timer);
			}else{
				transform.position = position2;
			}
		}
	}
	
	void OnTriggerEnter(){
		if (!endLevelOverride){
			goingToPosition1 = true;
			timer = 0f;
		}
	}
	void OnTriggerExit(){
		if (!endLevelOverride){
			goingToPosition1 = false;
			timer = 0f;
		}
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
