/*
 * Each frame, faces the main camera but keeps only the yaw.
 */
using UnityEngine;

public class BaziRotation:MonoBehaviour {
    void Update() {
        transform.LookAt(Camera.mainCamera.transform);
        transform.eulerAngles = new Vector3(0,transform.eulerAngles.y,0);
    }
}
