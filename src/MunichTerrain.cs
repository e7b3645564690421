/*
 * Chooses terrain materials in Awake: good devices get six shared materials loaded by numbered
 * Resources paths, others get one small-device material.
 */
using UnityEngine;

public class MunichTerrain : MonoBehaviour {
	// Use this for initialization
	void Awake ()
    {
        if (GameData.isGoodDevice)
        {
            Material[] materials = new Material[6];
            for (int i = 0; i < materials.Length; i++)
            {
                // The index is shifted by one, so the paths end in 1 through 6.
                materials[i] = Resources.Load("Materails/munichterrain1_" + (i + 1)) as Material;
            }
            gameObject.renderer.sharedMaterials = materials;
        }
        else
        {
            gameObject.renderer.sharedMaterial = Resources.Load("Materails/munichterrainSmallDevices") as Material;
        }
    }
}
