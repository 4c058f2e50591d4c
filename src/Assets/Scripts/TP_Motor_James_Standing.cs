/*
 * Drives a third-person character. Each frame it hides the character's layer-20 child panels and
 * shows nine "Cylinder" pieces that copy materials from whichever layer-20 object the
 * camera-to-character ray crosses farthest from the camera, then passes currentVelocity to
 * Character_Animation. Two movement routines turn camera-relative axis input into a world move:
 * one through a CharacterController, one through Transform.Translate with its own raycast
 * collision and gravity. Both first rotate the character toward the input direction. They then
 * reduce the input to a forward-only vector. The shared fields moveInput, currentVelocity and
 * jumpVelocity carry state between these steps and across frames.
 */
using UnityEngine;
public class TP_Motor_James_Standing : MonoBehaviour{

	/// <summary>
	/// Assigned in Awake, so with several copies in a scene it points at whichever one awoke last.
	/// </summary>
	public static TP_Motor_James_Standing Instance;
	public Character_Animation characterAnimator;

public string objectName;

	private Vector3 moveInput;
	private Vector3 currentVelocity;

	private float jumpVelocity = 0;

	/// <summary>
	/// Bits 0 through 19 set, so every raycast using this mask sees layers 0 to 19 and skips layer
	/// 20 and above.
	/// </summary>
	int layerMask = (1 << 20)-1;

	void Awake(){
		Instance = this;
		objectName = this.name;

		// Objects on the default layer 0 stop colliding with layer-20 objects such as the
		// character's own panels.
		Physics.IgnoreLayerCollision(  0, 20  );

		if (characterAnimator == null){
			characterAnimator = this.GetComponent<Character_Animation>();
		}
	}

/// <summary>
/// The visible-plane pass runs before animation, and animation reads whatever currentVelocity the
/// last movement routine left.
/// </summary>
void Update(){
		ProcessVisiblePlane();
	ProcessPlayerAnimation();
}

private void ProcessPlayerAnimation(){
	characterAnimator.UpdateAnimation(currentVelocity);
}

private void ProcessPlayerMotionCharacterController(){

	moveInput = new Vector3(GetInputX(),0,GetInputY());
	SnapAlignCharacterWithCamera();

	// SnapAlignCharacterWithCamera has already turned the character toward the raw input, so the
	// input collapses to a local forward speed; for example x=0.6, z=-0.8 becomes (0,0,0.8).
	if(moveInput.x !=0 && moveInput.z != 0){
		moveInput = new Vector3(0,0,Mathf.Max(Mathf.Abs(moveInput.x), Mathf.Abs(moveInput.z)));
	}else if(moveInput.x == 0){
		moveInput = new Vector3(0,0,Mathf.Abs(moveInput.z));
	}else if(moveInput.z == 0){
		moveInput = new Vector3(0,0,Mathf.Abs(moveInput.x));
	}

	currentVelocity = this.transform.TransformDirection(moveInput);

	CharacterController characterController = this.GetComponent<CharacterController>();
	// A jump sets jumpVelocity to 0.3, which adds 1.5 upward before scaling. Without a jump, a
	// small -0.01 downward push keeps the controller in ground contact.
	if(characterController.isGrounded){
		if(GetInputJump()){
			jumpVelocity = 0.3f;
			currentVelocity += new Vector3(0,jumpVelocity*5f,0);

		}else{
			currentVelocity = new Vector3(currentVelocity.x,-0.01f,currentVelocity.z);
		}
	}else{
		// In the air the stored jumpVelocity keeps adding lift, losing 0.2 per second until it
		// drops to -0.25 or below, where it acts as constant fall.
		currentVelocity += new Vector3(0,jumpVelocity*5f,0);
		if(jumpVelocity > -0.25f){
			jumpVelocity -= 0.2f * Time.deltaTime;

			if(jumpVelocity == 0){
				jumpVelocity -= 0.2f * Time.deltaTime;
			}
		}   
	}
	// Turns the per-second vector into this frame's displacement; at 60 fps the factor is about
	// 0.083.
	currentVelocity *= Time.deltaTime*5f;

	Vector3 previousPlatformMove = Vector3.zero;
	if(characterController.isGrounded){
		// Looks down for localScale.y+1 units. The character is shifted against a
		// PlatformMovement's difference, with its y weighted by 5. Each rigidbody below gets a
		// downward force of 5 at the hit point.
		RaycastHit[] raycastHit = Physics.RaycastAll(this.transform.position,-this.transform.up, this.transform.localScale.y+1, layerMask);
		if(raycastHit.Length != 0){
			for(int i = 0;i<raycastHit.Length;i++){
				if(raycastHit[i].transform.gameObject.GetComponent<PlatformMovement>() != null){
					previousPlatformMove = raycastHit[i].transform.gameObject.GetComponent<PlatformMovement>().difference;
					currentVelocity = new Vector3(currentVelocity.x - previousPlatformMove.x,currentVelocity.y -(previousPlatformMove.y *5f),currentVelocity.z - previousPlatformMove.z);
				}

				if(raycastHit[i].transform.gameObject.rigidbody != null){
					raycastHit[i].transform.gameObject.rigidbody.AddForceAtPosition(-Vector3.up*5f, raycastHit[i].point);;
				}
			}
		}
	}

			
	characterController.Move(currentVelocity );
		
	if(characterController.isGrounded){
		// Clears vertical motion once grounded so the animator does not see leftover fall speed.
		currentVelocity = new Vector3(currentVelocity.x, 0 ,currentVelocity.z);
	}

	if(previousPlatformMove != Vector3.zero && previousPlatformMove == -currentVelocity){
		currentVelocity = Vector3.zero;
	}

}

	/// <summary>
	/// Translate-based movement: it uses raycasts instead of a CharacterController for walls and
	/// ground, and allows a jump only while jumpVelocity is 0, which happens after a ground hit.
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

		// A lower ray and an upper ray, each one unit long along the intended motion, stop all
		// movement (jump lift included) if either hits anything in the mask.
		RaycastHit[] raycastHit = Physics.RaycastAll (this.transform.position - new Vector3(0,this.transform.localScale.y*0.8f,0)+this.transform.forward*0.5f, currentVelocity, 1f, layerMask);
		if(raycastHit.Length != 0){
			currentVelocity = new Vector3 (0,0,0);
		}

		raycastHit = Physics.RaycastAll (this.transform.position + new Vector3(0,this.transform.localScale.y*0.75f,0), currentVelocity, 1f, layerMask);
		if(raycastHit.Length != 0){
			currentVelocity = new Vector3 (0,0,0);
		}

		// No ground within localScale.y+0.3 means airborne, with a slower gravity of 0.01 per
		// second. A ground hit resets jumpVelocity to 0, which re-arms the jump.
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

	/// <summary>
	/// Casts from the main camera to the character over exactly their distance, with no layer mask,
	/// and keeps the layer-20 hit farthest from the camera.
	/// </summary>
	private void ProcessVisiblePlane(){

		GameObject farthestPlane = null;
		Vector3 farthestHitPoint = Vector3.zero;
		RaycastHit[] raycastHit = Physics.RaycastAll(Camera.mainCamera.transform.position, -Camera.mainCamera.transform.position+this.transform.position, Vector3.Distance(Camera.mainCamera.transform.position, this.transform.position));
		foreach(RaycastHit r in raycastHit){
			if(r.collider.gameObject.layer == 20){
				
				if(farthestPlane == null){
					farthestPlane = r.collider.gameObject;
					farthestHitPoint = r.point;
				}else if(Vector3.Distance(farthestHitPoint, Camera.mainCamera.transform.position) < Vector3.Distance(r.point, Camera.mainCamera.transform.position)){
					farthestPlane = r.collider.gameObject;
					farthestHitPoint = r.point;
				}
			}
		}
		// Needs a child "Cylinder" holding Cylinder1 to Cylinder9 and, under the chosen plane,
		// children named planeName_1 to planeName_9; otherwise Find returns null and the loop
		// throws. Each cylinder sits midway between its matching piece and the character and turns
		// to face the camera.
		if(farthestPlane != null && farthestPlane.name != "Frame_400"){
			
			foreach(Transform t in this.transform){

				if(t.gameObject.layer == 20){

					Renderer[] renderers = t.GetComponentsInChildren<Renderer>();
					foreach(Renderer renderer in renderers){
					
						renderer.enabled = false;
						
					}
				}

			}
			Transform cylinders = this.transform.Find("Cylinder");
			for(int i = 1; i <= 9; i++){
				cylinders.Find("Cylinder"+i).renderer.enabled = true;
				cylinders.Find("Cylinder"+i).renderer.sharedMaterial = farthestPlane.transform.Find(farthestPlane.name+"_"+i).renderer.sharedMaterial;
				cylinders.Find("Cylinder"+i).transform.position = (farthestPlane.transform.Find(farthestPlane.name+"_"+i).transform.position+this.transform.position)*0.5f;
				cylinders.Find("Cylinder"+i).LookAt(Camera.mainCamera.transform.position);
			}
		}else{
			
			// With no usable plane, every layer-20 child is hidden except "Frame_400". That child
			// shows its descendants' renderers but not its own, and the cylinders are hidden.
			foreach(Transform t in this.transform){

				if(t.gameObject.layer == 20 && t.gameObject.name != "Frame_400"){

					Renderer[] renderers = t.GetComponentsInChildren<Renderer>();
					foreach(Renderer renderer in renderers){

						renderer.enabled = false;

					}
				}else if(t.gameObject.layer == 20 && t.gameObject.name == "Frame_400"){
					
					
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
		return Input.GetAxis("Horizontal");
	}
	
	/// <summary>
	/// Gets the player input axis for movement on Y.
	/// </summary>
	/// <returns>
	/// The player input axis Y.
	/// </returns>
	private float GetInputY(){
		return Input.GetAxis("Vertical");
	}
	
	
	private bool GetInputJump(){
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
		// The yaw becomes camera yaw plus an offset: z<0 adds 180, then atan(x/z) in degrees. For
		// example x=1, z=-1 gives 180-45=135, and x=-1, z=0 gives -90.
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
