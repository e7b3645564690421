/*
 * Turns the object toward the main camera every frame so that it keeps facing the viewer.
 */
using UnityEngine;

public class LookAtCamera : MonoBehaviour {

	void Update () {
		transform.LookAt(Camera.mainCamera.transform);
	}
}
