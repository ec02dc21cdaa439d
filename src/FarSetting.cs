/*
 * Sets the camera's far clip distance from an array indexed by the current level.
 */
using UnityEngine;

public class FarSetting : MonoBehaviour {
	public Camera cam;
	public float[] farAngles;

	// Use this for initialization
	void Start () {
		cam.farClipPlane = farAngles[SessionManager.currentLevel];
	}
}
