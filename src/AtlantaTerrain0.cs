/*
 * Swaps in a full or small-device terrain material on Awake, based on GameData.readIsGoodDevice.
 */
using UnityEngine;

public class AtlantaTerrain0 : MonoBehaviour {

		// Use this for initialization
		void Awake () {
				if(GameData.readIsGoodDevice())
				{
						gameObject.renderer.sharedMaterial = Resources.Load("Materails/atlantaTerrain0") as Material;
				}else{
						gameObject.renderer.sharedMaterial = Resources.Load("Materails/atlantaTerrain0SmallDevice") as Material;
				}

		}
}
