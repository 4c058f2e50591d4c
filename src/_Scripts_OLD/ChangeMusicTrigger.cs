using UnityEngine;

public class ChangeMusicTrigger : MonoBehaviour
{
	public AudioClip newClip;
	
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	/// <summary>
	/// Any entry restarts this object's AudioSource with newClip, even if that clip is already
	/// playing.
	/// </summary>
	void OnTriggerEnter (){
		AudioSource a = GetComponent<AudioSource>();
		if (a != null ){
			a.clip = newClip;
			a.Play();
		}
	}
}
