/*
 * Swings the shared material's alpha by 0.01 per frame, starting from its current alpha and
 * reversing once the alpha goes above 0.9 or below 0.1.
 */
using UnityEngine;

public class SwitchSemiTransparent : MonoBehaviour
{
	private float currentColor;
	private float direction = 0.01f;
	// Use this for initialization
	void Start ()
	{
		currentColor = renderer.sharedMaterial.color.a;
	}
	
	// Update is called once per frame
	void Update ()
	{
		currentColor += direction;
		renderer.sharedMaterial.color = new Color(renderer.sharedMaterial.color.r,renderer.sharedMaterial.color.g,renderer.sharedMaterial.color.b, currentColor);
		if (currentColor > 0.9f || currentColor < 0.1f){
			direction = -direction;
		}
	}
}
