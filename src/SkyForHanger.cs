/*
 * On Awake gives this renderer either the full skybox material or the small-device one, chosen by
 * GameData.isGoodDevice.
 */
using UnityEngine;

public class SkyForHanger : MonoBehaviour {
	
	// Use this for initialization
	void Awake () {
		if(GameData.isGoodDevice == true)
		{
			gameObject.renderer.sharedMaterial = Resources.Load("Materails/Skybox") as Material;
		}
		else
		{
			gameObject.renderer.sharedMaterial = Resources.Load("Materails/SkyboxSmallDevices") as Material;
		}
	}

}
