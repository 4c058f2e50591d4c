/*
 * Frees unused assets on start, then loads the scene named in nextLevel at once.
 */
using UnityEngine;

public class Loading : MonoBehaviour {

	private int imageNumber = 0; 
	private int progress = 0;
	private string folder = string.Empty;
	public string nextLevel = string.Empty;
	
	void Start() {
		imageNumber = 1000;
		folder = "000";
		
		// Assets no longer referenced are freed before the next scene loads.
		Resources.UnloadUnusedAssets();	
		
		Application.LoadLevel(nextLevel);
	}
	
	void Update() {
		progress++;
	}
}
