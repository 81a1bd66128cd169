/*
 * Draws a debug window in the top-left corner, a third of the screen wide and half of it high. It
 * lists object counts by type, rebuilt on every OnGUI call. The first block counts everything
 * Resources.FindObjectsOfTypeAll returns, which includes assets and inactive or hidden objects.
 * The second block counts only the active loaded objects returned by FindObjectsOfType. The two
 * blocks share labels and appear in the same order.
 */
using UnityEngine;

public class SystemInformation : MonoBehaviour
{
void OnGUI()
{
	float fUnit = 1024.0f * 1024.0f;
	GUILayout.BeginArea(new Rect(0.0f, 0.0f, Screen.width / 3, Screen.height / 2), "Device Info", GUI.skin.window);
	
	// Each label runs a full object search on every OnGUI call, which can happen several times per
	// frame.
	GUILayout.Label("All " + Resources.FindObjectsOfTypeAll(typeof(UnityEngine.Object)).Length);
	GUILayout.Label("Textures " + Resources.FindObjectsOfTypeAll(typeof(Texture)).Length);
	GUILayout.Label("AudioClips " + Resources.FindObjectsOfTypeAll(typeof(AudioClip)).Length);
	GUILayout.Label("Meshes " + Resources.FindObjectsOfTypeAll(typeof(Mesh)).Length);
	GUILayout.Label("Materials " + Resources.FindObjectsOfTypeAll(typeof(Material)).Length);
	GUILayout.Label("GameObjects " + Resources.FindObjectsOfTypeAll(typeof(GameObject)).Length);
	GUILayout.Label("Components " + Resources.FindObjectsOfTypeAll(typeof(Component)).Length);
	
	// This second set of counts covers only active objects, so it is normally lower than the first
	// set.
	GUILayout.Label("All " + GameObject.FindObjectsOfType(typeof(UnityEngine.Object)).Length);
	GUILayout.Label("Textures " + GameObject.FindObjectsOfType(typeof(Texture)).Length);
	GUILayout.Label("AudioClips " + GameObject.FindObjectsOfType(typeof(AudioClip)).Length);
	GUILayout.Label("Meshes " + GameObject.FindObjectsOfType(typeof(Mesh)).Length);
	GUILayout.Label("Materials " + GameObject.FindObjectsOfType(typeof(Material)).Length);
	GUILayout.Label("GameObjects " + GameObject.FindObjectsOfType(typeof(GameObject)).Length);
	GUILayout.Label("Components " + GameObject.FindObjectsOfType(typeof(Component)).Length);
	GUILayout.EndArea();
}	
}
