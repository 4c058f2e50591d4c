/*
 * Grid selection over objects named Level_Choice0X0Y. The selected object pulses in scale, and
 * axis input moves the selection; a move restores the old object's scale, finds the new one by
 * name and restarts the pulse.
 */
using UnityEngine;

public class LevelMenu : MonoBehaviour {
	
	public GameObject selectedObject;
	private Vector3 selectedObjectOriginalScale = Vector3.zero;
	private float animateTimer;
	
	int soX = 1, soY = 1;
	
	// Use this for initialization
	void Start () {
		
		// Only one "0" is padded in, so X=1 and Y=1 give "Level_Choice0101". GameObject.Find
		// returns null when no object has that name.
		selectedObject = GameObject.Find("Level_Choice0"+soX+"0"+soY);
		selectedObjectOriginalScale = selectedObject.transform.localScale;
		animateTimer = 0;
	}
	
	// Update is called once per frame
	void Update () {
		AnimateSelectedObject();
		GetInput();
	}
	
	void AnimateSelectedObject()
	{
		animateTimer += Time.deltaTime * 10;
		selectedObject.transform.localScale = selectedObjectOriginalScale + (Vector3.one * AnimateClamp());
	}
	
	float AnimateClamp()
	{
		// Sine divided by 50 keeps the scale offset within ±0.02. animateTimer grows by 10 per
		// second, so one cycle takes about 0.63 seconds.
		return Mathf.Sin(animateTimer) / 50;
	}
	
	void GetInput()
	{
		int gX = 0;
		int gY = 0;
		
		int changeX = soX;
		int changeY = soY;
		
		// Input is read only once animateTimer passes 4, about 0.4 seconds after the last move,
		// which spaces out moves while an axis is held.
		if(animateTimer > 4)
		{
			if(Input.GetAxis("Vertical") > 0)
			{
				gX = -1;
			}
			else if(Input.GetAxis("Vertical") < 0)
			{
				gX = +1;
			}
		
			if(Input.GetAxis ("Horizontal") > 0)
			{
				gY = 1;
			}
			else if(Input.GetAxis("Horizontal") < 0)
			{
				gY = -1;
			}
		
			if(gX != 0 || gY != 0)
			{
				Debug.Log ("changeX");
				// X is kept within 1..8 and Y within 1..9. A step that would leave the range is
				// dropped for that axis only.
				if(soX + gX >= 1 && soX + gX <= 8)
				{
					changeX = soX + gX;
				}
			
				if(soY + gY >= 1 && soY + gY <= 9)
				{
					changeY = soY + gY;
				}
			
				if(changeX != soX || changeY != soY)
				{
					soX = changeX;
					soY = changeY;
					
					selectedObject.transform.localScale = selectedObjectOriginalScale;
				
					Debug.Log ("Level_Choice0"+soX+"0"+soY);
					selectedObject = GameObject.Find("Level_Choice0"+soX+"0"+soY);
					selectedObjectOriginalScale = selectedObject.transform.localScale;
					animateTimer = 0;
				}
			}
		}
	}
}
