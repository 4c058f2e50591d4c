/*
 * After a trigger entry, shrinks the first child of destroyChildrenOfThis by 20% each frame until
 * its x scale falls below 1. It then destroys that child and moves on to the next first child,
 * until no children remain.
 */
using UnityEngine;

public class DestroyAllChildren : MonoBehaviour
{
	public GameObject destroyChildrenOfThis;
	private bool destroyNow;
	private GameObject currentObject;
	
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (destroyNow){
			if (currentObject == null){
				foreach (Transform child in destroyChildrenOfThis.transform){
					currentObject = child.gameObject;
					break;
				}
			}
			if (currentObject != null){
				currentObject.transform.localScale = currentObject.transform.localScale*0.8f;
				if (currentObject.transform.localScale.x<1){
					DestroyObject(currentObject);
					currentObject = null;
				}
			}
		}
	}
	
	void OnTriggerEnter(){
		destroyNow = true;
	}
}
