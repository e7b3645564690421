/*
 * On Awake, good devices get the two shared materials Dubai_terrain1 and Dubai_terrain2 (numbered
 * from i+1), and other devices get one small-device material.
 */
using UnityEngine;

public class DubaiTerrain:MonoBehaviour {

	// Use this for initialization
	void Awake () {
        if(GameData.isGoodDevice) {
            Material[] mat = new Material[2];
            for(int i = 0;i < mat.Length;i++) {
                mat[i] = Resources.Load("Materails/Dubai_terrain" + (i + 1)) as Material;
            }
            this.gameObject.renderer.sharedMaterials = mat;
        } else {
            this.gameObject.renderer.sharedMaterial = Resources.Load("Materails/Dubai_terrainSmallDevices") as Material;
        }
	}
}
