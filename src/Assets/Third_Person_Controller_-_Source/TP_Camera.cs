using UnityEngine;

public class TP_Camera : MonoBehaviour
{
	
	//static var for easy access in our motor script
	public static TP_Camera Instance;

	//this is the target to follow
	public Transform TargetLookAt;
	
	//distance variable
	public float Distance = 5.0f;
	public float DistanceMin = -1f;
	public float DistanceMax = 10f;
	public float DistanceSmooth = 0.05f;
	
	//For smoothing and damping
	float velX = 0.0f;
	float velY = 0.0f;
	float velZ = 0.0f;
	float velDistance = 0.0f;
	Vector3 position = Vector3.zero;
	Vector3 desiredPosition = Vector3.zero;
	float mouseX = 0.0f;
	float mouseY = 0.0f;
	public float X_Smooth = 0.05f;
	public float Y_Smooth = 0.1f;

	public string sideLookAxis = "Mouse X";
	public string verticalAxis = "Mouse Y";

	public float xSpeed = 200.0f;
	public float ySpeed = 80.0f;

	//Mouse Behaviour
	public float X_MouseSensitivity = 15f;
	public float Y_MouseSensitivity = 15f;
	public float MouseWheelSensitivity = 5f;
	public float Y_MinLimit;
	public float Y_MaxLimit = 80f;
	float startDistance = 0.0f;
	float desiredDistance;

	public bool move = true;
	
	///<summary>
	/// Awake is used to initialize any variables or game state before the game starts
	/// Awake is called only once during the lifetime of the script instance.
	/// </summary>
	void Awake()
	{
		// Holds whichever TP_Camera ran Awake last.
		Instance = this; //for easy access in our Motor script
		// Seeded from the main camera so the first SmoothDamp starts where it stands.
		position = Camera.main.transform.position;
		desiredPosition = position;
	}
	
	// Use this for initialization
	void Start()
	{
		//Set Starting distance
		Distance = Mathf.Clamp(Distance, DistanceMin, DistanceMax);
		// Reset restores this distance.
		startDistance = Distance;
		Reset();
	}
	
	//Wait until next frame after all scripts are run
	void LateUpdate()
	{
		//return if no target
		if (TargetLookAt == null)
			return;
		// While move is false, both input and position freeze. RestartLevelTrigger clears it
		// during its fade.
		if (move) {
			HandlePlayerInput ();

			CalculateDesiredPosition ();

			UpdatePosition ();

			ShowPerspective ();
		}
	}
	void ShowPerspective(){
	}
	void HandlePlayerInput()
	{
		var deadZone = 0.01f;
		
		// With xSpeed 200, one unit of axis input turns the yaw 200*0.02 = 4 degrees.
		mouseX += Input.GetAxis(sideLookAxis)*xSpeed*0.02f;
		mouseY -= Input.GetAxis(verticalAxis)*ySpeed*0.02f;
		
		//Set Y min limit depending on Distance
		//This will keep the camera from diving under ground (raycasting to zero didnt help at different zoom levels)
		Y_MinLimit=Mathf.Min(0, 0-10*(6-Distance));
		
		// At Distance 5 the lower limit is min(0, -10) = -10. At 6 or more it is 0.
		mouseY = Helper.ClampAngle(mouseY, Y_MinLimit, Y_MaxLimit);
			
		// The wheel only sets desiredDistance. Distance eases toward it in
		// CalculateDesiredPosition.
		if (Input.GetAxis("Mouse ScrollWheel") < -deadZone || Input.GetAxis("Mouse ScrollWheel") > deadZone)
			{
				desiredDistance = Mathf.Clamp(Distance - Input.GetAxis("Mouse ScrollWheel")*MouseWheelSensitivity, DistanceMin, DistanceMax);
			}
	}
	
	void CalculateDesiredPosition()
	{	
		//Calculate Desired Position
		Distance = Mathf.SmoothDamp(Distance, desiredDistance, ref velDistance, DistanceSmooth);
		desiredPosition = CalculatePosition(mouseY, mouseX, Distance);
	}
	
	/// <summary>
	/// Note that rotationX receives mouseY (pitch) and rotationY receives mouseX (yaw).
	/// </summary>
	Vector3 CalculatePosition(float rotationX, float rotationY, float distance)
	{
		// The camera sits distance units behind the target along -Z before rotation.
		Vector3 direction = new Vector3(0, 0, -distance);
		Quaternion rotation = Quaternion.Euler(rotationX, rotationY, 0);
		return TargetLookAt.position + (rotation * direction);
	}
	
	void UpdatePosition()
	{	
		float posX = Mathf.SmoothDamp(position.x, desiredPosition.x, ref velX, X_Smooth);
		float posY = Mathf.SmoothDamp(position.y, desiredPosition.y, ref velY, Y_Smooth);
		// Z is smoothed with X_Smooth. Only Y uses Y_Smooth.
		float posZ = Mathf.SmoothDamp(position.z, desiredPosition.z, ref velZ, X_Smooth);
		position = new Vector3(posX, posY, posZ);

		transform.position = position;		

		transform.LookAt(TargetLookAt);
	}
	
	public void Reset()
	{
		mouseX = 0;
		mouseY = 0;
		Distance = startDistance;
		desiredDistance = Distance;
	}
	
	//Static method for using the main camera and adding this script to it
	public static void UseExistingOrCreateNewMainCamera()
	{
		GameObject tempCamera;
		GameObject targetLookAt;
		TP_Camera myCamera;


		if (Camera.mainCamera != null)
		{
			tempCamera = Camera.mainCamera.gameObject;	
			}
		else
		{
			tempCamera = new GameObject("Main Camera");
			tempCamera.AddComponent("Camera");
			tempCamera.tag = "MainCamera";
		}
		
		tempCamera.AddComponent("TP_Camera");

		myCamera = tempCamera.GetComponent("TP_Camera") as TP_Camera;

		// Requires TP_Motor.Instance to be set. A missing look target is created at the origin.
		targetLookAt = GameObject.Find(TP_Motor.Instance.objectName);
		
		if (targetLookAt == null)
		{
			targetLookAt = new GameObject(TP_Motor.Instance.objectName);
			targetLookAt.transform.position = Vector3.zero;
		}
		
        	myCamera.TargetLookAt = targetLookAt.transform;
	}
}
