/*
 * On Awake, picks terrain materials by device capability: good devices get the two shared
 * materials beijing_terrain1 and beijing_terrain2 (numbered from i+1), and other devices get a
 * single small-device material.
 */
using UnityEngine;

public class BeijingTerrain:MonoBehaviour {

	// Use this for initialization
    void Awake() {
        if(GameData.readIsGoodDevice() == true) {
            Material[] mat = new Material[2];
            for(int i = 0;i < mat.Length;i++) {
                mat[i] = Resources.Load("Materails/beijing_terrain" + (i + 1)) as Material;
            }
            this.gameObject.renderer.sharedMaterials = mat;
        } else {
            this.gameObject.renderer.sharedMaterial = Resources.Load("Materails/beijing_terrainSmallDevices") as Material;
        }
    }
}
