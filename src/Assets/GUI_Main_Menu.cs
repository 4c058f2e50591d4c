/*
 * Draws an immediate-mode main menu whose buttons load one of two level scenes or quit, with a
 * label along the bottom edge.
 */
using UnityEngine;

public class GUI_Main_Menu : MonoBehaviour {

	float highscore1;
	float highscore2;
	
	// Use this for initialization
	void Start () {
		// GetFloat returns 0 for a key that was never saved.
		highscore1 = PlayerPrefs.GetFloat("High Score 1");
		highscore2 = PlayerPrefs.GetFloat("High Score 2");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnGUI()
	{
		GUI.Label(new Rect(20,Screen.height - 20, Screen.width - 20,20), "V0.02, Created by Jordan Smith, May 29, 2014, Sample College");
		// Each button is centred by taking half its 160-pixel width off the screen midpoint, and
		// is placed at a fixed offset from the bottom.
		if(GUI.Button(new Rect(Screen.width * 0.5f - 80,Screen.height - 180,160,30), "Play Level 01 - Sam"))
		{
			Application.LoadLevel("Level01-02-Sam");
		}
		
		if(GUI.Button(new Rect(Screen.width * 0.5f - 80,Screen.height - 150,160,30), "Play Level 02 - Sam"))
		{
			Application.LoadLevel("Level02-02-Sam");
		}
		
		if(GUI.Button(new Rect(Screen.width * 0.5f - 80,Screen.height - 60,160,30), "Quit"))
		{
			Application.Quit();
		}
	}
}
