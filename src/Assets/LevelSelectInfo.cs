using UnityEngine;

public class LevelSelectInfo : MonoBehaviour {
	
	public bool isOpen = false;
	
	public string loadLevel = string.Empty;
	public string levelName = string.Empty;
	
	public int soX;
	public int soY;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	/// <summary>
	/// The main camera must carry StartMenu. The check stops reselecting the object on every frame
	/// of hovering.
	/// </summary>
	void OnMouseOver()
	{
		if(Camera.main.GetComponent<StartMenu>().selectedObject != gameObject)
		{
			Camera.main.GetComponent<StartMenu>().ChangeSelectedObject(gameObject, soX, soY);
		}
	}
}
