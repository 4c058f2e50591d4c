/*
 * Runs a step-by-step briefing. On first entry into the trigger it shows the first text and
 * instruction materials and plays the first clip. After that, each fire-button press, or 10
 * seconds without one, advances currentScene by one and updates both outputs and the audio.
 * Stepping stops at the last index of the lists whose outputs are set.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelMissionTemplate : MonoBehaviour {
	
	private bool sceneEntered = false;
	public int currentScene = 0;
	
	bool buttonDown = false;
	float buttonPress = 0;
	
	private float currentSceneTimer = 0;
	private float currentSceneTimerLimit = 10;
	public List<Material> sceneText;
	public List<Material> sceneInstructions;
	public List<AudioClip> sceneAudio;
	
	public GameObject sceneTextOutput;
	public GameObject sceneInstructionsOutput;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(sceneEntered)
		{
			// && binds tighter than ||, so stepping goes on while either assigned output still has
			// a later entry. Example: with three text materials and a text output, it steps until
			// currentScene is 2.
			if(currentScene < sceneText.Count-1 && sceneTextOutput != null || currentScene < sceneInstructions.Count-1 && sceneInstructionsOutput != null)
			{
				currentSceneTimer += Time.deltaTime;
				///////////////////////////////////////////////////
				/// User Input
				///////////////////////////////////////////////////
				if(Input.GetButton("Fire1") || Input.GetButton("Fire2") || Input.GetButton("Fire3"))
				{
					// A press counts only after the button has been released for over 0.1 seconds.
					// Holding keeps buttonPress at 0, so a held button advances only once.
					if (!buttonDown && buttonPress > 0.1f)
					{
						currentScene++;
						if(sceneTextOutput != null)
						{
							sceneTextOutput.renderer.sharedMaterial = sceneText[currentScene];
						}
						
						if(sceneInstructionsOutput != null)
						{
							sceneInstructionsOutput.renderer.sharedMaterial = sceneInstructions[currentScene];
						}
						
						// Steps beyond the end of sceneAudio start no new clip.
						if(currentScene < sceneAudio.Count)
						{
							GetComponent<AudioSource>().clip = sceneAudio[currentScene];
							GetComponent<AudioSource>().Play();
						}
						
						
						buttonDown = true;
					}
					buttonPress = 0;
					// The timeout restarts on every frame the button is held, so holding delays
					// the automatic step.
					currentSceneTimer = 0;
				}
				else if(currentSceneTimer > currentSceneTimerLimit)
				{
					currentScene++;
					if(sceneTextOutput != null)
					{
						sceneTextOutput.renderer.sharedMaterial = sceneText[currentScene];
					}
					
					if(sceneInstructionsOutput != null)
					{
						sceneInstructionsOutput.renderer.sharedMaterial = sceneInstructions[currentScene];
					}
					
					if(currentScene < sceneAudio.Count)
					{
						GetComponent<AudioSource>().clip = sceneAudio[currentScene];
						GetComponent<AudioSource>().Play();
					}
					
					// After a timed step, a press must again wait out a 0.1-second release before
					// it counts.
					buttonDown = true;
					buttonPress = 0;
					currentSceneTimer = 0;
				}
				else
				{
					buttonDown = false;
					buttonPress += Time.deltaTime;
				}
			}
		}
	}
	
	void OnTriggerEnter()
	{
		// The sequence starts only once; later entries into the trigger do nothing.
		if(!sceneEntered)
		{
			currentScene = 0;
			if(sceneTextOutput != null)
			{
				sceneTextOutput.renderer.sharedMaterial = sceneText[currentScene];
			}
			
			if(sceneInstructionsOutput != null)
			{
				sceneInstructionsOutput.renderer.sharedMaterial = sceneInstructions[currentScene];
			}
			
			if(currentScene < sceneAudio.Count)
			{
				GetComponent<AudioSource>().clip = sceneAudio[currentScene];
				GetComponent<AudioSource>().Play();
			}
			
			sceneEntered = true;
		}
	}
}
