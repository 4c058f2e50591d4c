using UnityEngine;
using System.Collections.Generic;

public class Credits : MonoBehaviour {
	
	private int counter;
	public List<Texture2D> credits = new List<Texture2D>();
	private float timer = 0;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		timer += Time.deltaTime;
		// Every 5 seconds the next texture is shown, so the first one appears only after 5
		// seconds.
		if(timer > 5)
		{
			// Once every texture has been shown, the next tick loads MainMenu. An empty list loads
			// it at the first tick.
			if(counter >= credits.Count)
			{
				Application.LoadLevel("MainMenu");
				return;
			}
			
			timer = 0;
			renderer.sharedMaterial.mainTexture = credits[counter];
			counter++;
		}
		
	}
}
