/*
 * Turns the object about the vertical axis by skyRotateSpeed per PlaneShowGameManager.deltaTime,
 * resetting any x or z tilt to zero.
 */
using UnityEngine;

public class SkyMoveOnHome : MonoBehaviour 
{
	
	public float skyRotateSpeed;
	
	private float angley;
	
	// Update is called once per frame
	void Update () 
	{
		angley = transform.eulerAngles.y;
		angley -= skyRotateSpeed * PlaneShowGameManager.deltaTime;
		transform.eulerAngles = new Vector3(0, angley, 0);
	}
}
