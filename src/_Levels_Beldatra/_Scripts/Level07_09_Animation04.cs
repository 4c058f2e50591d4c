/*
 * On the first trigger entry only, hides every object in disable and then shows every object in
 * enable; later entries do nothing because start stays true.
 */
using UnityEngine;
using System.Collections.Generic;

public class Level07_09_Animation04 : MonoBehaviour
{
	private bool start;
	public List<GameObject> enable = new List<GameObject>();
	public List<GameObject> disable = new List<GameObject>();
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	void OnTriggerEnter(Collider c){
		if (!start){
			foreach (GameObject g in disable){
				g.SetActive(false);
			}
			foreach (GameObject g in enable){
				g.SetActive(true);
			}
			start = true;
		}
	}
}
