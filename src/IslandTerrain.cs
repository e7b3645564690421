/*
 * On Awake, picks terrain materials by device class. Good devices get two materials,
 * island_terrain1 and island_terrain2; other devices get one small-device material.
 */
using UnityEngine;




public class IslandTerrain : MonoBehaviour {
	void Awake(){
		if(GameData.isGoodDevice){
			Material[] mats = new Material[2];
			for(int i=0; i<mats.Length; i++){
				mats[i] = Resources.Load("Materails/island_terrain" + (i+1)) as Material;
			}

			gameObject.renderer.sharedMaterials = mats;
		}else{
			gameObject.renderer.sharedMaterial = Resources.Load("Materails/island_terrainSmallDevices") as Material;
		}
	}

}
