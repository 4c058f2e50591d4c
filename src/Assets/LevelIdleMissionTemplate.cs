/*
 * Shows an intro again after idle time. idleScene counts seconds with no key held. After 40
 * seconds, if both outputs show a material named "transparent", the first text and instruction
 * materials are put up. The intro stays until a fire button is pressed or 10 seconds pass; either
 * way both outputs switch to the last material of their lists.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelIdleMissionTemplate : MonoBehaviour {
	
	/// <summary>
	/// Starts true, so the intro timeout also runs from the first frame.
	/// </summary>
	private bool sceneEntered = true;
	private int currentScene = 0;
	
	bool buttonDown = false;
	float buttonPress = 0;
	
	private float currentSceneTimer = 0;
	private float currentSceneTimerLimit = 10;
	
	private float idleSceneLimit = 40;
	
	public List<Material> sceneText;
	public List<Material> sceneInstructions;
	public List<GameObject> sceneAudio;
	
	public GameObject sceneTextOutput;
	public GameObject sceneInstructionsOutput;
	
	public float idleScene = 0;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.anyKey)
		{
			idleScene = 0;
		}
		
		idleScene += Time.deltaTime;
		if(idleScene > idleSceneLimit)
		{
			idleScene = 0;
			
			if(sceneTextOutput != null && sceneTextOutput.renderer.sharedMaterial.name == "transparent" && 
				sceneInstructionsOutput != null && sceneInstructionsOutput.renderer.sharedMaterial.name == "transparent")
			{
				// The 40 set here is cleared in the same frame, because the sceneEntered block
				// below sets idleScene back to 0.
				idleScene = 40;
				currentSceneTimer = 0;
				currentScene = 0;
				sceneTextOutput.renderer.sharedMaterial = sceneText[currentScene];
			        sceneInstructionsOutput.renderer.sharedMaterial = sceneInstructions[currentScene];
				sceneEntered = true;
			}
			else
			{
				Debug.Log("Not working = " + sceneTextOutput.renderer.sharedMaterial.name + " " + sceneInstructionsOutput.renderer.sharedMaterial.name);
			}
		}
		
		if(sceneEntered)
		{
			// Holding idleScene at 0 while the intro is up makes the idle countdown start only
			// after it closes.
			idleScene = 0;
			currentSceneTimer += Time.deltaTime;
			///////////////////////////////////////////////////
			/// User Input
			///////////////////////////////////////////////////
			if(Input.GetButton("Fire1") || Input.GetButton("Fire2") || Input.GetButton("Fire3"))
			{
				// The last index of sceneText is used for both lists, so sceneInstructions needs
				// at least as many entries.
				currentScene = sceneText.Count-1;
				currentSceneTimer = 0;
				sceneTextOutput.renderer.sharedMaterial = sceneText[currentScene];
		                sceneInstructionsOutput.renderer.sharedMaterial = sceneInstructions[currentScene];
				sceneEntered = false;
			}
			else if(currentSceneTimer > currentSceneTimerLimit)
			{
				currentScene = sceneText.Count-1;
				currentSceneTimer = 0;
				sceneTextOutput.renderer.sharedMaterial = sceneText[currentScene];
			        sceneInstructionsOutput.renderer.sharedMaterial = sceneInstructions[currentScene];
				sceneEntered = false;
			}
			else
			{
			}
		}
	}
}
