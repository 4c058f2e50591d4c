/*
 * On the first trigger entry, adds a second looping AudioSource with cutscene_audio to audioSource
 * and crossfades to it. The fade moves 0.005 of volume per frame from the old source to the new
 * one, so it takes about 200 frames. The old source is destroyed once the new one reaches full
 * volume.
 */
using UnityEngine;

public class Audio_Change : MonoBehaviour
{
	
	bool cutscene_started;
	public AudioClip cutscene_audio;
	float timer;
	int counter;	
	public GameObject guiTextObject;
	public GameObject guiTextBackground;
	public GameObject audioSource;
	AudioSource oldSource;
	AudioSource newSource;
	bool fadeDone;
	
	// Use this for initialization
	void Start ()
	{
		
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (cutscene_started){
			timer += Time.deltaTime;
			if (!fadeDone){
				oldSource.volume -= 0.005f;
				newSource.volume += 0.005f;
				if (newSource.volume >= 1){
					fadeDone = true;
					Destroy(oldSource);
				}
			}
		}
	}
	
	void OnTriggerEnter(Collider c){
		if (cutscene_started) return;
		cutscene_started = true;
		oldSource = audioSource.GetComponent<AudioSource>();
		newSource = audioSource.AddComponent("AudioSource") as AudioSource;
		newSource.loop = true;
		newSource.clip = cutscene_audio;
		newSource.volume = 0f;
		newSource.Play();
	}
}
