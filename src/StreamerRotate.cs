/*
 * Spins this object about the world y axis at rotateSpeed degrees per second, resetting any x and
 * z tilt to zero.
 */
using UnityEngine;

public class StreamerRotate : MonoBehaviour
{
	private float angley;

	public float rotateSpeed = 100f;

	private void Update()
	{
		this.angley = base.transform.eulerAngles.y;
		this.angley += this.rotateSpeed * Time.deltaTime;
		base.transform.eulerAngles = new Vector3(0f, this.angley, 0f);
	}
}
