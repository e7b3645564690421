/*
 * Keeps the sky centred horizontally under the active plane at height -500. It runs in LateUpdate,
 * after the Update calls of that frame.
 */
using UnityEngine;

public class Sky : MonoBehaviour {
	
	void LateUpdate () 
	{
		if(TaskData.isPassengerTask == true)
		{
			if(PassengerPlane.instance != null)
			{
				transform.position = new Vector3(PassengerPlane.instance.transform.position.x, -500, PassengerPlane.instance.transform.position.z);
			}
		}
		else
		{
			if(BattlePlane.instance != null)
			{
				transform.position = new Vector3(BattlePlane.instance.transform.position.x, -500, BattlePlane.instance.transform.position.z);
			}
		}
	}

}
