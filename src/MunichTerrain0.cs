/*
 * Chooses in Awake between a full and a small-device terrain material from Resources, based on
 * GameData.isGoodDevice.
 */
using UnityEngine;

public class MunichTerrain0 : MonoBehaviour {
	void Awake ()
    {
        if (GameData.isGoodDevice)
        {
            gameObject.renderer.sharedMaterial = Resources.Load("Materails/munichTerrain0") as Material;
        }
        else
        {
            gameObject.renderer.sharedMaterial = Resources.Load("Materails/munichTerrain0SmallDevice") as Material;
        }
	}
}
