/*
 * Plays a timed run of subtitle lines with audio once a collider enters its trigger. Entry i shows
 * cutscene_text[i] for cutscene_time[i] seconds and plays cutscene_audio[i]. The clip plays on
 * audioSource[i], or on the main camera's AudioSource when that slot is missing or null.
 */
using UnityEngine;
using System.Collections.Generic;

public class Font_Cutscene : MonoBehaviour {
	
	private bool cutscene_started = false;
	public List<string> cutscene_text = new List<string>();
	public List<float> cutscene_time = new List<float>();
	public List<AudioClip> cutscene_audio = new List<AudioClip>();
	private float timer = 0;
	private int counter = 0;
	public GameObject guiTextObject;
	public GameObject guiTextBackground;
	public List<GameObject> audioSource;
	
	bool text_loaded = false;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if(cutscene_started)
		{
			timer += Time.deltaTime;
		
			// The text is cleared in the frame counter reaches Count, through the else branch
			// below; every later frame returns here.
			if(counter >= cutscene_text.Count)
			{
				return;
			}
		
			if(timer > cutscene_time[counter])
			{
				counter++;
				timer = 0;
				text_loaded = false;
			}
		
		
			if(counter < cutscene_text.Count)
			{
				if(!text_loaded)
				{
					guiTextObject.guiText.text = cutscene_text[counter];
				
					if(counter >= audioSource.Count || audioSource[counter] == null)
					{
						Camera.main.GetComponent<AudioSource>().clip = cutscene_audio[counter];
						Camera.main.GetComponent<AudioSource>().Play();
					}
					else
					{
						audioSource[counter].GetComponent<AudioSource>().clip = cutscene_audio[counter];
						audioSource[counter].GetComponent<AudioSource>().Play();
					}
				
				
					guiTextBackground.renderer.enabled = true;
					// text_loaded makes the text and audio be set once per entry rather than every
					// frame.
					text_loaded = true;
				}
			}
			else
			{
				guiTextObject.guiText.text = string.Empty;
				guiTextBackground.renderer.enabled = false;
			}
		}
	}
	
	void OnTriggerEnter(Collider c)
	{
		cutscene_started = true;
	}
}
