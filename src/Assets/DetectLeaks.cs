/*
 * Shows on-screen counts of every loaded object of several Unity types, recounted on each OnGUI
 * pass so growth can be watched.
 */
using UnityEngine;

public class DetectLeaks : MonoBehaviour {

	void OnGUI () {
		// FindObjectsOfTypeAll also returns assets and inactive objects, so these totals can
		// exceed what the scene hierarchy shows.
		GUILayout.Label("ALL = "+ Resources.FindObjectsOfTypeAll(typeof(UnityEngine.Object)).Length);
		GUILayout.Label("Textures = "+ Resources.FindObjectsOfTypeAll(typeof(UnityEngine.Texture)).Length);
		GUILayout.Label("Audio = "+ Resources.FindObjectsOfTypeAll(typeof(AudioClip)).Length);
		GUILayout.Label("Meshes = "+ Resources.FindObjectsOfTypeAll(typeof(Mesh)).Length);
		GUILayout.Label("Materials = "+ Resources.FindObjectsOfTypeAll(typeof(Material)).Length);
		GUILayout.Label("GameObjects = "+ Resources.FindObjectsOfTypeAll(typeof(GameObject)).Length);
		GUILayout.Label("Components = "+ Resources.FindObjectsOfTypeAll(typeof(Component)).Length);
	}
}
