/*
 * Loads a fixed scene asynchronously on start, showing its progress, a credit label and control
 * instructions while it waits.
 */
using UnityEngine;
using System.Collections;

public class Loading1 : MonoBehaviour {
	AsyncOperation async;
	float progress;
	// Use this for initialization
	void Start () {
		
		StartCoroutine(LoadNext());
	}
	
	void OnGUI() {
		GUI.Label(new Rect(0,0,100,100),"Created by Sample Studio, 2013");
		GUI.Label(new Rect(Screen.width-250, Screen.height/2, 200, 100), "Now Loading... progress = " + progress);
		GUI.Label(new Rect(Screen.width/4, Screen.height/2, 300, 200), "Use ARROWKEYS or WASD to move, SPACEBAR to jump. MOUSE/SCROLLWHEEL to control camera. ESC to quit to main menu.");
		
	}
	
	/// <summary>
	/// Polls once per frame, since yield return 0 waits one frame. progress is the operation's 0–1
	/// fraction, shown as is.
	/// </summary>
	IEnumerator LoadNext() {
	
		async = Application.LoadLevelAsync("Level01-1.01"); 
		
		while (!async.isDone) {
			progress = async.progress;
			yield return 0;
		}
	}
}
