/*
 * Drives a third-person character with camera-relative movement, a parenting-based ride on moving
 * platforms, and a nine-cylinder display of the panel behind the character. Update refreshes that
 * display, with the chosen panel cached for up to 0.1 seconds, and passes currentVelocity to
 * Character_Animation. The CharacterController routine keeps the character grounded or airborne
 * through jumpVelocity. While standing on a PlatformMovement object it parents the character there
 * so the platform carries it, and restores originalParent on a jump or when no platform lies
 * below. All input readers return zero while textPlane shows any material other than
 * "transparent".
 */
using UnityEngine;
public class TP_Motor_Quatavio : MonoBehaviour{

	public static TP_Motor_Quatavio Instance;
	public Character_Animation characterAnimator;

public string objectName;
/// <summary>
/// Recorded in Awake; the movement code compares the current parent with it to know whether the
/// character is riding a platform.
/// </summary>
public Transform originalParent;
public GameObject textPlane;
/// <summary>
/// Counts up each frame; once past 0.1 seconds, farthestPlane is cleared and chosen again.
/// </summary>
private float perspectiveTimer;
	public bool disableGravity;

private Vector3 moveInput;
	public Vector3 currentVelocity;
	public float jumpVelocity = 0;
	/// <summary>
	/// Last frame's horizontal displacement, with x in x and z in y, used to carry momentum through
	/// the air.
	/// </summary>
	Vector2 previousVelocity = Vector2.zero;

	int layerMask = (1 << 20)-1;
	/// <summary>
	/// Kept between frames so the chosen panel only changes when the timer clears it.
	/// </summary>
	GameObject farthestPlane;

	void Awake(){
		Instance = this;
		objectName = this.name;

		Physics.IgnoreLayerCollision(  0, 20  );
		// Layer 22 is also excluded from collisions with default-layer objects.
		Physics.IgnoreLayerCollision(  0, 22  );

		if (characterAnimator == null){
			characterAnimator = this.GetComponent<Character_Animation>();
		}

		originalParent = this.transform.parent;
	}

void Update(){
		ProcessVisiblePlane();
	ProcessPlayerAnimation();
}

private void ProcessPlayerAnimation(){
	characterAnimator.UpdateAnimation(currentVelocity);
}

private void ProcessPlayerMotionCharacterController(){

		// With gravity disabled, the character rises 0.006 units per call and ignores all input.
		if(disableGravity){
			currentVelocity = new Vector3(0,0.006f,0);
			this.GetComponent<CharacterController>().Move(currentVelocity);
			previousVelocity = new Vector2(currentVelocity.x,currentVelocity.z);
			return;
		}
	moveInput = new Vector3(GetInputX(),0,GetInputY());
	SnapAlignCharacterWithCamera();

	if(moveInput.x !=0 && moveInput.z != 0){
		moveInput = new Vector3(0,0,Mathf.Max(Mathf.Abs(moveInput.x), Mathf.Abs(moveInput.z)));
	}else if(moveInput.x == 0){
		moveInput = new Vector3(0,0,Mathf.Abs(moveInput.z));
	}else if(moveInput.z == 0){
		moveInput = new Vector3(0,0,Mathf.Abs(moveInput.x));
	}

	currentVelocity = this.transform.TransformDirection(moveInput);

	CharacterController characterController = this.GetComponent<CharacterController>();
	// Normal ground case, used only when not parented to a platform. A jump sets jumpVelocity to
	// 0.1, giving 2.4 upward before the deltaTime*3 scaling.
	if(characterController.isGrounded && this.transform.parent == originalParent){
		if(GetInputJump()){
			jumpVelocity = 0.1f;
			currentVelocity += new Vector3(0,jumpVelocity*24f,0);

		}else{
			currentVelocity = new Vector3(currentVelocity.x,-0.01f,currentVelocity.z);
		}
		currentVelocity *= Time.deltaTime*3f;

	}else if(this.transform.parent != originalParent){
		Debug.Log("checking below");
		if(GetInputJump()){
			jumpVelocity = 0.1f;
			currentVelocity += new Vector3(0,jumpVelocity*24f,0);
			this.transform.parent = originalParent;

		}
		currentVelocity *= Time.deltaTime*3f;
		RaycastHit[] raycastHit = Physics.RaycastAll(this.transform.position,-this.transform.up, this.transform.localScale.y+1, layerMask);
		if(raycastHit.Length == 0){
			this.transform.parent = originalParent;
		}else if(raycastHit[0].transform.gameObject.GetComponent<PlatformMovement>()  == null){
			this.transform.parent = originalParent;
		}
	}else {
		// Airborne: lift decays by 0.2 per second down to -0.1. The horizontal part keeps 98% of
		// last frame's displacement, so for example previous x 0.05 and new x 0 give 0.049, and
		// steering in the air is slow.
		currentVelocity += new Vector3(0,jumpVelocity*24f,0);
		if(jumpVelocity > -0.1f){
			jumpVelocity -= 0.2f * Time.deltaTime;

			if(jumpVelocity == 0){
				jumpVelocity -= 0.2f * Time.deltaTime;
			}
		}   
		currentVelocity *= Time.deltaTime*3f;
		currentVelocity = Vector3.Lerp(new Vector3(previousVelocity.x,currentVelocity.y,previousVelocity.y),currentVelocity,0.02f);
	}
	Vector3 previousPlatformMove = Vector3.zero;
	// A grounded character becomes a child of any PlatformMovement found below, so the platform's
	// own motion moves it. Rigidbodies below get a downward force of 5.
	if(characterController.isGrounded){
		RaycastHit[] raycastHit = Physics.RaycastAll(this.transform.position,-this.transform.up, this.transform.localScale.y+1, layerMask);
		if(raycastHit.Length != 0){
			for(int i = 0;i<raycastHit.Length;i++){
				if(raycastHit[i].transform.gameObject.GetComponent<PlatformMovement>() != null){
					this.transform.parent = raycastHit[i].transform;
				}

				if(raycastHit[i].transform.gameObject.rigidbody != null){
					raycastHit[i].transform.gameObject.rigidbody.AddForceAtPosition(-Vector3.up*5f, raycastHit[i].point);;
				}
			}
		}
	}

			
	characterController.Move(currentVelocity);
	// Saved after scaling, so it is a per-frame displacement in the same units the air Lerp
	// compares against.
	previousVelocity = new Vector2(currentVelocity.x,currentVelocity.z);
	if(characterController.isGrounded){
		currentVelocity = new Vector3(currentVelocity.x, 0 ,currentVelocity.z);
	}

	if(previousPlatformMove != Vector3.zero && previousPlatformMove == -currentVelocity){
		currentVelocity = Vector3.zero;
	}

}

	/// <summary>
	/// Raycast-and-Translate movement: two forward rays block motion, and a ground ray resets
	/// jumpVelocity to 0, which is the only state that allows a new jump.
	/// </summary>
	private void ProcessPlayerMotion(){
		moveInput = new Vector3(GetInputX(),0,GetInputY());
		SnapAlignCharacterWithCamera();

		if(moveInput.x !=0 && moveInput.z != 0){
			moveInput = new Vector3(0,0,Mathf.Max(Mathf.Abs(moveInput.x), Mathf.Abs(moveInput.z)));
		}else if(moveInput.x == 0){
			moveInput = new Vector3(0,0,Mathf.Abs(moveInput.z));
		}else if(moveInput.z == 0){
			moveInput = new Vector3(0,0,Mathf.Abs(moveInput.x));
		}

		currentVelocity = this.transform.TransformDirection(moveInput);

		if(GetInputJump() && jumpVelocity == 0){
			jumpVelocity = 0.3f;
			currentVelocity += new Vector3(0,jumpVelocity*5f,0);
		}

		RaycastHit[] raycastHit = Physics.RaycastAll (this.transform.position - new Vector3(0,this.transform.localScale.y*0.8f,0)+this.transform.forward*0.5f, currentVelocity, 1f, layerMask);
		if(raycastHit.Length != 0){
			currentVelocity = new Vector3 (0,0,0);
		}

		raycastHit = Physics.RaycastAll (this.transform.position + new Vector3(0,this.transform.localScale.y*0.75f,0), currentVelocity, 1f, layerMask);
		if(raycastHit.Length != 0){
			currentVelocity = new Vector3 (0,0,0);
		}

		raycastHit = Physics.RaycastAll(this.transform.position,-this.transform.up, this.transform.localScale.y+0.3f, layerMask);
		if(raycastHit.Length == 0){
			currentVelocity += new Vector3(0,jumpVelocity*5f,0);
			if(jumpVelocity > -0.25f){
				jumpVelocity -= 0.01f * Time.deltaTime;

				if(jumpVelocity == 0){
					jumpVelocity -= 0.01f * Time.deltaTime;
				}

			}
				
		}else{
			jumpVelocity = 0;
		}

		currentVelocity *= Time.deltaTime*10f;

		this.transform.Translate(currentVelocity, Space.World);
	}

private void ProcessVisiblePlane(){
		perspectiveTimer += Time.deltaTime;
		if(perspectiveTimer > 0.1f){
			farthestPlane = null;
			perspectiveTimer = 0f;
		}
		Vector3 farthestHitPoint = Vector3.zero;
		// The ray is cast every frame, but hits are only examined when no panel is cached.
		RaycastHit[] raycastHit = Physics.RaycastAll(Camera.mainCamera.transform.position, -Camera.mainCamera.transform.position+this.transform.position, Vector3.Distance(Camera.mainCamera.transform.position, this.transform.position));
		if(farthestPlane == null){
			foreach(RaycastHit r in raycastHit){
				// Only direct children of this character on layer 20 are candidates; the farthest
				// from the camera wins.
				if(r.collider.gameObject.layer == 20 && r.transform.parent == this.transform){

					if(farthestPlane == null){
						farthestPlane = r.collider.gameObject;
						farthestHitPoint = r.point;
					}else if(Vector3.Distance(farthestHitPoint, Camera.mainCamera.transform.position) < Vector3.Distance(r.point, Camera.mainCamera.transform.position)){
						farthestPlane = r.collider.gameObject;
						farthestHitPoint = r.point;
					}
				}
			}
		}

		if(farthestPlane != null ){

			foreach(Transform t in this.transform){

				if(t.gameObject.layer == 20){

					Renderer[] renderers = t.GetComponentsInChildren<Renderer>();
					foreach(Renderer renderer in renderers){
					
						renderer.enabled = false;
						
					}
				}
			}

			// Requires a "Cylinder" child with Cylinder1 to Cylinder9, and children named
			// panelName_1 to panelName_9 under the chosen panel; a missing one makes Find return
			// null and the loop throw.
			Transform cylinders = this.transform.Find("Cylinder");
			for(int i = 1; i <= 9; i++){
				cylinders.Find("Cylinder"+i).renderer.enabled = true;
				cylinders.Find("Cylinder"+i).renderer.sharedMaterial = farthestPlane.transform.Find(farthestPlane.name+"_"+i).renderer.sharedMaterial;
				cylinders.Find("Cylinder"+i).transform.position = (farthestPlane.transform.Find(farthestPlane.name+"_"+i).transform.position+this.transform.position)*0.5f;
				cylinders.Find("Cylinder"+i).LookAt(Camera.mainCamera.transform.position);
			}
		}else{

			// With no panel chosen, every layer-20 child's renderers and all nine cylinders are
			// hidden.
			foreach(Transform t in this.transform){

				if(t.gameObject.layer == 20){

					Renderer[] renderers = t.GetComponentsInChildren<Renderer>();
					foreach(Renderer renderer in renderers){

						renderer.enabled = false;

					}
				}else if(t.gameObject.layer == 20){

					
					Renderer[] renderers = t.GetComponentsInChildren<Renderer>();
					foreach(Renderer renderer in renderers){
						if(renderer != t.gameObject.renderer){
							renderer.enabled = true;
						}
					}
				}
			}
			Transform cylinders = this.transform.Find("Cylinder");
			for(int i = 1; i <= 9; i++){
				cylinders.Find("Cylinder"+i).renderer.enabled = false;
				

			}
		}

	}
	
	//=======================================================
	// Inputs...
	//=======================================================
	
	/// <summary>
	/// Gets the player input axis for movement on X.
	/// </summary>
	/// <returns>
	/// The player input axis X.
	/// </returns>
	private float GetInputX(){
 		// Input is blocked whenever textPlane is assigned and its shared material is named
 		// anything other than "transparent".
 		if(this.textPlane != null && this.textPlane.renderer.sharedMaterial.name != "transparent"){
			return 0;
		}
		return Input.GetAxis("Horizontal");
	}
	
	/// <summary>
	/// Gets the player input axis for movement on Y.
	/// </summary>
	/// <returns>
	/// The player input axis Y.
	/// </returns>
	private float GetInputY(){

		if(this.textPlane != null && this.textPlane.renderer.sharedMaterial.name != "transparent"){
			return 0;
		}
		return Input.GetAxis("Vertical");
	}
	
	
	private bool GetInputJump(){
		if(this.textPlane != null && this.textPlane.renderer.sharedMaterial.name != "transparent"){
			return false;
		}
		return Input.GetButton("Jump");
	}
	
	//=======================================================
	// Process Control Related stuff...
	// Dealing with input axis relative to the camera.
	//=======================================================
	
	/// <summary>
	/// Aligns the character with camera so that the right stick / W key makes the character move towards 
	/// were the camera is facing.
	/// </summary>
	private void SnapAlignCharacterWithCamera(){
		// The yaw is camera yaw plus an offset: 180 for backward input, plus atan(x/z) in degrees.
		// For example x=1, z=1 gives 45; x=1, z=0 gives 90.
		if(moveInput.z != 0 || moveInput.x != 0 ){
			this.transform.rotation = Quaternion.Euler(this.transform.eulerAngles.x,Camera.mainCamera.transform.eulerAngles.y, this.transform.eulerAngles.z);
			float directionSnappingOffset = 0;
			if(moveInput.z < 0){
				directionSnappingOffset = 180f;
			}
			
			if(moveInput.z == 0){
				directionSnappingOffset += (moveInput.x/Mathf.Abs(moveInput.x))*90;
			}else{
				directionSnappingOffset += Mathf.Atan(moveInput.x/moveInput.z)*Mathf.Rad2Deg;
			}
			
			this.transform.rotation = Quaternion.Euler(this.transform.eulerAngles.x,this.transform.eulerAngles.y + directionSnappingOffset, this.transform.eulerAngles.z);
		}
	}
	
}
