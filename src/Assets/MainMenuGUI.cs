/*
 * Main-menu scenery and buttons. The attached particle system is run ahead before playing, the
 * object slowly spins, and OnGUI draws buttons that load one of two loading scenes or quit, plus a
 * credit label.
 */
using UnityEngine;

public class MainMenuGUI : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		ParticleSystem p = GetComponent<ParticleSystem>();
		// Simulating 50 seconds ahead, with children and without a restart, makes the effect look
		// already under way on the first frame.
		p.Simulate(50, true, false);
		p.Play();
	}
	
	// Update is called once per frame
	void Update () {
		// Turns the object one degree per second about its local up axis.
		transform.Rotate(Vector3.up * Time.deltaTime);
	}
	
	void OnGUI()
	{
		// The button rectangles are fractions of the screen size, so the layout scales with
		// resolution.
		if(GUI.Button(new Rect(Screen.width * 0.68f,Screen.height * 0.2f,Screen.width * 0.25f,Screen.height * 0.1f), "Demo v0.00014"))
		{
			Application.LoadLevel("LoadingScreen");
		}
		
		if(GUI.Button(new Rect(Screen.width * 0.68f,Screen.height * 0.3f,Screen.width * 0.25f,Screen.height * 0.1f), "Demo v0.00021"))
		{
			Application.LoadLevel("LoadingScreen3");
		}
		
		if(GUI.Button(new Rect(Screen.width * 0.68f,Screen.height * 0.5f,Screen.width * 0.25f,Screen.height * 0.15f), "Exit"))
		{
			Application.Quit();
		}
		
		GUI.Label(new Rect(Screen.width * 0.10f,Screen.height * 0.80f,Screen.width * 0.50f,Screen.height * 0.20f), "Created by Sample Studio, 2013. Visit http://www.sample-studio.example to learn more. \nArt, Music and Gameplay subject to change, and may not accurately represent final product. \nMusic provided by Pat Doe and Chris Roe.");
	}
}
