/*
 * Swaps this object's shared material for the first entry of the list that ChangeWhich selects.
 */
using UnityEngine;
using System.Collections.Generic;

public class HelpGuideMenu : MonoBehaviour {
	
	public int which = 0;
	
	public List<Material> controls = new List<Material>();
	public List<Material> hints = new List<Material>();
	public List<Material> options = new List<Material>();
	public List<Material> credits = new List<Material>();
	public List<Material> quit = new List<Material>();
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	/// <summary>
	/// Values 1 to 4 pick the controls, hints, options or credits list, and that list needs at
	/// least one entry. Any other value, including 0, only records which and leaves the material
	/// unchanged.
	/// </summary>
	public void ChangeWhich(int w)
	{
		which = w;
		if(which == 1)
		{
			renderer.sharedMaterial = controls[0];
		}
		else if(which == 2)
		{
			renderer.sharedMaterial = hints[0];
		}
		else if(which == 3)
		{
			renderer.sharedMaterial = options[0];
		}
		else if(which == 4)
		{
			renderer.sharedMaterial = credits[0];
		}
	}
}
