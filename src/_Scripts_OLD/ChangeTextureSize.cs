using UnityEngine;
using System.Collections.Generic;

public class ChangeTextureSize : MonoBehaviour
{
	
	void Awake ()
	{
		// The list is new, so this always logs 0.
		List<AnimationMaterialList> m = new List<AnimationMaterialList>();
		Debug.Log("I have "+m.Count);
	}
	
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{		
	}
}
