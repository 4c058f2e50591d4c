/*
 * Ping-pongs this object between startPosition and endPosition, with progress running 0 to 1 at
 * speed per second. difference holds last frame's old position minus the new one.
 */
using UnityEngine;

public class PlatformMovement : MonoBehaviour {

	public Vector3 startPosition = Vector3.zero;
	public Vector3 endPosition = Vector3.zero;

	public Vector3 difference = Vector3.zero;

	private float progress;
	private int direction = 1;
	public float speed = 0.1f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		if (startPosition != endPosition) {

			difference = transform.position;

			transform.position = Vector3.Lerp(startPosition,endPosition,progress);

			difference = difference - transform.position;

			progress = progress + direction * Time.deltaTime * speed;

			// Past either end, direction flips and the overshooting step is undone, e.g.
			// 0.99+0.02=1.01 returns to 0.99.
			if (progress <= 0 || progress >= 1) {
			
				direction = -direction;
				progress = progress + direction * Time.deltaTime * speed;
			
			}

		}

	}

}
