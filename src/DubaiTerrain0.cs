/*
 * On Awake, assigns the full terrain material on good devices, or else the small-device variant,
 * based on GameData.isGoodDevice.
 */
using UnityEngine;

public class DubaiTerrain0:MonoBehaviour {

	// Use this for initialization
	void Awake () {
        if(GameData.isGoodDevice) {
            this.gameObject.renderer.sharedMaterial = Resources.Load("Materails/dubai_terrain_0") as Material;
        } else {
            this.gameObject.renderer.sharedMaterial = Resources.Load("Materails/dubai_terrain_0SmallDevices") as Material;
        }
	}
}
