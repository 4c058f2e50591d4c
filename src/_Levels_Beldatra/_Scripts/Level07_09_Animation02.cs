/*
 * On the first trigger entry, fades the fog colour from its value at Start toward toColor over
 * about twenty seconds of smoothed frame time, then holds it there.
 */
using UnityEngine;

public class Level07_09_Animation02 : MonoBehaviour
{
	private bool started;
	private float t;
	public Color toColor = Color.white;
	private Color firstColor = Color.white;
	// Use this for initialization
	void Start ()
	{
		firstColor = RenderSettings.fogColor;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (started){
			t += Time.smoothDeltaTime*0.05f;
			if (t >= 1) t = 1;
			RenderSettings.fogColor = Color.Lerp(firstColor, toColor, t);
		}
	}
	
	void OnTriggerEnter(Collider c){
		if (started) return;
		started = true;
		t = 0;
	}
}
