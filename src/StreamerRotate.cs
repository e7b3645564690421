using UnityEngine;

public class StreamerRotate : MonoBehaviour
{
	private float tempy;

	public float rotateSpeed = 100f;

	/// <summary>
	/// The rotation is rebuilt from y alone, so any x or z tilt is wiped every frame.
	/// </summary>
	private void Update()
	{
		this.tempy = base.transform.eulerAngles.y;
		this.tempy += this.rotateSpeed * Time.deltaTime;
		base.transform.eulerAngles = new Vector3(0f, this.tempy, 0f);
	}
}
