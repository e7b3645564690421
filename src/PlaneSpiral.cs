/*
 * Spins the object around its local z axis by rotateSpeed degrees per second, each frame.
 */
using UnityEngine;

public class PlaneSpiral : MonoBehaviour
{
    public float rotateSpeed;

    private float anglez;

    private void Update()
    {
        anglez = transform.localEulerAngles.z;
        anglez += rotateSpeed * Time.deltaTime;
        transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y, anglez);
    }
}
