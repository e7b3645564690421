/*
 * Picks terrain materials by device class on Awake: six split materials on a good device,
 * otherwise a single smaller one.
 */
using UnityEngine;

public class AtlantaTerrain : MonoBehaviour { 
		// Use this for initialization

		void Awake () {
				if(GameData.readIsGoodDevice())
				{
					Material[] newMaterails = new Material[6];
					for(int i = 0; i<newMaterails.Length; i++){
						// Loads atlantaTerrain1_1 through atlantaTerrain1_6 in order to match the
						// renderer's submesh slots.
						newMaterails[i] = Resources.Load("Materails/atlantaTerrain1_" + (i+1)) as Material;
					}
					gameObject.renderer.sharedMaterials = newMaterails;
				}else{
						gameObject.renderer.sharedMaterial = Resources.Load("Materails/atlantaTerrainSmallDevices") as Material;
				}
		}
}
