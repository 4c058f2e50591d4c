using System.Text;
using UnityEngine;

public class LoadLevel : MonoBehaviour {

	void Start () {
	
		// Loads the scene name that StartMenu stored under the "load" key.
		Application.LoadLevel (PlayerPrefs.GetString ("load"));

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
