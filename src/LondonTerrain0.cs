/*
 * On Awake, assigns one terrain material, choosing the full or small-device version by
 * GameData.isGoodDevice.
 */
using UnityEngine;

public class LondonTerrain0 : MonoBehaviour {

	void Awake(){
		if(GameData.isGoodDevice){			
			gameObject.renderer.sharedMaterial = Resources.Load("Materails/londonTerrain0") as Material;
		}else{
			gameObject.renderer.sharedMaterial = Resources.Load("Materails/londonTerrain0SmallDevices") as Material;
		}
	}
}
