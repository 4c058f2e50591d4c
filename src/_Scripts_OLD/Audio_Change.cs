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
	AudioSource a1;
	AudioSource a2;
	bool text_loaded;
	
	// Use this for initialization
	void Start ()
	{
		
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (cutscene_started){
			timer += Time.deltaTime;
			if (!text_loaded){
				a1.volume -= 0.005f;
				a2.volume += 0.005f;
				if (a2.volume >= 1){
					text_loaded = true;
					Destroy(a1);
				}
			}
		}
	}
	
	void OnTriggerEnter(Collider c){
		if (cutscene_started) return;
		cutscene_started = true;
		a1 = audioSource.GetComponent<AudioSource>();
		a2 = audioSource.AddComponent("AudioSource") as AudioSource;
		a2.loop = true;
		a2.clip = cutscene_audio;
		a2.volume = 0f;
		a2.Play();
	}
}
