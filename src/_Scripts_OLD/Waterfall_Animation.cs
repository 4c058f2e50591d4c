using UnityEngine;

public class Waterfall_Animation : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Scrolls the shared texture 0.01 UV per frame. All users scroll together, and the speed
		// follows the frame rate.
		renderer.sharedMaterial.mainTextureOffset += new Vector2(0,0.01f);
	}
}
