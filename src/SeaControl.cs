/*
 * Spawns the home-screen sea prefab under this object. Low-end devices get a smaller variant at
 * -403.5, the same height Sea uses for them.
 */
using UnityEngine;


public class SeaControl : MonoBehaviour {
	
	private GameObject sea;
	
	// Use this for initialization
	void Start () 
	{
		if(GameData.readIsGoodDevice() == true)
		{
			sea = Instantiate(Resources.Load("gameResource/normalSeaOnHome")) as GameObject;
			sea.transform.parent = transform;
			sea.transform.position = Vector3.zero;
		}
		else {
			sea = Instantiate(Resources.Load("gameResource/seaSmallDeviceOnHome")) as GameObject;
			sea.transform.parent = transform;
			sea.transform.position = new Vector3(0, -403.5f, 0);
		}
	}
}
