using UnityEngine;

public class Light : MonoBehaviour
{
	private float direction = 1f;
	public float maxLight = 10f;
	public float minLight = 1f;
	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		light.intensity += direction*Time.deltaTime*10f;
		// Changes by 10 per second and flips only after passing a bound, so it overshoots
		// slightly.
		if (light.intensity > maxLight || light.intensity < minLight){
			direction = -direction;
		}
	}
}
