/*
 * On wake-up, gives this object's renderer the three materials tokyoLand2_1 to tokyoLand2_3 when
 * GameData marks the device as good, otherwise the single small-device material.
 */
using UnityEngine;

public class TokyoLand2 : MonoBehaviour
{
    void Awake()
    {
        if (GameData.isGoodDevice)
        {
            Material[] materials = new Material[3];
            for (int i = 0; i < materials.Length; i++)
            {
                // Material names are numbered from 1, hence i + 1.
                materials[i] = Resources.Load("Materails/tokyoLand2_" + (i + 1)) as Material;
            }
            gameObject.renderer.sharedMaterials = materials;
        }
        else
        {
            gameObject.renderer.sharedMaterial = Resources.Load("Materails/tokyoLand2SmallDevices") as Material;
        }

    }

}
