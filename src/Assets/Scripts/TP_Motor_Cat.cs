/*
 * A simpler player motor in which Update only rebuilds the see-through plane display and passes
 * currentVelocity to the animator. Its two motion methods read the same axes and jump button with
 * no input gate. One drives a CharacterController and offsets by platform movement instead of
 * reparenting, and the other translates the transform directly. The plane display picks from every
 * layer-20 hit between camera and player, with the child named "Frame_400" serving as the default
 * view.
 */
using UnityEngine;

public class TP_Motor_Cat : MonoBehaviour
{
	public static TP_Motor_Cat Instance;
	
	public Character_Animation characterAnimator = null;
	
	public string objectName;
	
	private Vector3 moveInput;
	private Vector3 currentVelocity;
	private float jumpVelocity = 0f;
	
	/// <summary>
	/// Covers layers 0–19 only.
	/// </summary>
	private int layerMask = (1 << 20) - 1;
	
	private void Awake()
	{
		Instance = this;
		objectName = name;
		// Only layer 20 is ignored for collisions with the default layer.
		Physics.IgnoreLayerCollision(0, 20);
		if(characterAnimator == null)
		{
			characterAnimator = GetComponent<Character_Animation>();
		}
	}
	
	private void Update()
	{
		ProcessVisiblePlane();
		ProcessPlayerAnimation();
	}
	
	private void ProcessPlayerAnimation()
	{
		characterAnimator.UpdateAnimation(currentVelocity);
	}
	
	private void ProcessPlayerMotionCharacterController()
	{
		// Same facing and forward-only input handling as TP_Motor. A grounded jump adds 0.3*5 =
		// 1.5 to y, and otherwise y is -0.01. In the air, jumpVelocity*5 is added and jumpVelocity
		// decays by 0.2 per second down to -0.25, with no blend toward the previous motion.
		moveInput = new Vector3(GetInputX(), 0, GetInputY());
		SnapAlignCharacterWithCamera();
		
		// Try to make player directly move with diagonal direction.
		
		if(moveInput.x != 0 && moveInput.z != 0)
		{
			moveInput = new Vector3(0, 0f, Mathf.Max(Mathf.Abs(moveInput.x), Mathf.Abs(moveInput.z)));
		}
		else if(moveInput.x == 0)
		{
			moveInput = new Vector3(0, 0f, Mathf.Abs(moveInput.z));
		}
		else if(moveInput.z == 0)
		{
			moveInput = new Vector3(0, 0f, Mathf.Abs(moveInput.x));
		}
		
		// try to make player directly move
		
		currentVelocity = transform.TransformDirection(moveInput);
		CharacterController controller = GetComponent<CharacterController>();
		if(controller.isGrounded == true)
		{
			if(GetInputJump() == true)
			{
				jumpVelocity = 0.3f;
				currentVelocity += new Vector3(0, jumpVelocity * 5f, 0);
			}
			else
			{
				currentVelocity = new Vector3(currentVelocity.x, -0.01f, currentVelocity.z);
			}
		}
		else
		{
			currentVelocity += new Vector3(0, jumpVelocity * 5f, 0);
			if(jumpVelocity > -0.25f)
			{
				jumpVelocity -= 0.2f * Time.deltaTime;
				if(jumpVelocity == 0f)
				{
					jumpVelocity -= 0.2f * Time.deltaTime;
				}
			}
		}
		// One unit of input at 0.02 s per frame gives a move of 0.1 units.
		currentVelocity = currentVelocity * Time.deltaTime *5f;
		
		Vector3 previousPlatformMove = Vector3.zero;
		if(controller.isGrounded == true)
		{
			RaycastHit[] hits = Physics.RaycastAll(transform.position, -transform.up, transform.localScale.y + 1f, layerMask);
			if(hits.Length != 0)
			{
				for(int i = 0; i < hits.Length; i++)
				{
					if(hits[i].transform.gameObject.GetComponent<PlatformMovement>() != null)
					{
						// Subtracts the platform's difference from the move, with its y scaled by
						// 5. previousPlatformMove keeps that difference for the check after Move.
						PlatformMovement movePlatform = hits[i].transform.gameObject.GetComponent<PlatformMovement>();
						previousPlatformMove = movePlatform.difference;
						currentVelocity = new Vector3(currentVelocity.x - previousPlatformMove.x, currentVelocity.y - previousPlatformMove.y * 5f, currentVelocity.z - previousPlatformMove.z);
					}
					if(hits[i].transform.gameObject.rigidbody != null)
					{
						hits[i].transform.gameObject.rigidbody.AddForceAtPosition(-Vector3.up * 5f, hits[i].point);
					}
				}
			}
		}
		controller.Move(currentVelocity);
		if(controller.isGrounded == true)
		{
			currentVelocity = new Vector3(currentVelocity.x, 0f, currentVelocity.z);
		}
		// When the final velocity is exactly the negated platform difference, it is cleared so the
		// animator sees no motion.
		if(previousPlatformMove != Vector3.zero && previousPlatformMove == -currentVelocity)
		{
			currentVelocity = Vector3.zero;
		}
	}
	
	private void ProcessPlayerMotion()
	{
		// Same scheme as TP_Motor's translate-based mover: rays zero the velocity on obstacles
		// within 1 unit, and grounding resets jumpVelocity to 0, the only state that allows a
		// jump.
		moveInput = new Vector3(GetInputX(), 0, GetInputY());
		SnapAlignCharacterWithCamera();
		
		// Try to make player directly move with diagonal direction.
		
		if(moveInput.x != 0 && moveInput.z != 0)
		{
			moveInput = new Vector3(0, 0f, Mathf.Max(Mathf.Abs(moveInput.x), Mathf.Abs(moveInput.z)));
		}
		else if(moveInput.x == 0)
		{
			moveInput = new Vector3(0, 0f, Mathf.Abs(moveInput.z));
		}
		else if(moveInput.z == 0)
		{
			moveInput = new Vector3(0, 0f, Mathf.Abs(moveInput.x));
		}
		
		// try to make player directly move
		
		currentVelocity = transform.TransformDirection(moveInput);
		if(GetInputJump() == true && jumpVelocity == 0f)
		{
			jumpVelocity = 0.3f;
			currentVelocity += new Vector3(0, jumpVelocity *5f, 0);
		}
		RaycastHit[] hits = Physics.RaycastAll(transform.position - new Vector3(0, transform.localScale.y*0.8f, 0) + transform.forward *0.5f, currentVelocity, 1f, layerMask);
		if(hits.Length != 0)
		{
			currentVelocity = new Vector3(0, 0, 0);
		}
		hits = Physics.RaycastAll(transform.position + new Vector3(0, transform.localScale.y*0.75f, 0), currentVelocity, 1f, layerMask);
		if(hits.Length != 0)
		{
			currentVelocity = new Vector3(0, 0, 0);
		}
		hits = Physics.RaycastAll(transform.position, -transform.up, transform.localScale.y + 0.3f, layerMask);
		if(hits.Length == 0)
		{
			currentVelocity += new Vector3(0, jumpVelocity *5f, 0);
			if(jumpVelocity > -0.25f)
			{
				jumpVelocity -= 0.01f * Time.deltaTime;
				if(jumpVelocity == 0f)
				{
					jumpVelocity -= 0.01f * Time.deltaTime;
				}
			}
		}
		else
		{
			jumpVelocity = 0f;
		}
		currentVelocity = currentVelocity * Time.deltaTime *10f;
		transform.Translate(currentVelocity, Space.World);
	}
	
	private void ProcessVisiblePlane()
	{
		// Recomputed every frame with no cache. Any layer-20 hit counts, not just children of the
		// player.
		GameObject farthestPlane = null;
		Vector3 farthestHitPoint = Vector3.zero;
		RaycastHit[] hits = Physics.RaycastAll(Camera.mainCamera.transform.position, -Camera.mainCamera.transform.position + transform.position, Vector3.Distance(Camera.mainCamera.transform.position, transform.position));
		foreach(RaycastHit hit in hits)
		{
			if(hit.collider.gameObject.layer == 20)
			{
				if(farthestPlane == null)
				{
					farthestPlane = hit.collider.gameObject;
					farthestHitPoint = hit.point;
				}
				else
				{
					if(Vector3.Distance(farthestHitPoint, Camera.mainCamera.transform.position) < Vector3.Distance(hit.point, Camera.mainCamera.transform.position))
					{
						farthestPlane = hit.collider.gameObject;
						farthestHitPoint = hit.point;
					}
				}
			}
		}
		// A farthest plane named "Frame_400" is handled the same as no plane at all.
		if(farthestPlane != null && farthestPlane.name != "Frame_400")
		{
			foreach(Transform child in transform)
			{
				if(child.gameObject.layer == 20)
				{
					Renderer[] renderers = child.gameObject.GetComponentsInChildren<Renderer>();
					foreach(Renderer renderer in renderers)
					{
						renderer.enabled = false;
					}
				}
			}
			// Needs "Cylinder" with children "Cylinder1" to "Cylinder9", and children "<plane
			// name>_1" to "_9" under the chosen plane.
			Transform originalCylinderParent = transform.Find("Cylinder");
			for(int i = 1; i <= 9; i++)
			{
				originalCylinderParent.Find("Cylinder" + i).renderer.enabled = true;
				originalCylinderParent.Find("Cylinder" + i).renderer.sharedMaterial = farthestPlane.transform.Find(farthestPlane.name + "_" + i).renderer.sharedMaterial;
				originalCylinderParent.Find("Cylinder" + i).transform.position = (farthestPlane.transform.Find(farthestPlane.name + "_" + i).transform.position + transform.position)*0.5f;
				originalCylinderParent.Find("Cylinder" + i).LookAt(Camera.mainCamera.transform.position);
			}
		}
		else
		{
			foreach(Transform child in transform)
			{
				// Layer-20 children other than "Frame_400" are hidden. Frame_400's descendants are
				// shown, but its own renderer is left as it was.
				if(child.gameObject.layer == 20 && child.gameObject.name != "Frame_400")
				{
					Renderer[] renderers = child.gameObject.GetComponentsInChildren<Renderer>();
					foreach(Renderer renderer in renderers)
					{
						renderer.enabled = false;
					}
				}
				else if(child.gameObject.layer == 20 && child.gameObject.name == "Frame_400")
				{
					Renderer[] renderers = child.gameObject.GetComponentsInChildren<Renderer>();
					foreach(Renderer renderer in renderers)
					{
						if(renderer != child.gameObject.renderer)
						{
							renderer.enabled = true;
						}
					}
				}
			}
			Transform originalCylinderParent = transform.Find("Cylinder");
			for(int i = 1; i <= 9; i++)
			{
				originalCylinderParent.Find("Cylinder" + i).renderer.enabled = false;
			}
		}
	}
	
	private float GetInputX()
	{
		return Input.GetAxis("Horizontal");
	}
	
	private float GetInputY()
	{
		return Input.GetAxis("Vertical");
	}
	
	private bool GetInputJump()
	{
		return Input.GetButton("Jump");
	}
	
	private void SnapAlignCharacterWithCamera()
	{
		if(moveInput.z != 0 || moveInput.x != 0)
		{
			transform.rotation = Quaternion.Euler(transform.eulerAngles.x, Camera.mainCamera.transform.eulerAngles.y, transform.eulerAngles.z);
			float offset = 0f;
			if(moveInput.z < 0)
			{
				offset = 180f;
			}
			if(moveInput.z == 0)
			{
				// x/|x| is the sign of x, so pure sideways input turns the character ±90 degrees.
				offset += moveInput.x/Mathf.Abs(moveInput.x)*90f;
			}
			else
			{
				offset += Mathf.Atan(moveInput.x/moveInput.z) * Mathf.Rad2Deg;
			}
			transform.rotation = Quaternion.Euler(transform.eulerAngles.x, (transform.eulerAngles.y+offset), transform.eulerAngles.z);
		}
	}
	
}
