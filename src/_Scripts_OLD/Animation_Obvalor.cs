/*
 * Drives a character's look by swapping materials on its body parts each time a variable interval
 * passes. Each tick it checks children on layer 20 that carry a CharacterBody. While the character
 * is still, it picks random frames for the four- and eight-frame objects, and for the face during
 * one dialogue clip. Each replacement is looked up under gameObjectAssetPath. Moving only changes
 * the interval.
 */
using UnityEngine;

public class Animation_Obvalor : Character_Animation {	
	
	public GameObject gameObjectAssetPath;
	public string assetpath=string.Empty;
	private int[,] currentAnimationFrame = new int[10,2];
	private int walkingFrame = 4;
	private int walkingFrameDirection = 1;
	private float deltaTimeAnimation;
	private int currentMovement;
	private double animationUpdateCounter = 0.05;
	
	public AudioSource talkingSource;
	
	public override void UpdateAnimation (Vector3 currentVelocity)
	{		
		deltaTimeAnimation += Time.deltaTime;
		// The accumulator is reset to zero rather than reduced, so time beyond the interval is
		// dropped.
		if (deltaTimeAnimation>animationUpdateCounter){
			deltaTimeAnimation = 0f;
			foreach (Transform child in transform)
			{	
				if (child.gameObject.layer == 20){
					CharacterBody body = child.GetComponent<CharacterBody>();
					if (body != null){
						if (currentVelocity == Vector3.zero){
							animationUpdateCounter = 0.1;
							if (body.animatedObjectFour.Count > 0){
								foreach (GameObject obj in body.animatedObjectFour){
									string textureName = obj.renderer.sharedMaterial.mainTexture.name;
									// Drops the texture name's last character and appends a float
									// random number truncated to int; for wind 8 this is almost
									// always 0 to 3.
									string imageName = string.Empty+textureName.Substring(0, textureName.Length-1) + (int)Random.Range(0f,body.wind/2f);
									// The lookup goes to a child named like this object's parent,
									// then to a child named by this object's last name character;
									// both must exist.
									GameObject availableAccessory = gameObjectAssetPath.transform.FindChild(obj.transform.parent.name).gameObject;
									availableAccessory = availableAccessory.transform.FindChild(obj.name[obj.name.Length-1]+string.Empty).gameObject;								
									if (availableAccessory.transform.FindChild(imageName)!=null){
										obj.renderer.sharedMaterial = availableAccessory.transform.FindChild(imageName).renderer.sharedMaterial;
									}
								}
							}
							
							if (body.animatedObjectEight.Count > 0){
								foreach (GameObject obj in body.animatedObjectEight){
									string textureName = obj.renderer.sharedMaterial.mainTexture.name;
									// The integer Random.Range excludes its maximum, so this gives
									// 0 to wind minus one.
									string imageName = string.Empty+textureName.Substring(0, textureName.Length-1) + Random.Range(0,body.wind);
									GameObject availableAccessory = gameObjectAssetPath.transform.FindChild(obj.transform.parent.name).gameObject;
									availableAccessory = availableAccessory.transform.FindChild(obj.name[obj.name.Length-1]+string.Empty).gameObject;								
									if (availableAccessory.transform.FindChild(imageName)!=null){
										obj.renderer.sharedMaterial = availableAccessory.transform.FindChild(imageName).renderer.sharedMaterial;
									}
								}
							}
							if (talkingSource.isPlaying && talkingSource.clip.name == "cat_audio_dialogue_001"){
								foreach (GameObject obj in body.face)
								{
									string textureName = obj.renderer.sharedMaterial.mainTexture.name;							
									string imageName = "";
									// Scenes 7 and 9 pick face frames 005 to 007, other scenes 000
									// to 002, after the texture name's first character.
									if (talkingSource.transform.GetComponent<LevelMissionTemplate>().currentScene == 7 || talkingSource.transform.GetComponent<LevelMissionTemplate>().currentScene == 9){
										imageName = string.Empty+textureName.Substring(0,1)+"00"+Random.Range(5,8);
										Debug.Log("closed "+imageName);										
									}
									else{
										imageName = string.Empty+textureName.Substring(0,1)+"00"+Random.Range(0,3);
										Debug.Log("opened "+imageName);
									}
									GameObject availableAccessory = gameObjectAssetPath.transform.FindChild(obj.transform.parent.name).gameObject;
									availableAccessory = availableAccessory.transform.FindChild(obj.name[obj.name.Length-1]+string.Empty).gameObject;								
									if (availableAccessory.transform.FindChild(imageName)!=null){
										obj.renderer.sharedMaterial = availableAccessory.transform.FindChild(imageName).renderer.sharedMaterial;
									}
								}
							}
						}
						else{
							
							// While moving, vertical motion gives a 0.06 interval and flat motion
							// 0.05; standing still gives 0.1.
							if (currentVelocity.y > 0){
								animationUpdateCounter = 0.06;
							}else if (currentVelocity.y < 0){
								animationUpdateCounter = 0.06;
							}
							else{
								animationUpdateCounter = 0.05;
							}
						}
					}
				}
			}
			// From 4 going up, walkingFrame reaches 8, flips, and steps down to 1 before flipping
			// again.
			walkingFrame += walkingFrameDirection;
			if (walkingFrame <=1 || walkingFrame >=8){
				walkingFrameDirection = -walkingFrameDirection;
			}
		}
	}
}
