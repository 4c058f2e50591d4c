using UnityEngine;

public class FontSize : MonoBehaviour {
	
	public float size = 1;
	// Use this for initialization
	void Start () {
		// Font size is 10% of screen height times size. For example, 1080 px at size 1 gives 108.
		guiText.fontSize = (int)((Screen.height * 0.1f) * size);
	}
	
	// Update is called once per frame
	void Update () {
	}
}
