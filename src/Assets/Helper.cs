using UnityEngine;

public static class Helper {
	
	/// <summary>
	/// Wraps the angle into −360..360 by whole turns, then clamps it; for example, 400 with the
	/// range 0..90 becomes 40.
	/// </summary>
	public static float ClampAngle(float angle, float min, float max) {
		do {
			if (angle < -360)
				angle += 360;
			if (angle > 360)
				angle -= 360;
		} while(angle < -360 || angle > 360);
		return Mathf.Clamp(angle, min, max);
	}
}
