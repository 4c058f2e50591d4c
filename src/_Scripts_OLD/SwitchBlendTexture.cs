using UnityEngine;

public class SwitchBlendTexture : MonoBehaviour
{
	private float currentColor;
	private float direction = 0.02f;
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		currentColor += direction;
		renderer.sharedMaterial.SetFloat("_Blend",currentColor);
		// _Blend bounces between about -0.02 and 1.02 at 0.02 per frame. Every user of the shared
		// material changes.
		if (currentColor > 1 || currentColor < 0){
			direction = -direction;
		}
	}
}
