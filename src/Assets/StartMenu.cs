/*
 * Drives a three-state menu that moves this object between its start position, LevelSelectPosition
 * and HelpGuidePosition, and reads grid input to pick a level or a button. Update handles state
 * changes, then UpdatePosition eases the object toward the current state's position; level input
 * is read only after it arrives. The selection is addressed by soX and soY: soY 0 is a row of five
 * buttons, any other soY names a level object, and the selected object pulses in scale while its
 * material is copied to a preview.
 */
using System.Linq;
using UnityEngine;

public class StartMenu : MonoBehaviour {

	public enum MenuState
	{
		PressAnyButton,
		LevelSelect,
		HelpGuide
	}

	private Vector3 startingPosition = Vector3.zero;
	private Vector3 currentPosition = Vector3.zero;
	private Vector3 goToPosition = Vector3.zero;
	private Vector3 oldPosition = Vector3.zero;
	public float speed = 1.0f;
	/// <summary>
	/// Progress from 0 to 1 of the current move from oldPosition to goToPosition; 0 means no move
	/// is under way.
	/// </summary>
	private float animationTimer = 0.0f;
	public Camera LevelSelectPosition;
	public Camera HelpGuidePosition;

	public GameObject HelpGuide;

	public bool startInMenu = false;
	
	public MenuState currentState = MenuState.PressAnyButton;

	public GameObject selectedObject;
	private Vector3 selectedObjectOriginalScale = Vector3.zero;
	/// <summary>
	/// Drives the selected object's pulse and, since it resets on each selection change, also
	/// delays the next move input.
	/// </summary>
	private float animateTimer = 0.0f;

	public GameObject selectedObjectPreview;
	public GameObject selectedObjectPreviewSelect;

	public int soX = 1;
	public int soY = 1;

	// Use this for initialization
	void Start () {
	
		// Both branches select Level_Choice0+soX+0+soY (0101 by default) and show
		// selectedObjectPreviewSelect only when its LevelSelectInfo is open; startInMenu also
		// snaps straight to the level select position.
		if (!startInMenu) {
		
			startingPosition = transform.position;
			currentPosition = transform.position;
			selectedObject = GameObject.Find("Level_Choice0"+soX+"0"+soY);
			selectedObjectOriginalScale = selectedObject.transform.localScale;
			animateTimer = 0;

			selectedObjectPreview.renderer.sharedMaterial = selectedObject.renderer.sharedMaterial;

			if (selectedObject.GetComponent<LevelSelectInfo>().isOpen)
				selectedObjectPreviewSelect.renderer.enabled = true;
			else
				selectedObjectPreviewSelect.renderer.enabled = false;

		} else {

			startingPosition = transform.position;
			currentPosition = LevelSelectPosition.transform.position;
			transform.position = currentPosition;
			currentState = MenuState.LevelSelect;

			selectedObject = GameObject.Find("Level_Choice0"+soX+"0"+soY);
			selectedObjectOriginalScale = selectedObject.transform.localScale;
			animateTimer = 0;

			selectedObjectPreview.renderer.sharedMaterial = selectedObject.renderer.sharedMaterial;

			if (selectedObject.GetComponent<LevelSelectInfo>().isOpen)
				selectedObjectPreviewSelect.renderer.enabled = true;
			else
				selectedObjectPreviewSelect.renderer.enabled = false;

		}

	}
	
	// Update is called once per frame
	void Update () {

		if (currentState == MenuState.PressAnyButton) {

			if (Input.anyKeyDown) {
				currentState = MenuState.LevelSelect;
				// Resetting animationTimer makes UpdatePosition start a fresh move from where the
				// object stands, even mid-move.
				animationTimer = 0;
			}

		} else if (currentState == MenuState.LevelSelect) {

			if (Input.GetButton("Back")) {

				currentState = MenuState.PressAnyButton;
				animationTimer = 0;

			} else {

				AnimateSelectedObject();

				// Input is ignored while the object is still travelling to the level select
				// position.
				if (currentPosition == LevelSelectPosition.transform.position) GetLevelSelectInput();

			}		

		} else if (currentState == MenuState.HelpGuide) {
			
			if (currentPosition == HelpGuidePosition.transform.position) {
			
				// No timer reset is needed here, since arriving at the help position already set
				// animationTimer to 0.
				if (Input.GetButton("Back")||Input.GetButton("Fire1")||Input.GetButton("Jump")) currentState = MenuState.LevelSelect;
			
			}
			
		}

		// Refreshed before UpdatePosition so its checks use this frame's position; Unity's Vector3
		// == treats near-equal vectors as equal.
		currentPosition = transform.position;

		UpdatePosition();

	}

	/// <summary>
	/// Each state runs the same ease. At the target the timer is 0. Away from it, a 0 timer records
	/// the start and the target and begins at 0.0002, because sin(0) is 0. Otherwise it lerps and
	/// advances the timer, capped at 1.
	/// </summary>
	void UpdatePosition () {
	
		if (currentState == MenuState.PressAnyButton) {
			
			if (currentPosition==startingPosition) {
				
				animationTimer = 0;
				
			} else if (currentPosition!=startingPosition && animationTimer == 0) {
				
				goToPosition = startingPosition;
				oldPosition = currentPosition;
				
				animationTimer = Time.deltaTime * speed * Mathf.Sin(animationTimer * Mathf.PI) + 0.0002f;
				
			} else {
				
				transform.position = Vector3.Lerp(oldPosition,goToPosition,animationTimer);
				// sin(timer*PI) is small near 0 and 1 and largest at 0.5, so the move eases in and
				// out, and 0.0002 keeps it from stalling. The lerp runs before the increment, so
				// the frame after the timer reaches 1 lands exactly on the target.
				animationTimer = Mathf.Min(1.0f, animationTimer + Time.deltaTime * speed * Mathf.Sin(animationTimer * Mathf.PI) + 0.0002f);
				
			}
			
		} else if (currentState == MenuState.LevelSelect) {
			
			if (currentPosition==LevelSelectPosition.transform.position) {
				
				animationTimer = 0;
				
			} else if (currentPosition!=LevelSelectPosition.transform.position && animationTimer == 0) {
				
				goToPosition = LevelSelectPosition.transform.position;
				oldPosition = currentPosition;
				
				animationTimer = Time.deltaTime * speed * Mathf.Sin(animationTimer * Mathf.PI) + 0.0002f;
				
			} else {
				
				transform.position = Vector3.Lerp(oldPosition,goToPosition,animationTimer);
				animationTimer = Mathf.Min(1.0f, animationTimer + Time.deltaTime * speed * Mathf.Sin(animationTimer * Mathf.PI) + 0.0002f);
				
			}
			
		} else if (currentState == MenuState.HelpGuide) {
			
			if (currentPosition==HelpGuidePosition.transform.position) {
				
				animationTimer = 0;
				
			} else if (currentPosition!=HelpGuidePosition.transform.position && animationTimer == 0) {
				
				goToPosition = HelpGuidePosition.transform.position;
				oldPosition = currentPosition;
				
				animationTimer = Time.deltaTime * speed * Mathf.Sin(animationTimer * Mathf.PI) + 0.0002f;
				
			} else {
				
				transform.position = Vector3.Lerp(oldPosition,goToPosition,animationTimer);
				animationTimer = Mathf.Min(1.0f, animationTimer + Time.deltaTime * speed * Mathf.Sin(animationTimer * Mathf.PI) + 0.0002f);
				
			}
		}
						
	}

	private void AnimateSelectedObject() {

		// At 10 units per second the pulse of amplitude 1/50 repeats about every 0.63 seconds.
		animateTimer += Time.deltaTime*10;

		selectedObject.transform.localScale = selectedObjectOriginalScale + Vector3.one*AnimateClamp();

	}

	private float AnimateClamp() {

		return Mathf.Sin(animateTimer)/50;

	}

	/// <summary>
	/// Restores the old object's scale first so it keeps no pulsed size. Known button names set soX
	/// to 1 through 5 with soY 0; any other object takes the given coordinates.
	/// </summary>
	public void ChangeSelectedObject (GameObject t, int soXtemp, int soYtemp) {

		selectedObject.transform.localScale = selectedObjectOriginalScale;
		
		selectedObject = t;
		selectedObjectOriginalScale = selectedObject.transform.localScale;
		animateTimer = 0;

		if (selectedObject.GetComponent<LevelSelectInfo>().isOpen)
			selectedObjectPreviewSelect.renderer.enabled = true;
		else
			selectedObjectPreviewSelect.renderer.enabled = false;

		if (t.name == "Controls_Button") {
		
			soX = 1;
			soY = 0;
		
		} else if (t.name == "Hints_Button") {
		
			soX = 2;
			soY = 0;
		
		} else if (t.name == "Options_Button") {
		
			soX = 3;
			soY = 0;
		
		} else if (t.name == "Credits_Button") {
		
			soX = 4;
			soY = 0;
		
		} else if (t.name == "Quit_Button") {
		
			soX = 5;
			soY = 0;
		
		} else {
		
			soX = soXtemp;
			soY = soYtemp;
		
		}

	}

	/// <summary>
	/// up and rl hold the step on soX and soY, which is copied into soXtemp and soYtemp only when
	/// the result stays within 1..7 and 0..9.
	/// </summary>
	private void GetLevelSelectInput() {

		int up = 0;
		int rl = 0;

		int soXtemp = soX;
		int soYtemp = soY;

		if (Input.GetButton("Jump")||Input.GetButton("Fire1")) {

			// On the button row, 1, 2 and 4 open the help guide on the matching page, 3 does
			// nothing and 5 quits; on a level, only an open one is loaded.
			if (soY == 0) {

				if (soX == 1) {

					// Controls

					currentState = MenuState.HelpGuide;
					HelpGuide.GetComponent<HelpGuideMenu>().ChangeWhich(1);

				} else if (soX == 2) {

					// Hints

					currentState = MenuState.HelpGuide;
					HelpGuide.GetComponent<HelpGuideMenu>().ChangeWhich(2);

				} else if (soX == 3) {

					// Options

				} else if (soX == 4) {

					// Credit

					currentState = MenuState.HelpGuide;
					HelpGuide.GetComponent<HelpGuideMenu>().ChangeWhich(4);

				} else if (soX == 5) {

					// Quit game

					Application.Quit();

				}

			} else {

				if (selectedObject.GetComponent<LevelSelectInfo>().isOpen) {

					// The level name is stored under the "load" key, which LoadLevel.Start passes
					// to Application.LoadLevel.
					PlayerPrefs.SetString("load",selectedObject.GetComponent<LevelSelectInfo>().loadLevel);
					Application.LoadLevel("Loading");

				}

			}

		}

		// Moves need animateTimer above 4, i.e. 0.4 seconds after the last selection change, which
		// acts as a repeat delay for a held axis. Pushing the vertical axis up lowers soX.
		if (animateTimer > 0.25f*16.0f) {

			if (Input.GetAxis("Vertical")>0) up = -1;
			else if (Input.GetAxis("Vertical")<0) up = 1;

			if (Input.GetAxis("Horizontal")>0) rl = 1;
			else if (Input.GetAxis("Horizontal")<0) rl = -1;

			if (up!=0||rl!=0) {

				if (soX+up >= 1 && soX+up <= 7) soXtemp = soX+up;
				if (soY+rl >= 0 && soY+rl <= 9) soYtemp = soY+rl;

				if (soXtemp != soX || soYtemp != soY) {

					// Leaving the button row always lands on Level_Choice0101, and entering it
					// from a level lands on Controls_Button, whatever the step.
					if (soY == 0 && soYtemp != 0) {

						soX = 1;
						soY = 1;

						selectedObject.transform.localScale = selectedObjectOriginalScale;
					
						selectedObject = GameObject.Find("Level_Choice0"+soX+"0"+soY);
						selectedObjectOriginalScale = selectedObject.transform.localScale;
						animateTimer = 0;

						if (selectedObject.GetComponent<LevelSelectInfo>().isOpen)
							selectedObjectPreviewSelect.renderer.enabled = true;
						else
							selectedObjectPreviewSelect.renderer.enabled = false;

					} else if (soY != 0 && soYtemp == 0) {

						soX = 1;
						soY = 0;
						
						selectedObject.transform.localScale = selectedObjectOriginalScale;
						
						selectedObject = GameObject.Find("Controls_Button");
						selectedObjectOriginalScale = selectedObject.transform.localScale;
						animateTimer = 0;

						if (selectedObject.GetComponent<LevelSelectInfo>().isOpen)
							selectedObjectPreviewSelect.renderer.enabled = true;
						else
							selectedObjectPreviewSelect.renderer.enabled = false;

					} else if (soY == 0 && soYtemp == 0) {

						soX = soXtemp;
						// On the button row soX may reach 7 but is held at 5, so stepping past
						// Quit_Button reselects it and restarts its pulse.
						if (soXtemp > 5) soX = 5;
						soY = soYtemp;

						selectedObject.transform.localScale = selectedObjectOriginalScale;

						if (soX == 1) {
						
							selectedObject = GameObject.Find("Controls_Button");
						
						} else if (soX == 2) {
						
							selectedObject = GameObject.Find("Hints_Button");
						
						} else if (soX == 3) {
						
							selectedObject = GameObject.Find("Options_Button");
						
						} else if (soX == 4) {
						
							selectedObject = GameObject.Find("Credits_Button");
						
						} else if (soX == 5) {
						
							selectedObject = GameObject.Find("Quit_Button");
						
						}

						selectedObjectOriginalScale = selectedObject.transform.localScale;
						animateTimer = 0;

						if (selectedObject.GetComponent<LevelSelectInfo>().isOpen)
							selectedObjectPreviewSelect.renderer.enabled = true;
						else
							selectedObjectPreviewSelect.renderer.enabled = false;

					} else {

						soX = soXtemp;
						soY = soYtemp;

						selectedObject.transform.localScale = selectedObjectOriginalScale;

						// The name is built from the digits, e.g. soX 2 and soY 3 give
						// Level_Choice0203.
						selectedObject = GameObject.Find("Level_Choice0"+soX+"0"+soY);
						selectedObjectOriginalScale = selectedObject.transform.localScale;
						animateTimer = 0;

						if (selectedObject.GetComponent<LevelSelectInfo>().isOpen)
							selectedObjectPreviewSelect.renderer.enabled = true;
						else
							selectedObjectPreviewSelect.renderer.enabled = false;

					}

				}

			}

		}

		// This is copied on every frame that input is read, so the preview also follows selections
		// made through ChangeSelectedObject.
		selectedObjectPreview.renderer.sharedMaterial = selectedObject.renderer.sharedMaterial;

	}
	
}
