using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Part lists for Animation_Obvalor. wind bounds its random frame indices.
/// </summary>
public class CharacterBody: MonoBehaviour
{
	public int wind;
	public List<GameObject>  leftArm;
	public List<GameObject>  rightArm;
	public List<GameObject>  leftLeg;
	public List<GameObject>  rightLeg;
	public List<GameObject>  staticObject;
	public List<GameObject>  animatedObjectFour;
	public List<GameObject>  animatedObjectEight;
	public List<GameObject>  face;
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
