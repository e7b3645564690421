/*
 * On Awake, picks terrain materials by device class. Good devices get two materials,
 * London_terrain1 and London_terrain2; other devices get one small-device material.
 */
using UnityEngine;

public class LondonTerrain : MonoBehaviour {
	void Awake(){
		if(GameData.isGoodDevice){
			Material[] mats = new Material[2];
			for(int i=0; i<mats.Length; i++){
				mats[i] = Resources.Load("Materails/London_terrain" + (i+1)) as Material;
			}
			
			gameObject.renderer.sharedMaterials = mats;
		}else{
			gameObject.renderer.sharedMaterial = Resources.Load("Materails/London_terrainSmallDevices") as Material;
		}
	}

}
