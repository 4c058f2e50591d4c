using UnityEngine;

public class DisappearOntrigger : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Any collider entering destroys the whole GameObject, not just this component.
	/// </summary>
	void OnTriggerEnter () {
		Destroy(gameObject);
	}
}
